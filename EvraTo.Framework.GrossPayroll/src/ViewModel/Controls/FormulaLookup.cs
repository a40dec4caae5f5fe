/*
 * A templated items control that edits a formula string in a drop-down popup and commits it to
 * Text only when the user confirms. OnApplyTemplate finds the lookup button and popup in the
 * template, and clicking the button toggles IsPopupOpen. When the popup loads, its text box and
 * buttons are found and wired. Inside the popup the draft lives in FormulaBindText: the
 * add-operand button appends the selected item, and a key filter lets only operator and bracket
 * characters be typed. Add copies the draft to Text after the view model validates it, and Cancel
 * restores the draft from Text. Text is also reloaded from the view model's FormulaText on Loaded
 * and whenever the data context changes.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Controls
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    public class FormulaLookup : ItemsControl
    {
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(FormulaLookup), new PropertyMetadata(0));
        public static readonly DependencyProperty MinPopupWidthProperty = DependencyProperty.Register("MinPopupWidth", typeof(double), typeof(FormulaLookup), new PropertyMetadata(250d));
        /// <summary>
        /// Holds the operand that AddOperand appends to the draft; it binds two way by default, and
        /// changes are routed to OnSelectedItemChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(FormulaLookup),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));
        /// <summary>
        /// Binds two way by default, so SetIsPopupOpen and ClosePopup write through to any binding,
        /// and a binding can also open or close the popup from outside.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(FormulaLookup),
          new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty MaxDropDownHeightProperty = DependencyProperty.Register("MaxDropDownHeight", typeof(double), typeof(FormulaLookup), new PropertyMetadata(300.00));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(FormulaLookup), new PropertyMetadata(false));
        /// <summary>
        /// Text is the committed formula and FormulaBindText the working copy edited inside the
        /// popup; both default to an empty string and bind two way.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FormulaLookup),
                   new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty FormulaBindTextProperty = DependencyProperty.Register("FormulaBindText", typeof(string), typeof(FormulaLookup),
                   new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ShowInfoDetailsButtonProperty = DependencyProperty.Register("ShowInfoDetailsButton", typeof(bool), typeof(FormulaLookup), new PropertyMetadata(false));

        /// <summary>
        /// The first two names are looked up in the control template; the rest are looked up on the
        /// popup once it has loaded.
        /// </summary>
        private const string _partLookupButton = "PART_LookupButton";
        private const string _partFromulaText = "Part_FormulaText";
        private const string _popupName = "Popup";
        private const string _addButtonName = "Part_ButtonAdd";
        private const string _cancelButtonName = "Part_ButtonCancel";
        private const string _addOperandButtonName = "PART_AddOperandButton";

        /// <summary>
        /// Each part reference stays null if the part is missing or has another type, and every use
        /// checks for null before wiring or touching it.
        /// </summary>
        private ButtonBase _lookupButton;
        private Popup _popup;
        private TextBox _formulaTextBox;
        private ButtonBase _cancleButton;
        private ButtonBase _addButton;
        private ButtonBase _addOperandButton;

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }

        public double MinPopupWidth
        {
            get { return (double)GetValue(MinPopupWidthProperty); }
            set
            {
                SetValue(MinPopupWidthProperty, value);
            }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        public double MaxDropDownHeight
        {
            get { return (double)GetValue(MaxDropDownHeightProperty); }
            set { SetValue(MaxDropDownHeightProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string FormulaBindText
        {
            get { return (string)GetValue(FormulaBindTextProperty); }
            set { SetValue(FormulaBindTextProperty, value); }
        }

        public bool ShowInfoDetailsButton
        {
            get { return (bool)GetValue(ShowInfoDetailsButtonProperty); }
            set { SetValue(ShowInfoDetailsButtonProperty, value); }
        }

        /// <summary>
        /// Runs each time the template is applied; the parts are looked up before AttachProperties
        /// so that it has something to wire.
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.Unloaded += FormulaLookup_Unloaded;
            DetachProperties();

            _lookupButton = this.Template.FindName(_partLookupButton, this) as ButtonBase;
            _popup = this.Template.FindName(_popupName, this) as Popup;



            this.DataContextChanged += FormulaLookup_DataContextChanged;
            this.Loaded += LoadedEventData;
            AttachProperties();

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Covers a data context that was set before DataContextChanged was subscribed, since that
        /// event would not fire for it; only a FormulaLookupControlViewModel context updates Text.
        /// </summary>
        private void LoadedEventData(object sender, RoutedEventArgs e)
        {
            if (sender is FormulaLookup && (sender as FormulaLookup).DataContext != null)
            {
                var lookupViewModel = (sender as FormulaLookup).DataContext as FormulaLookupControlViewModel;
                if (lookupViewModel != null)
                {
                    Text = lookupViewModel.FormulaText;
                }
            }
        }
        private void AttachProperties()
        {
            if (_lookupButton != null)
            {
                // Single clicks toggle the popup, while double-clicks are marked handled in
                // lookupButton_MouseDoubleClick.
                _lookupButton.MouseDoubleClick += lookupButton_MouseDoubleClick;
                _lookupButton.Click += lookupButton_Click;
            }
            if (_popup != null)
            {
                // The popup's inner parts can only be found after it loads, so their wiring is
                // deferred to SetPopupLoadedProperties.
                _popup.Loaded += SetPopupLoadedProperties;
                _popup.Unloaded += Popup_Unloaded;
            }
        }

        private void Popup_Unloaded(object sender, RoutedEventArgs eventArgs)
        {
            if (_addButton != null)
            {
            }

            if (_cancleButton != null)
            {
            }

            if (_addOperandButton != null)
            {
            }
        }

        private void lookupButton_Click(object sender, RoutedEventArgs eventArgs)
        {
            SetIsPopupOpen();
        }

        /// <summary>
        /// Marking the event handled stops the double-click from routing on to ancestor elements.
        /// </summary>
        private void lookupButton_MouseDoubleClick(object sender, MouseButtonEventArgs eventArgs)
        {
            eventArgs.Handled = true;
        }

        private void DetachProperties()
        { }

        /// <summary>
        /// Unsubscribes this handler from the control's own Unloaded event; OnApplyTemplate adds it
        /// again if the template is reapplied.
        /// </summary>
        private void FormulaLookup_Unloaded(object sender, RoutedEventArgs eventArgs)
        {
            DetachProperties();

            if (sender != null && sender is FormulaLookup)
            {
                ((FormulaLookup)sender).Unloaded -= FormulaLookup_Unloaded;
            }
        }
        /// <summary>
        /// Keeps Text in step with the new view model's FormulaText; a context of any other type,
        /// or null, leaves Text unchanged.
        /// </summary>
        private void FormulaLookup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var lookupViewModel = this.DataContext as FormulaLookupControlViewModel;
            if (lookupViewModel != null)
            {
                Text = lookupViewModel.FormulaText;
            }
        }

        private void SetPopupLoadedProperties(object sender, RoutedEventArgs eventArgs)
        {
            var popUp = sender as Popup;
            if (popUp != null)
            {
                // Each popup part is optional; one that is missing is simply not wired.
                _formulaTextBox = popUp.FindName(_partFromulaText) as TextBox;
                if (_formulaTextBox != null)
                {
                    _formulaTextBox.PreviewKeyDown += formulaTextBox_PreviewKeyDown;
                }

                _addButton = popUp.FindName(_addButtonName) as ButtonBase;
                if (_addButton != null)
                {
                    _addButton.Click += AddButton_Click;
                }

                _cancleButton = popUp.FindName(_cancelButtonName) as ButtonBase;
                if (_cancleButton != null)
                {
                    _cancleButton.Click += CancleButton_Click;
                }

                _addOperandButton = popUp.FindName(_addOperandButtonName) as ButtonBase;
                if (_addOperandButton != null)
                {
                    _addOperandButton.Click += AddOperandButton_Click;
                }
            }
        }

        private void AddOperandButton_Click(object sender, RoutedEventArgs eventArgs)
        {
            AddOperand();
        }

        private void CancleButton_Click(object sender, RoutedEventArgs eventArgs)
        {
            this.ExecuteCancel();
        }

        private void AddButton_Click(object sender, RoutedEventArgs eventArgs)
        {
            ExecuteAdd();
        }

        /// <summary>
        /// Decides which keys reach the formula text box. A key passes only if its translated
        /// character is one of the six operator or bracket characters, or if it is Backspace. For
        /// example, Shift+OemPlus on a US layout gives '+' and is typed, while D5 gives '5' and is
        /// blocked. Arrow keys produce no character, so they come back as the default space and are
        /// blocked too.
        /// </summary>
        private void formulaTextBox_PreviewKeyDown(object sender, KeyEventArgs eventArgs)
        {
            char[] validCharacters = new char[] { '/', '*', '-', '+', '(', ')' };

            char character = GetCharFromKey(eventArgs.Key);

            // Setting Handled in PreviewKeyDown keeps the TextBox from acting on the key.
            // Backspace is exempted by key because its translated character is not in the list.
            if ((!validCharacters.Contains(character) || eventArgs.Key == Key.Space) && eventArgs.Key != Key.Back)
            {
                eventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Discards the popup edits by resetting the working copy to the last committed Text, then
        /// closes.
        /// </summary>
        private void ExecuteCancel()
        {
            FormulaBindText = Text;
            this.ClosePopup();
        }

        /// <summary>
        /// Commits only when the data context is a FormulaLookupControlViewModel whose Validate
        /// returns true; otherwise the popup stays open with the draft intact.
        /// </summary>
        private void ExecuteAdd()
        {
            var lookupViewModel = this.DataContext as FormulaLookupControlViewModel;
            if (lookupViewModel != null)
            {
                if (lookupViewModel.Validate())
                {
                    this.Text = FormulaBindText;
                    ClosePopup();
                }
            }
        }

        /// <summary>
        /// Appends the selected item's ToString() to the draft, gated by the view model's
        /// CheckValidSelectedItem. For example, a draft "A*" and an item whose ToString is "B" give
        /// "A*B". A null SelectedItem appends nothing, because concatenating null adds an empty
        /// string.
        /// </summary>
        private void AddOperand()
        {
            var lookupViewModel = this.DataContext as FormulaLookupControlViewModel;
            if (lookupViewModel != null)
            {
                if (lookupViewModel.CheckValidSelectedItem())
                {
                    FormulaBindText = FormulaBindText + SelectedItem?.ToString();
                }
            }
        }

        /// <summary>
        /// Toggles rather than opens, so a second click on the lookup button closes the popup; a
        /// read-only control ignores the click.
        /// </summary>
        private void SetIsPopupOpen()
        {
            if (!this.IsReadOnly)
            {
                IsPopupOpen = !IsPopupOpen;
            }
        }

        private void ClosePopup()
        {
            this.IsPopupOpen = false;
        }

        private static void OnSelectedItemChanged(DependencyObject dependentObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var lookup = (FormulaLookup)dependentObject;
        }

        /// <summary>
        /// Translates a WPF Key into the character it would produce under the current keyboard
        /// state, so Shift, Caps Lock and the active layout are taken into account; a space is
        /// returned when there is no character.
        /// </summary>
        public static char GetCharFromKey(Key key)
        {
            char ch = ' ';

            // The Key becomes a Win32 virtual-key code and then a hardware scan code, and
            // ToUnicode needs both.
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            // GetKeyboardState fills one byte per virtual key, 256 in all, with its up/down and
            // toggle state; this is what makes modifiers count.
            byte[] keyboardState = new byte[256];
            GetKeyboardState(keyboardState);

            uint scanCode = MapVirtualKey((uint)virtualKey, MapType.MAPVK_VK_TO_VSC);
            StringBuilder stringBuilder = new StringBuilder(2);

            // ToUnicode returns -1 for a dead key, 0 when no character results, and otherwise the
            // number of characters written. With a two-character buffer, only the first character
            // is kept in the 1 and default cases.
            int result = ToUnicode((uint)virtualKey, scanCode, keyboardState, stringBuilder, stringBuilder.Capacity, 0);
            switch (result)
            {
                case -1:
                    break;
                case 0:
                    break;
                case 1:
                    {
                        ch = stringBuilder[0];
                        break;
                    }
                default:
                    {
                        ch = stringBuilder[0];
                        break;
                    }
            }
            return ch;
        }

        /// <summary>
        /// Win32 imports from user32 used by GetCharFromKey; the output buffer is marshaled as a
        /// wide-character string.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff, int cchBuff, uint wFlags);

        [DllImport("user32.dll")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(uint uCode, MapType uMapType);
    }

}
