using System;

namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A menu item with a date picker; the callback hears every change of the picked date.
    /// </summary>
    public class MenuItemDatePicker : MenuItem
    {
        private Action<MenuItem, DateTime?> _onDateChanged;
        private DateTime? _date;

        /// <summary>
        /// Creates a date picker item.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="date">The date shown first.</param>
        /// <param name="onDateChanged">Called with the item and its new date when the date changes.</param>
        public MenuItemDatePicker(string label, DateTime? date, Action<MenuItem, DateTime?> onDateChanged)
            : base(label)
        {
            _date = date;
            _onDateChanged = onDateChanged;
        }

        /// <summary>
        /// Gets or sets the picked date.
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set
            {
                if (Set(() => Date, ref _date, value))
                {
                    _onDateChanged?.Invoke(this, value);
                }
            }
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            _onDateChanged = null;
            base.Cleanup();
        }
    }
}
