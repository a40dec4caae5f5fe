// Stand-in for Telerik UI for WPF's GridViewColumnGroup: a header over several columns that name it in ColumnGroupName.
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class GridViewColumnGroup : DependencyObject
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridViewColumnGroup), new PropertyMetadata(null));

        public object Header
        {
            get { return (object)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty HeaderStyleProperty =
            DependencyProperty.Register(nameof(HeaderStyle), typeof(Style), typeof(GridViewColumnGroup), new PropertyMetadata(null));

        public Style HeaderStyle
        {
            get { return (Style)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register(nameof(HeaderTemplate), typeof(DataTemplate), typeof(GridViewColumnGroup), new PropertyMetadata(null));

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register(nameof(Foreground), typeof(Brush), typeof(GridViewColumnGroup), new PropertyMetadata(null));

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public static readonly DependencyProperty FrozenContentBackgroundProperty =
            DependencyProperty.Register(nameof(FrozenContentBackground), typeof(Brush), typeof(GridViewColumnGroup), new PropertyMetadata(null));

        public Brush FrozenContentBackground
        {
            get { return (Brush)GetValue(FrozenContentBackgroundProperty); }
            set { SetValue(FrozenContentBackgroundProperty, value); }
        }

        public string Name { get; set; }
    }
}
