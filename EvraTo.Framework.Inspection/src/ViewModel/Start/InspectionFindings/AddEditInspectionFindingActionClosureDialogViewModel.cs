/*
 * Drives a dialog that closes a corrective action attached to an inspection finding. RefreshAsync
 * keeps the navigation parameter. When it carries a vessel id, it loads the vessel header and the
 * current user. It then copies the shared action into a new action view model in closure view,
 * sets up its closure attachments and defaults the closure date. Two commands, Save-and-Close and
 * Save-and-Continue, are enabled only while the caller supplied the matching callback and the
 * action is dirty. Edits and attachment changes call RaiseCommandChanges to re-check them. Either
 * command marks the action Closed, records the closer, hands the action to its callback and closes
 * the dialog.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class AddEditInspectionFindingActionClosureDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Kept across refreshes: a later RefreshAsync whose argument is not an
        /// InspectionNavigationParameter reuses the earlier one.
        /// </summary>
        private InspectionNavigationParameter _param;
        /// <summary>
        /// Filled by GetCurrentUserDetails and stays null if that call was cancelled or never ran,
        /// so ClosedBy can end up null.
        /// </summary>
        private User _currentUser;
        /// <summary>
        /// Set only when the parameter has a non-blank VesselId; InitilizationAttachment creates
        /// nothing without it.
        /// </summary>
        private string _vesselId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private InspectionFindingDetail _detail;
        private string _inspectionTypeName;
        private InspectionFindingActionDetailViewModel _marineCorrectiveAction;
        private bool _isSaveContinue;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public InspectionFindingDetail Detail
        {
            get => _detail;
            set => Set(() => Detail, ref _detail, value);
        }

        public string InspectionTypeName
        {
            get => _inspectionTypeName;
            set => Set(() => InspectionTypeName, ref _inspectionTypeName, value);
        }

        public InspectionFindingActionDetailViewModel MarineCorrectiveAction
        {
            get => _marineCorrectiveAction;
            set => Set(() => MarineCorrectiveAction, ref _marineCorrectiveAction, value);
        }

        public bool IsSaveContinue
        {
            get => _isSaveContinue;
            set => Set(() => IsSaveContinue, ref _isSaveContinue, value);
        }

        /// <summary>
        /// Created on first access and cached, so RaiseCommandChanges can only notify commands the
        /// view has already read.
        /// </summary>
        public RelayCommand SaveCloseCommand => _saveCloseCommand ?? (_saveCloseCommand = new RelayCommand(SaveClose, CanSaveClose));
        private RelayCommand _saveCloseCommand;

        public RelayCommand SaveContinueCommand => _saveContinueCommand ?? (_saveContinueCommand = new RelayCommand(SaveContinue, CanSaveContinue));
        private RelayCommand _saveContinueCommand;

        public AddEditInspectionFindingActionClosureDialogViewModel() : base("Close Action", "Close Action")
        {

        }

        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter or one of another type leaves _param as it was.
            if (parameter != null && parameter is InspectionNavigationParameter)
            {
                _param = (InspectionNavigationParameter)parameter;
            }
            // The header, user, Detail and type name load only with a vessel id; the action below
            // is still built when the id is blank.
            if (_param != null && !string.IsNullOrWhiteSpace(_param.VesselId))
            {
                _vesselId = _param.VesselId;
                this.IsSaveContinue = _param.IsSaveContinue;
                this.InspectionTypeName = _param.InspectionType;
                this.Detail = _param.Detail;
                // The header load finishes before the user lookup starts.
                await GetVesselHeaderDetail(_param.VesselId);
                await GetCurrentUserDetails();
            }

            // The shared object must be an InspectionFindingActionDetailViewModel; any other type
            // leaves MarineCorrectiveAction unset.
            if (_param != null && _param.SharedObject != null && _param.SharedObject is InspectionFindingActionDetailViewModel)
            {
                var response = (InspectionFindingActionDetailViewModel)_param.SharedObject;
                if (response != null)
                {
                    // Edits in this dialog go to a new view model built from the shared one's
                    // values. Reference values such as ModuleAssociations, the linked items and
                    // ActionAttachment are assigned as they are, not copied.
                    this.MarineCorrectiveAction = new InspectionFindingActionDetailViewModel(new MarineCorrectiveActionDetail()
                    {
                        MacId = response.MacId,
                        ActionTitle = response.ActionTitle,
                        Description = response.Description,
                        DueDate = response.DueDate,
                        CreatedDate = response.CreatedDate,
                        VlkIdResponsibility = response.VlkIdResponsibility,
                        VlkIdStatus = response.VlkIdStatus,
                        Status = response.Status,
                        ClosureComments = response.ClosureComments,
                        ClosureDate = response.ClosureDate,
                        ActionType = response.ActionType,
                        ActionTypeId = response.ActionTypeId,
                    }, this.NavigationContext)
                    {
                        // Every edit re-checks both commands. Only the responsibility that matches
                        // VlkIdResponsibility is carried over: if it equals the Rank key,
                        // IsRankSelected is true and RankId and RankName are copied, while the
                        // role and third-party fields stay null.
                        OnValueChange = this.RaiseCommandChanges,
                        IsRankSelected = (EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == response.VlkIdResponsibility),
                        IsRoleSelected = (EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == response.VlkIdResponsibility),
                        IsPositionSelected = (EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == response.VlkIdResponsibility),
                        RankId = (EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == response.VlkIdResponsibility ? response.RankId : null),
                        RankName = (EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == response.VlkIdResponsibility ? response.RankName : null),
                        RoleId = (EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == response.VlkIdResponsibility ? response.RoleId : null),
                        RoleName = (EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == response.VlkIdResponsibility ? response.RoleName : null),
                        ThirdPartyPosition = (EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == response.VlkIdResponsibility ? response.ThirdPartyPosition : null),
                        LinksCount = response.LinksCount,
                        ModuleAssociations = response.ModuleAssociations,
                        LinkedRequisition = response.LinkedRequisition,
                        LinkedTechnicalCircular = response.LinkedTechnicalCircular,
                        LinkedDefects = response.LinkedDefects,
                        LinkedWorkOrder = response.LinkedWorkOrder,
                        LinkedDrills = response.LinkedDrills,
                        ActionAttachment = response.ActionAttachment,
                        IsClosureView = true
                    };
                }

                // Runs after the action is built, because the attachment filter uses its MacId.
                this.InitilizationAttachment();
                if (this.MarineCorrectiveAction != null)
                {
                    // An existing closure date is kept; only a missing one defaults to the current
                    // local time.
                    if (!this.MarineCorrectiveAction.ClosureDate.HasValue)
                    {
                        this.MarineCorrectiveAction.ClosureDate = DateTime.Now;
                    }

                    this.MarineCorrectiveAction.SetResponsibilityName();
                    // Called last, after the closure date default and the responsibility name have
                    // been applied.
                    this.MarineCorrectiveAction.SetStartMarkDirty();
                }
            }
        }

        private async Task GetCurrentUserDetails()
        {
            try
            {
                // Cancellation leaves the current user null; saving then records no closer.
                this._currentUser = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Null checks are needed because the commands exist only after their properties were first
        /// read.
        /// </summary>
        public override void RaiseCommandChanges()
        {

            if (_saveCloseCommand != null)
            {
                _saveCloseCommand.RaiseCanExecuteChanged();
            }

            if (_saveContinueCommand != null)
            {
                _saveContinueCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; later refreshes only change its
            // VesselId and reload it.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        private bool CanSaveClose()
        {
            // Example: with OnSaveChanged set but no edits, IsDirty is false and Save-and-Close
            // stays disabled; any edit raises OnValueChange, which re-checks it.
            return (_param != null && _param.OnSaveChanged != null && MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty);
        }

        private void SaveClose()
        {
            // If validation fails, nothing changes and the dialog stays open.
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                this.MarineCorrectiveAction.VlkIdStatus = EnumsHelper.GetKeyValue(CorrectiveActionStatus.Closed);
                this.MarineCorrectiveAction.Status = EnumsHelper.GetDescription(CorrectiveActionStatus.Closed);
                // Null if the current user was not loaded.
                this.MarineCorrectiveAction.ClosedBy = this._currentUser?.UserDisplayName;

                // The action's dirty state is cleared before the callback gets it. The dialog's
                // own dirty state is cleared before CloseAfterSave.
                this.MarineCorrectiveAction.ClearIsDirty();
                _param.OnSaveChanged(MarineCorrectiveAction);
                this.ClearIsDirty();
                CloseAfterSave();
            }
        }

        private bool CanSaveContinue()
        {
            // Same rule as CanSaveClose, but it requires the OnSaveContinueChanged callback
            // instead.
            return (_param != null && _param.OnSaveContinueChanged != null && MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty);
        }

        /// <summary>
        /// Same steps as SaveClose; only the callback passed the closed action differs.
        /// </summary>
        private void SaveContinue()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                this.MarineCorrectiveAction.VlkIdStatus = EnumsHelper.GetKeyValue(CorrectiveActionStatus.Closed);
                this.MarineCorrectiveAction.Status = EnumsHelper.GetDescription(CorrectiveActionStatus.Closed);
                this.MarineCorrectiveAction.ClosedBy = this._currentUser?.UserDisplayName;

                this.MarineCorrectiveAction.ClearIsDirty();
                _param.OnSaveContinueChanged(MarineCorrectiveAction);
                this.ClearIsDirty();
                CloseAfterSave();
            }
        }

        private void InitilizationAttachment()
        {
            // Builds the closure attachment collection only once; a collection already on the
            // action is kept.
            if (this.MarineCorrectiveAction != null &&
                !string.IsNullOrWhiteSpace(this._vesselId) &&
                this.MarineCorrectiveAction.ActionClosureAttachment == null)
            {
                // The filter ties the attachments to this action's MacId on this vessel, under the
                // corrective action sub-module and category.
                var filter = new AttachmentParameters()
                {
                    SourceId = MarineCorrectiveAction.MacId,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.MarineCorrectiveAction,
                    Category = DocumentCategory.CorrectiveAction,
                    EtxId = "GLAS00000232" // CLOSURE ATTACHMENT

                };
                this.MarineCorrectiveAction.ActionClosureAttachment = new DocumentDetailCollectionViewModel(this.NavigationContext, filter);
                this.MarineCorrectiveAction.ActionClosureAttachment.Refresh();
                // Attachment changes re-check both commands, the same as field edits do.
                this.MarineCorrectiveAction.ActionClosureAttachment.OnDocumentCollectionChanged = this.RaiseCommandChanges;
            }
        }
        /// <summary>
        /// Child view models are cleaned up before their fields are dropped. _param, Detail and
        /// _currentUser are not cleared here.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (this._marineCorrectiveAction != null)
            {
                this._marineCorrectiveAction.Cleanup();
                this._marineCorrectiveAction = null;
            }

            if (this._saveCloseCommand != null)
            {
                this._saveCloseCommand = null;
            }

            if (this._saveContinueCommand != null)
            {
                this._saveContinueCommand = null;
            }

            base.Cleanup();
        }
    }
}
