// Stand-in for Telerik UI for WPF's RadLegend: a legend listing the entries in Items.
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls
{
    public class RadLegend : ContentControl
    {
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(nameof(Items), typeof(LegendItemCollection), typeof(RadLegend), new PropertyMetadata(null, OnItemsChanged));

        public LegendItemCollection Items
        {
            get { return (LegendItemCollection)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Only each entry's Title text is shown here; Telerik's legend also draws each entry's
        /// marker.
        /// </summary>
        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadLegend)d).Content = new ItemsControl { ItemsSource = (LegendItemCollection)e.NewValue, DisplayMemberPath = nameof(LegendItem.Title) };
        }
    }
}
