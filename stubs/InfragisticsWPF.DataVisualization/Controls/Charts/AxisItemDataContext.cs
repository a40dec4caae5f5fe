// Stand-in for Infragistics' axis label data context: the data item behind an axis label.
namespace Infragistics.Controls.Charts
{
    public class AxisItemDataContext
    {
        public AxisItemDataContext(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
