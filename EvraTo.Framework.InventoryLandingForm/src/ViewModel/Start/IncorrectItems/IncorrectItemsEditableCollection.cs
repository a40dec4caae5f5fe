/*
 * Loads a vessel's incorrect-item order lines into an editable list of detail rows, then restores
 * the rows that were already added earlier so they show as selected and locked. RefreshItems
 * fetches the lines, stamps each one with the vessel and its source, and wraps each in a row view
 * model. The row's selection-changed and external-change callbacks both raise
 * OnIncorrectItemUpdated, so the owner hears about every edit. After that, rows matching earlier
 * additions get their values copied back, and dirty tracking is started on every row last of all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.IncorrectItems
{
    public class IncorrectItemsEditableCollection : BaseEditableCollection<LandingIncorrectItemDetailViewModel>
    {
        #region Public Properties 
        /// <summary>
        /// Action to fire when the incorrect items collection has been updated
        /// </summary>
        public Action OnIncorrectItemUpdated;
        #endregion

        #region Parameters

        private string _vesselId;
        /// <summary>
        /// Rows chosen in an earlier pass are matched to fetched lines by OrderLineId; when this is
        /// null or empty, nothing is restored.
        /// </summary>
        private List<LandingFormItemDetailViewModel> _addedIncorrectItems;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext">Context for navigation</param>
        /// <param name="vesselId">Vessel id</param>
        /// <param name="addedIncorrectItems">Incorrect items already added</param>
        public IncorrectItemsEditableCollection(INavigationContext navigationContext, string vesselId, List<LandingFormItemDetailViewModel> addedIncorrectItems)
            : base(navigationContext)
        {
            _vesselId = vesselId;
            _addedIncorrectItems = addedIncorrectItems;
        }

        public IncorrectItemsEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
             
            }
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Refresh the items
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>Task of Work</returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            List<LandingFormItemDetail> result = null;
            try
            {
                // A blank vessel id skips the fetch, so result stays null and no rows are added.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.VesselPMSService.GetIncorrectItemsOrderLines(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy marker is always removed, even after a cancelled or failed fetch; after
                // a cancel, result stays null and the list is left unchanged.
                RemoveIsBusy();
            }           

            if (result != null && result.Any())
            {
                result.ForEach(item =>
                {
                    // Every fetched line gets the vessel id and the Vessel source key and
                    // description before wrapping, whatever the service returned for them.
                    item.VesId = _vesselId;
                    item.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.Vessel);
                    item.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Vessel);
                });
                // False is passed as isStartMarkingDirty, and SetStartMarkDirty is called on every
                // row only at the end, after restored values have been copied in.
                this.AddRange(result.Select(good => new LandingIncorrectItemDetailViewModel(good, this.NavigationContext, false)
                {
                    ExternalChanges = RaiseOnIncorrectItemUpdated,
                    SelectionChanged = RaiseOnIncorrectItemUpdated
                }));               
            }

            if (Items != null && Items.Any())
            {
                if (_addedIncorrectItems != null && _addedIncorrectItems.Any())
                {
                    foreach(var item in Items)
                    {
                        // Only the first earlier row with the same OrderLineId is used; a fetched
                        // line with no match keeps its fetched values.
                        LandingFormItemDetailViewModel incorrectItem = _addedIncorrectItems.FirstOrDefault(x => x.OrderLineId == item.OrderLineId);
                        if (incorrectItem != null)
                        {
                            // Selection is turned off for a restored row, so an item that was
                            // already added cannot be unselected here. Its quantity, package,
                            // reason, weight and volume are copied over before it is marked
                            // selected.
                            item.IsSelectionEnabled = false;
                            item.LandingQuantity = incorrectItem.LandingQuantity;
                            item.PackageNumber = incorrectItem.PackageNumber;
                            item.MlaIdLandingReason = incorrectItem.MlaIdLandingReason;
                            item.SelectedLandingReason = incorrectItem.SelectedLandingReason;
                            item.Weight = incorrectItem.Weight;
                            item.Volume = incorrectItem.Volume;
                            item.SetIsSelected(true);
                        }
                    }
                }

                // Dirty tracking starts for every row, restored or not, only once all the values
                // have been set.
                Items.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        /// <summary>
        /// Override the update item to raise the incorrect item updated action
        /// </summary>
        /// <param name="item"></param>
        protected override void UpdateItem(LandingIncorrectItemDetailViewModel item)
        {
            // The owner is notified before the base update, so it can re-check its commands on
            // every item update.
            RaiseOnIncorrectItemUpdated();
            base.UpdateItem(item);
        }

        /// <summary>
        /// Validate the line
        /// </summary>
        /// <param name="item">Item need to validated</param>
        /// <returns>true or false</returns>
        protected override bool ValidateItem(LandingIncorrectItemDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // A non-null row is checked by its own Validate and oldValues is ignored; only a
                // null item falls back to the base check.
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// When no handler is attached, raising is a no-op.
        /// </summary>
        private void RaiseOnIncorrectItemUpdated()
        {
            if (OnIncorrectItemUpdated != null)
            {
                OnIncorrectItemUpdated();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The handler is cleared before base cleanup, so this collection stops holding a
            // reference to the owner's method.
            OnIncorrectItemUpdated = null;
            base.Cleanup();
        }
        #endregion
    }
}
