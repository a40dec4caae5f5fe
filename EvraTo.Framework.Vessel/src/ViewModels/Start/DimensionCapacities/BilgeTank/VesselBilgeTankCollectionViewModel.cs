#region References
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BilgeTank
{
    /// <summary>
    /// VesselBilgeTankCollectionViewModel
    /// </summary>
    public class VesselBilgeTankCollectionViewModel : BaseEditableCollection<VesselTankBilgeDetailsViewModel>
    {
        #region Fields
        /// <summary>
        /// Used to subscribe external changes for commands
        /// </summary>
        public Action RaiseExternalCommandChanges;

        private bool _isFooterVisible;

        private string _vesselId;

        private decimal _totalVolume;

        private decimal _totalWeight;

        private decimal _bilgeTankCount;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether IsFooterVisible.
        /// </summary>
        public bool IsFooterVisible
        {
            get
            {
                return this._isFooterVisible;
            }

            set
            {
                this.Set(() => this.IsFooterVisible, ref this._isFooterVisible, value);
            }
        }

        /// <summary>
        /// Gets Total Volume value.
        /// </summary>
        public decimal TotalVolume
        {
            get
            {
                return _totalVolume;
            }
        }

        /// <summary>
        /// Gets Total Weight
        /// </summary>
        public decimal TotalWeight
        {
            get
            {
                return _totalWeight;
            }
        }

        /// <summary>
        /// Gets Bilge Tank Count value.
        /// </summary>
        public decimal BilgeTankCount
        {
            get
            {
                return _bilgeTankCount;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel id</param>
        public VesselBilgeTankCollectionViewModel(INavigationContext context, string vesselId)
             : base(context)
        {
            _vesselId = vesselId;
            // Loading starts from the constructor, so _vesselId must be set before this call.
            Refresh();
        }

        /// <summary>
        /// Constructor for Design mode.
        /// </summary>
        public VesselBilgeTankCollectionViewModel()
            : base (EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            var totalVolume = 500;
            // Sample data is only added in the designer. At run time the parameterless constructor
            // leaves the list empty.
            if (IsInDesignMode)
            {
                Add(new VesselTankBilgeDetailsViewModel(new VesselTankBilgeDetails()
                { VesId = "GLAS000001", TbgCompart = "Compartment 1", TbgSg = 0.93M, TbgVolume = totalVolume, TbgWeight = 455.7M }, NavigationContext.DesignContext()));
                UpdateAggregates();
            }
        }
        #region ICommand

        /// <summary>
        /// Initializes the context menu.
        /// </summary>
        /// <returns>List of menu items</returns>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                #region Delete
                new MenuItem()
                {
                    Label = "Remove",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16,
                }
                #endregion
            };
        }

        /// <summary>
        /// Creates a new ViewModel item.
        /// </summary>
        /// <returns>The created ViewModel.</returns>
        public override object Create()
        {
            // Create and return an instance
            return new VesselTankBilgeDetailsViewModel(this.NavigationContext)
            {
                VesId = this._vesselId,
            };
        }
        /// <summary>
        /// Executes the delete command for the viewModel.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // Removal is a soft delete. The item stays in Items so Save can send the deletion.
                // Its duplicate flag is cleared because a deleted tank no longer takes part in
                // duplicate checks.
                SelectedItem.TbgDeleted = true;
                SelectedItem.IsDuplicate = false;
                // The selection is cleared before the footer and totals are recomputed, so the UI
                // stops showing the removed tank as current.
                SelectedItem = null;
                SetFooterVisibility();
                UpdateAggregates();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// This method is called when the data of a viewModel must be updated
        /// </summary>
        /// <param name="item">The viewModel</param>
        protected override void UpdateItem(VesselTankBilgeDetailsViewModel item)
        {
            // Items created outside Create may lack a vessel id, so one is filled in from this
            // screen's vessel before the aggregates are refreshed.
            if (item != null && String.IsNullOrWhiteSpace(item.VesId))
            {
                item.VesId = this._vesselId;
            }
            SetFooterVisibility();
            UpdateAggregates();
        }

        /// <summary>
        /// This method is called when a modification must be cancelled
        /// </summary>
        /// <param name="item">The viewModel</param>
        /// <param name="oldValues">The old values of modified properties</param>
        protected override void Cancel(VesselTankBilgeDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // Only the dirty flag is cleared here. The oldValues are not applied back onto the
                // item.
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// This method is called when the data of a viewModel must be validated
        /// before calling Update
        /// </summary>
        /// <param name="bilgeTankEntity">The viewModel</param>
        /// <param name="oldValues">The old values of modified properties</param>
        /// <returns>True if validation succeeds</returns>
        protected override bool ValidateItem(VesselTankBilgeDetailsViewModel bilgeTankEntity, IDictionary<string, object> oldValues)
        {
            // Deleted or null items always fail validation, and their duplicate flag is left
            // untouched.
            if (bilgeTankEntity != null && !bilgeTankEntity.TbgDeleted)
            {
                if (Items != null && Items.Any())
                {
                    // A tank is a duplicate when another live tank, other than itself, has an
                    // equal TbgCompart. Deleted tanks never count, so removing one of two clashing
                    // tanks lets the survivor pass on its next validation.
                    bilgeTankEntity.IsDuplicate = Items.Any(x => !x.Equals(bilgeTankEntity)
                                                                && !x.TbgDeleted
                                                                && Equals(x.TbgCompart, bilgeTankEntity.TbgCompart));
                }
                // The duplicate flag is set before Validate runs, so the item's own validation can
                // take it into account.
                return bilgeTankEntity.Validate();
            }
            return false;
        }

        /// <summary>
        /// This method enables/ disables the footer area
        /// </summary>
        private void SetFooterVisibility()
        {
            if (Items != null && Items.Any())
            {
                // The footer is hidden when every remaining item is soft-deleted. For example,
                // with 3 items of which 3 are deleted, the counts match and the footer is hidden.
                // With 3 items and 2 deleted, it is shown.
                if (Items.Count() == Items.Count(x => x.TbgDeleted))
                {
                    IsFooterVisible = false;
                }
                else
                {
                    IsFooterVisible = true;
                }
            }
            else
            {
                IsFooterVisible = false;
            }
        }

        /// <summary>
        /// This method is called when a modification of bilge tank must be saved
        /// </summary>
        public async Task<bool> Save()
        {
            // Unsaved deleted tanks must be pruned before the request is built, or they would be
            // sent as new rows.
            SetSave();
            AddIsBusy();

            // Any earlier pending operation is released before a fresh token is taken, so a second
            // Save gets its own cancellation token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<List<VesselTankBilgeDetails>> response = null;
            VesselTankBilgeRequest request = new VesselTankBilgeRequest() { BilgeTankDetails = Items.Select(x => x.Entity).ToList(), RefetchAfterSave = false };
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselBilgeTanks(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response means the call was cancelled (the exception is swallowed above), so
            // no success message is shown and false is returned.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Tank details saved successfully.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method sets the modifications before saving
        /// </summary>
        private void SetSave()
        {
            // Tanks that were added and then removed before ever being saved have no TbgId, so
            // they are dropped locally instead of being sent to the service. Saved tanks that were
            // removed stay in the list with TbgDeleted set, so the request carries the deletion.
            var newDeletedItems = Items.Where(x => x.TbgId == null && x.TbgDeleted).ToList();
            foreach (var item in newDeletedItems)
            {
                item.Cleanup();
                this.Items.Remove(item);
            }
        }

        #endregion

        /// <summary>
        /// Updates aggregates
        /// </summary>
        private void UpdateAggregates()
        {
            if (Items != null)
            {
                // The totals skip deleted tanks and treat a missing volume or weight as 0. For
                // example, live volumes of 500, null and 120 give a total of 620.
                _totalVolume = Convert.ToDecimal(Items.Where(x => !x.TbgDeleted).Sum(y => y.TbgVolume.GetValueOrDefault()));
                _totalWeight = Convert.ToDecimal(Items.Where(x => !x.TbgDeleted).Sum(y => y.TbgWeight.GetValueOrDefault()));
                _bilgeTankCount = Items.Where(x => !x.TbgDeleted).Count();
                // These properties have no setters, so changes must be announced explicitly here
                // for the bindings to update.
                RaisePropertyChanged(() => TotalVolume);
                RaisePropertyChanged(() => TotalWeight);
                RaisePropertyChanged(() => BilgeTankCount);
            }
        }

        /// <summary>
        /// Raises the commmand changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // External listeners are notified before the base command refresh.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the items.
        /// </summary>
        /// <param name="token">The token.</param>
        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();

            List<VesselTankBilgeDetails> bilgeTanks = new List<VesselTankBilgeDetails>();
            try
            {
                // If the load is cancelled, bilgeTanks keeps its empty initial list, and nothing
                // is added.
                bilgeTanks = await VMService.DataService.SSMarineAPI.GetVesselBilgeTank(_vesselId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The footer is only updated when tanks were returned. The aggregates are always
            // recomputed, so an empty or cancelled load still raises zero totals.
            if (bilgeTanks != null && bilgeTanks.Any())
            {
                AddRange(bilgeTanks.Select(x => new VesselTankBilgeDetailsViewModel(x, NavigationContext)).ToList());
                // The first loaded tank is selected so the list opens with a current item.
                SelectedItem = Items.FirstOrDefault();
                SetFooterVisibility();
            }
            UpdateAggregates();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseExternalCommandChanges != null)
            {
                // The external callback is dropped so this view model no longer holds a reference
                // to its subscriber after cleanup.
                RaiseExternalCommandChanges = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
