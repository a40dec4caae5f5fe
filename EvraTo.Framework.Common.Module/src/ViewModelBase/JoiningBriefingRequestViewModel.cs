/*
 * Wraps a JoiningBriefingRequest entity for a view and exposes its columns as change-notifying
 * properties. Each property marks the wrapper dirty only when the new value differs from the old
 * one. Setting ReviewedById, the reviewer rank key, decides which selection flag turns true. It
 * then either starts an unawaited load of crew reviewers or fills the superintendent from the
 * current vessel user. Setting BrefingDate reloads that list for shipboard ranks, because the
 * vessel query window comes from the briefing date. The validation rules registered at
 * construction read the selection flags and IsObjCreatedFromOffice, so those must be set before
 * validation runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Threading;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;
//Using Custom
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JoiningBriefingRequestViewModel : BaseEntityWrapper<JoiningBriefingRequest>
    {
        #region "Fields"
        /// <summary>
        /// Reviewer rank used for both service queries and validation. It is separate from the
        /// ReviewedById string, and setting either one does not change the other in this class.
        /// </summary>
        private ObjectiveReviewedByRanks? _selectedReviewer;
        private bool _isTeamStructureApplicable;
        /// <summary>
        /// Selection flags. OnReviewedByIdChanged only ever sets one of these to true and never
        /// clears the others. OnInitialised is the only code here that sets any of them back to
        /// false.
        /// </summary>
        private bool _isSuperitendentSelected;
        private bool _isUserLookupVisible;
        private bool _isCrewManagerSelected;
        /// <summary>
        /// Stays null until GetReviewerListAsync first runs. After that it is cleared and refilled
        /// in place rather than replaced.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CrewReviewerDetailViewModel> _crewReviewerList;
        private CrewReviewerDetailViewModel _selectedCrew;
        /// <summary>
        /// True when the briefing is edited from the office. It switches the reviewer query to the
        /// office service using the service window dates, and it changes which "Briefing by"
        /// validations apply.
        /// </summary>
        private bool _isObjCreatedFromOffice;
        private DateTime? _serviceStartDate;
        private DateTime? _serviceEndDate;
        private UserLookupControlViewModel _superitendentUserLookup;
        /// <summary>
        /// Wraps the chosen office user. OnInitialised and SetUserDetailsAsync build it from a user
        /// name and user id pair.
        /// </summary>
        private BaseScrollItem<UserSearchResponse> _selectedSuperitendentUser;
        private bool _isPlanningManagerSelected;
        private bool _isCrewReviewerSelected;
        #endregion
        #region "Properties"
        /// <summary>
        /// Every entity-backed property follows the same pattern. The getter returns the type's
        /// default while Entity is null, and the setter then ignores the value.
        /// AddConditionalIsDirty runs only when object.Equals reports a change. The
        /// property-changed notification fires on every set while Entity exists, even if the value
        /// is unchanged.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string CjbId
        {
            get
            {
                return Entity != null ? Entity.CjbId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CjbId, value))
                    {
                        Entity.CjbId = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.CjbId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        /// <summary>
        /// Calls the partial hook OnBrefingByRankIdChanged, but only on a real change. If no other
        /// part of the class implements the hook, the call does nothing.
        /// </summary>
        public string BrefingByRankId
        {
            get
            {
                return Entity != null ? Entity.BrefingByRankId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BrefingByRankId, value))
                    {
                        Entity.BrefingByRankId = value;
                        base.AddConditionalIsDirty();
                        OnBrefingByRankIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.BrefingByRankId);
                }
            }
        }

        /// <summary>
        /// The incoming value first has its Kind reset to Unspecified by OnBrefingDateChanging.
        /// Only then is it compared and stored. A real change then triggers OnBrefingDateChanged,
        /// which may reload the reviewer list.
        /// </summary>
        public DateTime? BrefingDate
        {
            get
            {
                return Entity != null ? Entity.BrefingDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Passed by ref so the normalised value is the one that is compared, stored
                    // and later read back.
                    OnBrefingDateChanging(ref value);
                    if (!object.Equals(Entity.BrefingDate, value))
                    {
                        Entity.BrefingDate = value;
                        base.AddConditionalIsDirty();
                        OnBrefingDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.BrefingDate);
                }
            }
        }

        public string BreifingNotes
        {
            get
            {
                return Entity != null ? Entity.BreifingNotes : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BreifingNotes, value))
                    {
                        Entity.BreifingNotes = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BreifingNotes);
                }
            }
        }

        public string BreifingByName
        {
            get
            {
                return Entity != null ? Entity.BreifingByName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BreifingByName, value))
                    {
                        Entity.BreifingByName = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BreifingByName);
                }
            }
        }

        /// <summary>
        /// Crew id of the person who gave the briefing. GetReviewerListAsync matches it against the
        /// loaded list to restore SelectedCrew.
        /// </summary>
        public string BreifingByCrewId
        {
            get
            {
                return Entity != null ? Entity.BreifingByCrewId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BreifingByCrewId, value))
                    {
                        Entity.BreifingByCrewId = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BreifingByCrewId);
                }
            }
        }

        public string BreifingByFirstName
        {
            get
            {
                return Entity != null ? Entity.BreifingByFirstName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BreifingByFirstName, value))
                    {
                        Entity.BreifingByFirstName = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BreifingByFirstName);
                }
            }
        }

        public string BreifingByMiddleName
        {
            get
            {
                return Entity != null ? Entity.BreifingByMiddleName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BreifingByMiddleName, value))
                    {
                        Entity.BreifingByMiddleName = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BreifingByMiddleName);
                }
            }
        }

        public string BreifingByLastName
        {
            get
            {
                return Entity != null ? Entity.BreifingByLastName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BreifingByLastName, value))
                    {
                        Entity.BreifingByLastName = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BreifingByLastName);
                }
            }
        }

        /// <summary>
        /// Entity flag. No code in this class reads it.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// When true, changing BrefingDate does not reload the reviewer list.
        /// </summary>
        public bool IsAddedByOffice
        {
            get
            {
                return Entity != null ? Entity.IsAddedByOffice : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAddedByOffice, value))
                    {
                        Entity.IsAddedByOffice = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.IsAddedByOffice);
                }
            }
        }

        /// <summary>
        /// A real change runs OnReviewedByIdChanged, which resets the crew selection and decides
        /// how the reviewer is chosen.
        /// </summary>
        public string ReviewedById
        {
            get
            {
                return Entity != null ? Entity.ReviewedById : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedById, value))
                    {
                        Entity.ReviewedById = value;
                        base.AddConditionalIsDirty();
                        OnReviewedByIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReviewedById);
                }
            }
        }

        /// <summary>
        /// User id of the office user chosen as reviewer. Together with CjbId, it tells
        /// OnInitialised whether a saved superintendent exists to restore.
        /// </summary>
        public string Supdt_UsrId
        {
            get
            {
                return Entity != null ? Entity.Supdt_UsrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Supdt_UsrId, value))
                    {
                        Entity.Supdt_UsrId = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.Supdt_UsrId);
                }
            }
        }

        /// <summary>
        /// A change re-raises IsTypeJoiningBriefing, which decides whether an attendance type is
        /// required.
        /// </summary>
        public int? BriefingTypeId
        {
            get
            {
                return Entity != null ? Entity.BriefingTypeId : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingTypeId, value))
                    {
                        Entity.BriefingTypeId = value;
                        base.AddConditionalIsDirty();
                        OnBriefingTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.BriefingTypeId);
                }
            }
        }

        public int? BriefingAttendanceType
        {
            get
            {
                return Entity != null ? Entity.BriefingAttendanceType : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingAttendanceType, value))
                    {
                        Entity.BriefingAttendanceType = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.BriefingAttendanceType);
                }
            }
        }

        /// <summary>
        /// Plain entity-backed flag with no side effects beyond dirty tracking and notification.
        /// </summary>
        public bool? IsVCMSDiscussed
        {
            get
            {
                return Entity != null ? Entity.IsVCMSDiscussed : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVCMSDiscussed, value))
                    {
                        Entity.IsVCMSDiscussed = value;
                        base.AddConditionalIsDirty();
                       
                    }
                    this.RaisePropertyChanged(() => this.IsVCMSDiscussed);
                }
            }
        }


        #endregion
        #region "Constructor"
        /// <summary>
        /// Always starts from a new, empty JoiningBriefingRequest. Validations are registered right
        /// after the base constructor runs.
        /// </summary>
        public JoiningBriefingRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JoiningBriefingRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Registers validations first so they exist before any property is set. It then either
        /// restores a saved superintendent or puts the view into superintendent mode with the user
        /// lookup hidden.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            // A saved record is recognised by having both a CjbId and a superintendent user id. A
            // new record, or one with either value missing, takes the else branch.
            if (!string.IsNullOrWhiteSpace(this.Entity.CjbId) && !string.IsNullOrWhiteSpace(this.Supdt_UsrId))
            {
                if (!string.IsNullOrWhiteSpace(this.ReviewedById))
                {
                    // Builds the department-filtered lookup for the saved rank. This must come
                    // before the selected user is assigned below, because the lookup setup runs
                    // CleanupSuperintendentLookup and that sets SelectedSuperitendentUser to null.
                    InitialiseSuperintendentLookupDetails(EnumsHelper.TryGetEnumById<ObjectiveReviewedByRanks>(this.ReviewedById));
                }

                // Rebuilds the selected user from the stored briefing name and user id, so the
                // lookup shows the saved person without a search. The backing field is set
                // directly, so the notification is raised by hand on the next line.
                this._selectedSuperitendentUser = new BaseScrollItem<UserSearchResponse>(
                    new UserSearchResponse
                    {
                        UserName = this.BreifingByName,
                        UserId = this.Supdt_UsrId,
                      
                    });
               
                this.RaisePropertyChanged(() => this.SelectedSuperitendentUser);
            }
            else
            {
                // Defaults to superintendent mode. The other two role flags are cleared and the
                // user lookup is hidden.
                IsSuperitendentSelected = true;
                IsPlanningManagerSelected = false;
                IsCrewManagerSelected = false;
                IsUserLookupVisible = false;
            }
        }
        #endregion
        #region "Core Methods"
        /// <summary>
        /// DateTime.SpecifyKind changes only the Kind label and keeps the clock value. A UTC or
        /// local value therefore keeps its hour and minute but is stored as Unspecified. Null
        /// values and values already Unspecified pass through unchanged.
        /// </summary>
        private void OnBrefingDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                if (value.Value.Kind != DateTimeKind.Unspecified)
                {
                    value = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified);
                }
            }
        }

        /// <summary>
        /// Only the four shipboard ranks (master, chief officer, engineering officer, chief
        /// engineer) are handled, and only when the record was not added by the office. Their
        /// vessel query window is derived from BrefingDate. Any other rank, an empty ReviewedById,
        /// or an office-added record leaves the list as it is.
        /// </summary>
        private void OnBrefingDateChanged()
        {
            if (!IsAddedByOffice && !string.IsNullOrWhiteSpace(ReviewedById) &&
               (ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.MASTER) ||
               ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.CHIEFOFFICER) ||
               ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.ENGINEERINGOFFICER) ||
               ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.CHIEFENGINEER)))
            {
                // Clears the old list and disposes of the old choice before reloading, so a crew
                // member chosen for the previous date cannot remain selected.
                if (CrewReviewerList != null)
                {
                    this.CrewReviewerList.Clear();
                }
                if (SelectedCrew != null)
                {
                    SelectedCrew.Cleanup();
                    SelectedCrew = null;
                }
                // A fresh token is taken for each load. A load whose token is cancelled ends in
                // the caught OperationCanceledException and adds nothing.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The task is not awaited. This method returns at once, and the list fills in
                // later when the call completes.
                var aa = GetReviewerListAsync(token);
            }
        }

        /// <summary>
        /// Runs on every real change of ReviewedById, including a change to empty. It clears the
        /// crew list and SelectedCrew, and it clears the selected office user unless
        /// SkipUpdateUserLookup is set. It then sets the flag for the new rank and either starts a
        /// crew load or fills the office user.
        /// </summary>
        private void OnReviewedByIdChanged()
        {
            if (CrewReviewerList != null)
            {
                this.CrewReviewerList.Clear();
            }
            if (SelectedCrew != null)
            {
                SelectedCrew.Cleanup();
                SelectedCrew = null;
            }
            // SkipUpdateUserLookup lets a caller change the rank while keeping the chosen office
            // user. The same flag also stops SetUserDetailsAsync below.
            if (!this.SkipUpdateUserLookup)
            {
                SelectedSuperitendentUser = default(BaseScrollItem<UserSearchResponse>);
            }
            // The token is replaced even when no load follows. This keeps a single current token
            // per change.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (!string.IsNullOrWhiteSpace(ReviewedById))
            {

                // Ranks map to flags as follows: superintendent sets IsSuperitendentSelected and
                // planning manager sets IsPlanningManagerSelected. Crew, fleet and marine managers
                // share IsCrewManagerSelected. Every other non-empty key is treated as a crew
                // reviewer.
                if (ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.SUPERINTENDENT))
                {
                    IsSuperitendentSelected = true;
                }
                else if (ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.PLANNINGMANAGER))
                {
                    IsPlanningManagerSelected = true;
                }
                else if (ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.CREWMANAGER) ||
                               ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.FLEETMANAGER) ||
                               ReviewedById == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.MARINEMANAGER))
                {
                    IsCrewManagerSelected = true;
                }
                else
                {
                    IsCrewReviewerSelected = true;
                }
            }
            // Crew reviewers and planning managers are chosen from a loaded crew list.
            // Superintendents and crew managers are office users, filled from the vessel user only
            // when SetUserDetailsAsync allows it. Because flags set by earlier changes stay true,
            // the outcome here can also reflect an earlier rank.
            if ((IsCrewReviewerSelected || IsPlanningManagerSelected) && !string.IsNullOrWhiteSpace(ReviewedById))
            {
                // Not awaited, so CrewReviewerList and SelectedCrew are filled after this method
                // returns.
                var aa = GetReviewerListAsync(token);
            }
            else if ((IsSuperitendentSelected || IsCrewManagerSelected) && !SkipUpdateUserLookup)
            {
                SetUserDetailsAsync();
            }
        }

        /// <summary>
        /// IsTypeJoiningBriefing has no setter, so its notification must be raised whenever
        /// BriefingTypeId changes.
        /// </summary>
        private void OnBriefingTypeIdChanged()
        {
            this.RaisePropertyChanged(() => this.IsTypeJoiningBriefing);
        }
        /// <summary>
        /// True only when BriefingTypeId equals 1. A null type gives false. The attendance-type
        /// validation uses this value.
        /// </summary>
        public bool IsTypeJoiningBriefing
        {
            get
            {
                return BriefingTypeId.HasValue && BriefingTypeId.Value == 1;
            }
        }
        #endregion
        #region "Supporting Methods"

        /// <summary>
        /// Disposes of any existing lookup and selected user, then builds a lookup limited to the
        /// departments allowed for the rank. Superintendent gets four departments, crew manager
        /// gets three, and fleet or marine manager gets Marine only. Null or any other rank gets an
        /// empty list.
        /// </summary>
        private void InitialiseSuperintendentLookupDetails(ObjectiveReviewedByRanks? reviewedby)
        {
            this.CleanupSuperintendentLookup();
            var departments = new List<UserDepartmentViewModel>();
            if (reviewedby != null && reviewedby == ObjectiveReviewedByRanks.SUPERINTENDENT)
            {
                departments = new List<UserDepartmentViewModel>
                {
                    new UserDepartmentViewModel(Departments.Marine, NavigationContext),
                    new UserDepartmentViewModel(Departments.Planning, NavigationContext),
                     new UserDepartmentViewModel(Departments.Crewing, NavigationContext),
                    new UserDepartmentViewModel(Departments.HR, NavigationContext)
                };
            }
            else if (reviewedby != null && reviewedby == ObjectiveReviewedByRanks.CREWMANAGER)
            {
                departments = new List<UserDepartmentViewModel>
                {
                    new UserDepartmentViewModel(Departments.Marine, NavigationContext),
                    new UserDepartmentViewModel(Departments.Planning, NavigationContext),
                    new UserDepartmentViewModel(Departments.Crewing, NavigationContext)
                };
            }
            else if (reviewedby != null && (reviewedby == ObjectiveReviewedByRanks.FLEETMANAGER ||
                reviewedby == ObjectiveReviewedByRanks.MARINEMANAGER))
            {
                departments = new List<UserDepartmentViewModel>
                {
                    new UserDepartmentViewModel(Departments.Marine, NavigationContext)
                };
            }

            // Always replaced with a new instance, even when the department list is empty.
            this.SuperitendentUserLookup = new UserLookupControlViewModel(NavigationContext,
                                                       departments);
        }
        /// <summary>
        /// Runs synchronously despite its name. It fills the selected user from the current vessel
        /// user only when superintendent mode is on and the record is office-created. In crew
        /// manager mode, or when not office-created, it changes nothing.
        /// </summary>
        private void SetUserDetailsAsync()
        {
            if (this.IsSuperitendentSelected && IsObjCreatedFromOffice)
            {
                SelectedSuperitendentUser = new BaseScrollItem<UserSearchResponse>(
                   new UserSearchResponse
                   {
                       UserName = VMService.ModuleService.VesselUserDetail.UserDisplayName,
                       UserId = VMService.ModuleService.VesselUserDetail.UsrId,
                       
                   });
            }
        }

        /// <summary>
        /// Loads reviewers for SelectedReviewer, appends them to CrewReviewerList, and restores the
        /// selection. It reads SelectedReviewer.Value, so SelectedReviewer must hold a value before
        /// a load starts. The list is only appended to here; callers clear it beforehand.
        /// </summary>
        private async Task GetReviewerListAsync(CancellationToken token)
        {
            if (this.CrewReviewerList == null)
            {
                CrewReviewerList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CrewReviewerDetailViewModel>(this.NavigationContext);
            }

            List<CrewReviewerDetail> crewReviewerList = default(List<CrewReviewerDetail>);
            // Busy is added before the call and removed in finally. The busy state is therefore
            // released after success, cancellation or an exception.
            this.AddIsBusy();

            try
            {
                // Both query paths share this request. The vessel id and the team-structure flag
                // always come from this view model.
                var request = new OBCrewListRequest { VesselId = VesselId };
                request.IsCrewStructureApplicable = IsTeamStructureApplicable;
                // Office-created records query with the service window. If either service date is
                // null, that end of the range is left as the request's default. These records use
                // the office crewing API with a wrapped request.
                if (IsObjCreatedFromOffice)
                {
                    if (ServiceStartDate != null)
                    {
                        request.FromDate = ServiceStartDate.Value;
                    }
                    if (ServiceEndDate != null)
                    {
                        request.ToDate = ServiceEndDate.Value;
                    }
                    crewReviewerList = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewObjectiveReviewerList(
                        new GetCrewObjectiveReviewerListRequest
                        {
                            OBCrewListRequest = request,
                            ObjectiveReviewedByRank = SelectedReviewer.Value
                        }, token);
                }
                else
                {
                    if (BrefingDate != null)
                    {
                        // The vessel path uses month-to-date. A briefing on day 17 gives FromDate
                        // as day 1 of that month at midnight, and ToDate as day 17 at midnight
                        // with the time part dropped. With no briefing date, both bounds are sent
                        // as null.
                        request.FromDate = new DateTime(BrefingDate.Value.Year, BrefingDate.Value.Month, 1);
                        request.ToDate = BrefingDate.Value.Date;
                    }
                    else
                    {
                        request.FromDate = null;
                        request.ToDate = null;
                    }
                    crewReviewerList = await this.VMService.DataService.VesselOnboardCrewService.GetCrewObjectiveReviewerList(request, SelectedReviewer.Value, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing 
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or null result leaves CrewReviewerList unchanged. Each detail is wrapped in
            // its own view model and the batch is added in a single AddRange.
            if (crewReviewerList != null && crewReviewerList.Any())
            {
                List<CrewReviewerDetailViewModel> CrewList = new List<CrewReviewerDetailViewModel>();
                crewReviewerList.ForEach(x => CrewList.Add(new CrewReviewerDetailViewModel(x, NavigationContext)));
                this.CrewReviewerList.AddRange(CrewList);
            }



            // A stored briefing crew id wins when it appears in the list, which restores the saved
            // choice. Otherwise a planning manager gets the first entry by default. Any other case
            // leaves SelectedCrew as it was.
            if (!string.IsNullOrWhiteSpace(BreifingByCrewId) && CrewReviewerList != null && CrewReviewerList.Any(x => x.CrewId == BreifingByCrewId))
            {
                SelectedCrew = CrewReviewerList.Where(x => x.CrewId == BreifingByCrewId).FirstOrDefault();
            }
            else if (IsPlanningManagerSelected && CrewReviewerList != null && CrewReviewerList.Any())
            {
                SelectedCrew = CrewReviewerList.FirstOrDefault();
            }
        }
        #endregion
        #region "Validations"
        /// <summary>
        /// Each rule returns an error message, or null when the property is valid. Several rules
        /// depend on the selection flags and IsObjCreatedFromOffice, so their results change with
        /// the chosen rank and origin.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.SelectedReviewer, () =>
            {
                if (!this.SelectedReviewer.HasValue)
                {
                    return "Briefing by cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => this.BrefingDate, () =>
            {
                if (!this.BrefingDate.HasValue)
                {
                    return "Briefing date cannot be blank.";
                }

                return null;
            });
            // A typed name is required only in superintendent mode when the record is not
            // office-created. Office-created records use the user lookup instead.
            AddPropertyValidation(() => this.BreifingByName, () =>
            {
                if (IsSuperitendentSelected && !IsObjCreatedFromOffice &&
                    string.IsNullOrWhiteSpace(this.BreifingByName))
                {
                    return "Briefing by cannot be blank.";
                }
                return null;
            });
            // Office-created records in superintendent or crew manager mode need a user picked
            // from the lookup.
            AddPropertyValidation(() => this.SelectedSuperitendentUser, () =>
            {
                if ((IsSuperitendentSelected || IsCrewManagerSelected) &&
                    IsObjCreatedFromOffice &&
                    SelectedSuperitendentUser == null)
                {
                    return "Briefing by Invalid.";
                }

                return null;
            });
            AddPropertyValidation(() => this.BreifingNotes, () =>
            {
                if (string.IsNullOrWhiteSpace(this.BreifingNotes))
                {
                    return "Briefing notes cannot be blank.";
                }
                return null;
            });
            // Whenever the reviewer is neither superintendent nor crew manager, a crew member must
            // be picked from the loaded list. This covers planning manager, crew reviewer, and the
            // state where no flag is set.
            AddPropertyValidation(() => this.SelectedCrew, () =>
            {
                if (!IsSuperitendentSelected && !IsCrewManagerSelected && SelectedCrew == null)
                {
                    return "Briefing by cannot be blank.";
                }
                return null;
            });
            // Attendance type is mandatory only while IsTypeJoiningBriefing is true.
            AddPropertyValidation(() => this.BriefingAttendanceType, () =>
            {
                if (IsTypeJoiningBriefing && BriefingAttendanceType == null)
                {
                    return "Attendance type cannot be blank.";
                }
                return null;
            });
        }
        #endregion
        #region "Cleanup"
        /// <summary>
        /// Calls Cleanup on the lookup and the selected user before nulling them, so each old
        /// instance is disposed of before it is replaced. Both steps skip null.
        /// </summary>
        private void CleanupSuperintendentLookup()
        {
            if (this.SuperitendentUserLookup != null)
            {
                this.SuperitendentUserLookup.Cleanup();
                this.SuperitendentUserLookup = null;
            }
            if (this.SelectedSuperitendentUser != null)
            {
                this.SelectedSuperitendentUser.Cleanup();
                this.SelectedSuperitendentUser = null;
            }
        }
        #endregion
        /// <summary>
        /// Declared without a body here. BrefingByRankId calls it after a real change.
        /// </summary>
        partial void OnBrefingByRankIdChanged();

        /// <summary>
        /// These properties live only on the view model. They do not mark the wrapper dirty, and
        /// they raise a notification on every set, even with an unchanged value.
        /// </summary>
        public ObjectiveReviewedByRanks? SelectedReviewer
        {
            get { return _selectedReviewer; }
            set
            {
                _selectedReviewer = value;
                RaisePropertyChanged(() => SelectedReviewer);
            }
        }

        public bool IsTeamStructureApplicable
        {
            get { return _isTeamStructureApplicable; }
            set
            {
                _isTeamStructureApplicable = value;
                RaisePropertyChanged(() => IsTeamStructureApplicable);
            }
        }

        public bool IsSuperitendentSelected
        {
            get { return _isSuperitendentSelected; }
            set
            {
                _isSuperitendentSelected = value;
                RaisePropertyChanged(() => IsSuperitendentSelected);
            }
        }

        public bool IsUserLookupVisible
        {
            get { return _isUserLookupVisible; }
            set
            {
                _isUserLookupVisible = value;
                RaisePropertyChanged(() => IsUserLookupVisible);
            }
        }

        public bool IsCrewManagerSelected
        {
            get { return _isCrewManagerSelected; }
            set
            {
                _isCrewManagerSelected = value;
                RaisePropertyChanged(() => IsCrewManagerSelected);
            }
        }

        /// <summary>
        /// Replacing the collection raises a notification, but it does not clean up the old items.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CrewReviewerDetailViewModel> CrewReviewerList
        {
            get { return _crewReviewerList; }
            set
            {
                _crewReviewerList = value;
                RaisePropertyChanged(() => CrewReviewerList);
            }
        }

        /// <summary>
        /// Plain assignment. OnReviewedByIdChanged and OnBrefingDateChanged call Cleanup on the
        /// previous value before setting it to null.
        /// </summary>
        public CrewReviewerDetailViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                _selectedCrew = value;
                RaisePropertyChanged(() => SelectedCrew);
            }
        }

        public bool IsObjCreatedFromOffice
        {
            get { return _isObjCreatedFromOffice; }
            set
            {
                _isObjCreatedFromOffice = value;
                RaisePropertyChanged(() => IsObjCreatedFromOffice);
            }
        }

        public DateTime? ServiceStartDate
        {
            get { return _serviceStartDate; }
            set
            {
                _serviceStartDate = value;
                RaisePropertyChanged(() => ServiceStartDate);
            }
        }

        public DateTime? ServiceEndDate
        {
            get { return _serviceEndDate; }
            set
            {
                _serviceEndDate = value;
                RaisePropertyChanged(() => ServiceEndDate);
            }
        }

        public UserLookupControlViewModel SuperitendentUserLookup
        {
            get { return _superitendentUserLookup; }
            set
            {
                _superitendentUserLookup = value;
                RaisePropertyChanged(() => SuperitendentUserLookup);
            }
        }

        public BaseScrollItem<UserSearchResponse> SelectedSuperitendentUser
        {
            get { return _selectedSuperitendentUser; }
            set
            {
                _selectedSuperitendentUser = value;
                RaisePropertyChanged(() => SelectedSuperitendentUser);
            }
        }

        public bool IsPlanningManagerSelected
        {
            get { return _isPlanningManagerSelected; }
            set
            {
                _isPlanningManagerSelected = value;
                RaisePropertyChanged(() => IsPlanningManagerSelected);
            }
        }

        public bool IsCrewReviewerSelected
        {
            get { return _isCrewReviewerSelected; }
            set
            {
                _isCrewReviewerSelected = value;
                RaisePropertyChanged(() => IsCrewReviewerSelected);
            }
        }

        /// <summary>
        /// Unlike the properties above it, this one is stored on the entity and takes part in dirty
        /// tracking. When true, OnReviewedByIdChanged keeps the selected office user and skips
        /// SetUserDetailsAsync.
        /// </summary>
        public bool SkipUpdateUserLookup
        {
            get { return Entity != null ? Entity.SkipUpdateUserLookup : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SkipUpdateUserLookup, value))
                    {
                        Entity.SkipUpdateUserLookup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SkipUpdateUserLookup);
                }
            }
        }
    }
}
