/*
 * Manages the inspector, save and cleanup steps of the add-inspection details tab.
 * GetUserDetailsById loads a user from the shared API into _currentUser, SetCurrentUser copies
 * that record into the inspector fields and _entity, and ClearCurrentUser resets those fields.
 * Both notify the owner through ExternalChanges. SetSaveInspection writes the form's selections
 * into _entity and may build _screening, which CallScreeningSave later sends. CanSave decides
 * whether saving is allowed, and Cleanup releases lookups and callbacks before the base cleanup
 * runs.
 */
using DevExpress.Mvvm;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.DtoClasses;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {
        #region Get And Set User Details

        /// <summary>
        /// Splits the display name on single spaces and takes the first two parts: "X Y Z" gives
        /// forename "X" and surname "Y", while a one-word name leaves the surname null. The
        /// department is the first entry whose Identifier matches, or null if none does. Because
        /// the method is async void, callers cannot await it. ExternalChanges fires only after the
        /// awaited company selection update, and when _currentUser is null it is the only step that
        /// runs.
        /// </summary>
        private async void SetCurrentUser()
        {
            if (_currentUser is not null)
            {
                _entity.UsrIdInspector = _currentUser.UserId;
                var stringSeparator = ' ';
                var inputStringArray = _currentUser.UserDisplayName.Split(stringSeparator);

                InspectorForename = inputStringArray[0];
                InspectorSurname = inputStringArray.Length > 1 ? inputStringArray[1] : null;
                InspectorTitle = _currentUser.PrimaryRole.RoleDescription;
                Department = DepartmentList.Where(x => x.Identifier == _currentUser.DepartmentId).FirstOrDefault();

                await CompanyList.UpdateSelectionFromName(_currentUser.UserCompany);
            }

            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Holds the busy flag only around the API call, which uses the view model's current
        /// cancellation token.
        /// </summary>
        private async Task GetUserDetailsById(string usrId)
        {
            AddIsBusy();
            var token = this.GetCurrentCancellationToken();
            UserDetailMain user = null;
            try
            {
                // A cancelled call is swallowed and leaves user null, so _currentUser keeps its
                // earlier value. Any other exception propagates after the finally block has run.
                user = await VMService.DataService.SSSharedAPI.GetUserDetailById(usrId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Replaces _currentUser with a new record built from the details but does not apply it
            // to the form; SetCurrentUser does that.
            if (user is not null)
            {
                _currentUser = new DataServices.Shared.Contracts.Common.User
                {
                    UserId = usrId,
                    UserDisplayName = user.DisplayName,
                    DepartmentId = user.DepId,
                    UserCompany = user.OfficeName,
                    Roles = new System.Collections.Generic.List<Role>()
                };

                // Adds one Role per entry in user.Roles, each marked primary and described by
                // user.Title. With no entries, Roles stays empty.
                foreach (UserRoleDetail userRole in user.Roles)
                {
                    var usr = new Role
                    {
                        IsPrimary = true,
                        RoleDescription = user.Title
                    };
                    _currentUser.Roles.Add(usr);
                }
            }
        }

        /// <summary>
        /// Reverses SetCurrentUser. The company selection is cleared only when third party is not
        /// checked, so a chosen third-party company survives.
        /// </summary>
        private void ClearCurrentUser()
        {
            _entity.UsrIdInspector = null;
            InspectorForename = null;
            InspectorSurname = null;
            InspectorTitle = null;
            Department = null;

            if (!IsThirdPartyChecked && CompanyList is not null)
                CompanyList.SelectedItem = null;

            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// When the key is absent, TryGetValue yields null, so the property is cleared. When the
        /// list itself is null, the property keeps its previous value.
        /// </summary>
        private void AssignInspectionRequiredAttribute(string ialId)
        {
            if (InspectionRequiredDateTypeAttributeList is not null)
            {
                InspectionRequiredDateTypeAttributes inspectionRequiredDateTypeAttribute = null;
                InspectionRequiredDateTypeAttributeList.TryGetValue(ialId, out inspectionRequiredDateTypeAttribute);

                InspectionRequiredDateTypeAttribute = inspectionRequiredDateTypeAttribute;
            }
        }
        #endregion

        #region Save And Update Screeing
        /// <summary>
        /// Copies the form into _entity, creating it if needed, and returns true. Any exception is
        /// logged and returns false, which can leave _entity partly updated. InspectionType is
        /// dereferenced unchecked, so a null type ends in the catch block. Fields behind a false
        /// condition below keep whatever _entity already held.
        /// </summary>
        public bool SetSaveInspection()
        {
            try
            {
                if (_entity is null)
                {
                    _entity = new Contracts.DtoClasses.Inspection();
                }

                _entity.VesselId = SelectedVessel is not null ? SelectedVessel.Entity.VesselId : null;
                _entity.VesselName = SelectedVessel is not null ? SelectedVessel.Entity.VesselName : null;
                _entity.InspectionTypeId = InspectionType.InspectiontypeId;
                _entity.InspectionType = InspectionType.InspectionType;
                _entity.PortId = SelectedPort is not null ? SelectedPort.PortIdentifier : null;
                _entity.PortName = SelectedPort is not null ? SelectedPort.PortName : null;
                _entity.ToPortId = SelectedToPort is not null ? SelectedToPort.PortIdentifier : null;
                _entity.ToPortName = SelectedToPort is not null ? SelectedToPort.PortName : null;
                // With from-port "A" and to-port "B", Where becomes "A to B". With only a to-port,
                // Where is stored as null because it requires SelectedPort.
                var where = SelectedPort is not null ? SelectedPort.PortName : "";
                if (SelectedToPort is not null) where += " to " + SelectedToPort.PortName;
                _entity.Where = SelectedPort is not null ? where : null;
                _entity.PlaId = SelectedActivity is not null ? SelectedActivity.Id : null;
                _entity.FromDate = FromDate;
                _entity.EndDate = ToDate;
                _entity.NextVisit = NextDueDate;
                _entity.CompanyId = SelectedCompany is not null ? SelectedCompany.CompanyId : null;
                _entity.CountryId = SelectedCompany is not null ? SelectedCompany.CountryId : null;
                _entity.UserId = SelectedUser is not null ? SelectedUser.UserId : null;
                _entity.DepartmentId = Department is not null ? Department.Identifier : null;
                _entity.InspectorName = InspectorName;
                // The entered InspectorName is replaced only when forename and surname are both
                // non-blank. Title "T", forename "X" and surname "Y" give "T X Y", and with no
                // title the result is "X Y".
                if (!string.IsNullOrWhiteSpace(InspectorTitle) && !string.IsNullOrWhiteSpace(InspectorForename) && !string.IsNullOrWhiteSpace(InspectorSurname))
                {
                    _entity.InspectorName = string.Format("{0} {1} {2}", InspectorTitle, InspectorForename, InspectorSurname);
                }
                else if (!string.IsNullOrWhiteSpace(InspectorForename) && !string.IsNullOrWhiteSpace(InspectorSurname))
                {
                    _entity.InspectorName = string.Format("{0} {1}", InspectorForename, InspectorSurname);
                }
                _entity.InspectorTitle = InspectorTitle;
                _entity.InspectorForename = InspectorForename;
                _entity.InspectorSurname = InspectorSurname;
                // ReportRequired is always stored as 1.
                _entity.ReportRequired = Convert.ToByte(true);
                // Keeps only the date part of the issued date. With no value, ReportIssued keeps
                // its prior content.
                if (ClientReportIssuedDate.HasValue)
                {
                    _entity.ReportIssued = new DateTime(ClientReportIssuedDate.Value.Year, ClientReportIssuedDate.Value.Month, ClientReportIssuedDate.Value.Day);
                }
                _entity.Rating = RatingValue is not null ? RatingValue : null;
                _entity.Comments = Comments;
                _entity.StatusId = InspectionStatus is not null ? InspectionStatus.Identifier : null;
                _entity.CargoTypeId = CargoType is not null ? CargoType.IalId : null;
                _entity.TplId = SelectedTemplate is not null ? SelectedTemplate.TplId : null;

                // Detention and category fields are written only when the PSC section is visible;
                // otherwise the entity keeps its prior values.
                if (IsPSCVisible)
                {
                    _entity.InspectionCategory = _inspectionCategory;
                    _entity.ConcentratedInspectionCampaign = IsConcentratedInspectionCampaign;
                    _entity.VesselDetained = Convert.ToByte(VesselDetained.Value);
                    _entity.DaysDetained = DaysDetained.HasValue ? DaysDetained : null;
                }

                // A screening is built for a new inspection, or for an existing one that has a
                // status and no screening yet. ScreeningDate uses ToDate, or FromDate when there
                // is no end date.
                if (IsOMVVisible && (string.IsNullOrWhiteSpace(_entity.InspectionId) || (!string.IsNullOrEmpty(_entity.InspectionId) && InspectionStatus is not null && !_isScreeningExists)))
                {
                    // CanSave requires FromDate, so this fallback has a value whenever saving was
                    // gated by CanSave. When the condition is false, _screening keeps any earlier
                    // instance, and that instance is what CallScreeningSave sends.
                    _screening = new InspectionOmvScreeningLite()
                    {
                        VesselId = _entity.VesselId,
                        Comments = Comments,
                        ScreeningDate = ToDate ?? FromDate.Value,
                        ActionDate = ToDate,
                        ScreeningTypeId = InspectionStatus is not null ? InspectionStatus.Identifier : null,
                        CompanyId = _entity.CompanyId,
                        StatusId = true
                    };
                }

                // Office Required check only then add this information

                if (IsOfficeChecked && ScheduleList is not null && ScheduleList.Any())
                {
                    // Replaces the schedule details only when office is checked and the list has
                    // rows; otherwise the earlier ScheduleDetails stay.
                    _entity.ScheduleDetails = ScheduleList
                        .Select(x => x.Entity).ToList();
                }

                // Sends reviewers that are not deleted, plus deleted ones that have a VorId.
                // Deleted rows without a VorId are dropped.
                if (IsTemplateListVisible && SelectedTemplate is not null && SelectedTemplate.IsOfficeApprovalRequired && (IsVesselChecked || IsThirdPartyChecked) && OfficeReviewerList is not null && OfficeReviewerList.Any())
                {
                    _entity.OfficeReviewerDetail = OfficeReviewerList.Where(y => !y.IsDeleted || !string.IsNullOrWhiteSpace(y.VorId)).Select(x => x.Entity).ToList();
                }
                else if (IsOfficeChecked && OfficeReviewerList is not null && OfficeReviewerList.Any())
                {
                    // Marks every reviewer deleted before filtering, so only rows with a VorId are
                    // sent, all flagged deleted. For example, three reviewers with two VorIds send
                    // two rows. ToList gives ForEach a list to run on.
                    OfficeReviewerList.ToList().ForEach(x => x.IsDeleted = true);
                    _entity.OfficeReviewerDetail = OfficeReviewerList.Where(y => !y.IsDeleted || !string.IsNullOrWhiteSpace(y.VorId)).Select(x => x.Entity).ToList();
                }

                // Questions are sent when the type has mapped questions or when the inspection
                // already has an id.
                if (InspectionType is not null && (InspectionType.HasMappedQuestions || !string.IsNullOrWhiteSpace(_entity.InspectionId)) && QuestionsList is not null && QuestionsList.Any())
                {
                    _entity.MappedQuestions = QuestionsList.Select(x => x.Entity).ToList();
                }

                return true;
            }
            catch (Exception exception)
            {
                VMService.LoggerService.Error(string.Format("An error occurred saving inspection details."), exception.Message, exception);
                return false;
            }
        }

        /// <summary>
        /// Uses two rule sets. Both require not busy, a vessel, a type, FromDate, an inspector name
        /// (InspectorName, or both forename and surname), valid from and to date ranges, and a
        /// company when the company field is enabled.
        /// </summary>
        public bool CanSave()
        {

            // The comparison ignores case through ToLower. This type needs no port, end date, next
            // due date, report date, detention, activity or rating checks.
            if (InspectionType != null && !string.IsNullOrWhiteSpace(InspectionType.InspectionType) && InspectionType.InspectionType.ToLower() == "oil major screening")
            {
                return !IsBusy && SelectedVessel != null && InspectionType != null && FromDate != null && (!string.IsNullOrEmpty(InspectorName) || (!string.IsNullOrEmpty(InspectorForename) && !string.IsNullOrEmpty(InspectorSurname))) && string.IsNullOrEmpty(ValidateFromDateRange()) && string.IsNullOrEmpty(ValidateToDateRange()) &&
                       ((IsCompanyEnabled && SelectedCompany != null) || !IsCompanyEnabled);
            }

            // Every other type also needs a port, an end date when mandatory, valid next due and
            // report dates, more than zero days detained when that field is enabled, and at sea or
            // an activity when in operation. A rating is required only for type ids "08" and "12".
            return !IsBusy && SelectedVessel is not null && InspectionType is not null && SelectedPort is not null && FromDate is not null &&
                    (!IsEndDateMandatory || (IsEndDateMandatory && ToDate is not null)) && (!string.IsNullOrEmpty(InspectorName) || (!string.IsNullOrEmpty(InspectorForename) && !string.IsNullOrEmpty(InspectorSurname))) && string.IsNullOrEmpty(ValidateFromDateRange()) && string.IsNullOrEmpty(ValidateToDateRange()) && string.IsNullOrEmpty(ValidateNextDueDateRange()) && string.IsNullOrEmpty(ValidateReportIssueDate()) && ((IsDaysDetainedEnabled && (DaysDetained is not null && DaysDetained > 0)) || !IsDaysDetainedEnabled) && ((IsCompanyEnabled && SelectedCompany != null) || !IsCompanyEnabled) && (!IsInOperation || (IsInOperation && IsAtSeaChecked) || (IsInOperation && SelectedActivity != null)) && ((InspectionType.InspectiontypeId.Equals("08") && RatingValue is not null)
                                                                                                             || (InspectionType.InspectiontypeId.Equals("12") && RatingValue is not null) || !InspectionType.InspectiontypeId.Equals("08") && !InspectionType.InspectiontypeId.Equals("12"));
        }

        /// <summary>
        /// Sends the _screening prepared by SetSaveInspection. An unsuccessful result throws to the
        /// caller, a cancellation is swallowed, and no busy flag is set.
        /// </summary>
        public async Task CallScreeningSave()
        {
            // new CancellationToken() is the default token, which can never be cancelled.
            var token = new CancellationToken();
            try
            {
                UpdateResponse<InspectionOmvScreeningLite> result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionOmvScreening(_screening, token);

                if (!result.OperationSuccess)
                    throw new Exception("Save Inspection screening operation failed.");
            }
            catch (OperationCanceledException)
            {

            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Calls RemoveIsDirty on each list only when at least one row in it is dirty.
        /// </summary>
        public void ClearOnClose()
        {
            if (ScheduleList != null && ScheduleList.Any(x => x.IsDirty))
            {
                ScheduleList.RemoveIsDirty();
            }

            if (OfficeReviewerList != null && OfficeReviewerList.Any(x => x.IsDirty))
            {
                OfficeReviewerList.RemoveIsDirty();
            }
        }
        #endregion

        #region utilities
        /// <summary>
        /// Returns the first member whose ToString equals value exactly, with case counting. No
        /// match, or a null value, returns default(T), which is the zero value of the enum. A
        /// non-enum T makes Enum.GetValues throw ArgumentException.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            foreach (object o in Enum.GetValues(typeof(T)))
                if (o.ToString() == value)
                    return (T)o;

            return default;
        }

        #endregion

        #region cleanup
        /// <summary>
        /// Releases lookups and callbacks, then calls base.Cleanup last. Lookup controls run their
        /// own Cleanup before being released, and plain lists are cleared and then nulled.
        /// </summary>
        public override void Cleanup()
        {
            // Detaching the handler first means change notifications from the setters below no
            // longer reach it.
            PropertyChanged -= AddInspectionViewModel_PropertyChanged;

            // Nulling both callbacks stops any further calls into the owning view model after
            // cleanup.
            ExternalChanges = null;
            OverallSummaryRequired = null;

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            if (ToPortLookupControl != null)
            {
                ToPortLookupControl.Cleanup();
                ToPortLookupControl = null;
            }

            if (InspectionType != null)
            {
                InspectionType = null;
            }

            if (UserLookupData != null)
            {
                UserLookupData.Cleanup();
                UserLookupData = null;
            }

            if (CompanyList != null)
            {
                CompanyList.Cleanup();
                CompanyList = null;
            }

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            if (InspectionTypes != null)
            {
                InspectionTypes.Clear();
                InspectionTypes = null;
            }

            if (_rankLookupControl != null)
            {
                _rankLookupControl.Cleanup();
                _rankLookupControl = null;
            }

            if (_selectedRank != null)
                _selectedRank = null;

            if (_activities != null)
                _activities = null;

            if (_selectedActivity != null)
                _selectedActivity = null;

            if (_inspectionStatuses != null)
                _inspectionStatuses = null;

            if (_inspectionStatus != null)
                _inspectionStatus = null;

            if (_cargoTypes != null)
            {
                _cargoTypes.Clear();
                _cargoTypes = null;
            }

            if (_cargoType != null)
            {
                _cargoType = null;
            }

            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }

            if (_templateList != null)
            {
                _templateList.Clear();
                _templateList = null;
            }

            if (_selectedTemplate != null)
            {
                _selectedTemplate = null;
            }

            if (_officeReviewerList != null)
            {
                _officeReviewerList.Cleanup();
                _officeReviewerList = null;
            }

            if (_inspection != null)
            {
                _inspection.Cleanup();
                _inspection = null;
            }

            if (_questionsList != null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_currentUser != null)
            {
                _currentUser = null;
            }
            if (_inspectionTypeMaintainerDetail != null)
            {
                _inspectionTypeMaintainerDetail = null;
            }

            if (_detentionStatusList != null)
            {
                _detentionStatusList = null;
            }

            if (_selectedDetentionStatus != null)
            {
                _selectedDetentionStatus = null;
            }
            if (_inspectionRequiredDateTypeAttributeList != null)
            {
                _inspectionRequiredDateTypeAttributeList = null;
            }
            if (_inspectionRequiredDateTypeAttribute != null)
            {
                _inspectionRequiredDateTypeAttribute = null;
            }

            _reportingSelectCommand = null;
            _reportingUnSelectCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
