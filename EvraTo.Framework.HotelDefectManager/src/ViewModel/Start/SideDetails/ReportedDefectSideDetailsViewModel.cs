/*
 * Loads and holds the detail panel for one reported hotel defect on a vessel: the defect's current
 * details, its report work order, the spares mapped to it, and earlier closed defects for the same
 * component. GetDetails loads in three stages because later calls depend on earlier results.
 * Fix-type attributes come first, then history, defect details and work order in parallel, then
 * spares using the work order's id. Each loader brackets its service call with the busy indicator
 * and treats cancellation as a missing result. Reset clears the loaded content for reuse, while
 * Cleanup releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using HotelDefectWorkBasketResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse;
using HotelDefectWorkBasketRequest = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketRequest;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    public class ReportedDefectSideDetailsViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Fix-type attribute lookup used to turn a work order's FixTypeId into a readable name.
        /// </summary>
        private List<HotelDefectAttributeDetail> _defectFixedList;
        /// <summary>
        /// Defect handed in by the caller; its HdwId and PtrId key every request, and both Reset
        /// and Cleanup call Cleanup on it.
        /// </summary>
        private Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel _defect;
        private string _vesId;
        private List<HotelDefectComponentSpares> _sparesList;
        private HotelDefectReportWorkOrderViewModel _workOrderDetails;
        private Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel _selectedDefect;
        private SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel> _defectHistoryList;
        #endregion Fields

        #region Properties
        public List<HotelDefectComponentSpares> SparesList
        {
            get { return _sparesList; }
            set { Set(() => SparesList, ref _sparesList, value); }
        }

        public HotelDefectReportWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        public Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel SelectedDefect
        {
            get { return _selectedDefect; }
            set { Set(() => SelectedDefect, ref _selectedDefect, value); }
        }

        public SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel> DefectHistoryList
        {
            get { return _defectHistoryList; }
            set { Set(() => DefectHistoryList, ref _defectHistoryList, value); }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// This constructor is needed before GetDetails is used, because every loader dereferences
        /// _defect.
        /// </summary>
        public ReportedDefectSideDetailsViewModel(INavigationContext context, Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel entity, string VesselId)
            : base(context)
        {
            _defect = entity;
            _vesId = VesselId;
        }

        /// <summary>
        /// Designer-only constructor; outside design mode it leaves _defect null and shows no
        /// sample data.
        /// </summary>
        public ReportedDefectSideDetailsViewModel()
            : base(Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext context = Default.NavigationContext.DesignContext();

                SelectedDefect = new Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel(
                    new Common.Model.Marine.HDM.HotelDefectWorkBasketResponse()
                    {
                        HotelDefectNumber = "CP/01/17",
                        DueDate = new DateTime(2018, 8, 4),
                        CabinName = "1001",
                        DepartmentShortCode = "ELEC",
                        DepartmentName = "Electrical",
                        EquipmentName = "Nespresso",
                        DefectDescription = "Coffee Machine Not Working",
                        SiteTypeDescription = "Not Working",
                        Priority = "Must Be Done",
                        StatusDescription = "Open",
                        PlannedFor = "At Sea",
                        PlannedForId = "GLAS00000010",
                        CrewFirstName = "Alex A",
                        CrewLastName = "Morgan"
                    }, context);

                SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel> defectHistoryList = new SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel>
                {
                    new HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse() {
                        HotelDefectNumber = "CP/01/17",
                        CabinName = "Cabin1001",
                        EquipmentName = "Nespresso",
                        DefectDescription = "Coffee Machine Not Working",
                        SiteTypeDescription = "Not Working",
                        DueDate = new DateTime(2018, 8, 4),
                        StatusDescription = "Open",
                        StatusShortCode = "O",
                        WorkDoneDate = new DateTime(2018, 8, 4),
                        CrewFirstName = "Sam",
                        CrewLastName = "Taylor"
                    }, Default.NavigationContext.DesignContext())
                };
                DefectHistoryList = defectHistoryList;
            }
        }
#endregion Ctor

        #region Methods
        /// <summary>
        /// Each stage swallows cancellation, so a cancelled token does not stop GetDetails, and the
        /// later stages still run with the same token.
        /// </summary>
        public async Task GetDetails(System.Threading.CancellationToken token)
        {
            // Must finish before GetWorkOrderDetails reads _defectFixedList to fill FixedType.
            await GetDefectFixedList(token);

            await Task.WhenAll(
                GetDefectHistoryDetails(token),
                GetDefectDetailAsync(token),
                GetWorkOrderDetails(token)
                );

            // Runs last because the request reads WorkOrderDetails.HrwId, which
            // GetWorkOrderDetails always sets.
            await GetSparesUsageList(token);
        }

        private async Task GetDefectFixedList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            var lookupCodes = new List<HotelDefectAttribute>();
            lookupCodes.Add(HotelDefectAttribute.FixTypes);
            try
            {
                // On cancellation the field keeps its previous value, which may be null;
                // GetWorkOrderDetails then leaves FixedType unset.
                _defectFixedList = await VMService.DataService.VesselHDMService.GetHotelDefectAttribute(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetWorkOrderDetails(System.Threading.CancellationToken cancellationToken)
        {
            AddIsBusy();
            HotelDefectReportWorkOrder response = null;
            try
            {
                response = await VMService.DataService.VesselHDMService.GetHotelDefectRWDForEdit(
                    new GetHotelDefectRWDForEditRequest() { VesselId = _vesId, HdwId = _defect.HdwId }, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty response still yields an empty work order model, so
            // WorkOrderDetails is never null after this method.
            if (response != null)
                WorkOrderDetails = new HotelDefectReportWorkOrderViewModel(response, NavigationContext);
            else
                WorkOrderDetails = new HotelDefectReportWorkOrderViewModel(NavigationContext);
            if (WorkOrderDetails != null
                && !string.IsNullOrWhiteSpace(WorkOrderDetails.FixTypeId)
                && _defectFixedList != null
                && _defectFixedList.Any(x => x.HdaId == WorkOrderDetails.FixTypeId))
            {
                // The first attribute whose HdaId equals FixTypeId supplies the name; for example,
                // FixTypeId "A" with attributes {"A","Replaced"} and {"B","Repaired"} gives
                // FixedType "Replaced".
                WorkOrderDetails.FixedType = _defectFixedList.Where(x => x.HdaId == WorkOrderDetails.FixTypeId).FirstOrDefault().AttributeName;
            }
        }

        private async Task GetSparesUsageList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            // Cleared first so the view never shows spares left over from a previously loaded
            // defect while the request runs.
            SparesList = null;
            var request = new HotelDefectComponentSparesRequest()
            {
                HdwId = _defect.HdwId,
                PtrId = _defect.PtrId,
                VesselId = _vesId,
                HrwId = WorkOrderDetails.HrwId
            };

            try
            {
                // A cancelled request leaves SparesList null rather than empty.
                SparesList = await VMService.DataService.VesselHDMService.GetMappedComponentSpareDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetDefectDetailAsync(System.Threading.CancellationToken token)
        {
            Common.Model.Marine.HDM.HotelDefectWorkBasketResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetHotelDefectDetailById(_vesId, _defect.HdwId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // If the request is cancelled, the previous SelectedDefect stays in place.
            if (response != null)
            {
                SelectedDefect = new Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel(response, NavigationContext);
            }
        }

        private async Task GetDefectHistoryDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            var request = new HotelDefectWorkBasketRequest()
            {
                VesselId = _vesId,
                ComponentId = _defect.PtrId,
                Status = new List<string> { EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Closed) }
            };
            List<HotelDefectWorkBasketResponse> history = null;
            try
            {
                history = await VMService.DataService.VesselHDMService.GetHotelDefectHistory(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (history != null && history.Any())
            {
                // The defect being shown is removed, so it is not listed as its own history; only
                // the first matching entry is dropped. For example, three closed entries, one with
                // the current HdwId, leave two in the list.
                var currentDefect = history.FirstOrDefault(x => x.HdwId == _defect.HdwId);
                if (currentDefect != null)
                {
                    history.Remove(currentDefect);
                }
                DefectHistoryList = new SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel>(
                    NavigationContext,
                    history.Select(x => new HotelDefectWorkBasketResponseViewModel(x, NavigationContext)));
            }
            else
            {
                // Null, empty or cancelled results all produce an empty collection, so the view
                // always has a non-null list to bind.
                DefectHistoryList = new SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// Reset cleans up the loaded child models but keeps the references, while emptying the
        /// collections so the instance can be filled again.
        /// </summary>
        public void Reset()
        {
            if (SelectedDefect != null)
                SelectedDefect.Cleanup();
            if (WorkOrderDetails != null)
                WorkOrderDetails.Cleanup();
            if (_defect != null)
                _defect.Cleanup();
            if (DefectHistoryList != null)
            {
                DefectHistoryList.CleanupItems();
                DefectHistoryList.Clear();
            }
            if (SparesList != null)
                SparesList.Clear();
        }
        public override void Cleanup()
        {
            if (_selectedDefect != null)
            {
                _selectedDefect.Cleanup();
                _selectedDefect = null;
            }
            if (_defect != null)
            {
                _defect.Cleanup();
            }
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }
            if (_defectHistoryList != null)
            {
                // Unlike Reset, the whole collection is cleaned up and dropped rather than
                // emptied.
                _defectHistoryList.Cleanup();
                _defectHistoryList = null;
            }
            if (SparesList != null)
            {
                // The list is emptied and then cleared through the property setter, so bindings
                // are notified during teardown.
                SparesList.Clear();
                SparesList = null;
            }
            base.Cleanup();
        }
        #endregion Methods
    }
}
