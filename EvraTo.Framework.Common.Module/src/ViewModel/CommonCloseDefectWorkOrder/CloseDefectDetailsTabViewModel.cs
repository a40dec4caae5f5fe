/*
 * Loads and holds the data for a details tab used when closing a defect work order, then sends the
 * close request. The constructor stores the work order, vessel and COC identifiers and starts
 * InitialiseAsync. InitialiseAsync first fetches impact and off-hire attributes, off-hire types
 * and linked Hazocc records in parallel, and only then loads the editable work order, plus COC
 * details when approval details are shown. That order matters because the off-hire step after the
 * work order load reads the linked Hazocc records. Every load shares one cancellation token and
 * brackets its service call with AddIsBusy and RemoveIsBusy. CloseDefectWorkOrder posts the edited
 * entity and, on success, closes the VOI rating for the same work order.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using PosAttributeLookupCode = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PosAttributeLookupCode;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCloseDefectWorkOrder
{
    public partial class CloseDefectDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback supplied by the owner of this tab; Cleanup clears it so the tab no longer holds
        /// the owner's delegate.
        /// </summary>
        private Action ExternalChanges;
        private string _dwoId;
        private string _vesselId;
        /// <summary>
        /// When blank, GetDefectCOCDetails makes no call and DefectCOCDetails stays unset.
        /// </summary>
        private string _dwcId;
        /// <summary>
        /// Stays null when the service returns no linked records; OnOffhireRequired checks for null
        /// before reading it.
        /// </summary>
        private List<HazoccLinkResponseViewModel> _linkedHazocc;
        private bool _isApprovalDetailsVisible;
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;
        private PreviewReportedDefectWorkOrderViewModel _defectsDetails;
        private DefectReportWorkOrderViewModel _defectWorkOrderDetail;
        private List<DefectWorkOrderAttribute> _impactList;
        private List<DefectWorkOrderAttribute> _offHirePeriodList;
        private List<Lookup> _offHireTypeList;
        private DefectDetail _defectDetails;
        private string _systemAreaPath;
        private Framework.Common.ViewModel.SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel> _partsUsed;
        private string _symptomsObserved;
        private string _otherSymptomsObserved;
        private bool _showOtherSymptoms;


        /// <summary>
        /// InitialiseAsync is started but not awaited, so the constructor returns before any data
        /// arrives; each property raises its change notification as its own load completes.
        /// IsApprovalDetailsVisible is set before that call because InitialiseAsync reads it.
        /// </summary>
        public CloseDefectDetailsTabViewModel(INavigationContext context, string defectWorkOrderId, string vesId, string dwcId, bool isApprovalDetailsVisible, Action raiseCommandChanges) : base(context, "DETAILS", true, true)
        {
            ExternalChanges = raiseCommandChanges;
            _dwoId = defectWorkOrderId;
            _vesselId = vesId;
            _dwcId = dwcId;
            IsApprovalDetailsVisible = isApprovalDetailsVisible;
            InitialiseAsync();
        }
        public override async Task InitialiseAsync()
        {
            // The earlier token is released and a new one is taken, and every load in this run
            // receives that same token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // The three loads are independent of each other; WhenAll waits for all of them, and
            // each one catches its own cancellation, so a cancelled load does not stop the others.
            await Task.WhenAll(
                GetDropdownData(token),
                GetOffHireTypeList(token),
                GetLinkedHazoccDefectDetailsAsync(token)
                );
            // This second stage runs only after the first group has finished, so _linkedHazocc is
            // already filled when GetDefectReportWOForEdit reaches OnOffhireRequired.
            if (_isApprovalDetailsVisible)
            {
                await Task.WhenAll(
                GetDefectReportWOForEdit(token),
                GetDefectCOCDetails(token)
                );
            }
            else
            {
                await GetDefectReportWOForEdit(token);
            }

        }

        /// <summary>
        /// If the call is cancelled, cocDetail stays null and DefectCOCDetails keeps its previous
        /// value; the busy counter is still released in the finally block.
        /// </summary>
        private async Task GetDefectCOCDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_dwcId))
            {
                UpdateDefectCOCDetailsResponse cocDetail = null;
                AddIsBusy();
                try
                {
                    cocDetail = await VMService.DataService.VesselPMSService.GetDefectCOCDetailsResponse(_dwcId, _dwoId, _vesselId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (cocDetail != null)
                {
                    DefectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(cocDetail, NavigationContext, false);
                }
            }
        }
        /// <summary>
        /// A public entry point for callers that already hold the preview response. A null response
        /// leaves DefectsDetails, PartsUsed and the symptom text unchanged.
        /// </summary>
        public void SetDefectDetailForEdit(PreviewReportedDefectWorkOrder response)
        {
            if (response != null)
            {
                DefectsDetails = new PreviewReportedDefectWorkOrderViewModel(response, NavigationContext, false);
                if (response != null)
                {
                    UpdateDefectDetails(response);
                }
            }
        }
        /// <summary>
        /// PartsUsed is always replaced with a new collection, which is empty when there are no
        /// parts, so bindings get a non-null list. The symptom text is only overwritten when at
        /// least one symptom exists, otherwise the earlier text remains.
        /// </summary>
        private void UpdateDefectDetails(PreviewReportedDefectWorkOrder result)
        {
            if (result.PartsUsed != null && result.PartsUsed.Any())
            {
                PartsUsed = new Framework.Common.ViewModel.SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel>(NavigationContext, result.PartsUsed.Select(part => new DefectReportWorkOrderPartsUsedViewModel(part, NavigationContext)));
            }
            else
            {
                PartsUsed = new Framework.Common.ViewModel.SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel>(NavigationContext);
            }
            if (result.Symptoms != null && result.Symptoms.Any())
            {
                SetSymptoms(result.Symptoms);
            }
        }
        private void SetSymptoms(List<DefectReportWorkOrderSymptom> WorkOrderSymptoms)
        {
            // Descriptions are joined in service order; for example, symptoms "Leak" and "Noise"
            // give "Leak, Noise".
            this.SymptomsObeserved = string.Join(", ", WorkOrderSymptoms.Select(symptom => symptom.SymptomDescription).ToList());
            if (this.ShowOtherSymptoms)
            {
            }
        }

        /// <summary>
        /// Fetches the work order by _dwoId alone. The vessel id is then copied onto the new view
        /// model, because the fetched record is wrapped without it.
        /// </summary>
        private async Task GetDefectReportWOForEdit(CancellationToken token)
        {
            DefectReportWorkOrder reportWODetail = null;
            AddIsBusy();
            try
            {
                reportWODetail = await VMService.DataService.VesselServiceCoreAPI.GetDefectReportWOForEdit(_dwoId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (reportWODetail != null)
            {
                DefectWorkOrderDetail = new DefectReportWorkOrderViewModel(reportWODetail, NavigationContext, false) { VesselId = _vesselId };
                // The close-specific validations are added to each freshly built view model, and
                // SetStartMarkDirty is called on it before any off-hire link is set.
                DefectWorkOrderDetail.AddCloseWOValidations();
                DefectWorkOrderDetail.SetStartMarkDirty();
                // The link to an off-hire incident is only attempted when the loaded work order
                // requires off-hire.
                if (DefectWorkOrderDetail.IsOffHireRequired)
                {
                    OnOffhireRequired();
                }
            }
        }
        /// <summary>
        /// Both attribute groups come back in one request, and the results are split by matching
        /// each item's LookupCode against the description of the corresponding enum value. A group
        /// that is missing from the response leaves its list at its previous value, which is null
        /// on the first load.
        /// </summary>
        private async Task GetDropdownData(CancellationToken token)
        {
            var filterRequest = new List<DefectAttribute>();
            filterRequest.Add(DefectAttribute.IncidentImpact);
            filterRequest.Add(DefectAttribute.UnavailableDuration);
            List<DefectWorkOrderAttribute> filters = null;
            AddIsBusy();
            try
            {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (filters != null && filters.Any())
            {
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.IncidentImpact.GetDescription().ToString())))
                {
                    // The Where runs only after Any has found a non-blank match, and items with a
                    // null LookupCode are skipped.
                    ImpactList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.IncidentImpact.GetDescription().ToString())).ToList();
                }
                // Same split as for the impact group, this time for the unavailable duration
                // attributes that fill OffHirePeriodList.
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.UnavailableDuration.GetDescription().ToString())))
                {
                    OffHirePeriodList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.UnavailableDuration.GetDescription().ToString())).ToList();
                }
            }
        }

        /// <summary>
        /// On cancellation the assignment never runs, so OffHireTypeList keeps its previous value.
        /// </summary>
        private async Task GetOffHireTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                OffHireTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(new List<PosAttributeLookupCode>() { PosAttributeLookupCode.OffHireType }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Picks the first linked record whose CategoryId equals the off-hire incident key. For
        /// example, if the second and fourth records match, the second one is used. When nothing
        /// matches, LinkedOffhireIncident is left as it was.
        /// </summary>
        private void OnOffhireRequired()
        {
            if (DefectWorkOrderDetail != null && _linkedHazocc != null && _linkedHazocc.Any(x => x.CategoryId == HazOccReportCodes.OffhireIncident.GetKeyValue()))
            {
                DefectWorkOrderDetail.LinkedOffhireIncident = _linkedHazocc.FirstOrDefault(x => x.CategoryId == HazOccReportCodes.OffhireIncident.GetKeyValue());
            }
        }

        /// <summary>
        /// Makes no call when either id is blank, which leaves response null. A null or empty
        /// response leaves _linkedHazocc untouched.
        /// </summary>
        private async Task GetLinkedHazoccDefectDetailsAsync(CancellationToken token)
        {
            List<HazoccLinkResponse> response = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_dwoId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    LinkedHazoccListRequest request = new LinkedHazoccListRequest() { VesselId = _vesselId, RelatedToId = _dwoId, RelatedEntity = VesselModuleAssociationTable.DefectManager, VlkAssociationType = VesselModuleAssociationType.HAZOCC_DNCR.GetKeyValue() };
                    response = await VMService.DataService.VesselPMSService.GetLinkedHazoccDefectDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                _linkedHazocc = new List<HazoccLinkResponseViewModel>();
                // Each response is wrapped in its own view model, keeping the order the service
                // returned.
                _linkedHazocc.AddRange(response.Select(x => new HazoccLinkResponseViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Needs DefectWorkOrderDetail to be loaded first, because its Entity is what gets sent.
        /// Returns true only when a response arrives with OperationSuccess set; a cancelled call
        /// returns false.
        /// </summary>
        public async Task<bool> CloseDefectWorkOrder(CancellationToken token)
        {
            var dwoIds = new List<string>();
            dwoIds.Add(_dwoId);
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.CloseDefectWorkOrder(DefectWorkOrderDetail.Entity, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                // The VOI rating is only closed after the work order close succeeds. It is awaited
                // before returning, so the caller gets its result after both steps have run.
                await Task.WhenAll(CloseVoiRating(token));
            }
            return (response != null && response.OperationSuccess);
        }

        /// <summary>
        /// Builds a request for this work order under the DefectManager source, with a fixed reason
        /// text. The request is only sent when both the vessel id and the work order id are
        /// non-blank. The rating response is not part of CloseDefectWorkOrder's returned value.
        /// </summary>
        public async Task CloseVoiRating(CancellationToken token)
        {
            // The busy count is raised before the id check, and the finally block lowers it again
            // even when the check skips the call.
            AddIsBusy();
            var request = new EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex.CloseVoiRatingRequest
            {
                VlkModuleId = Data.Enumerations.VOISource.DefectManager.GetKeyValue(),
                SourceIds = new List<string>() { _dwoId },
                VesselId = _vesselId,
                Reason = "Defect work order closed."
            };
            UpdateResponse<EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex.CloseVoiRatingRequest> result;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_dwoId))
                {
                    result = await VMService.DataService.SSMarineAPI.CloseVoiRating(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Child view models get their own Cleanup before their references are dropped, while the
        /// plain lists are only nulled. The base Cleanup runs last, after this tab's own state has
        /// been released.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            if (DefectCOCDetails != null)
            {
                DefectCOCDetails.Cleanup();
                DefectCOCDetails = null;
            }
            if (DefectsDetails != null)
            {
                DefectsDetails.Cleanup();
                DefectsDetails = null;
            }
            if (_defectWorkOrderDetail != null)
            {
                DefectWorkOrderDetail.Cleanup();
                DefectWorkOrderDetail = null;
            }
            if (_partsUsed != null)
            {
                PartsUsed.Cleanup();
                PartsUsed = null;
            }
            if (_defectDetails != null)
            {
                DefectDetails = null;
            }
            if (_impactList != null)
            {
                ImpactList = null;
            }
            if (_offHirePeriodList != null)
            {
                OffHirePeriodList = null;
            }
            if (_offHireTypeList != null)
            {
                OffHireTypeList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Later calls such as CloseVoiRating read the same field, so a new value affects them;
        /// data that has already been loaded is not fetched again.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Only read by InitialiseAsync, so changing it after initialisation does not load or
        /// discard the COC details.
        /// </summary>
        public bool IsApprovalDetailsVisible
        {
            get { return _isApprovalDetailsVisible; }
            set
            {
                _isApprovalDetailsVisible = value;
                RaisePropertyChanged(() => IsApprovalDetailsVisible);
            }
        }

        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get { return _defectCOCDetails; }
            set
            {
                _defectCOCDetails = value;
                RaisePropertyChanged(() => DefectCOCDetails);
            }
        }

        public PreviewReportedDefectWorkOrderViewModel DefectsDetails
        {
            get { return _defectsDetails; }
            set
            {
                _defectsDetails = value;
                RaisePropertyChanged(() => DefectsDetails);
            }
        }

        /// <summary>
        /// Replaced on each work order load; CloseDefectWorkOrder sends the Entity of whatever
        /// instance is held here at the time of the call.
        /// </summary>
        public DefectReportWorkOrderViewModel DefectWorkOrderDetail
        {
            get { return _defectWorkOrderDetail; }
            set
            {
                _defectWorkOrderDetail = value;
                RaisePropertyChanged(() => DefectWorkOrderDetail);
            }
        }

        public List<DefectWorkOrderAttribute> ImpactList
        {
            get { return _impactList; }
            set
            {
                _impactList = value;
                RaisePropertyChanged(() => ImpactList);
            }
        }

        public List<DefectWorkOrderAttribute> OffHirePeriodList
        {
            get { return _offHirePeriodList; }
            set
            {
                _offHirePeriodList = value;
                RaisePropertyChanged(() => OffHirePeriodList);
            }
        }

        public List<Lookup> OffHireTypeList
        {
            get { return _offHireTypeList; }
            set
            {
                _offHireTypeList = value;
                RaisePropertyChanged(() => OffHireTypeList);
            }
        }

        public DefectDetail DefectDetails
        {
            get { return _defectDetails; }
            set
            {
                _defectDetails = value;
                RaisePropertyChanged(() => DefectDetails);
            }
        }

        public Framework.Common.ViewModel.SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel> PartsUsed
        {
            get { return _partsUsed; }
            set
            {
                _partsUsed = value;
                RaisePropertyChanged(() => PartsUsed);
            }
        }

        /// <summary>
        /// Not set anywhere in this class, so it stays false unless something outside the class
        /// sets it.
        /// </summary>
        public bool ShowOtherSymptoms
        {
            get { return _showOtherSymptoms; }
            set
            {
                _showOtherSymptoms = value;
                RaisePropertyChanged(() => ShowOtherSymptoms);
            }
        }

        private string _symptomsObeserved;

        /// <summary>
        /// Holds the comma-separated symptom descriptions produced by SetSymptoms.
        /// </summary>
        public string SymptomsObeserved
        {
            get { return _symptomsObeserved; }
            set
            {
                _symptomsObeserved = value;
                RaisePropertyChanged(() => SymptomsObeserved);
            }
        }

    }
}
