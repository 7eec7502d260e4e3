/*
 * Base for pages hosted by a HostForm: it keeps the host given at construction, has a focus hook
 * that does nothing unless overridden, and has a Completed flag only subclasses can set.
 */
using System.Windows.Forms;

namespace Ixledor.Branding
{
    /// <summary>
    /// A page shown by the HostForm
    /// </summary>
    internal class PanelBase : UserControl
    {
        private readonly HostForm host;

        public PanelBase(HostForm host)
        {
            this.host = host;
        }

        public HostForm Host
        {
            get { return host; }
        }

        public bool Completed { get; private set; }

        public virtual void SetInitialFocus()
        {
        }

        /// <summary>
        /// No member here sets Completed back to false, so once set it stays true.
        /// </summary>
        protected void SetCompleted()
        {
            Completed = true;
        }
    }
}
