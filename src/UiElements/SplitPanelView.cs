using System.Windows.Forms;

namespace Ixledor.UiElements
{
    /// <summary>
    /// A header (Panel1) over a body (Panel2)
    /// </summary>
    internal sealed class SplitPanelView : SplitContainer
    {
        public SplitPanelView()
        {
            Orientation = Orientation.Horizontal;
            FixedPanel = FixedPanel.Panel1;
            IsSplitterFixed = true;
            Height = 64;
            SplitterDistance = 30;
        }
    }
}
