// Stand-in for Telerik's rich text box UI: a colour picker: a drop-down of colour swatches.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls.RichTextBoxUI.ColorPickers
{
    public class FormattingColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(FormattingColorPicker),
                new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((FormattingColorPicker)d).OnSelectedColorChanged((Color)e.NewValue)));

        /// <summary>
        /// Only these sixteen colours can be picked in this stub, from a plain drop-down list,
        /// unlike Telerik's picker, whose palette holds more.
        /// </summary>
        private static readonly Color[] _palette =
        {
            Colors.Black, Colors.DimGray, Colors.Gray, Colors.White, Colors.DarkRed, Colors.Red, Colors.Orange, Colors.Yellow,
            Colors.Green, Colors.LimeGreen, Colors.Teal, Colors.Blue, Colors.Navy, Colors.Purple, Colors.Magenta, Colors.Brown
        };

        public FormattingColorPicker()
        {
            foreach (var color in _palette)
            {
                Items.Add(new ComboBoxItem
                {
                    Tag = color,
                    ToolTip = color.ToString(),
                    Content = new Border { Width = 16, Height = 16, Background = new SolidColorBrush(color), BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) }
                });
            }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged;

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is ComboBoxItem item && item.Tag is Color color)
            {
                SetCurrentValue(SelectedColorProperty, color);
            }
        }

        private void OnSelectedColorChanged(Color color)
        {
            SelectedColorChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Color>(color, color));
        }
    }
}
