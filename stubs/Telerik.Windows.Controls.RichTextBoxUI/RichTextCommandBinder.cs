// Stand-in for Telerik's rich text box UI: connects a toolbar element to a rich text box command: buttons run it on click, drop-downs on selection, colour pickers on colour change.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.RichTextBoxUI.ColorPickers;

namespace Telerik.Windows.Controls
{
    internal static class RichTextCommandBinder
    {
        private static readonly DependencyProperty IsHookedProperty =
            DependencyProperty.RegisterAttached("IsHooked", typeof(bool), typeof(RichTextCommandBinder), new PropertyMetadata(false));

        private static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(RichTextCommandBinder), new PropertyMetadata(null));

        private static readonly DependencyProperty ParameterProperty =
            DependencyProperty.RegisterAttached("Parameter", typeof(object), typeof(RichTextCommandBinder), new PropertyMetadata(null));

        public static void SetCommand(DependencyObject element, ICommand command)
        {
            element.SetValue(CommandProperty, command);
            if (element is ButtonBase button)
            {
                button.SetCurrentValue(ButtonBase.CommandProperty, command);
                return;
            }

            if ((bool)element.GetValue(IsHookedProperty))
            {
                return;
            }

            element.SetValue(IsHookedProperty, true);
            switch (element)
            {
                case FormattingColorPicker picker:
                    picker.SelectedColorChanged += (s, e) => Execute(picker, e.NewValue);
                    break;
                case Selector selector:
                    selector.SelectionChanged += (s, e) => Execute(selector, SelectedValue(selector));
                    break;
                case UIElement uiElement:
                    uiElement.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Execute(uiElement, uiElement.GetValue(ParameterProperty))));
                    break;
            }
        }

        public static void SetParameter(DependencyObject element, object parameter)
        {
            element.SetValue(ParameterProperty, parameter);
            if (element is ButtonBase button)
            {
                button.SetCurrentValue(ButtonBase.CommandParameterProperty, parameter);
            }
        }

        private static object SelectedValue(Selector selector)
        {
            var item = selector.SelectedItem;
            if (item is ContentControl container)
            {
                return container.Tag ?? container.Content;
            }

            return selector.SelectedValue ?? item;
        }

        private static void Execute(DependencyObject element, object parameter)
        {
            var command = (ICommand)element.GetValue(CommandProperty);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
