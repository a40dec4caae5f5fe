// Stand-in for Infragistics' data presenter: a grid control and its active data item.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public class DataPresenterBase : Control
    {
        public static readonly DependencyProperty ActiveDataItemProperty =
            DependencyProperty.Register("ActiveDataItem", typeof(object), typeof(DataPresenterBase), new PropertyMetadata(null));

        public object ActiveDataItem
        {
            get { return GetValue(ActiveDataItemProperty); }
            set { SetValue(ActiveDataItemProperty, value); }
        }
    }
}
