using System.Windows.Forms;

namespace Ixledor.UiElements
{
    /// <summary>
    /// A list of controls, one a row, kept in order of their text when Sorted
    /// </summary>
    internal class ListPanel : TableLayoutPanel
    {
        public bool Sorted { get; set; }

        public void Clear()
        {
            Controls.Clear();
        }

        public void Add(Control item)
        {
            Controls.Add(item);
            if (Sorted)
            {
                int index = 0;
                while (index < Controls.Count - 1 && string.Compare(Controls[index].Text, item.Text) <= 0)
                {
                    index++;
                }
                Controls.SetChildIndex(item, index);
            }
        }
    }
}
