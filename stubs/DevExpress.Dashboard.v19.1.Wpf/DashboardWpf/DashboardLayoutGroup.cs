// Stand-in for the DevExpress WPF dashboard's layout group element; a tab container's group selects one page.
using DevExpress.Xpf.Docking;

namespace DevExpress.DashboardWpf
{
    public class DashboardLayoutGroup : LayoutGroup
    {
        public BaseLayoutItem SelectedItem { get; set; }
    }
}
