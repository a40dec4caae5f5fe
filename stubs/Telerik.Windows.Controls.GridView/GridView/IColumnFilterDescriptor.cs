// Stand-in for Telerik UI for WPF's IColumnFilterDescriptor: a column's filter, as this tree reaches it (distinct values, suspended notifications).
namespace Telerik.Windows.Controls.GridView
{
    public interface IColumnFilterDescriptor
    {
        DistinctValuesFilterDescriptor DistinctFilter { get; }

        void SuspendNotifications();

        void ResumeNotifications();
    }
}
