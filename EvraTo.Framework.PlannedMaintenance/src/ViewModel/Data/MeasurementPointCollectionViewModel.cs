/*
 * Manages the measurement points of a CBM task as a selectable, soft-deletable collection. Each
 * point view model reports selection and value changes back through callbacks set in the
 * constructor; selection changes recompute the IsAllSelected flag and command states, and value
 * changes are forwarded to the MeasurementPointVauesChanges callback. Deleting flags selected
 * points IsDeleted instead of removing them, so MappedCount, the number of non-deleted points, is
 * recomputed after deletes as well as on every collection change. Points are supplied at
 * construction or through Create; RefreshItems loads nothing.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MeasurementPointCollectionViewModel : BaseEditableCollection<CBMTaskParameterValueViewModel>
    {
        public Action SelectionChanged;
        public Action MeasurementPointVauesChanges;

        private int _mappedCount;
        private bool _isAllSelected;

        /// <summary>
        /// Count of points not flagged IsDeleted, kept current by CalculateItemsCount.
        /// </summary>
        public int MappedCount { get => _mappedCount; set => Set(() => MappedCount, ref _mappedCount, value); }
        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                // Set returns true only when the value really changes, so assigning the same value
                // does not re-apply the selection to every item.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    SelectAllParts();
                }
            }
        }

        public MeasurementPointCollectionViewModel(INavigationContext context, List<CBMTaskParameterValue> measurementPoints) : base(context)
        {
            if (measurementPoints != null)
            {
                // Each point is wrapped with false as its third argument and wired so selecting it
                // refreshes the all-selected state and editing its values raises
                // MeasurementPointVauesChanges.
                AddRange(measurementPoints.Select(x => new CBMTaskParameterValueViewModel(NavigationContext, x, false)
                {
                    SelectionChanged = OnSelectedMeasurementPointsChanged,
                    ParamterValuesChanged = RaiseParamterValuesChanged
                }));
            }
        }

        /// <summary>
        /// The id argument is ignored; internal callers pass null.
        /// </summary>
        private void RaiseParamterValuesChanged(string id)
        {
            MeasurementPointVauesChanges?.Invoke();
        }

        /// <summary>
        /// Select all the parts and raise the relevant commands with respect to parts selection
        /// </summary>
        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    // Applied to every item, deleted ones included.
                    Items.ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }

            // Command states are refreshed even when there are no items.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Mehtod to call on Selection of measurmenet point
        /// </summary>
        private void OnSelectedMeasurementPointsChanged()
        {
            // Writes the backing field rather than the property so SelectAllParts is not triggered
            // and the individual choices are not overwritten. Deleted points are ignored: with two
            // selected points and one deleted, unselected point the flag becomes true, and an
            // empty collection also yields true.
            _isAllSelected = !Items.Where(x => !x.IsSelected && !x.IsDeleted).Any();
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the number of items in the collection
        /// </summary>
        private void CalculateItemsCount()
        {
            // Deleted points stay in Items, so this count can be lower than Items.Count; null
            // Items gives 0.
            MappedCount = Items != null ? Items.Count(x => !x.IsDeleted) : 0;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            CalculateItemsCount();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // Completes at once: the contents come only from the constructor and Create.
            await Task.FromResult<CBMTaskParameterValueViewModel>(null);
        }

        /// <summary>
        /// Method to create new CBMTaskParameterValueViewModel to add in the Collection
        /// </summary>
        public override object Create()
        {
            // A point created here has only the selection callback wired.
            return new CBMTaskParameterValueViewModel(NavigationContext, false, false)
            {
                SelectionChanged = OnSelectedMeasurementPointsChanged
            };
        }

        /// <summary>
        /// Check if we can Delete the measurement points
        /// </summary>
        protected override bool CanDelete()
        {
            // Delete is enabled as soon as any item is selected.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        protected override void UpdateItem(CBMTaskParameterValueViewModel item)
        {
            // Runs the base Update, then raises MeasurementPointVauesChanges with a null id.
            base.Update(item);
            RaiseParamterValuesChanged(null);
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<CBMTaskParameterValueViewModel> items)
        {
            base.OnCollectionRangeChanged(action, items);
            CalculateItemsCount();
        }

        /// <summary>
        /// Method to delete the measurements points
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (Items != null && Items.Any(x => x.IsSelected))
            {
                // Soft delete: selected points are flagged IsDeleted and stay in the collection,
                // so no collection-changed event recomputes MappedCount and it is recalculated
                // explicitly next.
                Items.Where(x => x.IsSelected).ToList().ForEach(x => x.IsDeleted = true);
            }
            CalculateItemsCount();
            RaiseParamterValuesChanged(null);
        }

        public override void Cleanup()
        {
            // Releases the owner's callbacks before base cleanup so the collection keeps no
            // reference to them.
            if (SelectionChanged is not null)
            {
                SelectionChanged = null;
            }

            if (MeasurementPointVauesChanges is not null)
            {
                MeasurementPointVauesChanges = null;
            }

            base.Cleanup();
        }
    }
}
