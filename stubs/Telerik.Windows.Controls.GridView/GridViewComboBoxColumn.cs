// Stand-in for Telerik UI for WPF's GridViewComboBoxColumn: a column whose value is picked from a list.
using System.Collections;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This stub only stores ItemsSource and the member paths and overrides nothing, so
    /// GetValueForItem gives the raw bound value, whereas Telerik's combo column shows the
    /// DisplayMemberPath of the matching ItemsSource item.
    /// </summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewComboBoxColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(nameof(DisplayMemberPath), typeof(string), typeof(GridViewComboBoxColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedValueMemberPathProperty =
            DependencyProperty.Register(nameof(SelectedValueMemberPath), typeof(string), typeof(GridViewComboBoxColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty AllowMultiColumnEditProperty =
            DependencyProperty.Register(nameof(AllowMultiColumnEdit), typeof(bool), typeof(GridViewComboBoxColumn), new PropertyMetadata(false));

        public static readonly DependencyProperty EnableMultiColumnEditProperty =
            DependencyProperty.Register(nameof(EnableMultiColumnEdit), typeof(bool), typeof(GridViewComboBoxColumn), new PropertyMetadata(false));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public string SelectedValueMemberPath
        {
            get { return (string)GetValue(SelectedValueMemberPathProperty); }
            set { SetValue(SelectedValueMemberPathProperty, value); }
        }

        public bool AllowMultiColumnEdit
        {
            get { return (bool)GetValue(AllowMultiColumnEditProperty); }
            set { SetValue(AllowMultiColumnEditProperty, value); }
        }

        public bool EnableMultiColumnEdit
        {
            get { return (bool)GetValue(EnableMultiColumnEditProperty); }
            set { SetValue(EnableMultiColumnEditProperty, value); }
        }
    }
}
