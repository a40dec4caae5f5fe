#region Using

using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

#endregion Using

namespace EvraTo.Framework.Common.Module.ViewModel
{
    /// <summary>
    /// Parent view model of multi select dropdown
    /// </summary>
    /// <typeparam name="TEntity">Entity type of derived view model which can be appended with this view model to get behavior of multi select dropdown</typeparam>
    public class MultiSelectDropdownItemViewModel<TEntity> : BaseViewModel
    {
        #region Private Variables
        private bool _isSelected;
        /// <summary>
        /// Separate from IsSelected so an item can be shown but made unselectable; it starts false,
        /// so callers must enable it explicitly.
        /// </summary>
        private bool _isSelectionEnable;
        private TEntity _entity;
        #endregion Private Variables

        #region Properties
        /// <summary>
        /// Selection status
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Enablement of selectable status for current item
        /// </summary>
        public bool IsSelectionEnable
        {
            get
            {
                return _isSelectionEnable;
            }
            set
            {
                Set(() => IsSelectionEnable, ref _isSelectionEnable, value);
            }
        }

        /// <summary>
        /// Entity applied to create model
        /// </summary>
        public TEntity Entity
        {
            get
            {
                return _entity;
            }
            set
            {
                // Change notification fires only when the new entity differs under the default
                // equality comparer for TEntity.
                Set(() => Entity, ref _entity, value);
            }
        }
        #endregion Properties
    }
}
