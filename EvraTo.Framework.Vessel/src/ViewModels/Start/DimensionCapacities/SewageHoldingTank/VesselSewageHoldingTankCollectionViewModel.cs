/*
 * Holds, loads, edits and saves the tank rows for one vessel. RefreshItems loads the rows for
 * _vesselId. Delete only marks a row IsDeleted, and the non-deleted rows feed the totals, the
 * count and the footer visibility, which are recomputed after load, delete and update. Save first
 * removes rows that were deleted without ever being stored, then sends every remaining entity,
 * deleted ones included, to the service. RaiseExternalCommandChanges lets the owning screen
 * refresh its commands whenever this collection raises command changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.SewageHoldingTank
{
    public class VesselSewageHoldingTankCollectionViewModel : BaseEditableCollection<VesselSewageHoldingTankViewModel>
    {
        #region Fields Declarations

        /// <summary>
        /// A public delegate field rather than an event; the owner adds to it with += and Cleanup
        /// clears it.
        /// </summary>
        public Action RaiseExternalCommandChanges;

        private string _vesselId;
        private bool _isFooterVisible;
        /// <summary>
        /// The totals have no setters; only UpdateAggregates writes them and raises their change
        /// notifications.
        /// </summary>
        private decimal _totalVolume;
        private decimal _totalWeight;
        private decimal _sewageHoldingTankCount;

        #endregion

        #region Properties

        public bool IsFooterVisible
        {
            get => _isFooterVisible;
            set => Set(() => IsFooterVisible, ref _isFooterVisible, value);
        }
        public decimal TotalVolume
        {
            get => _totalVolume;
        }
        public decimal TotalWeight
        {
            get => _totalWeight;
        }
        public decimal SewageHoldingTankCount
        {
            get => _sewageHoldingTankCount;
        }

        #endregion

        #region Constructors

        public VesselSewageHoldingTankCollectionViewModel(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            Refresh();
        }

        /// <summary>
        /// Design-time constructor: one sample row, with aggregates computed so the totals show in
        /// the designer.
        /// </summary>
        public VesselSewageHoldingTankCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            var size = 500;
            if (IsInDesignMode)
            {

                Add(new VesselSewageHoldingTankViewModel(new VesselSewageHoldingTank()
                {
                    VesId = "GLAS000001",
                    CompartName = "Compartment 1",
                    SpecificGravity = Convert.ToDecimal(0.93),
                    Volume = size,
                    Weight = Convert.ToDecimal(455.7)
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                UpdateAggregates();

            }
        }

        #endregion

        #region Context Menu

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
                {
                    new MenuItem
                    {
                        Label = "Remove",
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("RemoveGeometry"),
                    },
                };
        }

        #endregion

        #region Load Data

        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            // Starts as an empty list, so a cancelled request falls through with no rows added.
            var sewageHoldingTanks = new List<VesselSewageHoldingTank>();
            try
            {
                sewageHoldingTanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselSewageHoldingTank(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();

            }

            // A null or empty result adds nothing and leaves the selection alone.
            if (sewageHoldingTanks != null && sewageHoldingTanks.Any())
            {
                AddRange(sewageHoldingTanks.Select(x=> new VesselSewageHoldingTankViewModel(x, NavigationContext)).ToList());
                SelectedItem = Items.FirstOrDefault();
            }
            // Runs even when nothing was loaded; with no live rows the totals are zero and the
            // footer is hidden.
            UpdateAggregates();
            SetFooterVisibility();
        }

        #endregion

        #region Execute Command CallBacks

        /// <summary>
        /// A soft delete: the row stays in Items so Save can still send stored rows. IsDuplicate is
        /// cleared because deleted rows are left out of duplicate checks.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
                SelectedItem.IsDuplicate = false;
                SelectedItem = null;
                SetFooterVisibility();
                UpdateAggregates();
                RaiseCommandChanges();
            }
        }

        #endregion

        #region Update Call Back

        protected override void UpdateItem(VesselSewageHoldingTankViewModel item)
        {
            // New rows that lack a vessel id receive this collection's id.
            if (item != null && string.IsNullOrWhiteSpace(item.VesId))
            {
                item.VesId = _vesselId;
            }
            SetFooterVisibility();
            UpdateAggregates();
        }

        #endregion

        #region Cancel

        protected override void Cancel(VesselSewageHoldingTankViewModel item, IDictionary<string, object> oldValues)
        {
            // The values from oldValues are applied back to the row before the dirty flag is reset.
            if (item != null && oldValues != null)
            {
                foreach (var oldValue in oldValues)
                {
                    // The property is looked up by name through reflection; unknown or read-only
                    // names are skipped silently.
                    var property = item.GetType().GetProperty(oldValue.Key);
                    if (property != null && property.CanWrite)
                    {
                        property.SetValue(item, oldValue.Value);
                    }
                }
            }
            // The dirty flag is cleared even when no old values were given.
            item?.ClearIsDirty();
        }

        #endregion

        #region Validate

        protected override bool ValidateItem(VesselSewageHoldingTankViewModel sewageHoldingTankEntity, IDictionary<string, object> oldValues)
        {
            if (sewageHoldingTankEntity != null && !sewageHoldingTankEntity.IsDeleted)
            {
                if (Items.Any())
                {
                    // A row is a duplicate when another non-deleted row has the same CompartName
                    // by ordinal, case-sensitive comparison. "Tank A" and "tank a" do not clash,
                    // but two null names do.
                    sewageHoldingTankEntity.IsDuplicate = Items.Any(x => x != sewageHoldingTankEntity && !x.IsDeleted && string.Equals(x.CompartName, sewageHoldingTankEntity.CompartName));
                }
                return sewageHoldingTankEntity.Validate();
            }

            // Null or deleted rows report invalid.
            return false;
        }

        #endregion

        #region Create

        public override object Create()
        {
            // New rows start with the vessel id already set.
            return new VesselSewageHoldingTankViewModel(NavigationContext)
            {
                VesId = _vesselId
            };
        }
        #endregion

        #region Methods

        protected override void RaiseCommandChanges()
        {
            RaiseExternalCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }

        private void SetFooterVisibility()
        {
            IsFooterVisible = Items != null && Items.Any(x => !x.IsDeleted);
        }

        public async Task<bool> Save()
        {
            // Must run before the request so that rows deleted before they were ever stored are
            // not sent.
            SetSave();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<List<VesselSewageHoldingTank>> response = null;
            try
            {
                // Every remaining row's Entity is sent, including rows marked deleted.
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselSewageHoldingTank(new List<VesselSewageHoldingTank>(Items.Select(x=>x.Entity).ToList()), false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            
            // Any non-null response counts as success; a cancelled request leaves it null and
            // returns false without an alert.
            if(response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Tank details saved successfully.");
                return true;
            }
            
            return false;

        }

        private void SetSave()
        {
            // ToList takes a snapshot, because Items is changed inside the loop.
            var newDeletes = Items.Where(x => x.VshId == null && x.IsDeleted).ToList();
            foreach (var item in newDeletes)
            {
                item.Cleanup();
                Items.Remove(item);
            }
        }

        private void UpdateAggregates()
        {
            if (Items != null)
            {
                // Null values count as zero. For example, live rows of 500 and null plus a deleted
                // row of 200 give a TotalVolume of 500.
                _totalVolume = Convert.ToDecimal(Items.Where(x => !x.IsDeleted).Select(y => y.Volume.GetValueOrDefault()).Sum());
                _totalWeight = Convert.ToDecimal(Items.Where(x => !x.IsDeleted).Select(y => y.Weight.GetValueOrDefault()).Sum());
                // The count is stored as a decimal.
                _sewageHoldingTankCount = Items.Where(x => !x.IsDeleted).Count();
                RaisePropertyChanged(() => TotalVolume);
                RaisePropertyChanged(() => TotalWeight);
                RaisePropertyChanged(() => SewageHoldingTankCount);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Drops the owner's callback so later command changes no longer reach that screen.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
