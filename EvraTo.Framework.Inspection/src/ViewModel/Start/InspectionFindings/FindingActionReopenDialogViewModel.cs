/*
 * Drives a dialog that reopens a closed corrective action attached to an inspection finding.
 * RefreshAsync reads an InspectionNavigationParameter and copies its vessel, inspection type and
 * finding detail. It then loads the current user and builds a separate action view model from the
 * values of the one passed in SharedObject. Every edit on that view model calls
 * RaiseCommandChanges, so ReopenCommand is enabled only while the edited action is dirty and a
 * save callback exists. Reopen validates the action, sets its status to open, hands it to the
 * callback and closes the dialog; Cleanup releases it.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class FindingActionReopenDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the parameter from the most recent refresh; CanReopen and Reopen read its
        /// OnSaveChanged callback.
        /// </summary>
        private InspectionNavigationParameter _param;
        private string _vesselId;
        private InspectionFindingDetail _detail;
        private string _inspectionTypeName;
        private InspectionFindingActionDetailViewModel _marineCorrectiveAction;
        private User _currentUser;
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

        public User CurrentUser
        {
            get => _currentUser;
            set => Set(() => CurrentUser, ref _currentUser, value);
        }

        public FindingActionReopenDialogViewModel() : base("Reopen", "Reopen", (BaseIconViewModel)null)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Only a parameter of this type replaces _param; a null or different parameter keeps
            // the earlier one, so the steps below run again on the stored values.
            if (parameter != null && parameter is InspectionNavigationParameter)
            {
                _param = (InspectionNavigationParameter)parameter;
            }

            // Vessel fields and the user lookup run only when VesselId has non-whitespace text;
            // otherwise Detail and InspectionTypeName keep their earlier values.
            if (_param != null && !string.IsNullOrWhiteSpace(_param.VesselId))
            {
                _vesselId = _param.VesselId;
                InspectionTypeName = _param.InspectionType;
                Detail = _param.Detail;
                await GetCurrentUserDetails();
            }

            if (_param != null && _param.SharedObject != null && _param.SharedObject is InspectionFindingActionDetailViewModel)
            {
                var marineCorrectiveAction = (InspectionFindingActionDetailViewModel)_param.SharedObject;

                if (marineCorrectiveAction != null)
                {
                    // The dialog edits a newly built view model whose values are read from the
                    // shared one, rather than the shared instance itself.
                    MarineCorrectiveAction = new InspectionFindingActionDetailViewModel(new MarineCorrectiveActionDetail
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
                    },
                        NavigationContext,
                        false)
                    {
                        // Wiring OnValueChange makes each edit re-evaluate CanReopen. The
                        // responsibility values are carried over only for the source named in
                        // VlkIdResponsibility. For example, if it equals the INTERNAL_ROLES key,
                        // IsRoleSelected is true and RoleId and RoleName are copied, while RankId,
                        // RankName and ThirdPartyPosition are null.
                        OnValueChange = RaiseCommandChanges,
                        IsRankSelected = (EnumsHelper.GetKeyValue(ResponsibilitySource.VESSEL_RANKS) == marineCorrectiveAction.VlkIdResponsibility),
                        IsRoleSelected = (EnumsHelper.GetKeyValue(ResponsibilitySource.INTERNAL_ROLES) == marineCorrectiveAction.VlkIdResponsibility),
                        IsPositionSelected = (EnumsHelper.GetKeyValue(ResponsibilitySource.THIRD_PARTY_POSITIONS) == marineCorrectiveAction.VlkIdResponsibility),
                        RankId = EnumsHelper.GetKeyValue(ResponsibilitySource.VESSEL_RANKS) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RankId : null,
                        RankName = EnumsHelper.GetKeyValue(ResponsibilitySource.VESSEL_RANKS) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RankName : null,
                        RoleId = EnumsHelper.GetKeyValue(ResponsibilitySource.INTERNAL_ROLES) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RoleId : null,
                        RoleName = EnumsHelper.GetKeyValue(ResponsibilitySource.INTERNAL_ROLES) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RoleName : null,
                        ThirdPartyPosition = EnumsHelper.GetKeyValue(ResponsibilitySource.THIRD_PARTY_POSITIONS) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.ThirdPartyPosition : null,
                        LinksCount = marineCorrectiveAction.LinksCount,
                        ModuleAssociations = marineCorrectiveAction.ModuleAssociations,
                        LinkedRequisition = marineCorrectiveAction.LinkedRequisition,
                        LinkedTechnicalCircular = marineCorrectiveAction.LinkedTechnicalCircular,
                        LinkedDefects = marineCorrectiveAction.LinkedDefects,
                        LinkedWorkOrder = marineCorrectiveAction.LinkedWorkOrder,
                        LinkedDrills = marineCorrectiveAction.LinkedDrills,
                        IsReopenedView = true
                    };
                }

                if (MarineCorrectiveAction != null)
                {
                    // These calls run after the object initializer has set every copied value, so
                    // they work on those values rather than on defaults.
                    MarineCorrectiveAction.SetResponsibilityName();
                    MarineCorrectiveAction.SetStartMarkDirty();

                    // A missing closure date is filled with the current local time; an existing
                    // date is kept as it is.
                    if (!MarineCorrectiveAction.ClosureDate.HasValue)
                    {
                        MarineCorrectiveAction.ClosureDate = DateTime.Now;
                    }
                }

                marineCorrectiveAction = null;
            }
        }

        /// <summary>
        /// A cancelled lookup is swallowed and leaves CurrentUser unchanged; any other exception
        /// reaches RefreshAsync.
        /// </summary>
        private async Task GetCurrentUserDetails()
        {
            try
            {
                CurrentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        private RelayCommand _reopenCommand;
        /// <summary>
        /// Built on first access. Cleanup drops the field, so a later access creates a new command.
        /// </summary>
        public RelayCommand ReopenCommand =>
            _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));

        /// <summary>
        /// Runs on every edit of MarineCorrectiveAction through OnValueChange, so the button state
        /// follows the dirty flag.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _reopenCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private bool CanReopen()
        {
            // All four conditions must hold: a stored parameter, a save callback, a built action,
            // and at least one pending change on that action.
            return (_param != null && _param.OnSaveChanged != null &&
                MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty);
        }

        private void Reopen()
        {
            // If validation fails, nothing is changed and the dialog stays open for corrections.
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                // The status key and its display text are both set to OPEN before the callback, so
                // the receiver gets an action already marked as reopened.
                MarineCorrectiveAction.VlkIdStatus = EnumsHelper.GetKeyValue(CorrectiveActionStatus.OPEN);
                MarineCorrectiveAction.Status = EnumsHelper.GetDescription(CorrectiveActionStatus.OPEN);

                // Clearing the dirty flags before closing means the dialog does not treat the
                // saved edits as unsaved changes.
                MarineCorrectiveAction.ClearIsDirty();
                // The callback receives the dialog's own view model, not the instance originally
                // passed in SharedObject.
                _param.OnSaveChanged(MarineCorrectiveAction);
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Releases the edited action through the backing field rather than the property setter, so
        /// no property-change notification is raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_marineCorrectiveAction != null)
            {
                _marineCorrectiveAction.Cleanup();
                _marineCorrectiveAction = null;
            }

            if (_reopenCommand != null)
            {
                _reopenCommand = null;
            }

            base.Cleanup();
        }
    }
}
