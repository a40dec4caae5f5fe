/*
 * Holds the editable ballast tank rows for one vessel and keeps their totals. Deleting a row only
 * flags it as deleted. At save time, flagged rows that were never stored, meaning they have no
 * VtbId, are dropped. The remaining rows, including flagged stored ones, are sent in one request.
 * Total volume, total weight and count are recomputed over unflagged rows after loading, editing
 * and deleting. Changes to commands are passed to the owner through RaiseExternalCommandChanges.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BallastTank
{
    public class VesselBallastCollectionViewModel : BaseEditableCollection<VesselTankBallDetailsViewModel>
    {
        private bool _isFooterVisible = false;
        /// <summary>
        /// Set by the owning screen and cleared in Cleanup; it is invoked before the base command
        /// refresh.
        /// </summary>
        public System.Action RaiseExternalCommandChanges;
        public bool IsFooterVisible
        {
            get
            {
                return _isFooterVisible;
            }
            set
            {
                Set(() => IsFooterVisible, ref _isFooterVisible, value);
            }
        }

        private string _vesselId;

        public VesselBallastCollectionViewModel(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            // Loading starts at construction, so _vesselId must be set first.
            Refresh();
        }
        private decimal _totalVolume;
        public decimal TotalVolume { get { return _totalVolume; } }

        private decimal _totalWeight;
        public decimal TotalWeight { get { return _totalWeight; } }

        private decimal _ballastTankCount;
        public decimal BallastTankCount { get { return _ballastTankCount; } }
        public VesselBallastCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            // 1000 * 98000 = 98,000,000, which is within int range, so the constant compiles.
            const int weightAmt = 1000 * 98000;
            const int volAmt = 10000;
            if (IsInDesignMode)
            {
                Add(new VesselTankBallDetailsViewModel(new VesselTankBallDetails { VesId = "GLAS000001", VtbCompart = "Compartment 1", VtbSg = volAmt, VtbVolume = volAmt, VtbWeight = weightAmt }, NavigationContext.DesignContext()));
                UpdateAggregates();
            }

        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem> {
                    new MenuItem
                    {
                        Label = "Remove",
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16
                    }
                };
        }

        public override object Create()
        {
            return new VesselTankBallDetailsViewModel(NavigationContext);
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // The row stays in Items with the flag set, so a stored row's deletion can travel
                // in the save request.
                SelectedItem.VtbDeleted = true;
                // Deleted rows are excluded from duplicate checks, so their own flag is cleared
                // too.
                SelectedItem.IsDuplicate = false;
                SelectedItem = null;
                SetFooterVisibility();
                UpdateAggregates();
                RaiseCommandChanges();
            }
        }

        protected override void UpdateItem(VesselTankBallDetailsViewModel item)
        {
            if (item != null)
            {
                // New rows get the collection's vessel id; a row that already has one keeps it.
                if (string.IsNullOrWhiteSpace(item.VesId))
                {
                    item.VesId = _vesselId;
                }
            }
            SetFooterVisibility();
            UpdateAggregates();
        }

        protected override void Cancel(VesselTankBallDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // Only the dirty flag is reset here; oldValues is not applied back to the row.
                item.ClearIsDirty();
            }

        }

        protected override bool ValidateItem(VesselTankBallDetailsViewModel ballastTankEntity, IDictionary<string, object> oldValues)
        {
            // Null or deleted rows always fail validation.
            if (ballastTankEntity != null && !ballastTankEntity.VtbDeleted)
            {
                if (Items != null && Items.Any())
                {
                    // A live row with a null compartment matches no other row here. The match is
                    // exact and case-sensitive.
                    ballastTankEntity.IsDuplicate = Items.Any(x => !x.Equals(ballastTankEntity) && !x.VtbDeleted && x.VtbCompart != null && x.VtbCompart.Equals(ballastTankEntity.VtbCompart));
                }
                // For example, if two live rows both read "Tank A", validating one marks it
                // duplicate. The other row's flag changes only when it is validated itself.
                return ballastTankEntity.Validate();
            }
            return false;
        }

        private void SetFooterVisibility()
        {
            // Shown when at least one row is not deleted. Three rows with all three deleted hides
            // it, as does an empty list.
            if (Items != null && Items.Any() && (Items.Count() != Items.Where(x => x.VtbDeleted == true).Count()))
            {
                IsFooterVisible = true;
            }
            else
            {
                IsFooterVisible = false;
            }

        }

        public async Task<bool> Save()
        {
            // Must run before the request is built, or deleted rows that were never stored would
            // be sent.
            SetSave();
            AddIsBusy();
            // Any earlier token is released before a new one is made for this call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<List<VesselTankBallDetails>> response = null;
            var request = new VesselTankBallastRequest()
            {
                BallTankDetails = Items.Select(x => x.Entity).ToList(),
                RefetchAfterSave = false
            };
            try
            {
                // Only cancellation is caught; other exceptions propagate after the finally block
                // clears the busy state.
                response = await VMService.DataService.SSMarineAPI.SaveVesselTankBall(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Ignore and do not process the response
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Tank details saved successfully.");
                return true;
            }

            return false;
        }

        private void SetSave()
        {
            // Rows with no VtbId were never stored, so deleting them only needs local removal.
            var removedItems = Items.Where(x => x.VtbId == null && x.VtbDeleted == true).ToList();
            foreach (var item in removedItems)
            {
                // Each removed row is cleaned up before it leaves the list.
                item.Cleanup();
                Items.Remove(item);
            }
        }

        private void UpdateAggregates()
        {
            if (Items != null)
            {
                // A null volume or weight counts as 0. Rows of 10000 and null volume, one deleted
                // at 500, give a total of 10000.
                _totalVolume = Convert.ToDecimal(Items.Where(x => x.VtbDeleted == false).Sum(y => y.VtbVolume ?? 0));
                _totalWeight = Convert.ToDecimal(Items.Where(x => x.VtbDeleted == false).Sum(y => y.VtbWeight ?? 0));
                // The int count is widened to decimal to fit the field.
                _ballastTankCount = Items.Where(x => x.VtbDeleted == false).Count();
                // The fields bypass the property setters, so change notifications are raised here
                // by hand.
                RaisePropertyChanged(() => TotalVolume);
                RaisePropertyChanged(() => TotalWeight);
                RaisePropertyChanged(() => BallastTankCount);
            }
        }

        protected override void RaiseCommandChanges()
        {
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }

            base.RaiseCommandChanges();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            List<VesselTankBallDetails> ballastTanks = new List<VesselTankBallDetails>();
            try
            {
                // If cancelled, the list stays empty and no rows are added, but the totals below
                // are still recomputed.
                ballastTanks = await VMService.DataService.SSMarineAPI.GetVesselTankBallList(_vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (ballastTanks != null && ballastTanks.Any())
            {
                // Stored rows become row view models sharing this collection's navigation context.
                AddRange(ballastTanks.Select(x => new VesselTankBallDetailsViewModel(x, NavigationContext)).ToList());
                // The first row is selected after a load.
                SelectedItem = Items.FirstOrDefault();
                // The footer is only updated when rows came back from the service.
                SetFooterVisibility();
            }

            UpdateAggregates();
        }

        public override void Cleanup()
        {
            if (RaiseExternalCommandChanges != null)
            {
                // Dropping the callback means the owning screen is no longer invoked after
                // cleanup.
                RaiseExternalCommandChanges = null;
            }

            base.Cleanup();
        }

    }
}
