using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A view model over a model object, without the save and delete workflow of <see cref="BaseEntityWrapper{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of the wrapped model.</typeparam>
    public abstract class BaseWrapper<T> : BaseViewModel
    {
        private T _entity;

        /// <summary>
        /// Creates a wrapper without model.
        /// </summary>
        protected BaseWrapper()
        {
        }

        /// <summary>
        /// Creates a wrapper for a model.
        /// </summary>
        protected BaseWrapper(T entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// Creates a wrapper in a navigation context.
        /// </summary>
        protected BaseWrapper(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Creates a wrapper for a model in a navigation context.
        /// </summary>
        protected BaseWrapper(T entity, INavigationContext navigationContext)
            : base(navigationContext)
        {
            _entity = entity;
        }

        /// <summary>
        /// Gets or sets the wrapped model.
        /// </summary>
        public virtual T Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }
    }
}
