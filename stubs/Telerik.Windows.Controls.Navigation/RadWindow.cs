// Stand-in for Telerik UI for WPF's RadWindow: a window's content with its placement; it can also sit inside a view.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Unlike Telerik's RadWindow, this stub has no Show, ShowDialog or Close and never opens a
    /// separate window, so WindowStartupLocation, Left, Top and Owner only hold values and place
    /// nothing.
    /// </summary>
    public class RadWindow : ContentControl
    {
        public static readonly DependencyProperty WindowStartupLocationProperty =
            DependencyProperty.Register(nameof(WindowStartupLocation), typeof(WindowStartupLocation), typeof(RadWindow), new PropertyMetadata(WindowStartupLocation.Manual));

        public WindowStartupLocation WindowStartupLocation
        {
            get { return (WindowStartupLocation)GetValue(WindowStartupLocationProperty); }
            set { SetValue(WindowStartupLocationProperty, value); }
        }

        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register(nameof(Left), typeof(double), typeof(RadWindow), new PropertyMetadata(double.NaN));

        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register(nameof(Top), typeof(double), typeof(RadWindow), new PropertyMetadata(double.NaN));

        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        public static readonly DependencyProperty OwnerProperty =
            DependencyProperty.Register(nameof(Owner), typeof(ContentControl), typeof(RadWindow), new PropertyMetadata(null));

        public ContentControl Owner
        {
            get { return (ContentControl)GetValue(OwnerProperty); }
            set { SetValue(OwnerProperty, value); }
        }
    }
}
