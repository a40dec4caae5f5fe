/*
 * Wraps a vessel management responsibility service entity for editing in a WPF view. Entity-backed
 * setters write through to the entity, call AddConditionalIsDirty only when the value really
 * changes, and raise change notifications. Every constructor runs OnInitialised, which builds a
 * user lookup, seeds it from the entity's responsible user, registers validation rules and sets
 * the name read-only flag. Picking a user asks the owner, through
 * OnChangeCheckResponsibilityValue, whether that user is already taken, and undoes the pick if so.
 * Valid dates are checked against bounds built from the date properties that the entity's
 * MinDateValidateFrom and MaxDateValidateTo lists name. An email-feature check-list with an "All"
 * entry, and an optional nested instance holding upcoming details, complete the state.
 */
#region Using Directives
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementResponsibilityServiceViewModel : BaseEntityWrapper<VesselManagementResponsibilityService>
    {
        /// <summary>
        /// Set by the owner. UserLookupSelectionChanged calls it with this instance after
        /// ResponsibleUser has been assigned. Returning true means the user already holds the
        /// responsibility, which raises an alert and clears the pick. When it is null, no duplicate
        /// check happens.
        /// </summary>
        public Func<VesselManagementResponsibilityServiceViewModel, bool> OnChangeCheckResponsibilityValue = null;
        /// <summary>
        /// Callback the owner may assign. Cleanup sets it to null so the owner's delegate is no
        /// longer held.
        /// </summary>
        public Action RaiseSelectionChange = null;
        /// <summary>
        /// Raised while OnEmailFeatureSelectionChanged changes item selections itself. Any
        /// selection callbacks fired by those changes then return at once instead of recursing.
        /// </summary>
        private bool _skipOnSelectedChanged = default;
        /// <summary>
        /// Stays false until the first SetEmailFeatuesList finishes restoring saved selections. It
        /// is false again while each later rebuild runs, so loading stored state never marks the
        /// record dirty.
        /// </summary>
        private bool _markDirtyOnEmailFeatureSelectionChange = default;
        private DateTime? _managementStartDate = null;
        private DateTime? _managementEndDate = null;
        private bool _isSelected = default;
        private UserLookupControlViewModel _userLookupControl = null;
        private SpecialisedObservableCollection<CommonSearchableDropDownItem> _emailFeaturesList = null;
        /// <summary>
        /// Nested instance for the upcoming responsibility holder. It is created lazily by
        /// InitialiseUpcomingDetails and released in Cleanup.
        /// </summary>
        private VesselManagementResponsibilityServiceViewModel _upcomingDetails = null;
        private bool _hasUpcomingDetails = default;
        private bool _isNameReadOnly = default;
        private DateTime? _procurementStartDate = null;
        private DateTime? _procurementEndDate = null;
        private DateTime? _estimatedManagementStartDate = null;
        private DateTime? _estimatedManagementEndDate = null;

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        public int? Sequence
        {
            get => Entity?.Sequence;
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                // Otherwise the notification is raised even for an unchanged value, but dirtiness
                // is only recorded on a real change. The other entity-backed setters follow the
                // same pattern.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Sequence);
                }
            }
        }

        /// <summary>
        /// Gets or sets valid from date.
        /// </summary>
        public DateTime? ValidFromDate
        {
            get => Entity?.ValidFromDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidFromDate, value))
                    {
                        Entity.ValidFromDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidFromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets valid to date.
        /// </summary>
        public DateTime? ValidToDate
        {
            get => Entity?.ValidToDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidToDate, value))
                    {
                        Entity.ValidToDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidToDate);
                }
            }
        }

        /// <summary>
        /// Method invoke after being Initialised
        /// </summary>
        private void OnInitialised()
        {
            // Departments offered by the user lookup. It holds only the entity's department when
            // DepartmentId names a valid Departments value, and otherwise every Departments value.
            List<UserDepartmentViewModel> documentTypeTreeList = new List<UserDepartmentViewModel>();
            // Stays null in the all-departments case, so the lookup opens with no preselected
            // department.
            UserDepartmentViewModel? selectedUserDepartment = null;
            // Starts as an empty collection so EmailFeaturesList is not null before
            // SetEmailFeatuesList replaces it with a NavigationContext-aware one.
            EmailFeaturesList = new SpecialisedObservableCollection<CommonSearchableDropDownItem>();

            // An entity arriving without features gets an empty list, so later code can enumerate
            // it without a null check.
            if (Entity != null && Entity.PayrollEmailFeatures == null)
            {
                Entity.PayrollEmailFeatures = new List<VesselResponsibilityEmailFeature>();
            }
            // The id is validated with HasValidEnumById before GetEnumById converts it. A blank or
            // unknown id falls through to the full department list.
            if (!string.IsNullOrWhiteSpace(DepartmentId) && EvraTo.DataServices.Shared.Enumerations.EnumsHelper.HasValidEnumById<Departments>(DepartmentId))
            {
                selectedUserDepartment = new UserDepartmentViewModel(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumById<Departments>(DepartmentId), NavigationContext);
                documentTypeTreeList.Add(selectedUserDepartment);
            }
            else
            {
                documentTypeTreeList.AddRange(Enum.GetValues(typeof(Departments)).Cast<Departments>().Select(value => new UserDepartmentViewModel(value, NavigationContext)).ToList());
            }
            // UserLookupSelectionChanged is handed to the lookup as its selection callback, which
            // links lookup picks to ResponsibleUser.
            UserLookupControl = new UserLookupControlViewModel(NavigationContext, documentTypeTreeList, selectedUserDepartment, UserLookupSelectionChanged);
            // Wraps the entity's current user, even when that user is null, as the lookup's
            // initial selection.
            UserLookupControl.SelectedItem = new BaseScrollItem<UserSearchResponse>(ResponsibleUser);
            CreateValidationRules();
            // Runs last so the read-only flag reflects the user loaded with the entity.
            UpdateIsNameReadOnly();
        }

        /// <summary>
        /// Gets whether the name is read-only: it is, once a user of the program holds the responsibility.
        /// </summary>
        public bool IsNameReadOnly
        {
            get { return _isNameReadOnly; }
            private set { Set(() => IsNameReadOnly, ref _isNameReadOnly, value); }
        }

        /// <summary>
        /// Called at initialisation and after each accepted lookup change. The duplicate-user path
        /// in UserLookupSelectionChanged returns before reaching it, so the flag keeps its earlier
        /// value there.
        /// </summary>
        private void UpdateIsNameReadOnly()
        {
            IsNameReadOnly = ResponsibleUser != null;
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise. The
        /// lambdas are evaluated at validation time, so they always read current values.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation<UserSearchResponse>(() => ResponsibleUser, () => ResponsibleUser == null
                ? $"Username cannot be blank."
                : string.Empty);
            AddPropertyValidation<DateTime?>(() => ValidFromDate, () => ValidateValidFromDate());
            AddPropertyValidation<DateTime?>(() => ValidToDate, () => ValidateValidToDate());
        }

        /// <summary>
        /// Checks run in order: blank, then ordering against ValidToDate, then the min/max bounds.
        /// The first failure wins. Bounds are compared by their Date part, so a bound's time of day
        /// is ignored, while ValidFromDate keeps its own time. Example: min 1 Mar, max 31 Mar, from
        /// 5 Apr gives the "between" message. With only min 1 Mar, from 28 Feb gives "cannot be
        /// less than".
        /// </summary>
        private string ValidateValidFromDate()
        {
            if (ValidFromDate == null)
            {
                return "Valid from date cannot be blank.";
            }
            else if (ValidToDate != null && ValidFromDate >= ValidToDate)
            {
                return "Valid from date cannot be greater than or equal to valid to date.";
            }

            DateTime? minDate = GetMinDateToValidate();
            DateTime? maxDate = GetMaxDateToValidate();

            // The combined message is used only when both bounds exist. Otherwise the one-sided
            // checks below report whichever bound is present.
            if (minDate != null && maxDate != null && (ValidFromDate < minDate.Value.Date || ValidFromDate > maxDate.Value.Date))
            {
                return $"Valid from date should be between {minDate.Value:dd MMM yyyy} and {maxDate.Value:dd MMM yyyy}.";
            }
            else if (minDate != null && ValidFromDate < minDate.Value.Date)
            {
                return $"Valid from date cannot be less than {minDate.Value:dd MMM yyyy}.";
            }
            else if (maxDate != null && ValidFromDate > maxDate.Value.Date)
            {
                return $"Valid from date cannot be greater than {maxDate.Value:dd MMM yyyy}.";
            }

            return string.Empty;
        }
        /// <summary>
        /// True only when the nested instance exists and has a user whose UserId is not blank. A
        /// user with an empty UserId counts as no upcoming details.
        /// </summary>
        public void UpdateHasUpcomingDetails()
        {
            HasUpcomingDetails = _upcomingDetails != null && _upcomingDetails.ResponsibleUser != null && !string.IsNullOrWhiteSpace(_upcomingDetails.ResponsibleUser.UserId);
        }

        /// <summary>
        /// A blank ValidToDate is accepted. Lifted comparisons with null yield false, so null
        /// passes the ordering check and every bound check. A null ValidFromDate likewise never
        /// triggers the ordering message. Example: from 10 Mar, to 10 Mar gives "less than or
        /// equal".
        /// </summary>
        private string ValidateValidToDate()
        {
            if (ValidToDate != null && ValidToDate <= ValidFromDate)
            {
                return "Valid to date cannot be less than or equal to valid from date.";
            }

            DateTime? minDate = GetMinDateToValidate();
            DateTime? maxDate = GetMaxDateToValidate();

            if (minDate != null && maxDate != null && (ValidToDate < minDate.Value.Date || ValidToDate > maxDate.Value.Date))
            {
                return $"Valid to date should be between {minDate.Value.Date:dd MMM yyyy} and {maxDate.Value.Date:dd MMM yyyy}.";
            }
            else if (minDate != null && ValidToDate < minDate.Value.Date)
            {
                return $"Valid to date cannot be less than {minDate.Value:dd MMM yyyy}.";
            }
            else if (maxDate != null && ValidToDate > maxDate.Value.Date)
            {
                return $"Valid to date cannot be greater than {maxDate.Value:dd MMM yyyy}.";
            }
            return string.Empty;
        }

        /// <summary>
        /// The user is assigned before the duplicate check, so the owner's callback sees the new
        /// user on this instance. A null item, or an item without an entity, simply clears the
        /// user.
        /// </summary>
        private void UserLookupSelectionChanged(BaseScrollItem<UserSearchResponse>? selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ResponsibleUser = selectedItem.Entity;
                if (OnChangeCheckResponsibilityValue != null)
                {
                    bool isResponsibleUserPresent = OnChangeCheckResponsibilityValue.Invoke(this);

                    // On a duplicate, both the lookup selection and ResponsibleUser are cleared,
                    // which leaves the row with no user. The early return skips
                    // UpdateIsNameReadOnly.
                    if (isResponsibleUserPresent)
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Asterisk, $"Responsibility has already assigned to this user.");
                        UserLookupControl.SelectedItem = null;
                        ResponsibleUser = null;
                        return;
                    }
                }
            }
            else
            {
                ResponsibleUser = null;
            }

            UpdateIsNameReadOnly();
        }
        /// <summary>
        /// Rebuilds the list with an "All" entry first, using Constant.All as both identifier and
        /// description. It then adds one entry per lookup that has both Identifier and Description.
        /// Each entry's callback captures its own identifier. Example: lookups A, B and one with a
        /// null identifier give All, A, B. Saved selections are restored before dirty marking is
        /// switched back on.
        /// </summary>
        public void SetEmailFeatuesList(List<Lookup> emailFeaturesList)
        {
            _markDirtyOnEmailFeatureSelectionChange = false;
            EmailFeaturesList = new SpecialisedObservableCollection<CommonSearchableDropDownItem>(NavigationContext);
            EmailFeaturesList.Add(new CommonSearchableDropDownItem(() => OnEmailFeatureSelectionChanged(Constant.All)) { Identifier = Constant.All, Description = Constant.All });
            if (emailFeaturesList != null && emailFeaturesList.Any(e => e.Identifier != null && e.Description != null))
            {
                EmailFeaturesList.AddRange(emailFeaturesList.Where(x => x.Identifier != null && x.Description != null).Select(x => new CommonSearchableDropDownItem(() => OnEmailFeatureSelectionChanged(x.Identifier)) { Identifier = x.Identifier, Description = x.Description }).ToList());
            }

            SetEmailFeatuesSelection();
            _markDirtyOnEmailFeatureSelectionChange = true;
        }

        /// <summary>
        /// For each saved feature, the entry whose Identifier equals its RelatedPrimaryId receives
        /// its IsSelected value. Saved features with no matching entry are ignored, and entries
        /// without a saved feature keep their default.
        /// </summary>
        private void SetEmailFeatuesSelection()
        {
            if (Entity != null && Entity.PayrollEmailFeatures != null && Entity.PayrollEmailFeatures.Any() && EmailFeaturesList != null && EmailFeaturesList.Any())
            {
                Entity.PayrollEmailFeatures.ForEach(emailFeature =>
                {
                    if (EmailFeaturesList.Any(feature => string.Equals(emailFeature.RelatedPrimaryId, feature.Identifier)))
                    {
                        EmailFeaturesList.FirstOrDefault(feature => string.Equals(emailFeature.RelatedPrimaryId, feature.Identifier)).IsSelected = emailFeature.IsSelected;
                    }
                });
            }
        }

        /// <summary>
        /// The identifier is that of the entry whose selection changed. SelectedItemCount excludes
        /// the "All" entry. Example: All plus 3 features with 2 selected sets All to false and the
        /// count to 2. Selecting the third sets All to true and the count to 3.
        /// </summary>
        private void OnEmailFeatureSelectionChanged(string identifier)
        {
            if (EmailFeaturesList != null && EmailFeaturesList.Any())
            {
                if (!_skipOnSelectedChanged)
                {
                    // The "All" entry is found by its Description, while the toggled entry is
                    // recognised by comparing its identifier to Constant.All.
                    CommonSearchableDropDownItem? selectAllItem = EmailFeaturesList.FirstOrDefault(x => object.Equals(x.Description, Constant.All));
                    // Selecting "All" ticks every entry under the guard and sets the count to the
                    // entry total minus one. The branch below then sees "All" still selected, and
                    // the else-if requires a non-All identifier, so neither runs afterwards.
                    if (selectAllItem != null && selectAllItem.IsSelected && object.Equals(identifier, Constant.All))
                    {
                        _skipOnSelectedChanged = true;
                        EmailFeaturesList.ToList().ForEach(x => x.IsSelected = true);
                        _skipOnSelectedChanged = false;
                        EmailFeaturesList.SelectedItemCount = EmailFeaturesList.Count() - 1;
                    }

                    // Deselecting "All" clears every entry and sets the count to zero.
                    if (selectAllItem != null && !selectAllItem.IsSelected && object.Equals(identifier, Constant.All))
                    {
                        EmailFeaturesList.ToList().ForEach(x => x.IsSelected = false);
                        EmailFeaturesList.SelectedItemCount = 0;
                    }
                    else if (!object.Equals(identifier, Constant.All))
                    {
                        // Any other entry recomputes "All": it is ticked only when at least one
                        // feature exists and every feature is selected.
                        List<CommonSearchableDropDownItem> remainingEmailFeatures = EmailFeaturesList.Where(x => !object.Equals(x.Description, Constant.All)).ToList();
                        _skipOnSelectedChanged = true;
                        selectAllItem.IsSelected = remainingEmailFeatures.Any() && remainingEmailFeatures.All(x => x.IsSelected);
                        _skipOnSelectedChanged = false;
                        EmailFeaturesList.SelectedItemCount = selectAllItem.IsSelected ? EmailFeaturesList.Count() - 1 : EmailFeaturesList.Count(x => x.IsSelected);
                    }
                    // Has effect only once loading has finished, because the helper checks
                    // _markDirtyOnEmailFeatureSelectionChange.
                    MarkDirtyOnEmailFeatureSelectionChange();
                }
            }
        }

        private void MarkDirtyOnEmailFeatureSelectionChange()
        {
            // Calls AddIsDirty only after the list has been loaded, and only when the record is
            // not already dirty, so repeated toggles add it once.
            if (_markDirtyOnEmailFeatureSelectionChange && !IsDirty)
            {
                AddIsDirty();
            }
        }

        /// <summary>
        /// The nested instance is built only once, through the new-entity constructor, and later
        /// calls reuse it.
        /// </summary>
        private void InitialiseUpcomingDetails()
        {
            if (_upcomingDetails == null)
            {
                UpcomingDetails = new VesselManagementResponsibilityServiceViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Copies the given user and dates into the nested instance. Responsibility type and id
        /// come from this instance, so both share one type. HasUpcomingDetails is then recomputed
        /// from the copied user.
        /// </summary>
        public void ChangeUpcomingDetails(UserSearchResponse? responsibleUser, DateTime? validFromDate, DateTime? validToDate)
        {
            InitialiseUpcomingDetails();
            if (_upcomingDetails != null)
            {
                _upcomingDetails.SetDetails(responsibleUser, validFromDate, validToDate, ResponsibilityTypeId, ResponsibilityType);
            }

            UpdateHasUpcomingDetails();
        }
        /// <summary>
        /// Writes straight to the entity and bypasses the property setters, so
        /// AddConditionalIsDirty is never called and nothing is marked dirty. Notifications are
        /// raised explicitly instead. The lookup selection and IsNameReadOnly are not touched.
        /// </summary>
        internal void SetDetails(UserSearchResponse? responsibleUser, DateTime? validFromDate, DateTime? validToDate, string responsibilityTypeId, string responsibilityType)
        {
            if (Entity != null)
            {
                Entity.ResponsibleUser = responsibleUser;
                Entity.ValidFromDate = validFromDate;
                Entity.ValidToDate = validToDate;
                Entity.ResponsibilityType = responsibilityType;
                Entity.ResponsibilityTypeId = responsibilityTypeId;

                RaisePropertyChanged(() => ResponsibleUser);
                RaisePropertyChanged(() => ValidFromDate);
                RaisePropertyChanged(() => ValidToDate);
                RaisePropertyChanged(() => ResponsibilityType);
                RaisePropertyChanged(() => ResponsibilityTypeId);
            }
        }

        /// <summary>
        /// MinDateValidateFrom lists source names. Larger combinations are tested first, and the
        /// matching dates are combined with SharedFunctions.MinDate. Procurement and management
        /// start are matched via nameof, but the estimated date is matched by the literal
        /// "EstManagementStartDate", not by its property name. Example: a list holding only
        /// "ManagementStartDate" returns ManagementStartDate. A missing, empty or unmatched list
        /// returns null, which means no lower bound.
        /// </summary>
        private DateTime? GetMinDateToValidate()
        {
            DateTime? minDate = null;

            if (Entity != null && Entity.MinDateValidateFrom != null && Entity.MinDateValidateFrom.Any())
            {
                if (Entity.MinDateValidateFrom.Contains(nameof(ProcurementStartDate)) &&
                Entity.MinDateValidateFrom.Contains(nameof(ManagementStartDate)) &&
                Entity.MinDateValidateFrom.Contains("EstManagementStartDate"))
                {
                    minDate = SharedFunctions.MinDate(EstimatedManagementStartDate, ManagementStartDate, ProcurementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains(nameof(ProcurementStartDate)) &&
                         Entity.MinDateValidateFrom.Contains(nameof(ManagementStartDate)))
                {
                    minDate = SharedFunctions.MinDate(ManagementStartDate, ProcurementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains(nameof(ProcurementStartDate)) &&
                         Entity.MinDateValidateFrom.Contains("EstManagementStartDate"))
                {
                    minDate = SharedFunctions.MinDate(EstimatedManagementStartDate, ProcurementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains("EstManagementStartDate") &&
                        Entity.MinDateValidateFrom.Contains(nameof(ManagementStartDate)))
                {
                    minDate = SharedFunctions.MinDate(EstimatedManagementStartDate, ManagementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains(nameof(ProcurementStartDate)))
                {
                    minDate = ProcurementStartDate;
                }
                else if (Entity.MinDateValidateFrom.Contains(nameof(ManagementStartDate)))
                {
                    minDate = ManagementStartDate;
                }
                else if (Entity.MinDateValidateFrom.Contains("EstManagementStartDate"))
                {
                    minDate = EstimatedManagementStartDate;
                }
            }

            return minDate;
        }

        /// <summary>
        /// Mirrors GetMinDateToValidate for the upper bound, using MaxDateValidateTo,
        /// SharedFunctions.MaxDate and the literal "EstManagementEndDate". A missing, empty or
        /// unmatched list gives no upper bound.
        /// </summary>
        private DateTime? GetMaxDateToValidate()
        {
            DateTime? maxDate = null;

            if (Entity != null && Entity.MaxDateValidateTo != null && Entity.MaxDateValidateTo.Any())
            {
                if (Entity.MaxDateValidateTo.Contains(nameof(ProcurementEndDate)) &&
                Entity.MaxDateValidateTo.Contains(nameof(ManagementEndDate)) &&
                Entity.MaxDateValidateTo.Contains("EstManagementEndDate"))
                {
                    maxDate = SharedFunctions.MaxDate(EstimatedManagementEndDate, ManagementEndDate, ProcurementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains(nameof(ProcurementEndDate)) &&
                         Entity.MaxDateValidateTo.Contains(nameof(ManagementEndDate)))
                {
                    maxDate = SharedFunctions.MaxDate(ManagementEndDate, ProcurementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains(nameof(ProcurementEndDate)) &&
                         Entity.MaxDateValidateTo.Contains("EstManagementEndDate"))
                {
                    maxDate = SharedFunctions.MaxDate(EstimatedManagementEndDate, ProcurementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains("EstManagementEndDate") &&
                        Entity.MaxDateValidateTo.Contains(nameof(ManagementEndDate)))
                {
                    maxDate = SharedFunctions.MaxDate(EstimatedManagementEndDate, ManagementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains(nameof(ProcurementEndDate)))
                {
                    maxDate = ProcurementEndDate;
                }
                else if (Entity.MaxDateValidateTo.Contains(nameof(ManagementEndDate)))
                {
                    maxDate = ManagementEndDate;
                }
                else if (Entity.MaxDateValidateTo.Contains("EstManagementEndDate"))
                {
                    maxDate = EstimatedManagementEndDate;
                }
            }

            return maxDate;
        }
        /// <summary>
        /// Drops the owner callbacks and cleans up the child lookup, the feature list and the
        /// nested instance (recursively) before calling base.Cleanup. After this, those members are
        /// null.
        /// </summary>
        public override void Cleanup()
        {
            if (OnChangeCheckResponsibilityValue != null)
            {
                OnChangeCheckResponsibilityValue = null;
            }
            if (RaiseSelectionChange != null)
            {
                RaiseSelectionChange = null;
            }
            if (_userLookupControl != null)
            {
                _userLookupControl.Cleanup();
                _userLookupControl = null;
            }
            if (_emailFeaturesList != null)
            {
                _emailFeaturesList.Reset();
                _emailFeaturesList = null;
            }
            if (_upcomingDetails != null)
            {
                _upcomingDetails.Cleanup();
                _upcomingDetails = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// These management, procurement and estimated dates live only in backing fields, not in
        /// the entity, and setting them never marks the record dirty. They serve only as the
        /// sources for the validation bounds.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get { return _managementStartDate; }
            set
            {
                _managementStartDate = value;
                RaisePropertyChanged(() => ManagementStartDate);
            }
        }

        public DateTime? ManagementEndDate
        {
            get { return _managementEndDate; }
            set
            {
                _managementEndDate = value;
                RaisePropertyChanged(() => ManagementEndDate);
            }
        }

        public UserLookupControlViewModel UserLookupControl
        {
            get { return _userLookupControl; }
            set
            {
                _userLookupControl = value;
                RaisePropertyChanged(() => UserLookupControl);
            }
        }

        public SpecialisedObservableCollection<CommonSearchableDropDownItem> EmailFeaturesList
        {
            get { return _emailFeaturesList; }
            set
            {
                _emailFeaturesList = value;
                RaisePropertyChanged(() => EmailFeaturesList);
            }
        }

        public VesselManagementResponsibilityServiceViewModel UpcomingDetails
        {
            get { return _upcomingDetails; }
            set
            {
                _upcomingDetails = value;
                RaisePropertyChanged(() => UpcomingDetails);
            }
        }

        /// <summary>
        /// Normally kept in step by UpdateHasUpcomingDetails, and also called from
        /// ChangeUpcomingDetails.
        /// </summary>
        public bool HasUpcomingDetails
        {
            get { return _hasUpcomingDetails; }
            set
            {
                _hasUpcomingDetails = value;
                RaisePropertyChanged(() => HasUpcomingDetails);
            }
        }

        public DateTime? ProcurementStartDate
        {
            get { return _procurementStartDate; }
            set
            {
                _procurementStartDate = value;
                RaisePropertyChanged(() => ProcurementStartDate);
            }
        }

        public DateTime? ProcurementEndDate
        {
            get { return _procurementEndDate; }
            set
            {
                _procurementEndDate = value;
                RaisePropertyChanged(() => ProcurementEndDate);
            }
        }

        public DateTime? EstimatedManagementStartDate
        {
            get { return _estimatedManagementStartDate; }
            set
            {
                _estimatedManagementStartDate = value;
                RaisePropertyChanged(() => EstimatedManagementStartDate);
            }
        }

        public DateTime? EstimatedManagementEndDate
        {
            get { return _estimatedManagementEndDate; }
            set
            {
                _estimatedManagementEndDate = value;
                RaisePropertyChanged(() => EstimatedManagementEndDate);
            }
        }

        /// <summary>
        /// The remaining entity-backed properties read a default when there is no entity, and
        /// follow the same write-through, dirty-on-change and always-notify pattern as Sequence.
        /// </summary>
        public string ResponsibilityTypeId
        {
            get { return Entity != null ? Entity.ResponsibilityTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityTypeId, value))
                    {
                        Entity.ResponsibilityTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityTypeId);
                }
            }
        }

        public string ResponsibilityType
        {
            get { return Entity != null ? Entity.ResponsibilityType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityType, value))
                    {
                        Entity.ResponsibilityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityType);
                }
            }
        }

        public string DepartmentId
        {
            get { return Entity != null ? Entity.DepartmentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        public UserSearchResponse ResponsibleUser
        {
            get { return Entity != null ? Entity.ResponsibleUser : default(UserSearchResponse); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleUser, value))
                    {
                        Entity.ResponsibleUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleUser);
                }
            }
        }

        /// <summary>
        /// View-only state for IsReadOnly. It is not stored in the entity, so changing it never
        /// marks the record dirty.
        /// </summary>
        private bool _isReadOnly;

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string ResponsibilityServiceId
        {
            get { return Entity != null ? Entity.ResponsibilityServiceId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityServiceId, value))
                    {
                        Entity.ResponsibilityServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityServiceId);
                }
            }
        }

        public bool IsKeyContact
        {
            get { return Entity != null ? Entity.IsKeyContact : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsKeyContact, value))
                    {
                        Entity.IsKeyContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsKeyContact);
                }
            }
        }

        public string VesselManagementId
        {
            get { return Entity != null ? Entity.VesselManagementId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementId);
                }
            }
        }

        /// <summary>
        /// MvvmLight's Set raises the notification only when the value actually changes, unlike the
        /// entity-backed setters.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselManagementResponsibilityServiceViewModel(VesselManagementResponsibilityService entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the entity-less constructor passes true.
        /// OnInitialised runs after the base constructor so that Entity and NavigationContext are
        /// available.
        /// </summary>
        public VesselManagementResponsibilityServiceViewModel(VesselManagementResponsibilityService entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true. InitialiseUpcomingDetails uses this overload.
        /// </summary>
        public VesselManagementResponsibilityServiceViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh, empty entity. OnInitialised then gives it an empty feature list and
        /// offers every department, because DepartmentId is blank.
        /// </summary>
        public VesselManagementResponsibilityServiceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementResponsibilityService(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
