/*
 * Runs a two-step wizard in which the user searches inspections and then picks inspection findings
 * to link to a defect or to another module record. RefreshAsync reads the navigation parameter and
 * loads the defect details first, because they can change the component and system area ids. It
 * then loads the vessel header, component, hierarchy path and finding types in parallel. Only
 * after that does it rebuild the steps, so each step is created with the loaded data. On finish
 * the wizard either saves the associations itself or hands the selection back to the caller, then
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class CommonLinkFindingWizardViewModel : WizardViewModel<CommonViewNavigationParameter>
    {
        private List<WizardStepViewModel<CommonViewNavigationParameter>> _wizardSteps;

        #region Private Feilds

        /// <summary>
        /// Built lazily by AddInspectionCommand, so every read returns the same command instance
        /// whose CanExecute state RaiseCommandChanges refreshes.
        /// </summary>
        private RelayCommand _addInspectionCommand;
        /// <summary>
        /// Supplied only by a LinkInspectionFindingModuleParameter and called with true after the
        /// associations are saved; Cleanup clears it.
        /// </summary>
        public Action<bool> OnInspectionFindingsMappingSaved;

        #endregion Private Feilds

        #region Public Commands

        /// <summary>
        /// On Click Of Add New Button
        /// </summary>
        public RelayCommand AddInspectionCommand
        {
            get
            {
                // The command is created on first access and then cached; CanAddInspection is
                // checked again whenever RaiseCanExecuteChanged is raised.
                return _addInspectionCommand ?? (_addInspectionCommand =
                    new RelayCommand(AddInspection, CanAddInspection));
            }
        }
        /// <summary>
        /// Receives the request object from the link step when the wizard finishes without a final
        /// save; it is null unless the navigation parameter supplied it.
        /// </summary>
        public Action<object> OnInspectionFindingsSelected;
        #endregion Public Commands

        #region Private Fields

        /// <summary>
        /// Can be overwritten by GetDefectDetails after ExtractParameters sets it, so the component
        /// and path lookups must run after the defect lookup.
        /// </summary>
        private string _componentId;
        private List<InspectionFindingTypeDetail> _findingTypes;
        private string _systemAreaId;
        private CommonLinkFindingWizardStepViewModel _linkFindingStep;
        private CommonSearchInspectionWizardStepViewModel _searchInspectionStep;
        private string _vesselId;
        /// <summary>
        /// Null until ExtractParameters sees a supported parameter; while it is null RefreshAsync
        /// does nothing and CreateItems returns no steps.
        /// </summary>
        private CommonViewNavigationParameter _refreshParameter;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private DefectDetail _defectDetails;
        private string _systemAreaPath;
        private ComponentSearchResponseViewModel _componentDetails;
        /// <summary>
        /// Used as the messenger token for both the hand-back message and the saved notification;
        /// it is only set from a CommonViewNavigationParameter.
        /// </summary>
        private string _parentId;
        private string _parentSourceId;
        /// <summary>
        /// Set to true only when the popup origin matches the defect details text, and nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _isFromDefect;
        /// <summary>
        /// Chooses the Finish path: true saves the associations here, false passes the selection
        /// back to the caller.
        /// </summary>
        private bool _isFinalSave;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Passed to the search step as ExistingIds through the synthesized navigation parameter.
        /// </summary>
        private List<string> _mappedFindingIds;
        #endregion Private Fields

        #region Protected Methods

        private List<WizardStepViewModel<CommonViewNavigationParameter>> _wizrdSteps;

        /// <summary>
        /// Prepares the wizard steps.
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<WizardStepViewModel<CommonViewNavigationParameter>> CreateItems
            (INavigationContext navigationContext)
        {
            // Create Steps.
            WizardSteps = new List<WizardStepViewModel<CommonViewNavigationParameter>>();
            // Without a navigation parameter the wizard has no data to build steps from, so an
            // empty list is returned.
            if (_refreshParameter != null)
            {
                // The trailing numbers are the step positions, 1 for search and 2 for linking;
                // RaiseCommandChanges is passed so the steps can re-evaluate the wizard's
                // commands.
                _searchInspectionStep =
                    new CommonSearchInspectionWizardStepViewModel(NavigationContext, RaiseCommandChanges, _refreshParameter, 1);

                _linkFindingStep =
                    new CommonLinkFindingWizardStepViewModel(NavigationContext, RaiseCommandChanges, _refreshParameter, 2);

                // Must run after both steps exist, because it writes the loaded data into each of
                // them.
                SetDefectDetails();

                WizardSteps.Add(_searchInspectionStep);

                WizardSteps.Add(_linkFindingStep);
            }
            // Return the list of added steps.
            return WizardSteps;
        }
        /// <summary>
        /// Prepares the cancel.
        /// </summary>
        public override void PrepareCancel()
        {
            #region Clear IsDirty
            // Dirty flags are cleared on each step, then on the wizard, then on the navigation
            // context, so that none of them still reports changes when the base cancel logic runs.
            if (WizardSteps != null && WizardSteps.Any())
            {
                foreach (var item in WizardSteps)
                {
                    item.ClearStepIsDirty();
                }
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            #endregion
            base.PrepareCancel();
        }
        #endregion Protected Methods
        #region Public Methods
        /// <summary>
        /// Refresh Async
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters of any type other than the two recognised ones leave every field as it
            // was, including a navigation parameter left over from an earlier call.
            ExtractParameters(parameter);
            if (_refreshParameter != null)
            {
                // Releasing the previous token first means a refresh that is still running can be
                // cancelled by the new one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (_refreshParameter.PopupOrigin == "Defect Details")
                {
                    _isFromDefect = true;
                }
                // This is awaited on its own before the parallel loads because it may replace
                // _componentId and _systemAreaId, which GetComponenDetail and GetSystemAreaPath
                // read.
                await GetDefectDetails(token);
                // These four lookups are independent of one another. Each one catches its own
                // cancellation, so WhenAll does not fault when the token is cancelled.
                await Task.WhenAll(GetHeaderVesselDetails(token), GetComponenDetail(token),
                    GetSystemAreaPath(token), GetInspectionFindingTypeDetail(token));
                // Steps are rebuilt only now, so CreateItems hands the freshly loaded fields to
                // the new step instances.
                SetSharedData();
            }
        }

        /// <summary>
        /// Raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The steps receive this method as a callback, so a change in a step also re-evaluates
            // the add-inspection button before the base commands are refreshed.
            if (AddInspectionCommand != null)
            {
                AddInspectionCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Save.
        /// </summary>
        /// <returns></returns>
        protected override async Task Finish()
        {
            if (_linkFindingStep != null)
            {
                // The link step's shared data is the selection; it is either saved here or passed
                // on unchanged.
                var request = _linkFindingStep.SetSharedData();

                if (_isFinalSave)
                {
                    await LinkInspectionFindingsAsync(request);
                }
                else
                {
                    // When the wizard is not doing the final save, the selection goes both to the
                    // callback and to messenger listeners registered on the parent id; the window
                    // then closes without calling any service.
                    if (OnInspectionFindingsSelected != null)
                    {
                        OnInspectionFindingsSelected(request);
                    }
                    Messenger.Default.Send(request, _parentId);
                    CloseAfterSave();
                }
                
            }
        }

        /// <summary>
        /// Initialise.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            RaisePropertyChanged(() => Steps);

            // Steps may still be empty here if no parameter has been extracted, which leaves
            // CurrentStep null; SetSharedData repeats this selection once the data is loaded.
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Next.
        /// </summary>
        protected override void Next()
        {
            // The check compares exact types, so the search step's data is stored only when that
            // step is current, and a subclass of it would not match.
            if (CurrentStep != null && CurrentStep.GetType() ==
                typeof(CommonSearchInspectionWizardStepViewModel))
            {
                _searchInspectionStep.SetSharedData();
            }
            base.Next();
        }

        /// <summary>
        /// Get System Area Path
        /// </summary>
        /// <returns></returns>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse> componentPathList = null;
            AddIsBusy();
            try
            {
                // The hierarchy needs a vessel plus either a component or a system area; otherwise
                // no call is made and the previous path is kept.
                if (!string.IsNullOrWhiteSpace(_vesselId) &&
                    (!string.IsNullOrWhiteSpace(_componentId) || !string.IsNullOrWhiteSpace(_systemAreaId)))
                {
                    componentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = _systemAreaId }, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // AddIsBusy and RemoveIsBusy are paired in finally, so the busy count returns to
                // its earlier value even when the call is cancelled or throws.
                RemoveIsBusy();
            }

            // A cancelled or empty result leaves _systemAreaPath unchanged rather than cleared.
            if (componentPathList != null && componentPathList.Any())
            {
                // Entries are joined from the highest Index down, e.g. Index 2 "Machinery", 1
                // "Engine Room", 0 "Pump" gives "Machinery > Engine Room > Pump".
                _systemAreaPath = string.Join(" > ",
                                  componentPathList.OrderByDescending(x => x.Index).Select(x => x.Name));
            }
        }

        /// <summary>
        /// Get Component Details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetComponenDetail(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            AddIsBusy();
            try
            {
                // With no component id there is no lookup, and _componentDetails keeps whatever
                // value it had; the search step then uses that to decide whether the component
                // panel is visible.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (componentDetail != null)
            {
                _componentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Get Defetc Details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetDefectDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The defect is only fetched when a parent source id came in; that id is only set
                // from a CommonViewNavigationParameter.
                if (!string.IsNullOrWhiteSpace(_parentSourceId))
                {
                    _defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_parentSourceId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (_defectDetails != null && _defectDetails.HeaderDetail != null)
            {
                // A PtrId on the defect header always becomes the component id. Without it, the
                // parent component is used only when no component id was given, and the system
                // area is taken from PgrId.
                if (!string.IsNullOrWhiteSpace(_defectDetails.HeaderDetail.PtrId))
                {
                    _componentId = _defectDetails.HeaderDetail.PtrId;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(_componentId))
                    {
                        _componentId = _defectDetails.HeaderDetail.ParentComponentId;
                    }
                    _systemAreaId = _defectDetails.HeaderDetail.PgrId;
                }
            }
        }

        /// <summary>
        /// Set Defect Details
        /// </summary>
        private void SetDefectDetails()
        {
            // Plain assignments of whatever the lookups produced; any field whose lookup was
            // skipped or cancelled is passed on as null or as its earlier value.
            _searchInspectionStep.IsFromDefect = _isFromDefect;
            _searchInspectionStep.DefectAttribute = _defectDetails;
            _searchInspectionStep.VesselHeaderDetail = _vesselHeaderDetail;
            _searchInspectionStep.ComponentDetails = _componentDetails;
            // The component panel is shown only when component details were loaded.
            _searchInspectionStep.ComponentDetailVisible = _componentDetails != null;
            _searchInspectionStep.SystemAreaPath = _systemAreaPath;

            _linkFindingStep.FindingTypes = _findingTypes;
            _linkFindingStep.DefectAttribute = _defectDetails;
            _linkFindingStep.VesselHeaderDetail = _vesselHeaderDetail;
            _linkFindingStep.ComponentDetails = _componentDetails;
            _linkFindingStep.SystemAreaPath = _systemAreaPath;
        }

        /// <summary>
        /// Get VesselHeader
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetHeaderVesselDetails(CancellationToken token)
        {
            VesselPreview vesselheader = null;
            AddIsBusy();
            try
            {
                // Called even when _vesselId is blank; the outcome of that depends on the service.
                vesselheader = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty VesselPreviewViewModel is built when the header is missing or the call was
            // cancelled, so the steps always receive a non-null header object.
            if (vesselheader != null)
            {
                _vesselHeaderDetail = new VesselPreviewViewModel(vesselheader, NavigationContext);
            }
            else
            {
                _vesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Get Finding Types
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetInspectionFindingTypeDetail(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // On cancellation _findingTypes keeps its earlier value, which may be null on a
                // first refresh.
                _findingTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingTypeDetail(token);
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
        /// A new inspection can be added only for a known vessel.
        /// </summary>
        private bool CanAddInspection()
        {
            // Only the vessel id is checked, so the command stays enabled regardless of which step
            // is showing.
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// On Click Of Add New Button
        /// </summary>
        private void AddInspection()
        {
            // The date range comes from the search step's filter; a missing bound becomes today's
            // date, so with no dates set the range is a single day.
            var inspectionParameter = new InspectionsStartParameters(_searchInspectionStep.FromDate ?? DateTime.Today.Date
                                                                   , _searchInspectionStep.ToDate ?? DateTime.Today.Date
                                                                   , _vesselId, null, null
                                                                   , new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId }, "", "")
            { OpenAddInspectionDialog = true, InspectionTypeId = "18" };

            // Navigates to the inspection module with the add dialog requested, scoped to this
            // vessel through a vessel-type menu item.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(inspectionParameter);
        }

        /// <summary>
        /// Set Shared Data
        /// </summary>
        private void SetSharedData()
        {
            // The old steps are cleaned up before the new ones are added, so the wizard never
            // holds both sets at once.
            Steps.Cleanup();
            Steps.AddRange(CreateItems(NavigationContext));
            // Raise change notifications.
            RaisePropertyChanged(() => Steps);
            // Set current step.
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Extract Parameters.
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            if (parameter is CommonViewNavigationParameter)
            {
                // Taken as given: the vessel, parent, parent source, component and system area ids
                // are copied out, and the parameter itself is passed on to the steps.
                _refreshParameter = parameter as CommonViewNavigationParameter;
                _vesselId = _refreshParameter.VesselId;
                _parentId = _refreshParameter.ParentId;
                _parentSourceId = _refreshParameter.ParentSourceId;
                _componentId = _refreshParameter.ComponentId;
                _systemAreaId = _refreshParameter.SystemAreaId;
            }
            else if (parameter is LinkInspectionFindingModuleParameter)
            {
                // The as-cast cannot yield null after the is-check, so this branch always runs
                // when reached.
                var commonNavigationParameter = parameter as LinkInspectionFindingModuleParameter;
                if (commonNavigationParameter != null)
                {
                    _vesselId = commonNavigationParameter.VesselId;
                    _componentId = commonNavigationParameter.ComponentId;
                    _systemAreaId = commonNavigationParameter.SystemAreaId;
                    _isFinalSave = commonNavigationParameter.IsFinalSave;
                    _linkedModuleRequest = commonNavigationParameter.LinkedModuleRequest;
                    // Both callbacks are replaced here, so a parameter without them clears any
                    // callbacks set earlier.
                    OnInspectionFindingsSelected = commonNavigationParameter.OnInspectionFindingsSelected;
                    OnInspectionFindingsMappingSaved = commonNavigationParameter.OnInspectionFindingsMappingSaved;
                    _mappedFindingIds = commonNavigationParameter.InspectionFindingIds;
                    // A navigation parameter is built so the steps can be created the same way as
                    // in the other branch. It has no parent id, parent source id or popup origin,
                    // so no defect is loaded in this path.
                    _refreshParameter = new CommonViewNavigationParameter() { VesselId = _vesselId, ShowClosedInspections = commonNavigationParameter.ShowClosedInspections, ShowClearedFindings = commonNavigationParameter.ShowClearedFindings, ExistingIds = _mappedFindingIds };
                }
            }
        }

        /// <summary>
        /// Links the inspection findings asynchronous.
        /// </summary>
        /// <param name="selectedFindings">The selected findings.</param>
        /// <returns></returns>
        private async Task LinkInspectionFindingsAsync(List<InspectionFindingDetailSearchResponse> selectedFindings)
        {
            // SourcePkId is null when no linked module request was supplied.
            var request = new VesselModuleAssociationRequest()
            { SourcePkId = _linkedModuleRequest != null ? _linkedModuleRequest.SourceId : null };

            if (selectedFindings != null && selectedFindings.Any())
            {
                // One association is built per selected finding; each one shares the source and
                // association type of the linked module request and differs only in RelatedId, the
                // finding id.
                request.ModuleAssociations = selectedFindings.Select(detail => new VesModuleAssociationDetail()
                {
                    AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                    RelatedTo = _linkedModuleRequest.RelatedToName,
                    RelatedId = detail.FindingId,
                    SourceName = _linkedModuleRequest.SourceName,
                    VesId = _vesselId,
                    SourceId = _linkedModuleRequest.SourceId,
                }).ToList();
            }

            // With nothing selected no service call is made and the wizard stays open.
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;

                AddIsBusy();
                try
                {
                    // A fresh token is created for the save instead of reusing the one from
                    // RefreshAsync.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(
                        request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled save leaves response null, so no message is shown, no one is
                // notified and the wizard stays open.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Inspection Findings linked successfully.");
                    // The parent is notified with a plain true on its token, unlike the hand-back
                    // path, which sends the request object; the caller's callback then reloads its
                    // linked findings.
                    Messenger.Default.Send(true, _parentId);
                    if (OnInspectionFindingsMappingSaved != null)
                    {
                        OnInspectionFindingsMappingSaved(true);
                    }
                    CloseAfterSave();
                }
            }
        }
        /// <summary>
        /// Each step is cleaned up and dropped, and the caller's delegates are cleared, so this
        /// view model no longer references them once it is disposed.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchInspectionStep != null)
            {
                _searchInspectionStep.Cleanup();
                _searchInspectionStep = null;
            }
            if (_linkFindingStep != null)
            {
                _linkFindingStep.Cleanup();
                _linkFindingStep = null;
            }
            if (SharedData != null)
            {
                SharedData = null;
            }
            if (_linkedModuleRequest != null)
            {
                _linkedModuleRequest = null;
            }
            OnInspectionFindingsSelected = null;
            OnInspectionFindingsMappingSaved = null;
            base.Cleanup();
        }
        #endregion Public Methods

        /// <summary>
        /// Setting this only stores the value and raises a change notification; the component
        /// details and path are loaded again only by RefreshAsync.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// CanAddInspection reads the same field, but this setter does not re-evaluate the command;
        /// RaiseCommandChanges does that.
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

        public List<WizardStepViewModel<CommonViewNavigationParameter>> WizardSteps
        {
            get { return _wizardSteps; }
            // MvvmLight's Set raises a change notification only when the new list is a different
            // reference; CreateItems assigns a new list on every call.
            set { Set(() => WizardSteps, ref _wizardSteps, value); }
        }
    }
}
