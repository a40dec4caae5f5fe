/*
 * Builds a numeric reading in a templated WPF control and keeps it in DisplayText, a dependency
 * property that is the only state the handlers share. Tap commands and OnPreviewKeyDown both call
 * the private Handle methods, which read the current text, change it and return whether the input
 * was used. HandleDigit parses the whole text again on each digit, so text that is not a number,
 * such as a meter status description, is dropped when a digit follows. Enter does not change the
 * text; it runs the bound NextCommand.
 */
using System;
using System.Globalization;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;

    /// <summary>
    /// Touch keypad that builds a numeric reading in DisplayText; keyboard digits, Enter,
    /// Backspace, C and the numpad decimal key go through the same handlers as taps.
    /// </summary>
    public class NumericKeypadControl : Control
    {
        public static readonly DependencyProperty DisplayTextProperty;
        public static readonly DependencyProperty MaxLengthProperty;
        public static readonly DependencyProperty UnitProperty;
        public static readonly DependencyProperty NextCommandProperty;
        public static readonly DependencyProperty IsDisplayTextReadOnlyProperty;

        /// <summary>
        /// Maps the top-row digit keys and the numpad digit keys to the same values, so either row
        /// reaches HandleDigit; any other key falls through to the switch in OnPreviewKeyDown.
        /// </summary>
        private static readonly Dictionary<Key, int> _keyDigits;

        private RelayCommand<string> _digitToDisplayCommand;
        private RelayCommand<EngineLogBookMeterState> _meterStatusCommand;
        private RelayCommand _backspaceCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _decimalInputCommand;

        public RelayCommand<string> DigitToDisplayCommand
        {
            get
            {
                // Created once and cached, so every binding to this property shares one command;
                // each tap passes its digit as a string parameter.
                return this._digitToDisplayCommand ?? (this._digitToDisplayCommand = new RelayCommand<string>(delegate (string input)
                {
                    int result = 0;
                    // Taps whose parameter is not an integer are ignored.
                    if (int.TryParse(input, out result))
                    {
                        this.HandleDigit(result);
                    }
                    return;
                }));
            }
        }
        public RelayCommand<EngineLogBookMeterState> MeterStatusCommand
        {
            get
            {
                // The tap's parameter must be an EngineLogBookMeterState; its description replaces
                // whatever reading was shown.
                return this._meterStatusCommand ?? (this._meterStatusCommand = new RelayCommand<EngineLogBookMeterState>(delegate (EngineLogBookMeterState input)
                {
                    this.HandleMeterStatus(input);

                    return;
                }));
            }
        }
        public RelayCommand BackspaceCommand
        {
            get
            {
                // The bool from HandleBack is dropped here; it only matters for key events.
                return this._backspaceCommand ?? (this._backspaceCommand = new RelayCommand(() => HandleBack()));
            }
        }
        public RelayCommand ClearCommand
        {
            get
            {
                // Same effect as HandleClear, for the on-screen button.
                return this._clearCommand ?? (this._clearCommand = new RelayCommand(() => DisplayText = string.Empty));
            }
        }
        public RelayCommand DecimalInputCommand
        {
            get
            {
                // The on-screen point button and the numpad Decimal key share HandleDecimal, so
                // both keep the single-separator rule.
                return this._decimalInputCommand ?? (this._decimalInputCommand = new RelayCommand(() => HandleDecimal()));
            }
        }

        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public ICommand NextCommand
        {
            get { return (ICommand)GetValue(NextCommandProperty); }
            set { SetValue(NextCommandProperty, value); }
        }

        public bool IsDisplayTextReadOnly
        {
            get { return (bool)GetValue(IsDisplayTextReadOnlyProperty); }
            set { SetValue(IsDisplayTextReadOnlyProperty, value); }
        }

        static NumericKeypadControl()
        {
            // Two-way by default, so a reading built here flows back to the bound source without
            // the binding naming a mode.
            DisplayTextProperty = DependencyProperty.Register(
                nameof(DisplayText),
                typeof(string),
                typeof(NumericKeypadControl),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            MaxLengthProperty = DependencyProperty.Register(
                 nameof(MaxLength),
                 typeof(int),
                 typeof(NumericKeypadControl),
                 new PropertyMetadata(0));

            UnitProperty = DependencyProperty.Register(
                 nameof(Unit),
                 typeof(string),
                 typeof(NumericKeypadControl),
                 new FrameworkPropertyMetadata(null));

            NextCommandProperty = DependencyProperty.Register(
                nameof(NextCommand),
                typeof(ICommand),
                typeof(NumericKeypadControl),
                new FrameworkPropertyMetadata(null));

            IsDisplayTextReadOnlyProperty = DependencyProperty.Register(
                nameof(IsDisplayTextReadOnly),
                typeof(bool),
                typeof(NumericKeypadControl),
                new FrameworkPropertyMetadata(null));


            // Points the default style lookup at this type, so the control takes its template from
            // a theme style keyed to NumericKeypadControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericKeypadControl), new FrameworkPropertyMetadata(typeof(NumericKeypadControl)));

            _keyDigits = new Dictionary<Key, int>();

            _keyDigits[Key.D0] = 0;
            _keyDigits[Key.D1] = 1;
            _keyDigits[Key.D2] = 2;
            _keyDigits[Key.D3] = 3;
            _keyDigits[Key.D4] = 4;
            _keyDigits[Key.D5] = 5;
            _keyDigits[Key.D6] = 6;
            _keyDigits[Key.D7] = 7;
            _keyDigits[Key.D8] = 8;
            _keyDigits[Key.D9] = 9;

            _keyDigits[Key.NumPad0] = 0;
            _keyDigits[Key.NumPad1] = 1;
            _keyDigits[Key.NumPad2] = 2;
            _keyDigits[Key.NumPad3] = 3;
            _keyDigits[Key.NumPad4] = 4;
            _keyDigits[Key.NumPad5] = 5;
            _keyDigits[Key.NumPad6] = 6;
            _keyDigits[Key.NumPad7] = 7;
            _keyDigits[Key.NumPad8] = 8;
            _keyDigits[Key.NumPad9] = 9;
        }

        // this is handy for detecting input from a keyboard and treating the same as a screen-tap
        protected override void OnPreviewKeyDown(KeyEventArgs eventArgs)
        {
            int digit;
            if (_keyDigits.TryGetValue(eventArgs.Key, out digit))
            {
                // Handled only when the digit was accepted, so a rejected digit goes on to other
                // handlers.
                eventArgs.Handled = this.HandleDigit(digit);
            }
            else
            {
                // Modifier keys are not checked, so Key.C clears the display even while Ctrl or
                // Shift is held. Key.Decimal is the numpad point, so other point keys reach the
                // default branch.
                switch (eventArgs.Key)
                {
                    case Key.Return:
                        eventArgs.Handled = this.HandleEnter();
                        break;
                    case Key.Back:
                        eventArgs.Handled = this.HandleBack();
                        break;
                    case Key.C:
                        eventArgs.Handled = this.HandleClear();
                        break;
                    case Key.Decimal:
                        eventArgs.Handled = this.HandleDecimal();
                        break;
                    default:
                        {
                            eventArgs.Handled = false;
                            break;
                        }
                }
            }

            // Called after Handled is set, so the base handling sees whether the keypad used the
            // key.
            base.OnPreviewKeyDown(eventArgs);
        }

        /// <summary>
        /// Returns true only when the digit was added. For example, "12.3" plus 4 parses to 12.34
        /// and is stored as "12.34". A digit that would make the text longer than 15 characters is
        /// rejected, and the text stays as it was after the reset below.
        /// </summary>
        private bool HandleDigit(int digit)
        {
            decimal parsedNumber = default(decimal);
            // Text that is not a number, such as a meter status description, is dropped so a digit
            // starts a new number.
            if (!decimal.TryParse(this.DisplayText, out parsedNumber))
            {
                this.DisplayText = string.Empty;
            }

            string text = this.DisplayText + digit;
            // The 15 character limit is checked on the raw text; MaxLength is not used here.
            // Storing parsedNumber.ToString() drops leading zeros, so "0" then 5 gives "5", while "2.5"
            // then 0 gives "2.50".
            if (decimal.TryParse(text, out parsedNumber) && text.Length <= 15)
            {
                this.DisplayText = parsedNumber.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Enter counts as handled only when NextCommand is bound and can run, with a null
        /// parameter; otherwise the key goes on to other handlers.
        /// </summary>
        private bool HandleEnter()
        {
            if (this.NextCommand != null && this.NextCommand.CanExecute(null))
            {
                this.NextCommand.Execute(null);
                return true;
            }

            return false;
        }

        private bool HandleClear()
        {
            this.DisplayText = string.Empty;
            return true;
        }

        /// <summary>
        /// Removes the last character of numeric text, so "1.25" becomes "1.2" and "7" becomes
        /// empty.
        /// </summary>
        private bool HandleBack()
        {
            var parsedNumber = default(decimal);
            // Only numeric text is trimmed; a status description is left whole and must be removed
            // with Clear.
            if (!string.IsNullOrEmpty(this.DisplayText) && decimal.TryParse(this.DisplayText, out parsedNumber))
            {
                this.DisplayText = this.DisplayText.Substring(0, this.DisplayText.Length - 1);
            }

            // Always reports handled, even when nothing was removed, so Backspace never goes
            // further.
            return true;
        }

        /// <summary>
        /// Uses the current culture's separator, the same culture that decimal.TryParse and
        /// ToString use in HandleDigit, so a reading built here parses back. The text is not
        /// checked for being a number: a status description gets the separator added, and the next
        /// digit then fails to parse and clears it.
        /// </summary>
        private bool HandleDecimal()
        {

            if (!string.IsNullOrEmpty(this.DisplayText))
            {

                // Allows a single decimal point; "12" becomes "12." and a second press changes
                // nothing.
                if (!this.DisplayText.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
                {

                    this.DisplayText = this.DisplayText + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                }
            }
            else
            {
                // An empty display starts as "0." so the value still parses once a digit follows.
                this.DisplayText = "0" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }

            return true;
        }

        /// <summary>
        /// Always reports handled; MeterStatusCommand does not read the result, but the bool keeps
        /// the same shape as the other handlers.
        /// </summary>
        private bool HandleMeterStatus(EngineLogBookMeterState input)
        {
            // Replaces the reading with the status description, which later digit taps discard.
            this.DisplayText = EnumsHelper.GetDescription(input);
            return true;
        }
    }
}
