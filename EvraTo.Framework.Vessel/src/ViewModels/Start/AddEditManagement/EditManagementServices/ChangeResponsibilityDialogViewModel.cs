/*
 * Drives a dialog that hands a vessel management responsibility from its current holder to an
 * upcoming user. RefreshAsync unpacks a VesselListParameter into fields, builds the user lookup
 * from those fields and loads the vessel header. The setters for the dates and the upcoming user
 * mark the dialog dirty and re-evaluate the save command. The validators registered in the
 * constructor check the dates against the management period and against each other. Saving asks
 * for confirmation when an end date lies before today, then sends a ChangeResponsibilityResponse
 * through the default MVVM Light messenger, keyed by the parent id, and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.EditManagementServices
{
    public class ChangeResponsibilityDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Appended to the messenger token in SendMessengerAndCloseDialog, so the response only
        /// reaches recipients registered for this parent.
        /// </summary>
        private string _parentId;
        private string _welnerenId;
        private string _vesselId;
        /// <summary>
        /// When it holds a valid Departments id, the user lookup offers only that department;
        /// otherwise every department is listed.
        /// </summary>
        private string _departmentId;
        /// <summary>
        /// Management period bounds taken from the parameter; each date validator skips the bound
        /// that is null.
        /// </summary>
        private DateTime? _managementStartDate;
        private DateTime? _managementEndDate;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselManagementResponsibilityServiceViewModel _currentResponsibility;
        public VesselManagementResponsibilityServiceViewModel CurrentResponsibility
        {
            get { return _currentResponsibility; }
            set { Set(() => CurrentResponsibility, ref _currentResponsibility, value); }
        }

        private UserLookupControlViewModel _userLookup;
        public UserLookupControlViewModel UserLookup
        {
            get { return _userLookup; }
            set { Set(() => UserLookup, ref _userLookup, value); }
        }

        private DateTime? _upcomingValidFromDate;
        public DateTime? UpcomingValidFromDate
        {
            get { return _upcomingValidFromDate; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date again neither marks the dialog dirty nor re-evaluates the save command.
                if (Set(() => UpcomingValidFromDate, ref _upcomingValidFromDate, value))
                {
                    OnUpcomingValidFromDateChanged();
                }
            }
        }

        private DateTime? _upcomingValidToDate;
        public DateTime? UpcomingValidToDate
        {
            get { return _upcomingValidToDate; }
            set
            {
                if (Set(() => UpcomingValidToDate, ref _upcomingValidToDate, value))
                {
                    OnUpcomingValidToDateChanged();
                }
            }
        }

        private DateTime? _currentValidToDate;
        public DateTime? CurrentValidToDate
        {
            get { return _currentValidToDate; }
            set
            {
                // A real change here also moves UpcomingValidFromDate, through
                // OnCurrentValidToDateChanged.
                if (Set(() => CurrentValidToDate, ref _currentValidToDate, value))
                {
                    OnCurrentValidToDateChanged();
                }
            }
        }

        private string _upcomingUserId;
        public string UpcomingUserId
        {
            get { return _upcomingUserId; }
            set
            {
                if (Set(() => UpcomingUserId, ref _upcomingUserId, value))
                {
                    OnUpcomingUserIdChanged();
                }
            }
        }

        private string _upcomingUserName;
        public string UpcomingUserName
        {
            get { return _upcomingUserName; }
            set
            {
                if (Set(() => UpcomingUserName, ref _upcomingUserName, value))
                {
                    OnUpcomingUserNameChanged();
                }
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access; Cleanup clears it, so a later access builds a
                // new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor

        public ChangeResponsibilityDialogViewModel()
            : base("Change Responsibility", "Change Responsibility", null)
        {
            // Registers the property validators once per instance, before any refresh can assign
            // values.
            CreateValidations();

            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public methods

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before InitialiseUserLookup, which reads _departmentId and the upcoming
            // user fields that this call fills.
            ExtractParameters(parameter);
            InitialiseUserLookup();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetVesselDetail()
                );
        }

        public override void RaiseCommandChanges()
        {
            // Re-queries CanSave so the bound Save button follows IsDirty.
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region private methods

        private async Task GetVesselDetail()
        {
            // The header view model is created on the first refresh only; later refreshes reuse it
            // and only update its VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Brackets the header load so the dialog shows as busy while RefreshDetail is awaited.
            AddIsBusy();

            if (_vesselHeaderDetail != null)
            {
                VesselHeaderDetail.VesselId = _vesselId;
                await VesselHeaderDetail.RefreshDetail();
            }

            RemoveIsBusy();

        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is Framework.Common.ModuleNavigation.Vessel.VesselListParameter)
            {
                var param = parameter as Framework.Common.ModuleNavigation.Vessel.VesselListParameter;
                if (param != null)
                {
                    // Parameter values are written to backing fields rather than properties, so
                    // loading does not mark the dialog dirty and does not run the change handlers.
                    _vesselId = param.VesselId;

                    _parentId = param.ParentId;
                    _welnerenId = param.WelnerenId;
                    _managementStartDate = param.StartDate;
                    _managementEndDate = param.EndDate;

                    if (param.CurrentResponsibility != null && param.CurrentResponsibility is VesselManagementResponsibilityService)
                    {
                        var currentResponsibility = param.CurrentResponsibility as VesselManagementResponsibilityService;
                        if (currentResponsibility != null)
                        {
                            CurrentResponsibility = new VesselManagementResponsibilityServiceViewModel(currentResponsibility, NavigationContext);
                            _departmentId = currentResponsibility.DepartmentId;
                            // Assigning the field skips OnCurrentValidToDateChanged; through the
                            // property, a current Valid To of the 10th would overwrite the passed
                            // upcoming Valid From with the 11th. The explicit notification still
                            // refreshes the bound view.
                            _currentValidToDate = currentResponsibility.ValidToDate;
                            RaisePropertyChanged(() => CurrentValidToDate);
                        }
                    }
                    if (param.UpcomingResponsibility != null && param.UpcomingResponsibility is VesselManagementResponsibilityService)
                    {
                        var upcomingResponsibility = param.UpcomingResponsibility as VesselManagementResponsibilityService;
                        if (upcomingResponsibility != null)
                        {
                            // With no responsible user, the upcoming user id and name keep their
                            // previous values.
                            if (upcomingResponsibility.ResponsibleUser != null)
                            {
                                _upcomingUserId = upcomingResponsibility.ResponsibleUser.UserId;
                                _upcomingUserName = upcomingResponsibility.ResponsibleUser.UserName;
                            }

                            _upcomingValidFromDate = upcomingResponsibility.ValidFromDate;
                            _upcomingValidToDate = upcomingResponsibility.ValidToDate;
                            RaisePropertyChanged(() => UpcomingValidFromDate);
                            RaisePropertyChanged(() => UpcomingValidToDate);
                        }
                    }
                }
            }
        }

        private bool CanSave()
        {
            // IsDirty is raised only by the change handlers, so the dialog cannot be saved until
            // the user edits a date or picks a user.
            return IsDirty;
        }

        private void Save()
        {
            // Nothing happens while any registered validation fails; the dialog stays open with
            // its errors.
            if (Validate())
            {
                // Example: a current Valid To of yesterday makes HasHistoricalDate true, so the
                // user must confirm before the response is sent.
                if (HasHistoricalDate())
                {
                    VMService.DialogService.Confirm(new DialogParameters
                    {
                        Content = "Responsibility will be moved to history.\nAre you sure you want to continue?",
                        Closed = OnConfirmationClosed,
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No"
                    });
                }
                else
                {
                    SendMessengerAndCloseDialog();
                }
            }
        }

        private bool HasHistoricalDate()
        {
            // Only the date parts are compared, so an end date of today at any time of day does
            // not count as historical.
            return (_currentValidToDate != null && _currentValidToDate.Value.Date < DateTime.Today.Date)
                || (_upcomingValidToDate != null && _upcomingValidToDate.Value.Date < DateTime.Today.Date);
        }

        private void OnConfirmationClosed(bool? shouldContinue)
        {
            // Only an explicit Yes continues; No or a dialog closed without an answer (null)
            // leaves this dialog open and sends nothing.
            if (shouldContinue == true)
            {
                SendMessengerAndCloseDialog();
            }
        }

        private void SendMessengerAndCloseDialog()
        {
            var messenger = Messenger.Default;
            // The old responsibility carries only its dates, the upcoming one carries the chosen
            // user and its dates, and every date is cut to midnight by ConvertDate.
            var message = new ChangeResponsibilityResponse
            {
                UpcomingResponsibility = new VesselManagementResponsibilityService
                {
                    ResponsibleUser = new UserSearchResponse()
                    {
                        UserId = _upcomingUserId,
                        UserName = _upcomingUserName,
                    },
                    ValidFromDate = ConvertDate(_upcomingValidFromDate),
                    ValidToDate = ConvertDate(_upcomingValidToDate),
                },

                OldResponsibility = new VesselManagementResponsibilityService()
                {
                    ValidFromDate = ConvertDate(CurrentResponsibility?.ValidFromDate ?? null),
                    ValidToDate = ConvertDate(_currentValidToDate),
                }
            };
            // The token joins a fixed prefix with _parentId; a null parent id yields the bare
            // prefix.
            messenger.Send<ChangeResponsibilityResponse>(message, "UpdateUpcomingResponsibility" + _parentId);
            // The dialog closes only after the message is sent.
            CloseAfterSave();
        }

        private DateTime? ConvertDate(DateTime? source)
        {
            if (source == null)
            {
                return null;
            }
            // Drops the time of day: 14:30 on a given day becomes midnight of that day, with an
            // unspecified DateTimeKind.
            return new DateTime(source.Value.Year, source.Value.Month, source.Value.Day);
        }

        private void InitialiseUserLookup()
        {
            // The lookup is built once; later refreshes keep its department list even if a new
            // parameter carries another department.
            if (_userLookup != null)
            {
                return;
            }
            var departmentList = new List<UserDepartmentViewModel>();
            UserDepartmentViewModel selectedDepartment = null;
            // The department is preselected only when the id parses to a Departments value; a
            // blank or unknown id falls through to the full list with no selection.
            if (!string.IsNullOrWhiteSpace(_departmentId) && EnumsHelper.HasValidEnumById<Departments>(_departmentId))
            {
                selectedDepartment = new UserDepartmentViewModel(EnumsHelper.GetEnumById<Departments>(_departmentId), NavigationContext);
                departmentList.Add(selectedDepartment);
            }
            else
            {
                departmentList.AddRange(Enum.GetValues(typeof(Departments)).Cast<Departments>().Select(value => new UserDepartmentViewModel(value, NavigationContext)).ToList());
            }

            if (_userLookup == null)
            {
                UserLookup = new UserLookupControlViewModel(
                    NavigationContext,
                    departmentList,
                    selectedDepartment,
                    OnUserLookupChanged);
                // Seeds the lookup with the upcoming user from the parameter, which may have a
                // null id and name.
                UserLookup.SelectedItem = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse()
                {
                    UserId = _upcomingUserId,
                    UserName = _upcomingUserName
                });
            }
        }

        private void OnUserLookupChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            // A non-blank id that differs from the stored one replaces the upcoming user;
            // selecting the already stored user matches neither branch and changes nothing.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.UserId) && _upcomingUserId != selectedItem.Entity.UserId)
            {
                UpcomingUserId = selectedItem.Entity.UserId;
                UpcomingUserName = selectedItem.Entity.UserName;
            }
            else if (selectedItem == null || selectedItem.Entity == null || string.IsNullOrWhiteSpace(selectedItem.Entity.UserId))
            {
                UpcomingUserId = null;
                UpcomingUserName = null;
            }
        }

        private void OnUpcomingValidFromDateChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void OnUpcomingValidToDateChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void OnCurrentValidToDateChanged()
        {
            if (_currentValidToDate != null)
            {
                // Keeps the upcoming period starting the day after the current one ends, e.g. a
                // current Valid To of the 10th gives an upcoming Valid From of the 11th, which
                // passes the overlap check. The time of day is carried over.
                UpcomingValidFromDate = _currentValidToDate.Value.AddDays(1);
            }
            else
            {
                // Clearing the current end date also clears the upcoming start, so both fields
                // then report as mandatory.
                UpcomingValidFromDate = null;
            }
            // Runs after the upcoming date is set, whose own handler has already marked the dialog
            // dirty.
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void OnUpcomingUserIdChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void OnUpcomingUserNameChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        #region Validations
        private void CreateValidations()
        {
            // Each validator returns an empty string when valid and a message text otherwise.
            AddPropertyValidation(() => UpcomingUserId, ValidateUpcomingUserId);
            AddPropertyValidation(() => UpcomingValidFromDate, ValidateUpcomingResponsibilityStartDate);
            AddPropertyValidation(() => UpcomingValidToDate, ValidateUpcomingResponsibilityEndDate);
            AddPropertyValidation(() => CurrentValidToDate, ValidateCurrentResponsibilityEndDate);
        }

        private string ValidateUpcomingUserId()
        {
            if (string.IsNullOrWhiteSpace(_upcomingUserId))
            {
                return "Username cannot be blank.";
            }
            else if (_currentResponsibility != null && _currentResponsibility.ResponsibleUser != null && _currentResponsibility.ResponsibleUser.UserId == _upcomingUserId)
            {
                return "Current responsibility and upcoming responsibility cannot be same.";
            }
            return string.Empty;
        }

        private string ValidateCurrentResponsibilityEndDate()
        {
            if (_currentValidToDate == null)
                return "Valid To cannot be blank.";

            // Nullable comparisons are false when either side is null, so each rule applies only
            // when both dates exist. Example: a current Valid From of the 5th rejects a Valid To
            // of the 5th at the same time, but accepts the 6th.
            if (GetCurrentValidFromDate() != null && _currentValidToDate <= GetCurrentValidFromDate())
                return "Current Responsibility Valid To Date must be after Current Responsibility Valid From Date.";

            if (_managementStartDate != null && _currentValidToDate < _managementStartDate)
                return "Current Responsibility Valid To Date cannot be before Management Start Date.";

            if (_managementEndDate != null && _currentValidToDate > _managementEndDate)
                return "Current Responsibility Valid To Date cannot be after Management End Date.";

            return string.Empty;
        }

        private DateTime? GetCurrentValidFromDate()
        {
            // Returns null when there is no current responsibility or it has no start date, which
            // turns off the checks that depend on it.
            return CurrentResponsibility?.ValidFromDate != null ? CurrentResponsibility.ValidFromDate.Value : null;
        }

        private string ValidateUpcomingResponsibilityStartDate()
        {
            if (_upcomingValidFromDate == null)
                return "Upcoming Responsibility Valid From Date is mandatory.";

            if (_managementStartDate != null && _upcomingValidFromDate < _managementStartDate)
                return "Upcoming Responsibility Valid From Date cannot be before Management Start Date.";

            if (_managementEndDate != null && _upcomingValidFromDate > _managementEndDate)
                return "Upcoming Responsibility Valid From Date cannot be after Management End Date.";

            // The upcoming start may not precede the current start, checked before the overlap
            // rule.
            if (_currentResponsibility != null && _currentResponsibility.ValidFromDate != null && _upcomingValidFromDate.Value < _currentResponsibility.ValidFromDate.Value)
                return "Upcoming Responsibility Valid From Date cannot be before Current Responsibility Valid From Date.";

            return ValidateResponsibilityDatesOverlap();
        }

        private string ValidateUpcomingResponsibilityEndDate()
        {
            // The upcoming end date is optional: null passes all checks.
            if (_upcomingValidToDate == null)
                return string.Empty;

            // The end must be strictly later than the start, compared with time of day included.
            if (_upcomingValidFromDate != null && _upcomingValidToDate <= _upcomingValidFromDate)
                return "Upcoming Responsibility Valid To Date must be after Upcoming Responsibility Valid From Date.";

            if (_managementStartDate != null && _upcomingValidToDate < _managementStartDate)
                return "Upcoming Responsibility Valid To Date cannot be before Management Start Date.";

            if (_managementEndDate != null && _upcomingValidToDate > _managementEndDate)
                return "Upcoming Responsibility Valid To Date cannot be after Management End Date.";

            // Both upcoming date validators end with the same overlap rule, so an overlap is
            // reported on whichever date field is validated.
            return ValidateResponsibilityDatesOverlap();
        }

        private string ValidateResponsibilityDatesOverlap()
        {
            var currentValidFrom = GetCurrentValidFromDate();
            // Applies only when the current start, the current end and the upcoming start all
            // exist. Example: a current Valid To of the 10th and an upcoming Valid From of the
            // 10th overlap; the 11th does not.
            if (currentValidFrom != null && _currentValidToDate != null && _upcomingValidFromDate != null && _upcomingValidFromDate <= _currentValidToDate)
                return "Current and Upcoming Responsibility dates should not overlap.";

            return string.Empty;
        }

        #endregion
        #endregion

        public override void Cleanup()
        {
            // Cleans up the child view models this dialog created and clears the fields directly,
            // so no property change notifications are raised during teardown.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_currentResponsibility != null)
            {
                _currentResponsibility.Cleanup();
                _currentResponsibility = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
