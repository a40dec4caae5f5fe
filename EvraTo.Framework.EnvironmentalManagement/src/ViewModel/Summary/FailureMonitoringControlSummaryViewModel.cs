/*
 * Loads and presents one monitoring-control failure record, along with the single defect that may
 * be linked to it. When the parameter carries a discharge id, the constructor builds a hierarchy
 * explorer and starts two loads at once under one fresh cancellation token: the failure detail and
 * the additional-detail mappings. The failure detail fills FailureMonitoringDetail, an optional
 * ServiceMonitoringDetail taken from a linked event, and Defectlist. Linking and creating a defect
 * navigate to other screens with ParentId set to ID, and two Messenger registrations keyed on ID
 * react to a dictionary message (open the add-defect screen for a component) and a bool message
 * (reload). Unlinking asks for confirmation, saves the matching associations marked as deleted,
 * then reloads; Cleanup undoes the registrations and releases child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.ExtensionMethods;
using EvraTo.Framework.Resource.Languages;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    /// <summary>
    /// Summary screen for a discharge record of the monitor-control type; the base receives the
    /// navigation context, a null second argument and the discharge parameter.
    /// </summary>
    public class FailureMonitoringControlSummaryViewModel : OrbTemplateSummaryViewModel 
    {
        /// <summary>
        /// Set only by NavigateAddDefect, from the component carried in the dictionary message; it
        /// is not read anywhere else.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedTreeComponent;
        private DefectWorkBasketResponseViewModel _selectedDefect;
        /// <summary>
        /// Filled only when the loaded detail has a LinkedEventDetail with a WasteDischargeDetail;
        /// it wraps that linked event, not the main record.
        /// </summary>
        private FailureOfMonitoringControlDetailViewModel _serviceMonitoringDetail;
        
        public DefectWorkBasketResponseViewModel SelectedDefect
        {
            get { return _selectedDefect; }
            // CanUnlinkDefect depends on this property, so the Unlink command's can-execute state
            // is re-evaluated after every assignment; this enables or disables its button.
            set { Set(() => SelectedDefect, ref _selectedDefect, value);
                UnlinkDefectCommand?.RaiseCanExecuteChanged();
            }
        }
       public FailureOfMonitoringControlDetailViewModel ServiceMonitoringDetail
        {
            get { return _serviceMonitoringDetail; }
            set { Set(() => ServiceMonitoringDetail, ref _serviceMonitoringDetail, value); }
        }
        /// <summary>
        /// Holds at most the linked defects returned by the last load. CheckDefectListNull treats
        /// any item here as "already linked" and blocks further linking.
        /// </summary>
        private SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> _defectlist;
        public SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> Defectlist
        {
            get { return _defectlist; }
            set { Set(() => Defectlist, ref _defectlist, value); }
        }

        private FailureOfMonitoringControlDetailViewModel _failureMonitoringDetail;
        public FailureOfMonitoringControlDetailViewModel FailureMonitoringDetail
        {
            get { return _failureMonitoringDetail; }
            set { Set(() => FailureMonitoringDetail, ref _failureMonitoringDetail, value); }
        }
        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set
            {
                Set(() => HierarchyExplorer, ref _hierarchyExplorer, value);
            }
        }
       /// <summary>
       /// Computed on each read and has no backing field, so setting FailureMonitoringDetail raises
       /// no change for it. SetFailureMonitoringDetailAsync raises it explicitly after each load.
       /// </summary>
       public bool IsWasteTypeCodeNotNull
        {
            get
            {
                if (FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(FailureMonitoringDetail.OilRecordDetail.WasteTypeCode))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #region PROPERTIES

        
        /// <summary>
        /// Starts false in the constructor and is set true only when a linked event with discharge
        /// detail is loaded; later reloads never set it back to false.
        /// </summary>
        private bool _isServiceDetailsAvailable;
        /// <summary>
        /// Is Service Details Available
        /// </summary>
        public bool IsServiceDetailsAvailable
        {
            get
            {
                return _isServiceDetailsAvailable;
            }
            set
            {
                Set(() => IsServiceDetailsAvailable, ref _isServiceDetailsAvailable, value);
            }
        }

        /// <summary>
        /// Taken from the "DropDownLabel" key of the JSON in Parameter.Param1 when that key is
        /// present.
        /// </summary>
        private string _dropDownLabel;
        /// <summary>
        /// Dynamic label for dropdown
        /// </summary>
        public string DropDownLabel
        {
            get { return _dropDownLabel; }
            set { Set(() => DropDownLabel, ref _dropDownLabel, value); }
        }
        /// <summary>
        /// True only when the "HideItemCode" value in Param1 turns into the text "1".
        /// </summary>
        private bool _hideItemCode;
        /// <summary>
        /// Hide Item code field
        /// </summary>
        public bool HideItemCode
        {
            get { return _hideItemCode; }
            set { Set(() => HideItemCode, ref _hideItemCode, value); }
        }

        #endregion PROPERTIES
        /// <summary>
        /// Each command is created on first access and cached, so bindings and code always see the
        /// same instance.
        /// </summary>
        RelayCommand _navigateCreateDefect;
        /// <summary>
        /// Get Navigate Create Defect Command
        /// </summary>
        public RelayCommand NavigateCreateDefect
        {
            get
            {
                return _navigateCreateDefect ?? (_navigateCreateDefect = new RelayCommand(NavigateToCreateDefect));
            }
        }
        RelayCommand _linkDefectCommand;
        /// <summary>
        /// Link DefectCommand
        /// </summary>
        public RelayCommand LinkDefectCommand
        {
            get
            {
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect));
            }
        }
        RelayCommand _unlinkDefectCommand;
        /// <summary>
        /// Unlink DefectCommand
        /// </summary>
        public RelayCommand UnlinkDefectCommand
        {
            get
            {
                // Unlink is the only command with a can-execute predicate; the other commands do
                // their own checks when they run.
                return _unlinkDefectCommand ?? (_unlinkDefectCommand = new RelayCommand(UnlinkDefect, CanUnlinkDefect));
            }
        }
        RelayCommand<DefectWorkBasketResponseViewModel> _navigateDefectDetailsCommand;
        /// <summary>
        /// Navigate defect details command
        /// </summary>
        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateDefectDetailsCommand
        {
            get
            {
                return _navigateDefectDetailsCommand ??
                    (_navigateDefectDetailsCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateDefectDetails));
            }
        }
        #region ACTIONS
        /// <summary>
        /// Navigate Defect Details
        /// </summary>
        /// <param name="defect"></param>
        private void NavigateDefectDetails(DefectWorkBasketResponseViewModel defect)
        {
            // Opens the existing defect by its DwoId. The form name falls back to "Technical
            // Defect" when the global settings are missing or their DefectFormName is blank.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, null, null, Parameter?.SelectedVessel?.Identifier,
                   Parameter.VesselName, defect.DwoId, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect", null, false, true);
        }

        private void OnUnlinkConfirmationClosed(bool? shouldUnlink)
        {
            // Only an explicit Yes (true) goes ahead; a dismissed dialog (null) or No (false) does
            // nothing. The unlink task is started without being awaited.
            if (shouldUnlink == true &&_defectlist!=null && _selectedDefect!=null)
            {
                var task = UnlinkDefectAsync(GetCurrentCancellationToken());
            }
        }        
        /// <summary>
        /// Edit
        /// </summary>
        public override void Edit()
        {
            // Reopens the add/edit failure-monitoring screen in edit mode for the same discharge.
            // DischargedType falls back to Monitor_Control when the parameter has no discharge
            // type.
            EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter()
            {
                ParentId = Parameter.NavigationParentId,
                MenuItem = Parameter.SelectedVessel,
                VesselId = Parameter.SelectedVessel.Identifier,
                WasteDischargeId = Parameter.DischargeId,
                Param1=Parameter.Param1,
                IsEditMode = true,
                DischargedType= Parameter.DischargeType != null?Parameter.DischargeType.Value:EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Monitor_Control
            };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditFailureMonitoring(NavigationContext, parameter);
        }
        private async Task UnlinkDefectAsync(CancellationToken cancellationToken)
        {
            // The request identifies the source record by discharge id and always uses the
            // Monitor_Control discharge type, whatever type the parameter carries.
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            request.SourcePkId = Parameter.DischargeId;
            request.DischargeType =  EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Monitor_Control;
            // Only association rows whose RelatedId equals the selected defect's DwoId are kept.
            // For example, two rows with one match send one association. Each row is copied into a
            // newly built detail object, so the deletion flag set below does not touch the loaded
            // entity.
            if (FailureMonitoringDetail != null && FailureMonitoringDetail.Entity != null && FailureMonitoringDetail.Entity.DefectLinkingDetail != null && FailureMonitoringDetail.Entity.DefectLinkingDetail.Any(x => x.RelatedId == SelectedDefect.DwoId))
            {
                request.ModuleAssociations = FailureMonitoringDetail.Entity.DefectLinkingDetail.Where(x => x.RelatedId == SelectedDefect.DwoId)
                    .Select(x => new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                    {
                        AssociationTypeId = x.AssociationTypeId,
                        CoyId = x.CoyId,
                        IsDeleted = x.IsDeleted,
                        OrderNo = x.OrderNo,
                        RelatedId = x.RelatedId,
                        RelatedTo = x.RelatedTo,
                        SourceId = x.SourceId,
                        SourceName = x.SourceName,
                        VesId = x.VesId,
                        VmaId = x.VmaId
                    }).ToList();
            }            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                // This branch is reached only when at least one association matched; if none
                // match, the method ends without a message or a reload.
                request.ModuleAssociations.ForEach(x => x.IsDeleted = true);
                UpdateResponse<bool> response = null;
                // Raises the busy count; RemoveIsBusy sits in finally so the indicator clears even
                // if the call fails or is cancelled.
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed and leaves response null, which skips the success
                    // message and the reload below.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Any non-null response counts as success here; the boolean result inside it is
                // not checked.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Defect unlinked successfully.");
                    // Reloads the detail so Defectlist and the entity's DefectLinkingDetail show
                    // the removed link.
                    await SetFailureMonitoringDetailAsync(Parameter.DischargeId, GetCurrentCancellationToken());
                }
            }
        }
        /// <summary>
        /// Unlink is allowed whenever a defect is selected in the list.
        /// </summary>
        private bool CanUnlinkDefect()
        {
            if (SelectedDefect != null)
                return true;
            else
                return false;
        }
        private void UnlinkDefect()
        {
            // Only opens the Yes/No confirmation; the actual unlink starts from
            // OnUnlinkConfirmationClosed.
            VMService.DialogService.Confirm(GetUnlinkConfirmationDialog());
        }
        private DialogParameters GetUnlinkConfirmationDialog()
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = OnUnlinkConfirmationClosed,
                Content = "Are you sure you want to unlink selected defect?",
                OkButtonContent = "Yes",
            };
            return dialogParameters;
        }
        private void NavigateToCreateDefect()
        {
            // Stops at once when a defect is already linked. If the hierarchy explorer has a
            // component with a PgrId, the add-defect screen opens directly, which also needs a
            // vessel identifier. Otherwise the component tree opens so a system area can be chosen
            // first.
            if (CheckDefectListNull())
            {
                if (HierarchyExplorer != null && HierarchyExplorer.SelectedComponent != null && !string.IsNullOrWhiteSpace(HierarchyExplorer.SelectedComponent.PgrId))
                {
                    if (Parameter != null && Parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier))
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, (HierarchyExplorer.SelectedComponent.PgrId), HierarchyExplorer.SelectedComponent.PtrId,Parameter.SelectedVessel.Identifier,Parameter.VesselName, null, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect");
                }
                else
                {
                    // ParentId is set to ID, the same token the constructor's Messenger
                    // registrations use; the tree opens with component selection not mandatory and
                    // with system-area changes disabled.
                    var param1 = new Dictionary<string, object>
                    {
                        { "VesselId",Parameter.SelectedVessel.Identifier},
                        {"VesselName",Parameter?.VesselName },
                        { "ChangeSystemArea",false},
                        {"ComponentSelectionMandatory" ,false},
                        {"ParentId" , ID},
                        {"SystemAreaOriginModule" , EnumsHelper.GetKeyValue(VesselModules.Defect_List)}
                    };
                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, param1);
                }
        }
        }
        /// <summary>
        /// Returns true when no defect is linked yet (list null or empty). Otherwise it shows the
        /// one-defect warning and returns false.
        /// </summary>
        private bool CheckDefectListNull()
        {
            if (Defectlist!=null && Defectlist.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Only one defect can be linked.");
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Opens the link-defects dialog only when no defect is linked yet, with the parameters
        /// built below.
        /// </summary>
        private void LinkDefect()
        {
            if (CheckDefectListNull())
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }
        private Dictionary<string, object> GetDefectParameters()
        {
                // Builds an association template that ties a defect to this discharge (SourceId is
                // the discharge id, on the selected vessel). The dialog is asked for single
                // selection and a final save.
                Dictionary<string, object> parameter = new Dictionary<string, object>
            {
               { "ParentId" , ID },
                {
                    "VesModuleAssociation" , new VesModuleAssociationDetail
                    {
                        AssociationTypeId =  EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectManagement),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TSDefect),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TQSQ),
                        VesId = Parameter.SelectedVessel.Identifier,
                        SourceId = Parameter.DischargeId
                    }
                }, {"VesselId",Parameter?.SelectedVessel?.Identifier },
                { "IsFinalSave" , true },
                {"IsSingleSelect" , true},
                {"VesselName",Parameter?.VesselName }
             } ;
            return parameter;
        }
        #endregion ACTIONS
        /// <summary>
        /// The parameter is stored before anything else, because every later step reads Parameter.
        /// </summary>
        public FailureMonitoringControlSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context, null, parameter)
        {
            Parameter = parameter;

            IsServiceDetailsAvailable = false;

            // Both handlers listen only on the ID token. Cleanup unregisters them with the same
            // token and handlers, and the two must stay matched.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<bool>(this, ID, RefreshDefectOrders);
            // The hierarchy explorer and both data loads need a discharge id; without one the
            // screen has no data.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.DischargeId))
            {
                HierarchyExplorerParameter hierarchyParameter = new HierarchyExplorerParameter(Parameter.SelectedVessel?.Identifier,Parameter.SelectedVessel?.DisplayText, ID,HierarchySelection.SingleSelect)
                {
                    SourceId = Parameter.DischargeId,
                    SourceReferenceId= EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.Environmental_Management_System),
                    PopupOriginModule = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselModules.Select_All)
                };
                // A change of component in the explorer re-evaluates the Edit and Submit commands;
                // the explorer's own button is disabled.
                HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, hierarchyParameter) { OnComponentChanged = RaiseCommandChanges, IsButtonEnabled = false };
                // Any earlier token is released before a new one is created, and both loads share
                // it so one cancellation stops both. The combined task is not awaited, so the
                // constructor returns before any data arrives.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                var task = Task.WhenAll(SetFailureMonitoringDetailAsync(parameter.DischargeId, token), GetAditionalDetailsAsync(parameter.DischargeId, token));
            }
            // Param1 is read as a JSON object. For example,
            // {"DropDownLabel":"Tank","HideItemCode":1} sets the label to "Tank" and HideItemCode
            // to true, because the number 1 turns into the text "1". A JSON true would turn into
            // "True" and give false.
            if (!string.IsNullOrWhiteSpace(Parameter.Param1))
            {
                Dictionary<string, object> data = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(Parameter.Param1));
                if (data != null)
                {
                    if (data.ContainsKey("DropDownLabel"))
                        DropDownLabel = data["DropDownLabel"].ToString();
                    if (data.ContainsKey("HideItemCode"))
                        HideItemCode = data["HideItemCode"].ToString()=="1";
                }
            }
            // Runs once at the end so the commands reflect the state set up during construction.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Fetches the detail for the discharge and rebuilds the view models that come from it.
        /// </summary>
        private async Task SetFailureMonitoringDetailAsync(string dischargeId, CancellationToken token)
        {
            FailureOfMonitoringControlDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetFailureOfMonitoringControlDetail(dischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, from cancellation or an empty result, leaves all current detail,
            // flags and Defectlist unchanged.
            if (response != null)
            {
                // Replaced with a new wrapper on every successful load, including reloads after
                // unlink or refresh messages.
                FailureMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(response, NavigationContext);
                if (response !=null && response.LinkedEventDetail != null && response.LinkedEventDetail.WasteDischargeDetail != null)
                {
                    IsServiceDetailsAvailable = true;
                    ServiceMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(response.LinkedEventDetail, NavigationContext);
                }

                RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
                OnSelectedTransferMethod();
                // When defects come back, a new collection replaces the old one. Otherwise the
                // existing collection has its items cleaned up and is emptied, so after the only
                // defect is unlinked, CheckDefectListNull allows linking again.
                if (response.DefectDetail != null && response.DefectDetail.Any())
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(response.DefectDetail.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext)));
                }
                else if (Defectlist != null)
                {
                    Defectlist.CleanupItems();
                    Defectlist.Clear();
                }
            }
        }
        private void OnSelectedTransferMethod()
        {

        }
        /// <summary>
        /// Re-evaluates the can-execute state of the Edit and Submit commands, skipping whichever
        /// of them is null.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            if (SubmitCommand != null)
            {
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Handles the dictionary message sent on ID. It reads the chosen component from
        /// "ComponentTreeResponse" and passes the "ComponentSelectionMandatory" flag on as the
        /// change-system-area argument. It opens the add-defect screen with the same association
        /// template as GetDefectParameters.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            var parameters = parameter;
            if (parameters != null)
            {
                _selectedTreeComponent = parameters["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                bool changeSystemArea = (bool)parameters["ComponentSelectionMandatory"];
                if (Parameter != null && Parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier) && _selectedTreeComponent != null)
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, (_selectedTreeComponent.CategoryId),
                    _selectedTreeComponent.ComponentId,Parameter.SelectedVessel.Identifier,Parameter.VesselName,null, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect",
                    _selectedTreeComponent.ParentComponentId, changeSystemArea, false,null, new VesModuleAssociationDetail
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectManagement),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TSDefect),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TQSQ),
                        VesId = Parameter.SelectedVessel.Identifier,
                        SourceId = Parameter.DischargeId
                    });
            }
        }
        /// <summary>
        /// The bool in the message is ignored; any bool message sent on ID reloads the detail with
        /// the current token.
        /// </summary>
        private void RefreshDefectOrders(bool obj)
        {
            var task = SetFailureMonitoringDetailAsync(Parameter.DischargeId, GetCurrentCancellationToken());
        }
        /// <summary>
        /// Reuses the additional-detail collection after cleaning it up, or creates it on the first
        /// call. It then requests the mappings for this vessel and discharge with the SMAEvent
        /// source type.
        /// </summary>
        private async Task GetAditionalDetailsAsync(string dischargeId, CancellationToken token)
        {
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
            }
            else
            {
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }
            EnvironmentAdditionalDetailEventMappingRequest request = new EnvironmentAdditionalDetailEventMappingRequest();
            request.VesselId = Parameter.SelectedVessel.Identifier;
            request.SourceId = dischargeId;
            request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.SMAEvent);
            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Rows are added in ascending EamSortNo order; for example, sort numbers 3, 1, 2
                // are added as 1, 2, 3. The section is visible only when at least one row came
                // back.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, NavigationContext)));
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }
        /// <summary>
        /// Undoes the constructor's two Messenger registrations, then cleans up and clears the
        /// detail view models and the defect list before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, ID, RefreshDefectOrders);
            if (FailureMonitoringDetail != null)
            {
                FailureMonitoringDetail.Cleanup();
                FailureMonitoringDetail = null;
            }
            if (ServiceMonitoringDetail != null)
            {
                ServiceMonitoringDetail.Cleanup();
                ServiceMonitoringDetail = null;
            }
            if(Defectlist!=null)
            {
                Defectlist.Cleanup();
                Defectlist = null;
            }      
            base.Cleanup();
        }
    }
}
