using System;

namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A menu item with a check box; the callback hears every change of the checked state.
    /// </summary>
    public class MenuItemCheckbox : MenuItem
    {
        private Action<MenuItem, bool> _onCheckedChanged;

        /// <summary>
        /// Creates a check box item.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="parent">The item the check box belongs to, if any.</param>
        /// <param name="onCheckedChanged">Called with the item and its new state when the state changes.</param>
        public MenuItemCheckbox(string label, MenuItem parent, Action<MenuItem, bool> onCheckedChanged)
            : base(label)
        {
            Parent = parent;
            IsCheckable = true;
            _onCheckedChanged = onCheckedChanged;
        }

        /// <summary>
        /// Gets the item the check box belongs to.
        /// </summary>
        public MenuItem Parent { get; private set; }

        /// <summary>
        /// Gets whether a separator is drawn on the left of the item.
        /// </summary>
        public bool HasLeftSeparator { get; private set; }

        /// <summary>
        /// Draws a separator on the left of the item; returns the item.
        /// </summary>
        public MenuItemCheckbox LeftSeparator()
        {
            HasLeftSeparator = true;
            RaisePropertyChanged(() => HasLeftSeparator);
            return this;
        }

        /// <inheritdoc />
        protected override void OnIsCheckedChanged(bool isChecked)
        {
            _onCheckedChanged?.Invoke(this, isChecked);
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            _onCheckedChanged = null;
            Parent = null;
            base.Cleanup();
        }
    }
}
