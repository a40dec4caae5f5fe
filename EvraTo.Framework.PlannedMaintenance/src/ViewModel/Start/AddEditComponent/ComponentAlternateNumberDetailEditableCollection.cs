/*
 * Editable list of alternate-number details for a component, in which each new item receives the
 * owner's change callback. Deletions mark the list dirty, and each update revalidates the item and
 * then calls the owner's callback. Validation flags an item as a duplicate when another live item
 * shares its alternate number id. RefreshItems loads nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class ComponentAlternateNumberDetailEditableCollection : BaseEditableCollection<ComponentAlternateNumberDetailViewModel>
    {
        /// <summary>
        /// The owner's callback, passed to each created item and raised after each update; it is
        /// cleared in Cleanup.
        /// </summary>
        private System.Action _valueChanged;

        public ComponentAlternateNumberDetailEditableCollection(INavigationContext navigationContext, System.Action raiseValuesChanged) 
            : base(navigationContext)
        {
            _valueChanged = raiseValuesChanged;
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Completes at once without touching Items.
            return Task.FromResult<ComponentAlternateNumberDetailViewModel>(null);
        }

        public override object Create()
        {
            return new ComponentAlternateNumberDetailViewModel(new ComponentAlternateNumberDetail(), NavigationContext, _valueChanged);
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // An item with a VadId is only flagged Deleted and stays in Items, while one
                // without a VadId is removed outright; both paths mark the collection dirty.
                if (!string.IsNullOrWhiteSpace(SelectedItem.VadId))
                {
                    SelectedItem.Deleted = true;
                }
                else
                {
                    Remove(SelectedItem);
                }
                AddIsDirty();
            }
        }

        protected override bool CanDelete()
        {
            return Items != null && SelectedItem != null;
        }

        protected override bool ValidateItem(ComponentAlternateNumberDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // An item is a duplicate when another non-deleted item, not equal to it, has the
                // same non-blank AlternateNumberId. For example, with A holding X, a deleted B
                // holding X and C being checked with X, A matches and C is a duplicate; without A,
                // C is not.
                item.IsDuplicate = Items.Any(x => !x.Deleted && !x.Equals(item) && !string.IsNullOrWhiteSpace(x.AlternateNumberId) && x.AlternateNumberId.Equals(item.AlternateNumberId));
                return item.Validate();
            }
            // A null item always fails validation.
            return false;
        }

        protected override void Cancel(ComponentAlternateNumberDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if(item != null)
            {
                // Cancelling only cleans up the item; oldValues is not used to restore anything
                // here.
                item.Cleanup();
            }
        }

        protected override void UpdateItem(ComponentAlternateNumberDetailViewModel item)
        {
            // The result is ignored; validation runs here so IsDuplicate is brought up to date
            // before the owner is notified.
            ValidateItem(item, null);
            RaiseValueChanged();
        }

        private void RaiseValueChanged()
        {
            if (_valueChanged != null)
            {
                _valueChanged();
            }
        }

        public override void Cleanup()
        {
            // The callback is dropped before the base cleanup, so later calls to RaiseValueChanged
            // do nothing.
            _valueChanged = null;
            base.Cleanup();
        }
    }
}
