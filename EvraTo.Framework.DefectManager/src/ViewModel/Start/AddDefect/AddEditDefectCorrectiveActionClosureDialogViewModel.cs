/*
 * A dialog view model for closing a marine corrective action. RefreshAsync reads a
 * DefectManagerStartParameter, loads the vessel header and the current user, then builds a
 * separate MarineCorrectiveActionDetailViewModel from the passed action's values and sets up
 * attachment collections keyed by MacId and vessel id. Both save commands mark that separate
 * instance as Closed, stamp ClosedBy, hand it to a callback carried in the parameter, clear dirty
 * state and close the dialog. The command buttons are re-evaluated through RaiseCommandChanges,
 * which the detail view model and the attachment collections call back into when they change.
 * Cleanup releases the child view models and drops the commands.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using System.Linq;
using System.Security.Policy;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class AddEditDefectCorrectiveActionClosureDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Kept across refreshes. A later RefreshAsync whose argument is not a
        /// DefectManagerStartParameter keeps the previous value. It is read by both CanExecute
        /// checks and by ViewCorrectiveAction.
        /// </summary>
        private DefectManagerStartParameter _param;
        /// <summary>
        /// Filled by GetCurrentUserDetails. Its UserDisplayName becomes ClosedBy on either save.
        /// </summary>
        private User _currentUser;
        /// <summary>
        /// Set only when the parameter has a non-blank vessel id. Both attachment initializers
        /// require it, so without one no attachment collections are created.
        /// </summary>
        private string _vesselId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private MarineCorrectiveActionDetailViewModel _marineCorrectiveAction;
        public MarineCorrectiveActionDetailViewModel MarineCorrectiveAction
        {
            get { return _marineCorrectiveAction; }
            set { Set(() => MarineCorrectiveAction, ref _marineCorrectiveAction, value); }
        }

        /// <summary>
        /// Copied from the parameter on refresh so the view can bind to it.
        /// </summary>
        private bool _isSaveContinue;
        public bool IsSaveContinue
        {
            get { return _isSaveContinue; }
            set { Set(() => IsSaveContinue, ref _isSaveContinue, value); }
        }

        /// <summary>
        /// Set on refresh. It chooses the cancel/close button text and the dialog title.
        /// </summary>
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private string _cancelCloseButtonText;
        public string CancelCloseButtonText
        {
            get { return _cancelCloseButtonText; }
            set { Set(() => CancelCloseButtonText, ref _cancelCloseButtonText, value); }
        }

        /// <summary>
        /// True when the action's report attachment collection holds any item. With a MacId it is
        /// set after that collection finishes refreshing; without one it is set from the passed
        /// action's own collection.
        /// </summary>
        private bool _actionHaveAttachment;
        public bool ActionHaveAttachment
        {
            get { return _actionHaveAttachment; }
            set { Set(() => ActionHaveAttachment, ref _actionHaveAttachment, value); }
        }

        /// <summary>
        /// Created on first access. It stays disabled unless the parameter carries OnSaveChanged
        /// and the detail view model is dirty.
        /// </summary>
        private RelayCommand _saveCloseCommand;
        public RelayCommand SaveCloseCommand
        {
            get
            {
                return _saveCloseCommand ?? (_saveCloseCommand = new RelayCommand(SaveClose, CanSaveClose));
            }
        }

        private RelayCommand _saveContinueCommand;
        public RelayCommand SaveContinueCommand
        {
            get
            {
                return _saveContinueCommand ?? (_saveContinueCommand = new RelayCommand(SaveContinue, CanSaveContinue));
            }
        }

        /// <summary>
        /// Opens the corrective action dialog in view mode for the action being closed.
        /// </summary>
        private RelayCommand _viewAttachmentCommand;
        public RelayCommand ViewAttachmentCommand
        {
            get 
            { 
                return _viewAttachmentCommand ?? (_viewAttachmentCommand = new RelayCommand(ViewCorrectiveAction));
            }
        }

        /// <summary>
        /// Starts with "Close Action" text and no icon. RefreshAsync replaces Title whenever a
        /// vessel id is present.
        /// </summary>
        public AddEditDefectCorrectiveActionClosureDialogViewModel() : base("Close Action", "Close Action", (BaseIconViewModel)null) { }

        /// <summary>
        /// Runs in a fixed order: adopt the parameter, load the header, load the user, build the
        /// detail view model, set up attachments, default the closure date, then call
        /// SetStartMarkDirty.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is DefectManagerStartParameter)
            {
                _param = (DefectManagerStartParameter)parameter;
            }

            // Vessel header, view mode, button text and the current user load only when a vessel
            // id is present. Without one, _currentUser stays null and a later save leaves
            // ClosedBy empty.
            if (_param != null && !string.IsNullOrWhiteSpace(_param.VesselId))
            {
                _vesselId = _param.VesselId;
                IsSaveContinue = _param.IsSaveContinue;

                IsViewMode = _param.IsViewMode;
                // Example: with IsViewMode true the button reads "Close" and the title reads "View
                // Close Action". Otherwise they are "Cancel" and "Close Action".
                CancelCloseButtonText = IsViewMode ? "Close" : "Cancel";
                Title = IsViewMode ? "View Close Action" : "Close Action";

                // The header is awaited before the user lookup starts, so the two run one after
                // the other.
                await GetVesselHeaderDetail(_param.VesselId);

                await GetCurrentUserDetails();
            }

            // The detail view model is rebuilt only when the passed action is a
            // MarineCorrectiveActionDetailViewModel. Otherwise MarineCorrectiveAction keeps
            // whatever it held before.
            if (_param != null && _param.MarineCorrectiveAction != null && _param.MarineCorrectiveAction is MarineCorrectiveActionDetailViewModel)
            {
                MarineCorrectiveActionDetailViewModel marineCorrectiveAction = (MarineCorrectiveActionDetailViewModel)_param.MarineCorrectiveAction;

                if (marineCorrectiveAction != null)
                {
                    // Builds a new instance from the passed action's values, so closure edits land
                    // here rather than on the passed object. Each of the three responsibility
                    // flags compares VlkIdResponsibility with the key of Rank, Role or ThirdParty.
                    // Only the matching source's fields are carried over. Example: if it equals
                    // the Role key, IsRoleSelected is true and RoleId and RoleName are copied,
                    // while RankId, RankName and ThirdPartyPosition become null.
                    // IsPositionSelected tracks the ThirdParty key.
                    MarineCorrectiveAction = new MarineCorrectiveActionDetailViewModel(new MarineCorrectiveActionDetail
                    {
                        MacId = marineCorrectiveAction.MacId,
                        ActionTitle = marineCorrectiveAction.ActionTitle,
                        Description = marineCorrectiveAction.Description,
                        DueDate = marineCorrectiveAction.DueDate,
                        CreatedDate = marineCorrectiveAction.CreatedDate,
                        VlkIdResponsibility = marineCorrectiveAction.VlkIdResponsibility,

                        VlkIdStatus = marineCorrectiveAction.VlkIdStatus,
                        Status = marineCorrectiveAction.Status,
                        ClosureComments = marineCorrectiveAction.ClosureComments,
                        ClosureDate = marineCorrectiveAction.ClosureDate,
                    }, NavigationContext, false)
                    {
                        // Every value change re-checks both save commands, so the buttons follow
                        // IsDirty as the user edits.
                        OnValueChange = RaiseCommandChanges,

                        IsRankSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == marineCorrectiveAction.VlkIdResponsibility,
                        IsRoleSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == marineCorrectiveAction.VlkIdResponsibility,
                        IsPositionSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == marineCorrectiveAction.VlkIdResponsibility,

                        RankId = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RankId : null,
                        RankName = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RankName : null,
                        RoleId = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RoleId : null,
                        RoleName = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RoleName : null,
                        ThirdPartyPosition = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.ThirdPartyPosition : null,

                        LinksCount = marineCorrectiveAction.LinksCount,
                        ModuleAssociations = marineCorrectiveAction.ModuleAssociations,
                        LinkedRequisition = marineCorrectiveAction.LinkedRequisition,
                        LinkedFinding = marineCorrectiveAction.LinkedFinding,
                        LinkedWorkOrder = marineCorrectiveAction.LinkedWorkOrder,
                        LinkedDrills = marineCorrectiveAction.LinkedDrills,
                        LinkedTechnicalCircular = marineCorrectiveAction.LinkedTechnicalCircular,

                        IsClosureView = true
                    };

                    // An action with a MacId has its report attachments loaded as a collection. An
                    // action without one has no stored id to key them by, so the flag comes from
                    // the attachments already on the passed object.
                    if (!string.IsNullOrWhiteSpace(marineCorrectiveAction.MacId))
                    {
                        InitilizationActionAttachment();
                    }
                    else
                    {
                        ActionHaveAttachment = marineCorrectiveAction.ActionAttachment != null && marineCorrectiveAction.ActionAttachment.Any();
                    }
                }

                // Runs whenever the passed action has the right type. Its own guard needs a vessel
                // id and no existing closure collection, so repeat refreshes of the same instance
                // do not rebuild it.
                InitilizationAttachment();

                if (MarineCorrectiveAction != null)
                {
                    MarineCorrectiveAction.SetResponsibilityName();

                    // An existing closure date is kept, for example when viewing an already closed
                    // action. Only an empty one defaults to the current time.
                    if (!MarineCorrectiveAction.ClosureDate.HasValue)
                        MarineCorrectiveAction.ClosureDate = DateTime.Now;

                    // Called after the closure date default and the responsibility name are
                    // applied to the instance.
                    MarineCorrectiveAction.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// A cancelled lookup is swallowed and leaves _currentUser null, so a save then leaves
        /// ClosedBy empty.
        /// </summary>
        private async Task GetCurrentUserDetails()
        {
            try
            {
                // Only cancellation is caught. Any other exception from the lookup propagates out
                // of RefreshAsync.
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Only commands that already exist are notified. A command created later evaluates
        /// CanExecute when it is first bound.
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
            // The header view model is created once and reused. Later refreshes only change its
            // VesselId and reload it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private bool CanSaveClose()
        {
            // Example: if the parameter has no OnSaveChanged callback, this button stays disabled
            // no matter what is edited.
            return _param != null && _param.OnSaveChanged != null && MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty;
        }

        /// <summary>
        /// If validation fails, nothing is changed and the dialog stays open. On success the status
        /// key and text are both set to Closed. ClosedBy is null if the user was never loaded. The
        /// callback receives this dialog's instance, not the object originally passed in.
        /// </summary>
        private void SaveClose()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                MarineCorrectiveAction.VlkIdStatus = EnumsHelper.GetKeyValue(CorrectiveActionStatus.Closed);
                MarineCorrectiveAction.Status = EnumsHelper.GetDescription(CorrectiveActionStatus.Closed);
                MarineCorrectiveAction.ClosedBy = _currentUser?.UserDisplayName;

                _param.OnSaveChanged(MarineCorrectiveAction);

                ClearIsDirty();
                CloseAfterSave();
            }
        }

        private bool CanSaveContinue()
        {
            // Same rule as CanSaveClose, but it depends on the OnSaveContinueChanged callback
            // instead.
            return _param != null && _param.OnSaveContinueChanged != null && MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty;
        }

        /// <summary>
        /// Mirrors SaveClose step for step. The only difference is that the closed action goes to
        /// OnSaveContinueChanged.
        /// </summary>
        private void SaveContinue()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                MarineCorrectiveAction.VlkIdStatus = EnumsHelper.GetKeyValue(CorrectiveActionStatus.Closed);
                MarineCorrectiveAction.Status = EnumsHelper.GetDescription(CorrectiveActionStatus.Closed);
                MarineCorrectiveAction.ClosedBy = _currentUser?.UserDisplayName;

                _param.OnSaveContinueChanged(MarineCorrectiveAction);

                ClearIsDirty();
                CloseAfterSave();
            }
        }

        private void InitilizationAttachment()
        {
            // Closure attachments are filed under the CorrectiveActionClosure sub-module and
            // category. Unlike the report attachments, they are created even when MacId is blank,
            // in which case SourceId is that blank value.
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(_vesselId) && MarineCorrectiveAction.ActionClosureAttachment == null)
            {
                MarineCorrectiveAction.ActionClosureAttachment = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = (MarineCorrectiveAction.MacId),
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.CorrectiveActionClosure,
                    Category = DocumentCategory.CorrectiveActionClosure,
                    EtxId = "GLAS00000229"
                });

                MarineCorrectiveAction.ActionClosureAttachment.Refresh();
                // After set-up, adding or removing closure documents re-checks the save commands.
                MarineCorrectiveAction.ActionClosureAttachment.OnDocumentCollectionChanged = RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Report attachments are filed under the CorrectiveActionReport sub-module and category.
        /// They are built only once a MacId exists, and only when the instance has no collection
        /// yet.
        /// </summary>
        public void InitilizationActionAttachment()
        {
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(_vesselId) && MarineCorrectiveAction.ActionAttachment == null)
            {
                if (!string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
                {
                    MarineCorrectiveAction.ActionAttachment = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                    {
                        SourceId = (MarineCorrectiveAction.MacId),
                        VesselId = _vesselId,
                        DocumentSubModule = SubModule.CorrectiveActionReport,
                        Category = DocumentCategory.CorrectiveActionReport,
                        EtxId = "GLAS00000228"
                    });

                    MarineCorrectiveAction.ActionAttachment.Refresh();
                    MarineCorrectiveAction.ActionAttachment.OnDocumentCollectionChanged = RaiseCommandChanges;

                    // When the collection finishes loading, ActionAttachmentFlag recomputes
                    // ActionHaveAttachment from the loaded contents.
                    MarineCorrectiveAction.ActionAttachment.OnRefreshComplete = ActionAttachmentFlag;
                }
            }
        }

        void ActionAttachmentFlag()
        {
            // True only when the collection exists and holds at least one document.
            ActionHaveAttachment = MarineCorrectiveAction.ActionAttachment != null && (MarineCorrectiveAction.ActionAttachment).Any();
        }

        void ViewCorrectiveAction()
        {
            IDefectManagerNavigation defectManagerNavigation = VMService.ModuleNavigationService.DefectManager;
            INavigationContext navigationContext = NavigationContext;
            // The view-mode dialog receives the ids from the current parameter and the originally
            // passed action rather than the instance being edited here. So it shows the action as
            // passed, without unsaved closure edits.
            DefectManagerStartParameter defectManagerStartParameter = new DefectManagerStartParameter {
                VesselId = _vesselId,
                DwoId = _param.DwoId,
                ComponentId = _param.ComponentId,
                CategoryId = _param.CategoryId,
                SystemId = _param.SystemId,
                ParentComponentId = _param.ParentComponentId,
                MarineCorrectiveAction = _param.MarineCorrectiveAction as MarineCorrectiveActionDetailViewModel,
                IsViewMode = true
            };

            defectManagerNavigation.NavigateToAddEditDefectCorrectiveActionDialogView(navigationContext, defectManagerStartParameter);
        }

        /// <summary>
        /// Child view models are cleaned up and released. The cached commands are dropped, so any
        /// later access creates new ones. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_marineCorrectiveAction != null)
            {
                _marineCorrectiveAction.Cleanup();
                _marineCorrectiveAction = null;
            }

            if (_saveCloseCommand != null)
            {
                _saveCloseCommand = null;
            }

            if (_saveContinueCommand != null)
            {
                _saveContinueCommand = null;
            }

            if (_viewAttachmentCommand != null)
            {
                _viewAttachmentCommand = null;
            }

            base.Cleanup();
        }
    }
}
