/*
 * Wraps an item of any type with a selection flag for a multi-select drop-down and calls the
 * OnSelected callback whenever that flag changes.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class MultiSelectDropdownWrapper<T> : BaseViewModel
    {
        #region Callbacks

        private T _item;
        private bool _isSelected;
        /// <summary>
        /// Public delegate field, not a notifying property; it is called with no arguments, so the
        /// handler must read IsSelected itself to learn the new state.
        /// </summary>
        public Action OnSelected;

        #endregion

        #region Constructors

        public MultiSelectDropdownWrapper()
        {
        }

        public MultiSelectDropdownWrapper(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        #endregion

        #region Properties
        public T Item
        {
            get { return _item; }
            set { Set(() => Item, ref _item, value); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                // Fires for both selecting and deselecting, but only on an actual change.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnSelected != null)
                    {
                        OnSelected();
                    }
                }
            }
        }
        #endregion
        public override void Cleanup()
        {
            if (OnSelected != null)
            {
                OnSelected = null;
            }

            // Resets the item through the field, so no PropertyChanged is raised for it.
            _item = default(T);

            base.Cleanup();
        }
    }
}
