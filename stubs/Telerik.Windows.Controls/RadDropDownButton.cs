// Stand-in for Telerik UI for WPF's RadDropDownButton: a button that opens its DropDownContent in a popup when clicked.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadDropDownButton : Button
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(RadDropDownButton), new PropertyMetadata(default(object)));

        public object DropDownContent
        {
            get { return (object)GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        private readonly Popup _popup;

        public RadDropDownButton()
        {
            _popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (DropDownContent == null)
            {
                return;
            }

            if (_popup.Child == null)
            {
                _popup.Child = new Border
                {
                    Background = SystemColors.WindowBrush,
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    BorderThickness = new Thickness(1),
                    Child = new ContentPresenter { Content = DropDownContent }
                };
            }

            _popup.IsOpen = !_popup.IsOpen;
        }
    }
}
