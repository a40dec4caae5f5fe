/*
 * Keeps the editable list of defect specifications for one screen, numbering each new row and
 * notifying a single listener whenever rows are added or updated. No items are loaded by refresh,
 * so rows come only from Create or from outside.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SpecificationDetailCollectionViewModel : BaseEditableCollection<DefectSpecificationViewModel>
    {
        public Action SpecificationChanged;

        /// <summary>
        /// Zero until the first Create, which then seeds it from the current item count; after that
        /// it only grows.
        /// </summary>
        private int _sequenceNumber;

        public SpecificationDetailCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Returns an already completed task, so a refresh loads nothing and leaves the current
            // rows untouched.
            return Task.FromResult<DefectSpecification>(null);
        }

        public override object Create()
        {
            AddIsDirty();
            // Continues numbering after the rows already present: with 3 rows the first new one
            // gets 4, the next 5; with no rows the first gets 1.
            if (_sequenceNumber == 0)
                _sequenceNumber = ItemsCount;
            _sequenceNumber++;
            // The listener is told before the new row object exists, so it cannot see that row
            // yet.
            if (SpecificationChanged != null)
            {
                SpecificationChanged();
            }
            return new DefectSpecificationViewModel(new DefectSpecification(), NavigationContext) { SequenceNumber = _sequenceNumber };
        }

        protected override void UpdateItem(DefectSpecificationViewModel SelectedItem)
        {
            if (SpecificationChanged != null)
            {
                SpecificationChanged();
            }
        }

        protected override bool ValidateItem(DefectSpecificationViewModel item, IDictionary<string, object> oldValues)
        {
            // A non-null item decides its own validity; only a null item falls back to the base
            // rule.
            if (item != null)
            {
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        public override void Cleanup()
        {
            // Dropping the delegate releases the listener so it is no longer called after cleanup.
            if (SpecificationChanged != null)
            {
                SpecificationChanged = null;
            }
            base.Cleanup();
        }
    }
}
