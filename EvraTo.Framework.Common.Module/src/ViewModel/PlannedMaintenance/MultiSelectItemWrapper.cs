/*
 * Wraps an item with selection and enabled state for multi-select lists. Setting IsSelected
 * through its property marks the view model dirty and calls OnSelected. UnselectItem and
 * SetSelectItem change the state silently, sending only the property-changed notice.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class MultiSelectItemWrapper<T> : BaseViewModel
    {
        public Action OnSelected;

        private T _item;
        private bool _isSelected;
        private bool _isEnabled;
        public T Item
        {
            get => _item;
            set => Set(() => Item, ref _item, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Dirty marking and the callback run only when the value actually changes.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    AddIsDirty();
                    if (OnSelected != null)
                    {
                        OnSelected();
                    }
                }
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(() => IsEnabled, ref _isEnabled, value);
        }

        public void UnselectItem()
        {
            // Writing the field directly bypasses Set, so no dirty flag is set and OnSelected is
            // not called. Bound views still update through the raised notification.
            _isSelected = false;
            RaisePropertyChanged(() => IsSelected);
        }

        public void SetSelectItem()
        {
            _isSelected = true;
            RaisePropertyChanged(() => IsSelected);
        }

        public override void Cleanup()
        {

            if (OnSelected != null)
            {
                OnSelected = null;
            }

            base.Cleanup();
        }
    }
}
