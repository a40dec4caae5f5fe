/*
 * Code-behind for a WPF tab view that handles events wired in its XAML. When a text box gains
 * keyboard focus, its whole content is selected. When the main tab list's selection changes, the
 * component group list scrolls to its selected item. A preview-input handler blocks keystrokes
 * that would leave a text box holding something other than an unsigned decimal number.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    /// <summary>
    /// Interaction logic for EngineLogBookEquipmentTabView.xaml
    /// </summary>
    public partial class EngineLogBookEquipmentTabView : UserControl
    {
        public EngineLogBookEquipmentTabView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Selecting everything on focus lets the next keystroke replace the old value; non-TextBox
        /// senders are ignored.
        /// </summary>
        private void TextBoxSelectTextGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs eventArgs)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// ScrollIntoView keeps the selected component group visible after the tab selection
        /// changes.
        /// </summary>
        private void ListBoxMainTabs_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            ListBoxComponentGroup.ScrollIntoView(ListBoxComponentGroup.SelectedItem);
           
        }

        private void NumberOnly_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textbox = (TextBox)sender;

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]*(\\.[0-9]*)?$");
            // Builds the text as it would read after the keystroke, with the typed characters
            // inserted at the caret.
            string checkText = textbox.Text.Insert(((TextBox)sender).SelectionStart, e.Text);

            // Setting Handled rejects the keystroke. For example, with "12" and the caret at the
            // end, typing "." gives "12." and is accepted, but typing "a" gives "12a" and is
            // blocked.
            e.Handled = !regex.IsMatch(checkText) || ( checkText  == "UM")  ;
        }
    }
   
   
}
