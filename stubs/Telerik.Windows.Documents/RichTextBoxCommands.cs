// Stand-in for Telerik's flow-document library: the formatting commands of a rich text box, carried out on the WPF editor.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Documents
{
    /// <summary>
    /// The library's commands act on its own document model, but these hand each request to WPF's
    /// editing commands or to the selection of the WPF RichTextBox base, so they work only on what
    /// that box holds.
    /// </summary>
    public class RichTextBoxCommands
    {
        private readonly RichTextBox _box;

        internal RichTextBoxCommands(RichTextBox box)
        {
            _box = box;
            ToggleBoldCommand = Routed(EditingCommands.ToggleBold);
            ToggleItalicCommand = Routed(EditingCommands.ToggleItalic);
            ToggleUnderlineCommand = Routed(EditingCommands.ToggleUnderline);
            ToggleBulletsCommand = Routed(EditingCommands.ToggleBullets);
            ToggleNumberedCommand = Routed(EditingCommands.ToggleNumbering);
            IncrementParagraphLeftIndentCommand = Routed(EditingCommands.IncreaseIndentation);
            DecrementParagraphLeftIndentCommand = Routed(EditingCommands.DecreaseIndentation);
            ChangeTextAlignmentCommand = new Command(AlignText);
            ChangeFontFamilyCommand = new Command(p => ApplyToSelection(TextElement.FontFamilyProperty, ToFontFamily(p)));
            ChangeFontSizeCommand = new Command(p => ApplyToSelection(TextElement.FontSizeProperty, ToDouble(p)));
            ChangeFontForeColorCommand = new Command(p => ApplyToSelection(TextElement.ForegroundProperty, ToBrush(p)));
            ChangeTextForeColorCommand = ChangeFontForeColorCommand;
            ToggleSpellCheckingCommand = new Command(p => SpellCheck.SetIsEnabled(_box, !SpellCheck.GetIsEnabled(_box)));
        }

        public ICommand ToggleBoldCommand { get; }

        public ICommand ToggleItalicCommand { get; }

        public ICommand ToggleUnderlineCommand { get; }

        public ICommand ToggleBulletsCommand { get; }

        public ICommand ToggleNumberedCommand { get; }

        public ICommand IncrementParagraphLeftIndentCommand { get; }

        public ICommand DecrementParagraphLeftIndentCommand { get; }

        /// <summary>Parameter: Left, Center, Right or Justify (a TextAlignment or its name).</summary>
        public ICommand ChangeTextAlignmentCommand { get; }

        /// <summary>Parameter: a FontFamily or a family name.</summary>
        public ICommand ChangeFontFamilyCommand { get; }

        /// <summary>Parameter: the size in device-independent pixels.</summary>
        public ICommand ChangeFontSizeCommand { get; }

        /// <summary>Parameter: a Color, a Brush or a colour name.</summary>
        public ICommand ChangeFontForeColorCommand { get; }

        public ICommand ChangeTextForeColorCommand { get; }

        public ICommand ToggleSpellCheckingCommand { get; }

        private ICommand Routed(RoutedUICommand command)
        {
            return new Command(p =>
            {
                if (command.CanExecute(p, _box))
                {
                    command.Execute(p, _box);
                }
            });
        }

        /// <summary>
        /// Takes WPF's TextAlignment or a name that parses as one, with case ignored; anything
        /// else, null included, aligns left.
        /// </summary>
        private void AlignText(object parameter)
        {
            var alignment = parameter is TextAlignment a ? a
                : Enum.TryParse(Convert.ToString(parameter), true, out TextAlignment parsed) ? parsed : TextAlignment.Left;
            switch (alignment)
            {
                case TextAlignment.Center:
                    EditingCommands.AlignCenter.Execute(null, _box);
                    break;
                case TextAlignment.Right:
                    EditingCommands.AlignRight.Execute(null, _box);
                    break;
                case TextAlignment.Justify:
                    EditingCommands.AlignJustify.Execute(null, _box);
                    break;
                default:
                    EditingCommands.AlignLeft.Execute(null, _box);
                    break;
            }
        }

        private void ApplyToSelection(DependencyProperty property, object value)
        {
            if (value != null && !_box.IsReadOnly)
            {
                _box.Selection.ApplyPropertyValue(property, value);
            }
        }

        private static object ToFontFamily(object parameter)
        {
            switch (parameter)
            {
                case FontFamily family:
                    return family;
                case string name when name.Length > 0:
                    return new FontFamily(name);
                default:
                    return null;
            }
        }

        private static object ToDouble(object parameter)
        {
            return double.TryParse(Convert.ToString(parameter, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var size) && size > 0 ? (object)size : null;
        }

        private static object ToBrush(object parameter)
        {
            switch (parameter)
            {
                case Brush brush:
                    return brush;
                case Color color:
                    return new SolidColorBrush(color);
                case string name when name.Length > 0:
                    return new BrushConverter().ConvertFromString(name);
                default:
                    return null;
            }
        }

        private sealed class Command : ICommand
        {
            private readonly Action<object> _execute;

            public Command(Action<object> execute)
            {
                _execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                _execute(parameter);
            }
        }
    }
}
