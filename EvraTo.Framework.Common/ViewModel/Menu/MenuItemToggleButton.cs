using System;
using System.Windows.Input;

namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A toolbar button that stays pressed (checked) until pressed again; with <see cref="CanUnCheck"/> off it
    /// behaves as an option button that only the code can release.
    /// </summary>
    public class MenuItemToggleButton : MenuItem
    {
        private Action<MenuItem, bool> _onToggled;
        private bool _canUnCheck = true;
        private bool _isShowHideDetailsMenuItem;

        /// <summary>
        /// Creates a toggle button with a callback for its state.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="icon">The icon: a resource key or an icon view model.</param>
        /// <param name="onToggled">Called with the item and its new state when the state changes.</param>
        public MenuItemToggleButton(string label, object icon, Action<MenuItem, bool> onToggled)
            : base(label, label, icon)
        {
            IsCheckable = true;
            _onToggled = onToggled;
        }

        /// <summary>
        /// Creates a toggle button that runs a command when pressed.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="icon">The icon: a resource key or an icon view model.</param>
        /// <param name="command">The command run when the button is pressed.</param>
        public MenuItemToggleButton(string label, object icon, ICommand command)
            : base(label, label, icon, command)
        {
            IsCheckable = true;
        }

        /// <summary>
        /// Gets or sets whether pressing a checked button unchecks it.
        /// </summary>
        public bool CanUnCheck
        {
            get { return _canUnCheck; }
            set { Set(() => CanUnCheck, ref _canUnCheck, value); }
        }

        /// <summary>
        /// Gets or sets whether the button shows or hides a details pane.
        /// </summary>
        public bool IsShowHideDetailsMenuItem
        {
            get { return _isShowHideDetailsMenuItem; }
            set { Set(() => IsShowHideDetailsMenuItem, ref _isShowHideDetailsMenuItem, value); }
        }

        /// <inheritdoc />
        public override bool IsChecked
        {
            get
            {
                return base.IsChecked;
            }

            set
            {
                if (!value && base.IsChecked && !_canUnCheck)
                {
                    RaisePropertyChanged(() => IsChecked);
                    return;
                }

                base.IsChecked = value;
            }
        }

        /// <summary>
        /// Unchecks the button, also when the user may not.
        /// </summary>
        public override void UnCheck()
        {
            var canUnCheck = _canUnCheck;
            _canUnCheck = true;
            IsChecked = false;
            _canUnCheck = canUnCheck;
        }

        /// <inheritdoc />
        protected override void OnIsCheckedChanged(bool isChecked)
        {
            _onToggled?.Invoke(this, isChecked);
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            _onToggled = null;
            base.Cleanup();
        }
    }
}
