// Stand-in for Telerik UI for WPF's CategoricalSeries: a series of category-value points; the bindings name the item members.
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class CategoricalSeries : CartesianSeries
    {
        public static readonly DependencyProperty CategoryBindingProperty =
            DependencyProperty.Register(nameof(CategoryBinding), typeof(string), typeof(CategoricalSeries), new PropertyMetadata(null));

        /// <summary>
        /// Here this is a plain string that nothing reads; Telerik's property is a DataPointBinding
        /// that XAML builds from a member name.
        /// </summary>
        public string CategoryBinding
        {
            get { return (string)GetValue(CategoryBindingProperty); }
            set { SetValue(CategoryBindingProperty, value); }
        }

        public static readonly DependencyProperty ValueBindingProperty =
            DependencyProperty.Register(nameof(ValueBinding), typeof(string), typeof(CategoricalSeries), new PropertyMetadata(null));

        public string ValueBinding
        {
            get { return (string)GetValue(ValueBindingProperty); }
            set { SetValue(ValueBindingProperty, value); }
        }
    }
}
