using System;

namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A check box menu item that carries the entity it stands for (a filter value).
    /// </summary>
    /// <typeparam name="T">The type of the entity.</typeparam>
    public class MenuItemCheckbox<T> : MenuItemCheckbox
    {
        private T _entity;

        /// <summary>
        /// Creates a check box item.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="parent">The item the check box belongs to, if any.</param>
        /// <param name="onCheckedChanged">Called with the item and its new state when the state changes.</param>
        public MenuItemCheckbox(string label, MenuItem parent, Action<MenuItem, bool> onCheckedChanged)
            : base(label, parent, onCheckedChanged)
        {
        }

        /// <summary>
        /// Gets or sets the entity the item stands for.
        /// </summary>
        public T Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }
    }
}
