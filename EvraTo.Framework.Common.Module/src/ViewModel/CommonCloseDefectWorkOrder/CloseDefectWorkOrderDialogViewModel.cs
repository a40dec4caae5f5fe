/*
 * Loads a defect work order into a three-tab close dialog and then closes it. Refresh reads the
 * vessel, work order and parent ids from a dictionary parameter and starts an unawaited load. That
 * load first fetches the defect details, which fix the component and system area ids. It then runs
 * the hierarchy path, vessel header, preview and causation-mandatory loads together, and builds
 * the tabs last. Closing validates the dialog, copies the investigation comments into the details
 * tab, closes through that tab, and saves causations. On success it alerts the user, sends refresh
 * messages and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Causation;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.CommonCloseDefectWorkOrder
{
    /// <summary>
    /// This class holds model collection using for Close Defect Work Order (Parked in CommonModule for consumed in Maintenance Office & PMS)
    /// </summary>
    public partial class CloseDefectWorkOrderDialogViewModel : BaseNavigationViewModel
    {
        #region PRIVATE
        /// <summary>
        /// Set from the header's PtrId, or from ParentComponentId when PtrId is blank, and sent in
        /// the component hierarchy request.
        /// </summary>
        private string _componentId;
        private string _systemAreaId;
        private string _dwoId;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Null unless the loaded defect details carry a non-blank DwcId; passed to the details
        /// tab.
        /// </summary>
        private string _dwcId;
        private CloseDefectDetailsTabViewModel _closeDefectDetailsTab;
        private CausationTabViewModel _causationTab;
        private CloseDefectCorrectiveActionTabViewModel _correctiveActionTab;
        /// <summary>
        /// True only when a DwcId exists and the COC status equals the Approved key.
        /// </summary>
        private bool _isApprovalDetailsVisible;
        /// <summary>
        /// Read from GlobalSettings at each load; false when GlobalSettings is null.
        /// </summary>
        private bool _isEnableDefectCausationTab;
        /// <summary>
        /// Decided by CheckDefectCausationMandatory and consulted only when the causation tab is
        /// enabled.
        /// </summary>
        private bool _isDefectCausationMandatory;

        #endregion PRIVATE

        #region PUBLIC
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private DefectDetail _defectDetails;
        /// <summary>
        /// This is the preview record used to seed the details and causation tabs, separate from
        /// the DefectDetail used for the ids and the approval state.
        /// </summary>
        private PreviewReportedDefectWorkOrder _defectsDetails;
        private string _systemAreaPath;
        private TabCollectionViewModel _tabItems;
        #endregion PUBLIC

        #region COMMANDS

        private RelayCommand _closeDefectCommand; /// <summary>
        ///Close Defect Work Order
        /// </summary>
        public RelayCommand CloseDefectCommand
        {
            // Created lazily once; Cleanup drops the field, so a later access builds a new
            // command. CanCloseDefect controls when the command is enabled.
            get { return _closeDefectCommand ?? (_closeDefectCommand = new RelayCommand(CloseDefect, CanCloseDefect)); }
        }
        #endregion

        #region INTERFACE IMPLEMENATATION

        /// <summary>
        /// Extracts the parameters and initialises the dialog.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // The load is not awaited, so Refresh returns before any data or tabs exist.
            _ = InitialiseAsync();
        }

        private async Task InitialiseAsync()
        {
            _isEnableDefectCausationTab = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.EnableDefectCausationTab : false;
            // Every load below shares the one new token taken here.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Must finish before the other loads, because it sets _componentId and _systemAreaId,
            // which GetSystemAreaPath sends.
            await GetDefectDetails(token);
            // These four loads run concurrently. The tabs are built only after all of them finish,
            // because they need DefectsDetails and _isDefectCausationMandatory.
            await Task.WhenAll(GetSystemAreaPath(token),
                GetVesselHeaderDetail(_vesselId),
                GetDefectDetailForEdit(token),
                CheckDefectCausationMandatory(token));
            _dwcId = DefectDetails != null && !string.IsNullOrWhiteSpace(DefectDetails.DwcId)
                ? DefectDetails.DwcId : null;
            _isApprovalDetailsVisible = DefectDetails != null && !string.IsNullOrWhiteSpace(DefectDetails.DwcId) && DefectDetails.COCStatusId == DefectCocStatus.Approved.GetKeyValue();
            InitialiseTabs();
        }
        /// <summary>
        /// The base validation always runs. The causation tab is validated only when the tab is
        /// enabled, causation is mandatory and the tab exists, and a failure there makes the result
        /// false even if the base passes.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (_isEnableDefectCausationTab && _isDefectCausationMandatory && _causationTab != null)
            {
                isValid = _causationTab.Validate() && isValid;
            }
            return base.Validate() && isValid;
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the ids from the previous call in place. Each key
            // must be present, or the dictionary indexer throws, and a null value becomes an empty
            // string through Convert.ToString.
            if (parameter is System.Collections.Generic.Dictionary<string, object>)
            {
                var dictTypeParams = parameter as System.Collections.Generic.Dictionary<string, object>;
                _vesselId = Convert.ToString(dictTypeParams["VesselId"]);
                _dwoId = Convert.ToString(dictTypeParams["DefectWorkOrderId"]);
                _parentId = Convert.ToString(dictTypeParams["ParentId"]);
            }
        }
        private async Task GetDefectDetailForEdit(System.Threading.CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released on
            // success, cancellation or error; CanCloseDefect reads IsBusy.
            AddIsBusy();
            try
            {
                var request = new GetReportedDefectWOForPreviewRequest()
                {
                    VesselId = _vesselId,
                    DwoId = _dwoId
                };
                // On cancellation DefectsDetails keeps its previous value and no tab is seeded
                // from a new preview.
                DefectsDetails = await VMService.DataService.VesselServiceCoreAPI.GetReportedDefectWOForPreview(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetDefectDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                DefectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_dwoId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Without a header the ids keep their earlier values and the hierarchy request is sent
            // with them.
            if (_defectDetails == null || _defectDetails.HeaderDetail == null)
            {
                return;
            }
            // PtrId takes precedence and leaves _systemAreaId untouched. For example, a PtrId of
            // "P1" gives _componentId "P1", while a blank PtrId gives ParentComponentId plus
            // PgrId.
            if (!string.IsNullOrWhiteSpace(_defectDetails.HeaderDetail.PtrId))
            {
                _componentId = _defectDetails.HeaderDetail.PtrId;
            }
            else
            {
                _componentId = _defectDetails.HeaderDetail.ParentComponentId;
                _systemAreaId = _defectDetails.HeaderDetail.PgrId;
            }
        }

        private void InitialiseTabs()
        {
            // Tabs are added in the order details, causation, corrective action. Only the
            // corrective action tab is added unconditionally.
            TabItems = new TabCollectionViewModel(this.NavigationContext);
            // RaiseCommandChanges lets the tab make the dialog re-check its command state.
            _closeDefectDetailsTab = new CloseDefectDetailsTabViewModel(NavigationContext, _dwoId, _vesselId, _dwcId, _isApprovalDetailsVisible, RaiseCommandChanges);
            // The details tab is shown only when the preview loaded, although the field stays set
            // either way.
            if (_closeDefectDetailsTab != null && DefectsDetails != null)
            {
                _closeDefectDetailsTab.SetDefectDetailForEdit(DefectsDetails);
                TabItems.Add(_closeDefectDetailsTab);
            }
            if (_isEnableDefectCausationTab)
            {
                _causationTab = new CausationTabViewModel(NavigationContext, _dwoId, _vesselId, false, RaiseCommandChanges, _isDefectCausationMandatory);
            }
            // The causation tab is shown only when it was created and the preview loaded, since
            // its comments come from that preview.
            if (_causationTab != null && DefectsDetails != null)
            {
                _causationTab.InitialiseInvFindingsComments(DefectsDetails.InvestigationAnalysis, DefectsDetails.InvestigationConclusion);
                TabItems.Add(_causationTab);
            }
            _correctiveActionTab = new CloseDefectCorrectiveActionTabViewModel(NavigationContext, _vesselId, _dwoId);
            TabItems.Add(_correctiveActionTab);

            // Refreshed once, after every tab has been added.
            TabItems.Refresh(null);
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created on the first load and reused afterwards; only its
            // VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            // A failed header refresh leaves the header as it was and does not stop the rest of
            // the dialog from loading.
            try
            {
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
        private async Task GetSystemAreaPath(System.Threading.CancellationToken token)
        {

            List<ComponentHierarchyResponse> componentPathList = null;
            AddIsBusy();
            try
            {
                componentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (componentPathList != null && componentPathList.Any())
            {
                // Names are ordered by descending Index. For example, indexes 0 "Pump", 1
                // "Cooling" and 2 "Engine Room" give "Engine Room > Cooling > Pump". A null or
                // empty list leaves SystemAreaPath unchanged.
                SystemAreaPath = string.Join(" > ", componentPathList.OrderByDescending(x => x.Index).Select(x => x.Name));
            }
        }
        #endregion
        private bool CanCloseDefect()
        {
            // Disabled until InitialiseTabs has created the details tab, and again while any load
            // is busy.
            return _closeDefectDetailsTab != null && !IsBusy;
        }

        private void CloseDefect()
        {
            if (Validate())
            {
                // The close runs unawaited, after validation has passed.
                _ = CloseDefectAsync();
            }
        }
        private async Task CloseDefectAsync()
        {
            bool operationSuccess = false;
            // Runs first so the work order detail that the details tab closes carries the
            // causation sub-tab's current comments.
            SetInvestigationCommentsForSave();
            if (_closeDefectDetailsTab != null)
            {
                operationSuccess = await _closeDefectDetailsTab.CloseDefectWorkOrder(GetCurrentCancellationToken());
            }
            // Causations are saved whatever the close result was, as long as the tab exists and
            // the work order id is not blank.
            if (_causationTab != null && !string.IsNullOrWhiteSpace(_dwoId))
            {
                await _causationTab.SaveCausations(_dwoId);
            }
            if (operationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Work order closed successfully.");
                // The second message uses the ParentId passed in as its token, so only recipients
                // registered under that token receive it.
                Messenger.Default.Send(true, "RefreshPendingReviewToken");
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }

        private void SetInvestigationCommentsForSave()
        {
            if (_causationTab != null && _causationTab.TabItems != null && _causationTab.TabItems.Any())
            {
                // Each investigation findings sub-tab overwrites both fields, so if there are
                // several, the last one in TabItems wins.
                _causationTab.TabItems.ForEach(tabItem =>
                {
                    var causationInvFindingTab = tabItem as InvestigationFindingsSubTabViewModel;
                    if (causationInvFindingTab != null && _closeDefectDetailsTab != null && _closeDefectDetailsTab.DefectWorkOrderDetail != null)
                    {
                        _closeDefectDetailsTab.DefectWorkOrderDetail.InvestigationAnalysis = causationInvFindingTab.InvestigationAnalysis;
                        _closeDefectDetailsTab.DefectWorkOrderDetail.InvestigationConclusion = causationInvFindingTab.InvestigationConclusion;
                    }
                });
            }
        }
        
        private async Task CheckDefectCausationMandatory(System.Threading.CancellationToken token)
        {
            if (_isEnableDefectCausationTab)
            {
                // Reset on every load so a value read for an earlier vessel does not carry over,
                // and it stays false on cancellation or when no attribute is returned.
                _isDefectCausationMandatory = false;
                List<VesselAttributeSpecificValue> attributes = null;
                var vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
                {
                    VesselId = _vesselId,
                    VesselSpecificAttributes = new List<string>() { VesselSpecificAttributeType.DefectCausationMandatory.GetKeyValue()}
                };

                try
                {
                    attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
                }
                catch (OperationCanceledException) { }

                if (attributes != null)
                {
                    VesselAttributeSpecificValue defectCausationMandatory = attributes.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.DefectCausationMandatory.GetKeyValue());

                    if (defectCausationMandatory != null)
                    {
                        // A vessel-specific BitValue takes precedence over the global value.
                        if (defectCausationMandatory.BitValue.HasValue)
                        {
                            _isDefectCausationMandatory = defectCausationMandatory.BitValue.Value;
                        }
                        else
                        {
                            // The global text must be "True" or "False" in any letter case. For
                            // example, "1" fails to parse and the flag ends up false.
                            bool.TryParse(defectCausationMandatory.GlobalValue, out _isDefectCausationMandatory);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            // The header and tab collection have their own Cleanup called before they are
            // released.
            if (_defectDetails != null)
            {
                _defectDetails = null;
            }
            if (_defectsDetails != null)
            {
                _defectsDetails = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }
            _closeDefectCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The loads write _componentId directly, so those updates raise no change notification.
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

        public string DwoId
        {
            get { return _dwoId; }
            set
            {
                _dwoId = value;
                RaisePropertyChanged(() => DwoId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        /// <summary>
        /// Holds the header data used for the ids, the DwcId and the COC approval status.
        /// </summary>
        public DefectDetail DefectDetails
        {
            get { return _defectDetails; }
            set
            {
                _defectDetails = value;
                RaisePropertyChanged(() => DefectDetails);
            }
        }

        public PreviewReportedDefectWorkOrder DefectsDetails
        {
            get { return _defectsDetails; }
            set
            {
                _defectsDetails = value;
                RaisePropertyChanged(() => DefectsDetails);
            }
        }

        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                _systemAreaPath = value;
                RaisePropertyChanged(() => SystemAreaPath);
            }
        }

        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set
            {
                _tabItems = value;
                RaisePropertyChanged(() => TabItems);
            }
        }
    }
}
