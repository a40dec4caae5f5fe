// Stand-in for Telerik UI for WPF's field filter: the operator-and-value filter of a column.
namespace Telerik.Windows.Controls.GridView
{
    public class FieldFilterDescriptor
    {
        internal FieldFilterDescriptor(ColumnFilterDescriptor owner)
        {
            Filter1 = new OperatorValueFilterDescriptor(owner);
        }

        public OperatorValueFilterDescriptor Filter1 { get; }

        internal bool IsActive
        {
            get { return Filter1.IsActive; }
        }
    }
}
