// Stand-in for Telerik's rich text box UI: the attached properties that give a toolbar element a rich text box command (RichTextCommand) and its parameter.
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public static class RadRichTextBoxRibbonUI
    {
        public static readonly DependencyProperty RichTextCommandProperty =
            DependencyProperty.RegisterAttached("RichTextCommand", typeof(ICommand), typeof(RadRichTextBoxRibbonUI),
                new PropertyMetadata(null, (d, e) => RichTextCommandBinder.SetCommand(d, (ICommand)e.NewValue)));

        public static readonly DependencyProperty RichTextCommandParameterProperty =
            DependencyProperty.RegisterAttached("RichTextCommandParameter", typeof(object), typeof(RadRichTextBoxRibbonUI),
                new PropertyMetadata(null, (d, e) => RichTextCommandBinder.SetParameter(d, e.NewValue)));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(RadRichTextBoxRibbonUI),
                new PropertyMetadata(null, (d, e) => RichTextCommandBinder.SetParameter(d, e.NewValue)));

        public static ICommand GetRichTextCommand(DependencyObject element)
        {
            return (ICommand)element.GetValue(RichTextCommandProperty);
        }

        public static void SetRichTextCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(RichTextCommandProperty, value);
        }

        public static object GetRichTextCommandParameter(DependencyObject element)
        {
            return element.GetValue(RichTextCommandParameterProperty);
        }

        public static void SetRichTextCommandParameter(DependencyObject element, object value)
        {
            element.SetValue(RichTextCommandParameterProperty, value);
        }

        public static object GetCommandParameter(DependencyObject element)
        {
            return element.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject element, object value)
        {
            element.SetValue(CommandParameterProperty, value);
        }
    }
}
