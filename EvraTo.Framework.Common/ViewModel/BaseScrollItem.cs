using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// An item of a scrolling collection that wraps an entity and knows its position.
    /// </summary>
    /// <typeparam name="T">The type of the wrapped entity.</typeparam>
    public class BaseScrollItem<T> : BaseWrapper<T>, IScrollItem
    {
        private int _index;
        private ScrollGroup _group;
        private bool _isDummy;

        /// <summary>
        /// Creates an item without entity.
        /// </summary>
        public BaseScrollItem()
        {
        }

        /// <summary>
        /// Creates an item without entity in a navigation context.
        /// </summary>
        public BaseScrollItem(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Creates an item for an entity.
        /// </summary>
        public BaseScrollItem(T entity)
            : base(entity)
        {
        }

        /// <summary>
        /// Creates an item for an entity in a navigation context.
        /// </summary>
        public BaseScrollItem(T entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        /// <summary>
        /// Raised when the view of the item has loaded.
        /// </summary>
        public event EventHandler ViewLoaded;

        /// <summary>
        /// Gets or sets the group of the item.
        /// </summary>
        public ScrollGroup Group
        {
            get { return _group; }
            set { Set(() => Group, ref _group, value); }
        }

        /// <summary>
        /// Gets or sets whether the item is a placeholder for an item not loaded yet.
        /// </summary>
        public bool IsDummy
        {
            get { return _isDummy; }
            set { Set(() => IsDummy, ref _isDummy, value); }
        }

        /// <summary>
        /// Tells that the view of the item has loaded.
        /// </summary>
        public void OnViewLoaded()
        {
            ViewLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets the position of the item in its collection.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                if (Set(() => Index, ref _index, value))
                {
                    OnIndexChanged();
                }
            }
        }

        /// <summary>
        /// Called when <see cref="Index"/> changes.
        /// </summary>
        protected virtual void OnIndexChanged()
        {
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return Entity == null ? string.Empty : Entity.ToString();
        }
    }
}
