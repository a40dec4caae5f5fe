/*
 * Editable collection of alternative part number rows that belong to one vessel inventory item.
 * The runtime constructor keeps the inventory id, starts loading the alternative-type lookup from
 * the vessel service and wraps any supplied parts as rows. The parameterless constructor fills
 * sample types and rows, but only in design mode. New rows come from Create stamped with the
 * stored inventory id, and edits pass through ValidateItem, which flags a row that shares its type
 * id with another row before the row's own Validate decides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmAlternativePartCollectionViewModel : BaseEditableCollection<AlternativePartNumberViewModel> 
    {
        public HdmAlternativePartCollectionViewModel(INavigationContext context,List<AlternativePartNumber> alternativeParts, string vesselInventoryId ) : base(context)
        {
            _vesselInventoryId = vesselInventoryId;
            // The load is not awaited: the code before its first await runs now, and
            // AlternativeTypeList is filled later, after the constructor has returned.
            var alternativeTypes = GetAlternativeTypeList();

            // A null or empty list leaves the collection with no rows.
            if(alternativeParts != null && alternativeParts.Any())
                this.AddRange(alternativeParts.Select(x => new AlternativePartNumberViewModel(x, context)));
        }

        public HdmAlternativePartCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this constructor adds nothing and leaves the inventory id null,
            // so rows from Create would carry a null VivId.
            if (IsInDesignMode)
            {
                AlternativeTypeList = new List<MaintenanceAttributeLookupViewModel>()
                {
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup()
                    {
                        AttributeName="NATO",
                       AttributeId="SYST00000001"
                    },NavigationContext.DesignContext()),
                       new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup()
                    {
                        AttributeName="SKU",
                       AttributeId="SYST00000002"
                    },NavigationContext.DesignContext()),
                       new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup()
                    {
                        AttributeName="User Defined",
                       AttributeId="SYST00000003"
                    },NavigationContext.DesignContext()),
                };
            // The sample rows use MlaId values that match the sample AttributeIds above.
            Add(new AlternativePartNumberViewModel(new AlternativePartNumber()
                    {
                        MlaId="SYST00000001",
                        ApnValue="11"
                    },NavigationContext.DesignContext()));
                    Add(new AlternativePartNumberViewModel(new AlternativePartNumber()
                    {
                        MlaId="SYST00000002",
                        ApnValue="15"
                    },NavigationContext.DesignContext()));
            }
        }

        protected override void Cancel(AlternativePartNumberViewModel item, IDictionary<string, object> oldValues)
        {
            // The row's dirty flag is cleared before the base restores old values; a null row
            // skips this but still reaches the base call.
            if (item != null)
            {
                item.ClearIsDirty();
            }
            base.Cancel(item, oldValues);
        }
        private async Task GetAlternativeTypeList()
        {
            // The busy mark is removed in the finally block, whether the call succeeds, is
            // cancelled or throws. Any earlier token is released before a new one is made for this
            // load.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            List<MaintenanceAttributeLookup> alternatePartList = null;
            // Only cancellation is caught; any other error leaves the method once the finally
            // block has run.
            try
            {
                alternatePartList = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode> { DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.AlternativePartNo}, cancelToken);
                
            }
            catch (OperationCanceledException) { 
            }
            finally 
            {
                this.RemoveIsBusy();
            }
            // On cancellation the list stays null, and an empty result is treated the same way, so
            // in both cases the previous AlternativeTypeList is kept.
            if (alternatePartList != null && alternatePartList.Any())
            {
               AlternativeTypeList = alternatePartList.Select(x => new MaintenanceAttributeLookupViewModel(x, this.NavigationContext)).ToList();
            }
        }

        protected override void UpdateItem(AlternativePartNumberViewModel item)
        {
            // The full validation is run again with no old values, and its result is ignored.
            ValidateItem(item, null);
        }

        private string _vesselInventoryId;

        private List<MaintenanceAttributeLookupViewModel> _alternativeTypeList;
        public List<MaintenanceAttributeLookupViewModel> AlternativeTypeList
        {
            get { return _alternativeTypeList; }
            set
            {
                Set(() => AlternativeTypeList, ref _alternativeTypeList, value);
            }
        }
        
        public override object Create()
        {
            // A new row starts undeleted and tied to this collection's inventory item; its type
            // and value are left unset.
            return new AlternativePartNumberViewModel(new AlternativePartNumber()
            {
                IsDeleted=false,
                
                VivId = _vesselInventoryId

            }, NavigationContext);
        }

        protected override bool ValidateItem(AlternativePartNumberViewModel item, IDictionary<string, object> oldValues)
        {
            // Only the row being validated gets its flag updated. Example: rows A and B both have
            // MlaId X; validating B sets B.IsDuplicate to true, but A keeps its previous flag
            // until A itself is validated, and changing B to Y does not clear a flag already set
            // on A. Each call scans every row, so the cost grows with the row count.
            if (item != null)
            {
                
                // A row whose MlaId is null is compared without throwing.
                item.IsDuplicate = Items.Any(x => !x.Equals(item) && object.Equals(x.MlaId, item.MlaId));

                return item.Validate();
            }
            else
                return false;
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Refreshing completes at once without reloading, so the rows remain those given to
            // the constructor plus any edits.
            return Task.FromResult<AlternativePartNumberViewModel>(null);
        }

        public override void Cleanup()
        {
            // The list is cleared and then set to null through the property, so bound views are
            // notified before the base cleanup runs.
            if (AlternativeTypeList != null)
            {
                AlternativeTypeList.Clear();
                AlternativeTypeList = null;
            }
            base.Cleanup();
        }
    }
}
