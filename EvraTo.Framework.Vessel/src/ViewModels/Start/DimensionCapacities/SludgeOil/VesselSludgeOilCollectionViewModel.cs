/*
 * Holds the sludge oil tank rows for one vessel, loaded from SSMarineAPI in RefreshItems. It keeps
 * total volume, total weight and the tank count over the rows not flagged deleted. Deleting a row
 * only sets TslDeleted. SetSave later drops deleted rows that never had a TslId; the rest, deleted
 * ones included, go in a single save request. ValidateItem marks a row as a duplicate when another
 * live row uses the same compartment name. RaiseExternalCommandChanges lets the owning screen
 * re-evaluate its own commands whenever this collection raises command changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.SludgeOil
{
    public class VesselSludgeOilCollectionViewModel : BaseEditableCollection<VesselTankSludgeOilDetailsViewModel>
    {
        #region Member Variables
        /// <summary>
        /// A public delegate field assigned by the owning view model. It is cleared in Cleanup.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        private bool _isFooterVisible;
        private string _vesselId;
        private decimal _totalVolume;
        private decimal _totalWeight;
        private decimal _sludgeOilTankCount;
        #endregion

        #region Public Properties
        public bool IsFooterVisible
        {
            get { return _isFooterVisible; }
            set { Set(() => IsFooterVisible, ref _isFooterVisible, value); }
        }
        public decimal TotalVolume
        {
            get { return _totalVolume; }
        }
        public decimal TotalWeight
        {
            get { return _totalWeight; }
        }
        public decimal SludgeOilTankCount
        {
            get { return _sludgeOilTankCount; }
        }
        #endregion

        #region Constructor and Destructors
        public VesselSludgeOilCollectionViewModel(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            // _vesselId is assigned first so that any load triggered by Refresh uses this vessel.
            Refresh();
        }
        public VesselSludgeOilCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            var volume = 500;

            if (IsInDesignMode)
            {
                Add(new VesselTankSludgeOilDetailsViewModel(new VesselTankSludgeOilDetails()
                {
                    VesId = "GLAS000001",
                    TslCompart = "Compartment 1",
                    TslSg = 0.93M,
                    TslVolume = volume,
                    TslWeight = 455.7M
                }, NavigationContext.DesignContext()
                ));
                // Fills the totals so the designer shows values for the sample row.
                UpdateAggregates();
            }
        }
        #endregion

        #region Private Methods
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem()
                {
                    Label = "Remove",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };
        }
        public async override Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            // If the request is cancelled, this empty list is kept and the collection stays as it
            // was, apart from recalculated aggregates.
            var sludgeOilTanks = new List<VesselTankSludgeOilDetails>();
            try
            {
                sludgeOilTanks = await VMService.DataService.SSMarineAPI.GetVesselSludgeOilTank(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (sludgeOilTanks != null && sludgeOilTanks.Any())
            {
                this.AddRange(sludgeOilTanks.Select(x => new VesselTankSludgeOilDetailsViewModel(x, NavigationContext)).ToList());
                // After a load, the first row is selected.
                SelectedItem = Items.FirstOrDefault(); 
            }

            UpdateAggregates();
            SetFooterVisibility();
        }        
        /// <summary>
        /// Soft delete: the row stays in Items, and only the totals and the footer stop counting
        /// it. It also loses its duplicate flag, and the selection is cleared so the same row
        /// cannot be deleted twice.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.TslDeleted = true;
                SelectedItem.IsDuplicate = false;
                SelectedItem = null;
                SetFooterVisibility();
                UpdateAggregates();
                RaiseCommandChanges();
            }
        }
        protected override void UpdateItem(VesselTankSludgeOilDetailsViewModel item)
        {
            // Rows with a blank vessel id are bound to this collection's vessel.
            if (item != null && string.IsNullOrWhiteSpace(item.VesId))
            {
                item.VesId = _vesselId;
            }
            SetFooterVisibility();
            UpdateAggregates();
        }
        protected override void Cancel(VesselTankSludgeOilDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // Only the dirty flag is cleared, so the row stops counting toward the owner's
                // CanSave unless it is new.
                item.ClearIsDirty();
            }
        }
        /// <summary>
        /// A row is a duplicate when another row that is not deleted has the same non-blank
        /// compartment name, compared case-sensitively. For example, if row A is "Tank 1", editing
        /// row B to "Tank 1" sets B.IsDuplicate; "tank 1" would not. The result comes from the
        /// row's own Validate. Null rows and deleted rows return false.
        /// </summary>
        protected override bool ValidateItem(VesselTankSludgeOilDetailsViewModel sludgeOilEntity, IDictionary<string, object> oldValues)
        {
            if (sludgeOilEntity != null && !sludgeOilEntity.TslDeleted)
            {
                if (Items.Any())
                {                    
                    sludgeOilEntity.IsDuplicate =
                    (
                        Items.Any(x => !x.Equals(sludgeOilEntity) && !x.TslDeleted && !string.IsNullOrWhiteSpace(x.TslCompart)
                        && x.TslCompart.Equals(sludgeOilEntity.TslCompart))
                    );
                }
                return (sludgeOilEntity.Validate());
            }
            return false;
        }
        public override object Create()
        {
            // New rows start already bound to the current vessel.
            return new VesselTankSludgeOilDetailsViewModel(NavigationContext)
            {
                VesId = _vesselId
            };
        }
        protected override void RaiseCommandChanges()
        {
            // The owner is notified before the base class raises its own command changes.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();
        }
        private void SetFooterVisibility()
        {
            // The footer shows only when at least one row is not deleted. For example, with 3 rows
            // of which 3 are deleted, the counts match and the footer hides.
            if (Items != null && Items.Any() && Items.Count() != Items.Count(x => x.TslDeleted))
            {
                IsFooterVisible = true;
            } else
            {
                IsFooterVisible = false;
            }
        }
        public async Task<bool> Save()
        {
            // Unsaved deleted rows are removed before the request is built, so they are never
            // sent.
            SetSave();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Each save gets a fresh cancellation token in place of the current one.
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<List<VesselTankSludgeOilDetails>> response = null;

            var request = new VesselTankSludgeOilRequest()
            {
                SludgeOilTankDetails = Items.Select(x => x.Entity).ToList(),
                RefetchAfterSave = false
            };
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselSludgeOilTank(request, cancelToken);                
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Success only means that a response arrived. Its contents are not inspected. A
            // cancelled request leaves response null and returns false.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Tank details saved successfully.");
                return true;
                
            }
            return false;
        }
        private void SetSave()
        {
            // Copied with ToList so that rows can be removed from Items while iterating. These are
            // rows flagged deleted that have no TslId.
            var delItems = Items.Where(x => x.TslId == null && x.TslDeleted).ToList();
            foreach(var i in delItems)
            {
                i.Cleanup();
                Items.Remove(i);
            }
        }
        private void UpdateAggregates()
        {
            if (Items != null)
            {
                // Null volumes and weights count as zero. For example, live volumes of 500 and
                // null give a total of 500.
                _totalVolume = Convert.ToDecimal(Items.Where(x => !x.TslDeleted).Select(y => y.TslVolume.GetValueOrDefault()).Sum());
                _totalWeight = Convert.ToDecimal(Items.Where(x => !x.TslDeleted).Select(y => y.TslWeight.GetValueOrDefault()).Sum());
                // The count is stored as a decimal, in the same form as the other aggregates.
                _sludgeOilTankCount = Items.Where(x => !x.TslDeleted).Count();
                RaisePropertyChanged(() => TotalVolume);
                RaisePropertyChanged(() => TotalWeight);
                RaisePropertyChanged(() => SludgeOilTankCount);
            }
        }        
        public override void Cleanup()
        {
			if (RaiseExternalCommandChanges != null)
			{
				// Dropping the delegate means the owner is no longer called back after cleanup.
				RaiseExternalCommandChanges = null;
			}
			base.Cleanup();
        }
        #endregion
    }
}
