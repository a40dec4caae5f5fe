// Stand-in for the DevExpress WPF docking layout manager: the control that owns a layout tree.
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : Control
    {
        public LayoutGroup LayoutRoot { get; set; }
    }
}
