using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// An item of a filter (e.g. a node of the vessel tree) that stands for an entity.
    /// </summary>
    /// <typeparam name="T">The type of the entity the item stands for.</typeparam>
    public abstract class BaseFilterItem<T> : BaseViewModel
    {
        /// <summary>
        /// Creates the item on the given screen.
        /// </summary>
        protected BaseFilterItem(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Gets or sets the entity the item stands for.
        /// </summary>
        public abstract T Entity { get; set; }

        /// <summary>
        /// Gets the name of the item: the text shown.
        /// </summary>
        public virtual string Name
        {
            get { return null; }
        }
    }
}
