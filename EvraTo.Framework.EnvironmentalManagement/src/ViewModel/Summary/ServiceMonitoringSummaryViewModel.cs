/*
 * Shows the summary of a service monitoring control failure record for one vessel discharge and
 * lets the user edit it, submit it for approval, and create, link, open or unlink a single defect.
 * When the parameter carries a discharge id, the constructor starts two loads at once: the failure
 * detail, which also builds the hierarchy explorer, the linked event detail and the defect list,
 * and the additional-detail mappings. Messenger handlers registered under this view model's ID
 * receive a chosen component from the component tree screen, which opens defect creation, or a
 * bool that reloads the detail and defect list. Cleanup unregisters those handlers and cleans up
 * the child view models and collections.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    /// <summary>
    /// Every command reads vessel, discharge id, status and rights from the single Parameter object
    /// given at construction, so any change to what a command does should start by checking which
    /// Parameter fields it depends on.
    /// </summary>
    public class ServiceMonitoringSummaryViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Set only in NavigateAddDefect from the tree screen's reply and used there to supply the
        /// category, component and parent component ids for the new defect.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedTreeComponent;

        private DefectWorkBasketResponseViewModel _selectedDefect;

        private SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> _defectlist;

        /// <summary>
        /// Backing field read directly by the constructor, CanSubmit, CanEditCargoDischarge and the
        /// loaders; it always holds the same object as Parameter.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;

        /// <summary>
        /// Wraps the loaded failure detail itself; its DefectLinkingDetail rows are the source for
        /// unlinking.
        /// </summary>
        private FailureOfMonitoringControlDetailViewModel _serviceMonitoringDetail;

        /// <summary>
        /// Wraps the detail's LinkedEventDetail and is assigned only when that linked event is
        /// present.
        /// </summary>
        private FailureOfMonitoringControlDetailViewModel _failureMonitoringDetail;

        private HierarchyExplorerControlViewModel _hierarchyExplorer;

        /// <summary>
        /// Set to true after each successful detail load, even when no defect was found; nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _isDefectListEnable;

        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;

        /// <summary>
        /// Follows whether the last additional-detail request returned any rows.
        /// </summary>
        private bool _isAdditionalDetailVisible;

        /// <summary>
        /// Comes from the optional "HideItemCode" key in Parameter.Param1 and stays false when the
        /// key is absent.
        /// </summary>
        private bool _hideItemCode;

        private RelayCommand _editCommand;

        private RelayCommand _submitCommand;

        private RelayCommand _navigateCreateDefect;

        private RelayCommand _linkDefectCommand;

        private RelayCommand _unlinkDefectCommand;

        private RelayCommand<DefectWorkBasketResponseViewModel> _navigateDefectDetailsCommand;
        #endregion

        #region Properties

        public DefectWorkBasketResponseViewModel SelectedDefect
        {
            get { return _selectedDefect; }
            set
            {
                // Unlink's CanExecute depends on SelectedDefect, so it is re-queried after every
                // change; reading the property also creates the command if the view has not bound
                // it yet.
                Set(() => SelectedDefect, ref _selectedDefect, value);
                UnlinkDefectCommand?.RaiseCanExecuteChanged();
            }
        }

        public SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> Defectlist
        {
            get { return _defectlist; }
            set { Set(() => Defectlist, ref _defectlist, value); }
        }

        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        public FailureOfMonitoringControlDetailViewModel ServiceMonitoringDetail
        {
            get { return _serviceMonitoringDetail; }
            set { Set(() => ServiceMonitoringDetail, ref _serviceMonitoringDetail, value); }
        }

        public FailureOfMonitoringControlDetailViewModel FailureMonitoringDetail
        {
            get { return _failureMonitoringDetail; }
            set { Set(() => FailureMonitoringDetail, ref _failureMonitoringDetail, value); }
        }

        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }

        /// <summary>
        /// Has no backing field, so SetFailureMonitoringDetailAsync raises its change by hand after
        /// FailureMonitoringDetail may have been replaced.
        /// </summary>
        public bool IsWasteTypeCodeNotNull
        {
            get
            { return FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(FailureMonitoringDetail.OilRecordDetail.WasteTypeCode); }
        }

        public bool IsDefectListEnable
        {
            get { return _isDefectListEnable; }
            set { Set(() => IsDefectListEnable, ref _isDefectListEnable, value); }
        }

        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set { Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value); }
        }

        public bool HideItemCode
        {
            get { return _hideItemCode; }
            set { Set(() => HideItemCode, ref _hideItemCode, value); }
        }

        #endregion

        #region Command
        #region EditCommand
        public RelayCommand EditCommand
        {
            get
            {
                // Commands are created on first read and cached; RaiseCommandChanges only touches
                // the ones that already exist.
                return _editCommand ?? (_editCommand = new RelayCommand(EditCargoDischarge, CanEditCargoDischarge));
            }
        }
        #endregion


        #region SubmitCommand
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }
        #endregion

        #region NavigateCreateDefect
        public RelayCommand NavigateCreateDefect
        {
            get
            {
                // Has no CanExecute; the one-defect limit is enforced inside by
                // CheckDefectListNull, which warns instead of disabling the button.
                return _navigateCreateDefect ?? (_navigateCreateDefect = new RelayCommand(NavigateToCreateDefect));
            }
        }
        #endregion

        #region LinkDefectCommand
        public RelayCommand LinkDefectCommand
        {
            get
            {
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect));
            }
        }
        #endregion          

        #region UnlinkDefectCommand
        public RelayCommand UnlinkDefectCommand
        {
            get
            {
                return _unlinkDefectCommand ?? (_unlinkDefectCommand = new RelayCommand(UnlinkDefect, CanUnlinkDefect));
            }
        }
        #endregion

        #region NavigateDefectViewCommand
        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateDefectDetailsCommand
        {
            get
            {
                // The clicked defect arrives as the command parameter and only its DwoId is used.
                return _navigateDefectDetailsCommand ?? (_navigateDefectDetailsCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateDefectDetails));
            }

        }
        #endregion
        #endregion

        #region Constructor
        public ServiceMonitoringSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
            : base(context)
        {
            // Assigned through the property so bindings are notified before the loads start.
            Parameter = parameter;
            // Registering with ID as the token means only messages sent under this instance's ID
            // arrive here; ID is also passed as ParentId to the screens opened from here.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, new Action<Dictionary<string, object>>(NavigateAddDefect));
            Messenger.Default.Register<bool>(this, ID, new Action<bool>(RefreshDefectOrders));
            if (_parameter != null && !String.IsNullOrWhiteSpace(_parameter.DischargeId))
            {
                // The previous token is released and a fresh one created; that one token is handed
                // to both loads so they can be cancelled together.
                ReleaseCurrentCancelationToken();
                CancellationToken cancellationToken = CreateCurrentCancelationToken();
                // Calling the async methods starts both loads; the combined task is not awaited,
                // so the constructor returns while each load sets its own properties when it
                // finishes.
                var tasks = Task.WhenAll(SetFailureMonitoringDetailAsync(parameter.DischargeId, cancellationToken), GetAditionalDetailsAsync(_parameter.DischargeId, cancellationToken));
                // Param1 holds a JSON object; HideItemCode is true only when the value's string
                // form is exactly "1", so {"HideItemCode":1} gives true while
                // {"HideItemCode":true} gives "True" and stays false.
                if (!string.IsNullOrWhiteSpace(_parameter.Param1))
                {
                    var param = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(_parameter.Param1));
                    if (param != null)
                    {
                        if (param.ContainsKey("HideItemCode"))
                        {
                            HideItemCode = param["HideItemCode"].ToString() == "1";
                        }
                    }
                }
            }
            // Runs even without a discharge id, so Edit and Submit reflect the rights in Parameter
            // as soon as the screen opens.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Design-time constructor: it uses the design navigation context, registers no handlers
        /// and loads nothing.
        /// </summary>
        public ServiceMonitoringSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region NavigateDefectDetails
        private void NavigateDefectDetails(DefectWorkBasketResponseViewModel defect)
        {
            // Opens the existing defect by its DwoId; the form name falls back to "Technical
            // Defect" when global settings give none.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, null, null, Parameter != null && Parameter.SelectedVessel != null ?
                                                        Parameter.SelectedVessel.Identifier : null, Parameter.VesselName, defect.DwoId, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect", null, false, true);
        }
        #endregion

        #region Submit
        private bool CanSubmit()
        {
            // Submit is enabled only when the parameter grants submit rights; RaiseCommandChanges
            // re-evaluates this.
            return _parameter != null && _parameter.HasSubmitRight;
        }

        private void Submit()
        {
            // A required attachment blocks submission before the confirmation dialog is shown.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?",
                                                       (confirmed) =>
                                                       {
                                                           // The dialog result is nullable; null or false, such
                                                           // as a closed dialog, leaves the record unchanged.
                                                           if (confirmed.HasValue && confirmed.Value)
                                                           {
                                                               var request = new ChangeWasteDischargeStatusRequest();
                                                               // A parameter with no discharge type falls back to
                                                               // service monitoring control failure.
                                                               request.DischargeType = Parameter.DischargeType ?? EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ServiceMonitoringControlFailure;
                                                               request.Status = EnvironmentalStatus.Submitted;
                                                               request.WasteId = Parameter.DischargeId;
                                                               // The status change is published on the messenger
                                                               // under "SubmitForApprovalToken" rather than called
                                                               // directly, so whichever recipient is registered on
                                                               // that token performs it.
                                                               Messenger.Default.Send<ChangeWasteDischargeStatusRequest>(request, "SubmitForApprovalToken");
                                                           }
                                                       });
            }
        }
        #endregion

        #region UnlinkDefect

        private void OnUnlinkConfirmationClosed(bool? shouldUnlink)
        {
            // Comparing with true treats a null result, a dialog closed without choosing, as "No".
            if (shouldUnlink == true)
            {
                if (_defectlist != null && _selectedDefect != null)
                {
                    // The task is started but not awaited, so the dialog callback returns at once
                    // while the unlink runs.
                    var success = UnlinkDefectAsync(this.GetCurrentCancellationToken());
                }
            }
        }

        /// <summary>
        /// Marks every link row between this discharge and the selected defect as deleted, saves
        /// them, and on a response reloads the detail so the defect leaves the list.
        /// </summary>
        private async Task UnlinkDefectAsync(CancellationToken cancellationToken)
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            request.SourcePkId = Parameter.DischargeId;
            // The discharge type is fixed here, whereas Submit and Edit use
            // Parameter.DischargeType when it is set.
            request.DischargeType = EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ServiceMonitoringControlFailure;

            // Only rows whose RelatedId equals the selected DwoId are sent; with two rows for
            // defect A and one for B and A selected, two rows go out, and with no match
            // ModuleAssociations stays null and nothing is saved.
            if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.Entity != null
                  && ServiceMonitoringDetail.Entity.DefectLinkingDetail != null && ServiceMonitoringDetail.Entity.DefectLinkingDetail.Any(x => x.RelatedId == SelectedDefect.DwoId))
            {
                // Select builds new association objects, so the IsDeleted change below applies to
                // these copies and not to the rows held by ServiceMonitoringDetail.
                request.ModuleAssociations = ServiceMonitoringDetail.Entity.DefectLinkingDetail.Where(x => x.RelatedId == SelectedDefect.DwoId).Select(x => new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                {
                    VmaId = x.VmaId,
                    VesId = x.VesId,
                    SourceName = x.SourceName,
                    SourceId = x.SourceId,
                    AssociationTypeId = x.AssociationTypeId,
                    CoyId = x.CoyId,
                    IsDeleted = x.IsDeleted,
                    OrderNo = x.OrderNo,
                    RelatedId = x.RelatedId,
                    RelatedTo = x.RelatedTo
                }).ToList();
            }

            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                // Flagging every copied row as deleted is what turns the save into an unlink.
                request.ModuleAssociations.ForEach(x => x.IsDeleted = true);

                UpdateResponse<bool> response = null;
                // Busy is added before the call and removed in finally, so the indicator clears
                // after success, cancellation or an exception.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Any non-null response counts as success; its content is not inspected.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Defect unlinked successfully.");
                    // The reload uses the current token, not the one passed in, and rebuilds
                    // ServiceMonitoringDetail and Defectlist.
                    await SetFailureMonitoringDetailAsync(Parameter.DischargeId, GetCurrentCancellationToken());
                }
            }


        }

        private bool CanUnlinkDefect()
        {
            return SelectedDefect != null;
        }

        private void UnlinkDefect()
        {
            // The real work happens in OnUnlinkConfirmationClosed, which the dialog calls when it
            // closes.
            VMService.DialogService.Confirm(GetUnlinkConfirmationDialog());
        }

        private DialogParameters GetUnlinkConfirmationDialog()
        {
            return new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = new Action<bool?>(OnUnlinkConfirmationClosed),
                Content = "Are you sure you want to unlink selected defect?",
                OkButtonContent = "Yes"
            };
        }
        #endregion

        #region NavigateToCreateDefect
        /// <summary>
        /// With a hierarchy component that has a PgrId, defect creation opens directly with its
        /// PgrId and PtrId (and does nothing if the vessel identifier is blank); otherwise the
        /// component tree opens and its choice returns through the messenger to NavigateAddDefect.
        /// </summary>
        private void NavigateToCreateDefect()
        {
            if (CheckDefectListNull())
            {
                if (HierarchyExplorer != null && HierarchyExplorer.SelectedComponent != null && !string.IsNullOrWhiteSpace(HierarchyExplorer.SelectedComponent.PgrId))
                {
                    if (Parameter != null && Parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier))
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, HierarchyExplorer.SelectedComponent.PgrId, HierarchyExplorer.SelectedComponent.PtrId, Parameter.SelectedVessel.Identifier, Parameter.VesselName, null, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect");
                    }
                }
                else
                {
                    // ParentId is this view model's ID so a reply can be sent under the token
                    // registered in the constructor; NavigateAddDefect reads a
                    // ComponentSelectionMandatory key from the message it receives.
                    var parameter = new Dictionary<string, object>
                                        {
                                            {"VesselId", Parameter.SelectedVessel.Identifier},
                                            {"VesselName", Parameter != null ? Parameter.VesselName : null},
                                            {"ChangeSystemArea", false},
                                            {"ComponentSelectionMandatory", false},
                                            {"ParentId", ID},
                                            {"SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.EnvironmentalManagement)}
                                        };
                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(this.NavigationContext, parameter);
                }

            }
        }
        #endregion

        #region LinkDefect
        /// <summary>
        /// Returns true when Defectlist is null or empty, meaning a defect may still be created or
        /// linked; when one already exists it shows a warning and returns false, keeping at most
        /// one linked defect.
        /// </summary>
        private bool CheckDefectListNull()
        {
            if (Defectlist != null && Defectlist.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Only one defect can be linked.");
                return false;
            }
            return true;
        }

        private void LinkDefect()
        {
            if (CheckDefectListNull())
            {
                // Opens the link dialog only after the one-defect check passes.
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
            }
        }

        /// <summary>
        /// The VesModuleAssociation template describes the link to create: source is this discharge
        /// in the environmental management table, the related table is the defect list, and the
        /// type is service monitoring control failure, matching the template built in
        /// NavigateAddDefect.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {
                    "VesModuleAssociation", new VesModuleAssociationDetail
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ServiceMonitoringControlFailure),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectList),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.EnvironmentalManagement),
                        VesId = Parameter.SelectedVessel.Identifier,
                        SourceId = Parameter.DischargeId
                    }
                },
                {"VesselId", Parameter != null && Parameter.SelectedVessel != null ? Parameter.SelectedVessel.Identifier : null},
                {"IsFinalSave", true},
                {"IsSingleSelect", true}
                ,{ "VesselName", Parameter != null ? Parameter.VesselName : null }
            };
        }
        #endregion     

        #region SetOilMonitoringDetailsAsync
        /// <summary>
        /// Called by the constructor, after an unlink and on the refresh message; it loads the
        /// detail and rebuilds the explorer, linked event view model and defect list from it.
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
            if (response != null)
            {
                ServiceMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(response, NavigationContext);

                // The explorer and FailureMonitoringDetail are rebuilt only when a linked event
                // exists; otherwise the previous values remain.
                if (response.LinkedEventDetail != null)
                {
                    // The explorer is scoped to the vessel and this view's ID, and its source is
                    // the linked event's waste discharge id.
                    HierarchyExplorerParameter hparameter = new HierarchyExplorerParameter(_parameter.SelectedVessel?.Identifier, _parameter.SelectedVessel?.DisplayText, ID, EvraTo.Framework.Common.Model.HierarchySelection.SystemAreaComponent)
                    {
                        SourceId = response.LinkedEventDetail.WasteDischargeDetail.DischargeId,
                        SourceReferenceId = EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.Waste),
                        PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.VesselSetting)
                    };
                    // OnComponentChanged re-queries Edit and Submit whenever the chosen component
                    // changes.
                    HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, hparameter) { OnComponentChanged = RaiseCommandChanges, IsButtonEnabled = false };

                    FailureMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(response.LinkedEventDetail, NavigationContext);
                }
                // Raised here because the computed property depends on FailureMonitoringDetail,
                // which may just have been replaced.
                this.RaisePropertyChanged(() => IsWasteTypeCodeNotNull);

                // Defects come first from the record itself, then from the linked event, otherwise
                // the existing list is emptied; with no own defects and one on the linked event,
                // the list shows that one.
                if (response.DefectDetail != null && response.DefectDetail.Any())
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(response.DefectDetail.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext)));
                }
                else if (response.LinkedEventDetail != null && response.LinkedEventDetail.DefectDetail != null && response.LinkedEventDetail.DefectDetail.Any())
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(response.LinkedEventDetail.DefectDetail.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext)));
                }
                else if (Defectlist != null)
                {
                    // Items are cleaned up before Clear, and the same collection instance is kept
                    // so existing bindings keep working.
                    Defectlist.CleanupItems();
                    Defectlist.Clear();
                }
                // Enabled after any successful load, including one that found no defects.
                IsDefectListEnable = true;
            }
        }
        #endregion

        #region Edit Cargo Discharge
        /// <summary>
        /// Opens the add service monitoring screen in edit mode; without TankTypeList, port and sea
        /// applicability default to true and quantity calculation to 0, and the discharge type
        /// falls back as in Submit.
        /// </summary>
        private void EditCargoDischarge()
        {
            var navigationParameter = new EnvironmentalManagementParameter
            {
                MenuItem = _parameter.SelectedVessel,
                VesselId = _parameter.SelectedVessel.Identifier,
                WasteDischargeId = _parameter.DischargeId,
                ParentId = Parameter.NavigationParentId,
                IsEditMode = true,
                SharedObject = Parameter.TankTypeList,
                ApplicableForPort= Parameter.TankTypeList != null ? Parameter.TankTypeList.ApplicableForPort : true,
                ApplicableForSea= Parameter.TankTypeList != null ? Parameter.TankTypeList.ApplicableForSea : true,
                QuantityCalculation= Parameter.TankTypeList != null && Parameter.TankTypeList.QuantityCalculation.HasValue ? Parameter.TankTypeList.QuantityCalculation.Value : 0,
                DischargedType = _parameter.DischargeType ?? EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ServiceMonitoringControlFailure,
            };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddServiceMonitoring(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Editable only when the parameter is editable, not deleted, and its status description
        /// equals the description of Open or Rejected; a Submitted record therefore cannot be
        /// edited, and the check depends on the description text matching exactly.
        /// </summary>
        private bool CanEditCargoDischarge()
        {
            bool result = true;
            result = result &&
                     (_parameter != null
                     && _parameter.IsEditable
                     && !_parameter.IsDeleted
                     && (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Open)
                        || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected)));
            return result;
        }
        #endregion

        /// <summary>
        /// Only Edit and Submit are refreshed here; Unlink is refreshed by the SelectedDefect
        /// setter.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Handles the component choice sent under this ID; both keys must be present and
        /// ComponentSelectionMandatory must hold a bool, or the indexer or cast throws.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                var componentTreeResponseViewModel = parameter["ComponentTreeResponse"];
                // The as-cast yields null for any other type, and then no defect screen opens.
                _selectedTreeComponent = componentTreeResponseViewModel as ComponentCategoryTreeResponseViewModel;
                var isComponentMandatory = (bool)parameter["ComponentSelectionMandatory"];

                if (Parameter != null && Parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier) && _selectedTreeComponent != null)
                {
                    // Passes the same association template as GetDefectParameters so the new
                    // defect is linked to this discharge.
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, _selectedTreeComponent.CategoryId, _selectedTreeComponent.ComponentId, Parameter.SelectedVessel.Identifier, Parameter.VesselName, null, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect", _selectedTreeComponent.ParentComponentId, isComponentMandatory, false, null, new VesModuleAssociationDetail { AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ServiceMonitoringControlFailure), RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectList), SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.EnvironmentalManagement), VesId = Parameter.SelectedVessel.Identifier, SourceId = Parameter.DischargeId }
                        );
                }
            }
        }
        /// <summary>
        /// Any bool reloads the detail and defect list; the value itself is ignored and the task is
        /// not awaited.
        /// </summary>
        private void RefreshDefectOrders(bool obj)
        {
            var x = SetFailureMonitoringDetailAsync(_parameter.DischargeId, GetCurrentCancellationToken());
        }
        #region GetAditionalDetailsAsync
        /// <summary>
        /// Reuses the existing collection by cleaning it up, or creates it on the first call, then
        /// requests mappings by vessel, discharge id and the failure-of-monitoring-control source
        /// type.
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
            request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.FailureOfMonitoringControl);
            AddIsBusy();
            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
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
                // Rows are added in ascending EamSortNo order, so sort numbers 3, 1, 2 are shown
                // as 1, 2, 3.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, NavigationContext)));
                IsAdditionalDetailVisible = true;
            }
            else
            {
                // Hidden when the response is null, empty or the request was cancelled.
                IsAdditionalDetailVisible = false;
            }
        }

       

        #endregion

        /// <summary>
        /// Handlers are unregistered first so a late message cannot start a reload or navigation;
        /// the child view models and collections are then cleaned up and nulled, and _editCommand
        /// is nulled so a later read creates it afresh.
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
            if (Defectlist != null)
            {
                Defectlist.Cleanup();
                Defectlist = null;
            }
            if (_editCommand != null)
            {
                _editCommand = null;
            }
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }


            base.Cleanup();
        }
    }
}
