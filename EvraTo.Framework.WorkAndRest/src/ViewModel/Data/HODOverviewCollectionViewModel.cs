/*
 * Backs a pageable, checkbox-selectable list of crew work-history rows and the commands that act
 * on them: edit, view, approve, unapprove, combine, clear hours after sign-off and medical leave.
 * GetItems fetches each page from the vessel service API and wraps every row in a
 * CrewWorkHistoryResponseViewModel. Each row gets a shared callback that re-evaluates every
 * command's CanExecute when the row changes. Whether a row may be checked depends on
 * TeamResponsibilityDetailsResponse and IsCrewTeamsStructureAccessible, so callers should set
 * those, and RequestParameter, before pages load. Approve and unapprove run only after a Yes in
 * the confirm dialog, then call the API and invoke RefreshCrewHoursDetails on success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    public class HODOverviewCollectionViewModel : BaseScrollCollection<CrewWorkHistoryResponseViewModel>
    {

        #region "Private Members"

        /// <summary>
        /// Holds the method that re-raises every command's CanExecute, and is handed to each row
        /// view model created in GetItems. Keeping it in a field means every row gets the same
        /// delegate instance, and Cleanup can drop it.
        /// </summary>
        private Action _onIsCrewWorkHistoryResponseUpdated;
        /// <summary>
        /// Invoked after a successful approve or unapprove so the owner can reload its hours
        /// detail. It is set from outside this class and cleared in Cleanup.
        /// </summary>
        public Action RefreshCrewHoursDetails;
        /// <summary>
        /// Filter sent with every page request; its VesId also feeds combine, clear-hours and
        /// medical-leave navigation.
        /// </summary>
        CrewWorkHistoryResquest _requestParameter;
        /// <summary>
        /// Team responsibility data that CanTeamResponsibilityDetail matches rows against; null
        /// means no row is marked check-enabled when team structure access is on.
        /// </summary>
        List<TeamResponsibilityDetailsResponse> _teamResponsibilityDetailsResponse;
        private bool _isCrewTeamsStructureAccessible;

        private RelayCommand _editCommand;
        private RelayCommand _viewCrewCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _unApproveCommand;
        private RelayCommand _combineCommand;
        private RelayCommand _clearHoursAfterSignOffCommand;
        private RelayCommand _medicalLeaveCommand;
        #endregion

        #region "Public Properties"

        public CrewWorkHistoryResquest RequestParameter
        {
            get
            {
                return _requestParameter;
            }

            set
            {
                Set<CrewWorkHistoryResquest>(() => RequestParameter, ref _requestParameter, value);
            }
        }
        public List<TeamResponsibilityDetailsResponse> TeamResponsibilityDetailsResponse
        {
            get { return _teamResponsibilityDetailsResponse; }
            set { Set(() => TeamResponsibilityDetailsResponse, ref _teamResponsibilityDetailsResponse, value); }
        }
        public bool IsCrewTeamsStructureAccessible
        {
            get { return _isCrewTeamsStructureAccessible; }
            set { Set(() => IsCrewTeamsStructureAccessible, ref _isCrewTeamsStructureAccessible, value); }
        }

        #endregion

        #region Relate Commands Properties
        /// <summary>
        /// Each command below is created on first access and cached in its backing field; Cleanup
        /// nulls the fields, so a later access builds a new command.
        /// </summary>
        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditCrew, CanEditCrew)); }
        }
        public RelayCommand ViewCrewCommand
        {
            get { return _viewCrewCommand ?? (_viewCrewCommand = new RelayCommand(ViewCrew, CanViewCrew)); }
        }
        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(ApproveCrew, CanApproveCrew)); }
        }
        public RelayCommand UnApproveCommand
        {
            get { return _unApproveCommand ?? (_unApproveCommand = new RelayCommand(UnApproveCrew, CanUnApproveCrew)); }
        }
        public RelayCommand CombineCommand
        {
            get { return _combineCommand ?? (_combineCommand = new RelayCommand(CombineCrew, CanCombineCrew)); }
        }
        public RelayCommand ClearHoursAfterSignOffCommand
        {
            get { return _clearHoursAfterSignOffCommand ?? (_clearHoursAfterSignOffCommand = new RelayCommand(ClearHoursAfterSignOff, CanClearHoursAfterSignOff)); }
        }
        public RelayCommand MedicalLeaveCommand
        {
            get { return _medicalLeaveCommand ?? (_medicalLeaveCommand = new RelayCommand(MedicalLeave, CanMedicalLeave)); }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the HODOverviewCollectionViewModel class
        /// </summary>
        public HODOverviewCollectionViewModel(INavigationContext context, Action refreshCrewHoursDetails)
            : base(context, false)
        {
            // Wires the row-update callback before any page loads, because GetItems passes this
            // field into every row view model it creates.
            _onIsCrewWorkHistoryResponseUpdated = OnIsCrewWorkHistoryResponseUpdated;
            AutoPage = true;
        }

        private void OnIsCrewWorkHistoryResponseUpdated()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can edit the crew.
        /// </summary>
        private bool CanEditCrew()
        {
            // Edit needs a single selected row (SelectedItem, not the checkboxes) that is active.
            return SelectedItem != null && SelectedItem.IsActive;
        }

        /// <summary>
        /// Edit Crew
        /// </summary>
        private void EditCrew()
        {

            // Rechecked here because the command can be executed without a fresh CanExecute query;
            // the navigation takes the row's WrkId.
            if (SelectedItem != null && SelectedItem.IsActive)
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestEditCrew(NavigationContext, SelectedItem.WrkId);
        }

        private bool CanViewCrew()
        {
            // Viewing has no active requirement, so signed-off rows can still be viewed.
            return SelectedItem != null;
        }
        /// <summary>
        /// View Crew
        /// </summary>
        private void ViewCrew()
        {

            if (SelectedItem != null)
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestViewCrew(NavigationContext, SelectedItem.WrkId);
        }

        /// <summary>
        /// Decides whether a row gets IsCheckEnable when team structure access is on. The team data
        /// must contain at least one entry with a non-blank CthId. Then one of three matches must
        /// hold among IsWKRDataAdmin entries: a team crew whose CrewIdTemp equals the row's
        /// CrewIdTp (only tried when CrewIdTp is non-blank), a team crew whose SetId and CrewId
        /// both equal the row's, or a berth whose SvlId equals the row's.
        /// </summary>
        private bool CanTeamResponsibilityDetail(CrewWorkHistoryResponse selectedItem)
        {
            return IsCrewTeamsStructureAccessible && TeamResponsibilityDetailsResponse != null &&
                TeamResponsibilityDetailsResponse.Any(a => !string.IsNullOrWhiteSpace(a.CthId)) &&
                selectedItem != null &&
                ((!string.IsNullOrWhiteSpace(selectedItem.CrewIdTp) &&
                TeamResponsibilityDetailsResponse.Any(x => x.IsWKRDataAdmin &&
                                                            x.TeamCrewDetail != null && x.TeamCrewDetail.Any(y => y.CrewIdTemp == selectedItem.CrewIdTp)))
                || (TeamResponsibilityDetailsResponse.Any(x => x.IsWKRDataAdmin && x.TeamCrewDetail != null && x.TeamCrewDetail.Any(y => y.SetId == selectedItem.SetId && y.CrewId == selectedItem.CrwId)))
                || TeamResponsibilityDetailsResponse.Any(x => x.IsWKRDataAdmin && x.TeamBerthDetail != null && x.TeamBerthDetail.Any(y => y.SvlId == selectedItem.SvlId)));
        }

        /// <summary>
        /// At least one row must be checked, and every checked row needs at least one monthly entry
        /// dated today or earlier, Committed, and not flagged IsErrorWithNoComment. A null
        /// TransactionDate becomes DateTime.MinValue and so passes the date test. Permission then
        /// comes either from team structure access with every checked row check-enabled, or from
        /// the module security key.
        /// </summary>
        private bool CanApproveCrew()
        {
            return Items != null && Items.Any(x => x.IsChecked) && Items.Where(x => x.IsChecked).All(x => x.CrewMonthlyDetail.Any(y => y.TransactionDate.GetValueOrDefault().Date <= DateTime.Now.Date && y.Status == WorkAndRestStatus.Committed && !y.IsErrorWithNoComment)) && ((IsCrewTeamsStructureAccessible && Items != null && Items.Where(x => x.IsChecked).All(y => y.IsCheckEnable)) || VMService.ModuleService.GetSecurityKey("WorkAndRest", "B92B861F-EA84-49ED-8B8C-6B8DD2493431").Permission);
        }

        private void ApproveCrew()
        {
            // The API call happens only in the Closed callback, after a Yes, and only if rows are
            // still checked at that point.
            DialogParameters parameters = new DialogParameters
            {
                Content = "Do you want to approve hours ?",
                CancelButtonContent = "No",
                Header = "Approve Hours",
                OkButtonContent = "Yes",
                Closed = (value) =>
                    {
                        if (value == true && Items != null && Items.Any(x => x.IsChecked))
                        {
                            ApproveHours();
                        }
                    },
            };

            VMService.DialogService.Confirm(parameters);
        }

        private async Task ApproveHours()
        {
            // Gathers every Committed entry without an error-without-comment flag from each
            // checked row. Transaction date is not filtered here; the date test only gates the
            // command.
            var approveHours = new List<string>();

            foreach (var items in Items.Where(x => x.IsChecked))
            {
                foreach (var item in items.CrewMonthlyDetail)
                {
                    if (item.Status == WorkAndRestStatus.Committed && !item.IsErrorWithNoComment)
                        approveHours.Add(item.WktId);
                }
            }

            // Asks the base class to release its current cancellation token and then supplies the
            // token passed to the API call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<List<string>> approveHoursStatus = null;

            // Busy is added before the call and removed in finally, so the busy indicator is
            // released whether the call succeeds, is cancelled or throws.
            AddIsBusy();

            try
            {
                approveHoursStatus = await VMService.DataService.VesselServiceCoreAPI.ApproveCrewMemberDetail(approveHours, false, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation the response stays null, so a cancelled call reports a failure.
            if (approveHoursStatus != null && approveHoursStatus.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Committed hours have been approved. Hours without mandatory comments have not been approved.");

                // Success refreshes the owner's details and re-evaluates commands, since approved
                // entries change what approve and unapprove allow.
                if (RefreshCrewHoursDetails != null)
                    RefreshCrewHoursDetails();

                RaiseCommandChanges();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Approve Hours failed.");
            }
        }

        private bool CanUnApproveCrew()
        {
            // Every checked row must be active, and each must have at least one Approved entry
            // whose TransactionDate falls from day 1 of the previous month up to the current
            // moment. For example, in month 5 the window opens at day 1 of month 4; in January,
            // AddMonths(-1) yields December of the prior year for both Year and Month. A null
            // TransactionDate fails both lifted comparisons, so such entries never count. The same
            // permission rule as approve follows, with its own security key.
            return Items != null && Items.Any(x => x.IsChecked) && Items.Where(x => x.IsChecked).All(y => y.IsActive) && Items.Where(x => x.IsChecked).All(x => x.CrewMonthlyDetail.Any(y => y.Status == WorkAndRestStatus.Approved && (y.TransactionDate >= new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, 1) && y.TransactionDate <= DateTime.Now))) && ((IsCrewTeamsStructureAccessible && Items != null && Items.Where(x => x.IsChecked).All(y => y.IsCheckEnable)) || VMService.ModuleService.GetSecurityKey("WorkAndRest", "430BD8EB-0F04-4460-B361-BD55C3AA5134").Permission);
        }

        private void UnApproveCrew()
        {
            // As with approve, the call is made only on a Yes answer while rows remain checked.
            DialogParameters parameters = new DialogParameters
            {
                Content = "Do you want to unapprove hours ?",
                CancelButtonContent = "No",
                Header = "Unapprove Hours",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    if (value == true && Items != null && Items.Any(x => x.IsChecked))
                    {
                        UnApproveHours();
                    }
                },
            };

            VMService.DialogService.Confirm(parameters);
        }

        private async System.Threading.Tasks.Task UnApproveHours()
        {
            // Collects every Approved entry of each checked row, not just those inside the date
            // window used by CanUnApproveCrew.
            var unApproveHours = new List<string>();

            foreach (var items in Items.Where(x => x.IsChecked))
            {
                unApproveHours.AddRange(items.CrewMonthlyDetail.Where(x => x.Status == WorkAndRestStatus.Approved).Select(x => x.WktId));
            }

            // Same token handling as ApproveHours: the base class releases the current token
            // before supplying the one for this call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<List<string>> unApproveHoursStatus = null;

            // Busy is added before the call and always removed in finally, whether the call
            // completes, is cancelled or throws.
            AddIsBusy();

            try
            {
                unApproveHoursStatus = await VMService.DataService.VesselServiceCoreAPI.UnapproveCrewMemberDetail(unApproveHours, false, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // As with approve, the response stays null on cancellation, so a cancelled call
            // reports a failure.
            if (unApproveHoursStatus != null && unApproveHoursStatus.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Unapprove Hours successfully.");

                // Unlike approve, success here refreshes the owner but does not re-raise command
                // state itself.
                if (RefreshCrewHoursDetails != null)
                    RefreshCrewHoursDetails();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unapprove Hours failed.");
            }
        }

        private bool CanCombineCrew()
        {
            // Exactly one row must be checked, and that same row must be active and not a synced
            // crew member; two checked rows or one synced row disables combine.
            return Items != null && Items.Count(x => x.IsChecked) == 1 && Items.Count(x => x.IsChecked && !x.IsSyncedCrewMember && x.IsActive) == 1;
        }

        private void CombineCrew()
        {
            if (Items != null && RequestParameter != null && Items.Any(x => x.IsChecked))
            {
                // Combining is allowed only when today lies between the row's StartDate and
                // EndDate inclusive; outside that span an alert is shown instead of navigating.
                if (Items.Where(x => x.IsChecked).FirstOrDefault().StartDate <= DateTime.Now.Date &&
                                Items.Where(x => x.IsChecked).FirstOrDefault().EndDate >= DateTime.Now.Date)
                {
                    VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewCombine(NavigationContext, RequestParameter.VesId, Items.Where(x => x.IsChecked).FirstOrDefault().WrkId);
                }
                else
                {
                    VMService.DialogService.Alert("Crew cannot be combined after sign off or before sign on date.");
                }
            }
        }

        private bool CanClearHoursAfterSignOff()
        {
            // Exactly one checked row plus either team-based permission or the security key;
            // whether the row is signed off is tested only when the command runs.
            return Items != null && Items.Count(x => x.IsChecked) == 1 && ((IsCrewTeamsStructureAccessible && Items != null && Items.Where(x => x.IsChecked).All(y => y.IsCheckEnable)) || VMService.ModuleService.GetSecurityKey("WorkAndRest", "A75FAA34-D8D7-46B9-9047-F6977FEE4025").Permission);
        }

        private void ClearHoursAfterSignOff()
        {
            // Takes the single checked row; if none is checked nothing happens.
            var response = Items.Where(x => x.IsChecked).FirstOrDefault();
            if (response != null)
            {
                // Active crew are refused with an information alert, because clearing applies to
                // signed-off crew only.
                if (response.IsActive)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Clear hours functionality is applicable for signed off crew only.");
                }
                else
                {
                    // Passes the crew identity and the sign-off date both as the crew member
                    // detail and as the clear-hours request; VesselId is null when no request
                    // parameter is set.
                    VMService.ModuleNavigationService.WorkAndRest.NavigateToCrewClearHoursAfterSignOff(NavigationContext, new RestAndWorkStartParameters()
                    {
                        CrewSignOffDate = response.EndDate,
                        CrewMemberDetail = new VesselCrewMember()
                        {
                            CrewId = response.CrwId,
                            CrwIdTp = response.CrewIdTp,
                            IsActive = response.IsActive,
                            StartDate = response.StartDate,
                            EndDate = response.EndDate,
                            WrkId = response.WrkId
                        },
                        SharedObject = new ClearCrewHoursRequest()
                        {
                            CrewId = response.CrwId,
                            CrewIdTemp = response.CrewIdTp,
                            SignOffDate = response.EndDate,
                            WrkId = response.WrkId,
                            VesselId = RequestParameter != null ? RequestParameter.VesId : null
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Public entry for owners to re-evaluate all command states, for example after the checked
        /// set or the team data changes.
        /// </summary>
        public void ApplyCommandChanges()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The getters used below create any command not yet built, so those checks are true after
        /// the first call. Medical leave is read through its field instead, so it is only raised if
        /// already created.
        /// </summary>
        private void RaiseCommandChanges()
        {


            if (EditCommand != null)
                EditCommand.RaiseCanExecuteChanged();

            if (ViewCrewCommand != null)
                ViewCrewCommand.RaiseCanExecuteChanged();

            if (ApproveCommand != null)
                ApproveCommand.RaiseCanExecuteChanged();

            if (UnApproveCommand != null)
                UnApproveCommand.RaiseCanExecuteChanged();

            if (CombineCommand != null)
                CombineCommand.RaiseCanExecuteChanged();

            if (ClearHoursAfterSignOffCommand != null)
                ClearHoursAfterSignOffCommand.RaiseCanExecuteChanged();

            if (_medicalLeaveCommand != null)
                _medicalLeaveCommand.RaiseCanExecuteChanged();
        }

        private bool CanMedicalLeave()
        {
            // Needs the medical-leave security key and exactly one checked row, counted over this
            // collection itself.
            return VMService.ModuleService.GetSecurityKey("WorkAndRest", "969EB125-92C6-44DA-8C04-DCA3DCDB6D34").Permission && this.Count(m => m.IsChecked) == 1;
        }
        private void MedicalLeave()
        {
            // The dialog opens only with a checked row and a request parameter, since the vessel
            // id comes from RequestParameter.
            var selectedItem = this.FirstOrDefault(m => m.IsChecked);

            if (selectedItem != null && _requestParameter != null)
            {
                // ParentId passes this view model's ID, and the crew detail is rebuilt from the
                // row by GetVesselCrewMember.
                VMService.ModuleNavigationService.WorkAndRest.NavigateMedicalLeaveDialog(NavigationContext,
                    new RestAndWorkStartParameters
                    {
                        ParentId = ID,
                        CrewId = selectedItem.CrwId,
                        CrewIdTp = selectedItem.CrewIdTp,
                        VesselId = _requestParameter.VesId,
                        WrkId = selectedItem.WrkId,
                        CrewMemberDetail = GetVesselCrewMember(selectedItem)
                    });
            }
        }

        /// <summary>
        /// Copies the row's crew fields into a new VesselCrewMember; a null row gives null.
        /// </summary>
        private VesselCrewMember GetVesselCrewMember(CrewWorkHistoryResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                return new VesselCrewMember
                {
                    DepartmentName = selectedItem.Department,
                    DepId = selectedItem.DepId,
                    Designation = selectedItem.RankDescription,
                    EndDate = selectedItem.EndDate,
                    FirstName = selectedItem.FirstName,
                    IsSyncedCrewMember = selectedItem.IsSyncedCrewMember,
                    MiddleName = selectedItem.MiddleName,
                    RegimeName = selectedItem.RegimeName,
                    RgmId = selectedItem.RgmId,
                    RnkId = selectedItem.RnkId,
                    StartDate = selectedItem.StartDate,
                    Surname = selectedItem.Surname,
                    WrkId = selectedItem.WrkId,
                    IsActive = selectedItem.IsActive,
                    RankChangeMessage = selectedItem.RankChangeMessage,
                    CrewId = selectedItem.CrwId,
                    CrwIdTp = selectedItem.CrewIdTp,
                    SetId = selectedItem.SetId,
                    SvlId = selectedItem.SvlId
                };
            }
            return null;
        }
        #region "Abstract Methods"

        /// <summary>
        /// Loads one page for the scroll collection. The response is mapped to row view models,
        /// each carrying the shared update callback and its IsCheckEnable flag.
        /// </summary>
        protected async override Task<ScrollResult<List<CrewWorkHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<CrewWorkHistoryResponse>> result = null;

            if (!IsVesselOfficeUserView
                && request != null)
            {
                // Outside the vessel office user view the page size is forced to 200, overriding
                // what the caller asked for.
                request.PageSize = 200;
            }

            AddIsBusy();
            try
            {
                // The paged request and the current RequestParameter filter are combined into a
                // single core request.
                result = await VMService.DataService.VesselServiceCoreAPI.GetCrewWorkHistoryDetail(new CorePagedRequest<CrewWorkHistoryResquest>(request, RequestParameter), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is removed in finally, so a cancelled or failed fetch never leaves the list
                // busy.
                RemoveIsBusy();
            }
            // Cancellation leaves result null, so a cancelled fetch, a null result or an empty
            // page all fall through to EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // With team structure access on, each row's IsCheckEnable comes from
                // CanTeamResponsibilityDetail; otherwise every row is check-enabled.
                var data = result.Result.Select(x => new CrewWorkHistoryResponseViewModel(x, NavigationContext, _onIsCrewWorkHistoryResponseUpdated)
                {
                    IsCheckEnable = IsCrewTeamsStructureAccessible ? CanTeamResponsibilityDetail(x) : true
                }).ToList();

                // Paging metadata is taken from the server response, not from the request that was
                // sent.
                return new ScrollResult<List<CrewWorkHistoryResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<CrewWorkHistoryResponseViewModel>>.EmptyResult();
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Drops callbacks, the filter, team data and cached commands before the base cleanup, so
        /// no row or owner delegate is kept alive by this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (RefreshCrewHoursDetails != null)
            {
                RefreshCrewHoursDetails = null;
            }
            if (_onIsCrewWorkHistoryResponseUpdated != null)
            {
                _onIsCrewWorkHistoryResponseUpdated = null;
            }
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }
            if (TeamResponsibilityDetailsResponse != null)
            {
                TeamResponsibilityDetailsResponse = null;
            }
            _editCommand = null;
            _viewCrewCommand = null;
            _approveCommand = null;
            _unApproveCommand = null;
            _combineCommand = null;
            _clearHoursAfterSignOffCommand = null;
            _medicalLeaveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
