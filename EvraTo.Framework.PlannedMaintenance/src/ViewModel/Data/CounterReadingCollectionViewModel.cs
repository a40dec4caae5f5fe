/*
 * Editable collection of component readings, filled from a supplied list or, in design mode, from
 * one sample reading. When an item is updated, the ReadingUpdated callback runs before the base
 * update, and validation is left entirely to each reading's own Validate method.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CounterReadingCollectionViewModel : BaseEditableCollection<ComponentReadingViewModel>
    {
        /// <summary>
        /// Public delegate field set by the owner; it is invoked with the changed reading and is
        /// cleared in Cleanup.
        /// </summary>
        public Action<ComponentReadingViewModel> ReadingUpdated;

        public CounterReadingCollectionViewModel(INavigationContext context, List<ComponentReadingViewModel> items) : base(context)
        {
            AddRange(items);
        }

        public CounterReadingCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new ComponentReadingViewModel());
            }
        }

        public override System.Threading.Tasks.Task RefreshItems(System.Threading.CancellationToken token) => null;

        protected override void UpdateItem(ComponentReadingViewModel item)
        {
            // Invoked before base.UpdateItem, so the subscriber sees the reading before the base
            // update handling runs.
            ReadingUpdated?.Invoke(item);
            base.UpdateItem(item);
        }

        protected override bool ValidateItem(ComponentReadingViewModel item, IDictionary<string, object> oldValues)
        {
            // The old values are not consulted; validity depends only on the reading's current
            // state.
            return item.Validate();
        }

        public override void Cleanup()
        {
            if (ReadingUpdated != null)
            {
                // Dropping the delegate releases the reference to the subscriber's target once
                // this collection is cleaned up.
                ReadingUpdated = null;
            }

            base.Cleanup();
        }
    }
}
