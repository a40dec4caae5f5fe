/*
 * Loads a vessel's damaged-goods order lines into an editable grid of landing-item view models and
 * reports edits and selection changes through OnDamagedGoodUpdated. RefreshItems gets the lines
 * from the vessel PMS service, stamps each one with the vessel id and the DamagedGoods source, and
 * wraps it. Any line already present in the addedDamagedGoods list is then selected and locked,
 * and the values entered earlier are copied onto it. Last, every item records its dirty-tracking
 * starting point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    public class DamagedGoodsEditableCollection : BaseEditableCollection<DamagedGoodLandingItemDetailViewModel>
    {
        /// <summary>
        /// This is a public field rather than an event, and Cleanup clears it.
        /// </summary>
        public Action OnDamagedGoodUpdated;
        private string _vesselId;
        private List<LandingFormItemDetailViewModel> _addedDamagedGoods;
        /// <summary>
        /// The addedDamagedGoods list holds the lines already on the landing form, and RefreshItems
        /// matches them to loaded lines by OrderLineId.
        /// </summary>
        public DamagedGoodsEditableCollection(INavigationContext navigationContext, string vesselId, List<LandingFormItemDetailViewModel> addedDamagedGoods) : base(navigationContext)
        {
            _vesselId = vesselId;
            _addedDamagedGoods = addedDamagedGoods;
        }

        /// <summary>
        /// In this design-time constructor the vessel id stays null, so RefreshItems never calls
        /// the service.
        /// </summary>
        public DamagedGoodsEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            { }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            List<LandingFormItemDetail> result = null;
            try
            {
                // A blank vessel id skips the call, which leaves result null, so nothing is added.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.VesselPMSService.GetDamagedGoodsOrderLines(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // These lines change the returned contract objects before they are wrapped, so
                // every view model sees the DamagedGoods source.
                result.ForEach(item =>
                {
                    item.VesId = _vesselId;
                    item.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.DamagedGoods);
                    item.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.DamagedGoods);
                });
                // Field edits and selection changes both raise the same owner callback.
                AddRange(result.Select(good => new DamagedGoodLandingItemDetailViewModel(good, NavigationContext, false)
                {
                    ExternalChanges = RaiseOnDamagedGoodUpdated,
                    SelectionChanged = RaiseOnDamagedGoodUpdated
                }));
            }
            if (Items != null && Items.Any())
            {
                if (_addedDamagedGoods != null && _addedDamagedGoods.Any())
                {
                    foreach (var item in Items)
                    {
                        // If addedDamagedGoods holds two entries with the same OrderLineId, only
                        // the first one is copied.
                        var incorrectItem = _addedDamagedGoods.FirstOrDefault(x => x.OrderLineId == item.OrderLineId);
                        if (incorrectItem != null)
                        {
                            // Disabling selection keeps the user from unselecting a line that is
                            // already on the form. The copied quantity, package, reason, weight
                            // and volume then restore what was entered earlier.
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
                // This runs after the copied values are set, so the starting point it records
                // already includes them.
                Items.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        /// <summary>
        /// The owner is notified before the base class commits the update.
        /// </summary>
        protected override void UpdateItem(DamagedGoodLandingItemDetailViewModel item)
        {
            RaiseOnDamagedGoodUpdated();
            base.UpdateItem(item);
        }

        /// <summary>
        /// A non-null item decides by its own Validate, and oldValues is not consulted for it.
        /// </summary>
        protected override bool ValidateItem(DamagedGoodLandingItemDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        private void RaiseOnDamagedGoodUpdated()
        {
            if (OnDamagedGoodUpdated != null)
            {
                OnDamagedGoodUpdated();
            }
        }

        public override void Cleanup()
        {
            // Clearing the callback before base cleanup drops this collection's reference to its
            // owner.
            OnDamagedGoodUpdated = null;
            base.Cleanup();
        }
    }
}
