/*
 * Loads and shows the work orders linked to one eform history record in a dialog titled Links.
 * RefreshAsync takes the record from its parameter and then runs three steps in order: it loads
 * the vessel header for the record's vessel, fetches the linked work order history through the
 * planned maintenance service, and sets LinksCount from the loaded list. Every step reads the
 * record held in _eformDetail. Each load step raises the busy counter only for its own duration.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Eforms
{
    public class EformLinkedShowDialogViewModel : BaseNavigationViewModel
    {
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailHistoryViewModel> _lilnkedWorkOrderHistoryList;
        /// <summary>
        /// SetCount derives this from LinkedWorkOrderHistoryList. It is reset to zero on each
        /// refresh that has a record, so it never keeps a count from an earlier load.
        /// </summary>
        private int _linksCount;
        private EformHistory _eformDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public SpecialisedObservableCollection<LinkedWorkOrderDetailHistoryViewModel> LinkedWorkOrderHistoryList
        {
            get => _lilnkedWorkOrderHistoryList;
            set => Set(() => LinkedWorkOrderHistoryList, ref _lilnkedWorkOrderHistoryList, value);
        }

        public int LinksCount
        {
            get => _linksCount;
            set => Set(() => LinksCount, ref _linksCount, value);
        }

        public EformHistory EformDetail
        {
            get => _eformDetail;
            set => Set(() => EformDetail, ref _eformDetail, value);
        }

        public EformLinkedShowDialogViewModel()
            : base("Links", "Links", null)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not an EformHistory leaves the previous record in place, so a
            // refresh with null reloads the record already held. If no record was ever set,
            // nothing loads.
            ExtractParameter(parameter);
            if (_eformDetail != null)
            {
                // The header is awaited before the work orders, so the two loads run one after the
                // other, not together.
                await GetVesselHeaderDetail();
                await SetLinkedWorkOrderDetails();

                // The count comes from the list after loading. If nothing was returned, the list
                // is empty.
                SetCount();
            }
        }

        private void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is EformHistory)
            {
                EformDetail = parameter as EformHistory;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is built once and reused. Later refreshes only change its
            // VesselId and reload it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Any exception is swallowed. The busy counter is always lowered once the refresh
            // ends.
            AddIsBusy();
            try
            {
                VesselHeaderDetail.VesselId = _eformDetail.VesId;
                await VesselHeaderDetail.RefreshDetail();
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task SetLinkedWorkOrderDetails()
        {
            // A blank EformHistoryId skips the load. The old list stays, and SetCount then
            // recounts that old list.
            if (_eformDetail != null && !string.IsNullOrWhiteSpace(_eformDetail.EformHistoryId))
            {
                AddIsBusy();

                var cancellationToken = this.GetCurrentCancellationToken();
                // Starts as an empty list, so a cancelled call, which leaves this value untouched,
                // ends with an empty list rather than null. Any other exception passes out of
                // RefreshAsync after the busy counter is lowered, and the list is then not
                // replaced.
                var response = new System.Collections.Generic.List<LinkedWorkOrderDetailHistoryResponse>();
                var request = GetVesModuleAssociationDetailRequestForWO();

                try
                {
                    response = await VMService.DataService.VesselPMSService.GetLinkedWorkOrderHistoryDetails
                                   (request, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Reset to not busy
                    RemoveIsBusy();
                }

                // The list is replaced on every load; an empty or null response leaves it empty.
                LinkedWorkOrderHistoryList = new SpecialisedObservableCollection<LinkedWorkOrderDetailHistoryViewModel>(NavigationContext);
                if (response != null && response.Any())
                {
                    // Each row is given the record's vessel id along with its response data.
                    LinkedWorkOrderHistoryList.AddRange(response.Select(wo => new LinkedWorkOrderDetailHistoryViewModel(wo, NavigationContext) { VesselId = _eformDetail.VesId }));
                }
            }
        }

        /// <summary>
        /// Needs _eformDetail to be non-null, because RelatedId reads it without a null check; the
        /// only caller checks this first. The request pairs the eform history table as source with
        /// the work order detail table as related table, under the linked work order association
        /// type. It is keyed by the eform history id as RelatedId, with IsSource false.
        /// </summary>
        private VesModuleAssociationDetail GetVesModuleAssociationDetailRequestForWO()
        {
            return new VesModuleAssociationDetail
            {
                VesId = _eformDetail?.VesId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.EFORM_HISTORY),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WORK_ORDER_DETAIL),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LINKED_WORKORDER),
                RelatedId = _eformDetail.EformHistoryId,
                IsSource = false
            };
        }

        private void SetCount()
        {
            LinksCount = 0;
            // Example: a list of three rows gives LinksCount 3, and a null or empty list leaves it
            // at 0.
            if (LinkedWorkOrderHistoryList?.Any() == true)
            {
                LinksCount += LinkedWorkOrderHistoryList.Count();
            }
        }

        public override void Cleanup()
        {
            // The fields are cleared directly rather than through the properties, so no change
            // notifications are raised during teardown.
            if (_vesselHeaderDetail != null) { _vesselHeaderDetail.Cleanup(); _vesselHeaderDetail = null; }
            if (_lilnkedWorkOrderHistoryList != null) { _lilnkedWorkOrderHistoryList.Cleanup(); _lilnkedWorkOrderHistoryList = null; }
            if (_eformDetail != null) { _eformDetail = null; }
            base.Cleanup();
        }
    }
}
