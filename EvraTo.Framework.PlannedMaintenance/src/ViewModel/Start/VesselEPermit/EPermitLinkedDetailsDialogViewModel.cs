/*
 * Loads and counts the records linked to one vessel e-permit for a dialog: linked work order
 * history, linked JSA entries and linked work plannings, plus the vessel header. RefreshAsync
 * reads the vessel and permit ids from a navigation parameter into fields, then starts all four
 * loads at once. Each list load builds its request from those shared fields and replaces its list
 * only when its token was not cancelled. After every load finishes, SetCount adds the three list
 * sizes into LinksCount, and Cleanup tears down the lists and the header view model before the
 * base cleanup runs.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using DE = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using HelperEnums = EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using System.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit
{
    public class EPermitLinkedDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variable Declarations
        /// <summary>
        /// _vesselId and _permitId are set only by ExtractParameter and are read by every request
        /// builder below; a blank value in either one makes those builders return null.
        /// </summary>
        private string _vesselId = null;
        private string _permitId = null;
        private VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        private VesselEPermitResponse _ePermitResponse = null;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailHistoryViewModel> _linkedWorkOrderHistoryList = null;
        private SpecialisedObservableCollection<LinkedJsaDetailViewModel> _jsaList = null;
        private SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel> _workPlanningList = null;
        private int _linksCount = 0;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// The constructor takes no data; everything the dialog shows arrives later through the
        /// parameter passed to RefreshAsync.
        /// </summary>
        public EPermitLinkedDetailsDialogViewModel() : base("Links", "Links", null) { /* Do Nothing */ }
        #endregion

        #region PublicPropertiessssssssss
        /// <summary>
        /// Gets or set the headerDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or set EPermit Response
        /// </summary>
        public VesselEPermitResponse EPermitResponse
        {
            get { return _ePermitResponse; }
            set { Set(() => EPermitResponse, ref _ePermitResponse, value); }
        }

        /// <summary>
        /// Gets or sets the LinkedWorkOrderHistoryList
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkOrderDetailHistoryViewModel> LinkedWorkOrderHistoryList
        {
            get { return _linkedWorkOrderHistoryList; }
            set { Set(() => LinkedWorkOrderHistoryList, ref _linkedWorkOrderHistoryList, value); }
        }

        /// <summary>
        /// Linked JSA List. 
        /// </summary>
        public SpecialisedObservableCollection<LinkedJsaDetailViewModel> JSAList
        {
            get { return _jsaList; }
            set { Set(() => JSAList, ref _jsaList, value); }
        }

        /// <summary>
        /// Gets or set the work planning list
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel> WorkPlanningList
        {
            get { return _workPlanningList; }
            set { Set(() => WorkPlanningList, ref _workPlanningList, value); }
        }

        /// <summary>
        /// Gets or sets the number of links.
        /// </summary>
        public int LinksCount
        {
            // SetCount rewrites this after each completed refresh, so a value set from outside
            // lasts only until the next refresh.
            get { return _linksCount; }
            set { Set(() => LinksCount, ref _linksCount, value); }
        }
        #endregion

        #region Public Method(s)
        /// <summary>
        /// Refreshes the linked details.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public async override Task RefreshAsync(object parameter)
        {
            // If the parameter is not a PMSNavigationParameter, the ids from the previous refresh
            // stay in place and are used again.
            ExtractParameter(parameter);
            ReleaseCurrentCancelationToken();
            // The header load is the only one started without this token, so cancelling the token
            // does not stop it.
            CancellationToken token = CreateCurrentCancelationToken();
            // An exception other than cancellation from the work order, JSA or planning load makes
            // this await throw, and SetCount is then skipped; the header load never throws because
            // it catches everything.
            await Task.WhenAll(GetLinkedWorkOrderHistoryDetails(token),
                GetVesselHeaderDetail(),
                GetJSAList(token),
                GetLinkedWorkPlanningsList(token));
            // Runs only after every load has finished, so the count covers all three lists. A list
            // that came back empty is cleared, so it adds nothing to the count.
            SetCount();
        }

        /// <summary>
        /// Extract parameter.
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameter(object parameter)
        {
            if (parameter != null && (parameter is PMSNavigationParameter))
            {
                PMSNavigationParameter navParameter = parameter as PMSNavigationParameter;
                if (navParameter != null)
                {
                    _vesselId = navParameter.VesselId;
                    _permitId = navParameter.EPermitId;
                    // The response is replaced with whatever the parameter carries, even null, so
                    // a parameter without a response clears the one shown before.
                    EPermitResponse = navParameter.ePermitResponse;

                }
            }
        }
        /// <summary>
        /// header detail for a given vessel
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail()
        {
            #region 1. Debug and Check Operation
            // The header view model is created once and reused by later refreshes; only its
            // VesselId changes between calls.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            #endregion

            #region 2. Refresh vessel header detail
            try
            {
                // The id is assigned before the refresh so the header loads the vessel named by
                // this call's parameter.
                VesselHeaderDetail.VesselId = _vesselId;
                // Any exception from the refresh is swallowed. The busy marker added here is
                // removed either way.
                AddIsBusy();
                try { await VesselHeaderDetail.RefreshDetail(); }
                finally { RemoveIsBusy(); }
            }
            catch (Exception ) { }
            #endregion

        }

        private async Task GetLinkedWorkOrderHistoryDetails(CancellationToken token)
        {
            #region Debug and Check Operation
            // The busy marker is added before the request is built and removed in the finally
            // block, so each AddIsBusy here is matched by exactly one RemoveIsBusy whether the
            // call succeeds, is cancelled or throws.
            AddIsBusy();
            // Starting from an empty list means a cancelled call leaves response empty rather than
            // null.
            List<LinkedWorkOrderDetailHistoryResponse> response = new List<LinkedWorkOrderDetailHistoryResponse>();
            VesModuleAssociationDetail request = GetVesModuleAssociationDetailRequestForWO();
            #endregion

            #region Get LinkedWorkOrderHistoryDetails and Store values
            try
            {
                response = await VMService.DataService.VesselPMSService.GetLinkedWorkOrderHistoryDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            #endregion
            // The list is replaced unless the load was cancelled. A null or empty response gives
            // an empty list.
            if (!token.IsCancellationRequested)
            {
                // Each response row becomes a view model stamped with the current vessel id; a
                // response of three rows yields three entries, which SetCount later adds to
                // LinksCount.
                LinkedWorkOrderHistoryList = new SpecialisedObservableCollection<LinkedWorkOrderDetailHistoryViewModel>(NavigationContext, (response ?? new List<LinkedWorkOrderDetailHistoryResponse>()).Select(wo => new LinkedWorkOrderDetailHistoryViewModel(wo, NavigationContext) { VesselId = _vesselId }));

            }
        }

        /// <summary>
        /// Builds the work order link query for this permit: source table, related table and
        /// association type come from enum keys, RelatedId is the permit id and IsSource is false.
        /// Returns null unless both the permit id and the vessel id are non-blank.
        /// </summary>
        private VesModuleAssociationDetail GetVesModuleAssociationDetailRequestForWO()
        {
            if (!string.IsNullOrWhiteSpace(_permitId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new VesModuleAssociationDetail
                {
                    VesId = _vesselId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Ves_EPH),
                    RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.Table200_Ten_PlannedJob),
                    AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.Ephl_Lworders),
                    RelatedId = _permitId,
                    IsSource=false
                };
            }
            else
                return null;
           
        }

        #region Get Linked JSA List
        /// <summary>
        /// Gets the linked JSA list
        /// </summary>
        /// <returns></returns>
        private async Task GetJSAList(CancellationToken token)
        {
            #region Debug and Check
            AddIsBusy();
            // A null request (either id blank) skips the service call, so result stays null and
            // the list below is rebuilt empty.
            LinkedModuleDetailRequest request = GetLinkedModuleDetailRequest();
            List<LinkedJsaDetail> result = null;
            #endregion

            #region Get linked JSA details
            try
            {
                if(request != null)
                {
                    result = await VMService.DataService.VesselJSAService.GetLinkedJsaDetails(request, token);
                }
                

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            #endregion

            #region Fill JSAList
            if (!token.IsCancellationRequested)
            {
                JSAList = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext, (result ?? new List<LinkedJsaDetail>()).Select(jsa => new LinkedJsaDetailViewModel(jsa, NavigationContext) { VesselId = _vesselId }));
            }
            #endregion
        }

        /// <summary>
        /// Gets request
        /// </summary>
        /// <returns></returns>
        private LinkedModuleDetailRequest GetLinkedModuleDetailRequest()
        {
            // Here the permit id is the SourceId and the planned job table key is the SourceName,
            // with the other side named by RelatedToName; null is returned when either id is
            // blank.
            if (!string.IsNullOrWhiteSpace(_permitId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new LinkedModuleDetailRequest()
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Esec_Ephl),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Ven_ESecurity),
                    SourceId = _permitId,
                    SourceName = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.Table200_Ten_PlannedJob),
                    VesselId = _vesselId
                };
            }
            else
                return null;

        }
        #endregion

        /// <summary>
        /// Follows the same pattern as the JSA load: the call is skipped when the request is null,
        /// only cancellation is swallowed, and the list is rebuilt unless the token was cancelled.
        /// </summary>
        private async Task GetLinkedWorkPlanningsList(CancellationToken cancelToken)
        {
            #region 1. Debug and Check Operation 
            AddIsBusy();
            LinkedWorkPlanningDetailRequest request = GetLinkedWorkPlanningDetailRequest();
            List<LinkedWorkPlanningDetailResponse> response = null;
            #endregion

            #region 2. Get linked work plannings
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanning(request, cancelToken);

                }                
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            #endregion

            #region 3. Fill WorkPlanningList
            if (!cancelToken.IsCancellationRequested)
            {
                WorkPlanningList = new SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel>(
                    (response ?? new List<LinkedWorkPlanningDetailResponse>()).Select(x => new LinkedWorkPlanningDetailResponseViewModel(x, NavigationContext, false) { VesselId = _vesselId }));
            }
            #endregion
        }

        /// <summary>
        /// Ties the planning rows to the permit through LinkedPkId and the planned job table key,
        /// using the Ephl_Twp association type key; null is returned when either id is blank.
        /// </summary>
        private LinkedWorkPlanningDetailRequest GetLinkedWorkPlanningDetailRequest()
        {
            if (!string.IsNullOrWhiteSpace(_permitId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new LinkedWorkPlanningDetailRequest
                {
                    VesselId = _vesselId,
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Ephl_Twp),
                    LinkedPkId = _permitId,
                    LinkedTable = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.Table200_Ten_PlannedJob)
                };
            }
            else
                return null;

        }
        /// <summary>
        /// Sets the count.
        /// </summary>
        private void SetCount()
        {
            // Resetting to zero first keeps the count from growing across refreshes; for example 2
            // work orders, 0 JSAs and 3 plannings give 0 + 2 + 0 + 3 = 5. A list that is still
            // null, as before its first completed load or after Cleanup, adds nothing.
            LinksCount = 0;
            if (LinkedWorkOrderHistoryList != null && LinkedWorkOrderHistoryList.Any())
            {
                LinksCount += LinkedWorkOrderHistoryList.Count();
            }
            if (JSAList != null && JSAList.Any())
            {
                LinksCount += JSAList.Count();
            }
            if (WorkPlanningList != null && WorkPlanningList.Any())
            {
                LinksCount += WorkPlanningList.Count();
            }
                  
        }

        #region Dispose
        /// <summary>
        /// To clean all the managed and unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            #region Cleanup Collections
            // Fields are cleared directly rather than through the properties, so no change
            // notifications are raised during teardown.
            if (_jsaList != null)
            {
                _jsaList.Cleanup();
                _jsaList = null;
            }
            if (_linkedWorkOrderHistoryList != null)
            {
                _linkedWorkOrderHistoryList.Cleanup();
                _linkedWorkOrderHistoryList = null;
            }
            if (_workPlanningList != null)
            {
                _workPlanningList.Cleanup();
                _workPlanningList = null;
            }
            #endregion

            #region Cleanup ViewModels
            // The header view model is cleaned after the lists and before the base cleanup; a
            // later RefreshAsync would create a new header and new lists because both start from
            // null.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            #endregion

            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
