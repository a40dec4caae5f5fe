/*
 * A view model that wraps one crew objective record for an editing form and tracks its periodic
 * review: who reviewed it, the review date, notes, next status and next due date. Each bound
 * property reads and writes the wrapped entity. A few setters call change handlers, which reset
 * related reviewer state and start async loads of the crew reviewer list or the current user.
 * OnInitialised runs once from each constructor to set up reviewer selection, the status colour
 * and the validation rules. A private flag set by the first review edit after setup decides
 * whether the review-field rules in CreateValidations apply.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeCrewObjectiveViewModel : BaseEntityWrapper<OfficeCrewObjective>
    {
        #region "Properties"

        /// <summary>
        /// Every entity-backed property follows one pattern: the getter returns null or the type's
        /// default when there is no entity. The setter does nothing without an entity. It marks the
        /// entity dirty only when the value actually differs, but it raises PropertyChanged on
        /// every assignment, so bindings refresh even when the same value is set again.
        /// </summary>
        public String CojId
        {
            get
            {
                return this.Entity != null ? Entity.CojId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CojId, value))
                    {
                        this.Entity.CojId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CojId);
                }
            }
        }

        public String CahId
        {
            get
            {
                return this.Entity != null ? Entity.CahId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CahId, value))
                    {
                        this.Entity.CahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CahId);
                }
            }
        }

        public String CohId
        {
            get
            {
                return this.Entity != null ? Entity.CohId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CohId, value))
                    {
                        this.Entity.CohId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CohId);
                }
            }
        }

        public String CrewId
        {
            get
            {
                return this.Entity != null ? Entity.CrewId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public String ServiceId
        {
            get
            {
                return this.Entity != null ? Entity.ServiceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceId, value))
                    {
                        this.Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public String RankId
        {
            get
            {
                return this.Entity != null ? Entity.RankId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public String RankShortCode
        {
            get
            {
                return this.Entity != null ? Entity.RankShortCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public String RankDesc
        {
            get
            {
                return this.Entity != null ? Entity.RankDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDesc, value))
                    {
                        this.Entity.RankDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDesc);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity != null ? Entity.Description : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Null means "not answered yet"; the IsAgreed validation rule rejects null, so a new
        /// objective fails validation until this is set to true or false.
        /// </summary>
        public Boolean? IsAgreed
        {
            get
            {
                return this.Entity != null ? Entity.IsAgreed : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAgreed, value))
                    {
                        this.Entity.IsAgreed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAgreed);
                }
            }
        }

        public DateTime? DueDate
        {
            get
            {
                return this.Entity != null ? Entity.DueDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// A change here also calls the OnNextDueDateChanged partial method, including when
        /// OnNextStatusIdChanged clears this date because the next status is Completed.
        /// </summary>
        public DateTime? NextDueDate
        {
            get
            {
                return this.Entity != null ? Entity.NextDueDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NextDueDate, value))
                    {
                        this.Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                        OnNextDueDateChanged();
                    }

                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        public String StatusId
        {
            get
            {
                return this.Entity != null ? Entity.StatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public String StatusDesc
        {
            get
            {
                return this.Entity != null ? Entity.StatusDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDesc, value))
                    {
                        this.Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDesc);
                }
            }
        }

        /// <summary>
        /// A change here calls OnSourceTypeIdChanged, because IsViewMode and every flag derived
        /// from it are computed from this value.
        /// </summary>
        public Int32? SourceTypeId
        {
            get
            {
                return this.Entity != null ? Entity.SourceTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceTypeId, value))
                    {
                        this.Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                        OnSourceTypeIdChanged();
                    }
                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        /// <summary>
        /// Returns false rather than null when there is no entity, because the type is a plain
        /// bool.
        /// </summary>
        public Boolean HasHistory
        {
            get
            {
                return this.Entity != null ? Entity.HasHistory : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasHistory, value))
                    {
                        this.Entity.HasHistory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasHistory);
                }
            }
        }

        /// <summary>
        /// The setter runs OnReviewedByChanged only when the value differs. That handler clears the
        /// chosen crew, name and superintendent, and starts a new reviewer load. Assigning the same
        /// value again therefore keeps the current selections.
        /// </summary>
        public String ReviewedBy
        {
            get
            {
                return this.Entity != null ? Entity.ReviewedBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewedBy, value))
                    {
                        this.Entity.ReviewedBy = value;
                        AddConditionalIsDirty();
                        OnReviewedByChanged();
                    }

                    RaisePropertyChanged(() => ReviewedBy);
                }
            }
        }

        public String ReviewedByCrewId
        {
            get
            {
                return this.Entity != null ? Entity.ReviewedByCrewId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewedByCrewId, value))
                    {
                        this.Entity.ReviewedByCrewId = value;
                        AddConditionalIsDirty();
                        OnReviewedByCrewIdChanged();
                    }

                    RaisePropertyChanged(() => ReviewedByCrewId);
                }
            }
        }

        public String ReviewedByName
        {
            get
            {
                return this.Entity != null ? Entity.ReviewedByName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewedByName, value))
                    {
                        this.Entity.ReviewedByName = value;
                        AddConditionalIsDirty();
                        OnReviewedByNameChanged();
                    }

                    RaisePropertyChanged(() => ReviewedByName);
                }
            }
        }

        /// <summary>
        /// A real change runs OnNextStatusIdChanged. That refreshes the status flags, may clear
        /// NextDueDate, and marks the review as started.
        /// </summary>
        public String NextStatusId
        {
            get
            {
                return this.Entity != null ? Entity.NextStatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NextStatusId, value))
                    {
                        this.Entity.NextStatusId = value;
                        AddConditionalIsDirty();
                        OnNextStatusIdChanged();
                    }

                    RaisePropertyChanged(() => NextStatusId);
                }
            }
        }

        public String NextStatusDescription
        {
            get
            {
                return this.Entity != null ? Entity.NextStatusDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NextStatusDescription, value))
                    {
                        this.Entity.NextStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextStatusDescription);
                }
            }
        }

        public String ReviewNotes
        {
            get
            {
                return this.Entity != null ? Entity.ReviewNotes : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewNotes, value))
                    {
                        this.Entity.ReviewNotes = value;
                        AddConditionalIsDirty();
                        OnReviewNotesChanged();
                    }

                    RaisePropertyChanged(() => ReviewNotes);
                }
            }
        }

        public DateTime? ReviewDate
        {
            get
            {
                return this.Entity != null ? Entity.ReviewDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewDate, value))
                    {
                        this.Entity.ReviewDate = value;
                        AddConditionalIsDirty();
                        OnReviewDateChanged();
                    }

                    RaisePropertyChanged(() => ReviewDate);
                }
            }
        }

        public String ReviewedByFirstName
        {
            get
            {
                return this.Entity != null ? Entity.ReviewedByFirstName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewedByFirstName, value))
                    {
                        this.Entity.ReviewedByFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReviewedByFirstName);
                }
            }
        }

        public String ReviewedByLastName
        {
            get
            {
                return this.Entity != null ? Entity.ReviewedByLastName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewedByLastName, value))
                    {
                        this.Entity.ReviewedByLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReviewedByLastName);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return this.Entity != null ? Entity.StartDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return this.Entity != null ? Entity.EndDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Returns 0 when there is no entity, since the type is a non-nullable int.
        /// </summary>
        public int ServiceActiveStatusId
        {
            get
            {
                return this.Entity != null ? Entity.ServiceActiveStatusId : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceActiveStatusId, value))
                    {
                        this.Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }

        public String Supdt_UsrId
        {
            get
            {
                return this.Entity != null ? Entity.Supdt_UsrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Supdt_UsrId, value))
                    {
                        this.Entity.Supdt_UsrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Supdt_UsrId);
                }
            }
        }

        #endregion

        #region "Members"
        /// <summary>
        /// True only while OnInitialised runs. MarkIsReviewDone checks it so that changes made
        /// during setup are not counted as a started review.
        /// </summary>
        private Boolean _isInitialised = false;

        /// <summary>
        /// Set once by the first review edit after setup and never cleared in this class. Until it
        /// is set, CanPerformValidation is false and the review-field rules all pass.
        /// </summary>
        private Boolean _isReviewDone = false;

        /// <summary>
        /// Caches the current user. SetUserDetailsAsync asks the session service only while this is
        /// null and writes the field directly, so the User property does not raise PropertyChanged
        /// for that load.
        /// </summary>
        private User _user = null;

        private Int32? _id;
        private String _reviewByName;
        private KPI _objectiveStatusColor;
        private Boolean _isExpanded;

        /// <summary>
        /// The reviewer rank picked from ReviewersList. Its setter does not write ReviewedBy, so
        /// the entity's reviewer key and this selection are kept in step by callers.
        /// </summary>
        private ObjectiveReviewedByRanks? _selectedReviewer;

        private Boolean _isSuperitendentSelected;

        private SpecialisedObservableCollection<CrewReviewerDetailViewModel> _crewReviewerList;

        private CrewReviewerDetailViewModel _selectedCrew;

        private List<ObjectiveReviewedByRanks> _reviewersList;

        private UserLookupControlViewModel _superitendentUserLookup = null;

        /// <summary>
        /// The superintendent chosen in the user lookup. Validation requires it when a
        /// superintendent reviews an office-sourced objective.
        /// </summary>
        private BaseScrollItem<UserSearchResponse> _selectedSuperitendentUser;
        private RelayCommand _navigateHistoryCommand;

        #endregion
        #region "Constructor"
        /// <summary>
        /// Builds a view model around a new, empty entity, with no vessel set, and runs the shared
        /// setup.
        /// </summary>
        public OfficeCrewObjectiveViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new OfficeCrewObjective(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Setup order matters. ReviewersList must exist before ReviewedBy is matched against it.
        /// IsSuperitendentSelected must be known before deciding whether to load crew reviewers.
        /// The validation rules are added last, when the derived flags they read are final. The
        /// crew reviewer load is started here but not awaited, so the constructor returns before
        /// CrewReviewerList and SelectedCrew are filled.
        /// </summary>
        private void OnInitialised()
        {
            _isInitialised = true;
            GetReviewByList();
            if (!string.IsNullOrWhiteSpace(ReviewedBy))
            {
                // Matches the stored reviewer key against each rank's key value. An unknown key
                // leaves SelectedReviewer null, and then no crew reviewer load starts below.
                SelectedReviewer = ReviewersList.Where(x => ReviewedBy == x.GetKeyValue()).FirstOrDefault();
            }

            // A blank ReviewedBy counts as "not superintendent". Otherwise the flag is true only
            // when the key equals the Superitendent rank's key value.
            IsSuperitendentSelected = (!string.IsNullOrWhiteSpace(ReviewedBy)) ? (ReviewedBy == (ObjectiveReviewedByRanks.Superitendent.GetKeyValue())) : false;

            if (!IsSuperitendentSelected && SelectedReviewer != null && !string.IsNullOrWhiteSpace(VesselId))
            {
                // Cancels any earlier load before starting a new one, so only the latest request's
                // token is live.
                ReleaseCurrentCancelationToken();
                var task = GetReviewerListAsync(CreateCurrentCancelationToken());
            }

            // Computed once here from the stored reviewer name fields. Later edits to those fields
            // do not refresh ReviewByName.
            ReviewByName = SetReviewerName();
            // The lookup offers users from the Technical and BusinessExcellance departments and
            // Departments.None, and loads its data only on demand.
            SuperitendentUserLookup = new UserLookupControlViewModel(NavigationContext, new List<UserDepartmentViewModel>()
            {
                new UserDepartmentViewModel(Departments.Technical, NavigationContext),
                new UserDepartmentViewModel(Departments.BusinessExcellance, NavigationContext),
                new UserDepartmentViewModel(Departments.None, NavigationContext),
            }, null
            , null
            , dataLoadOnDemand: true);
            // Pre-fills the chosen superintendent only for a saved objective (non-blank CojId)
            // that has a stored superintendent user id. The display name is the ReviewByName
            // computed above.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CojId) && !string.IsNullOrWhiteSpace(Supdt_UsrId))
            {
                _selectedSuperitendentUser = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse()
                {
                    UserName = ReviewByName
                    ,
                    UserId = Supdt_UsrId
                });
                RaisePropertyChanged(() => SelectedSuperitendentUser);
            }
            // Maps the current status to a colour: OnTarget gives Green, ImmediateAttention gives
            // Red, and any other status, including null, gives Amber.
            ObjectiveStatusColor = object.Equals(StatusId, ObjectiveReviewStatus.OnTarget.GetKeyValue()) ? KPI.Green: (object.Equals(StatusId, ObjectiveReviewStatus.ImmediateAttention.GetKeyValue()) ? KPI.Red: KPI.Amber);
            
            CreateValidations();

            _isInitialised = false;
        }

        /// <summary>
        /// Raises change notifications for each flag that reads SourceTypeId directly or through
        /// IsViewMode, so bound enabled and required states refresh together.
        /// </summary>
        private void OnSourceTypeIdChanged()
        {
            RaisePropertyChanged(() => IsViewMode);
            RaisePropertyChanged(() => CanEditDueDate);
            RaisePropertyChanged(() => IsStatusCompletedCancelled);
            RaisePropertyChanged(() => IsReviewCompletedCancelled);
            RaisePropertyChanged(() => IsNextDateRequired);
        }

        /// <summary>
        /// Runs when the reviewer rank key changes. It drops everything tied to the old reviewer
        /// before loading for the new one. ReviewedByCrewId is cleared before the load starts, so
        /// the reselection step in GetReviewerListAsync finds nothing and the user must pick a crew
        /// member again.
        /// </summary>
        private void OnReviewedByChanged()
        {
            if (CrewReviewerList != null)
            {
                CrewReviewerList.Clear();
            }
            if (SelectedCrew != null)
            {
                // The old selection is cleaned up before being dropped, because
                // CrewReviewerList.Clear only removes items from the list.
                SelectedCrew.Cleanup();
                SelectedCrew = null;
            }
            // Counts as a review edit, which also clears DueDate.
            MarkIsReviewDone();
            ReviewedByCrewId = null;
            ReviewedByName = null;
            SelectedSuperitendentUser = null;

            IsSuperitendentSelected = (!string.IsNullOrWhiteSpace(ReviewedBy)) ? (ReviewedBy == (ObjectiveReviewedByRanks.Superitendent.GetKeyValue())) : false;

            // Cancels any load still running for the previous reviewer so that its results cannot
            // arrive after this change.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // For a non-superintendent rank the crew reviewer list is loaded using the current
            // SelectedReviewer, which this handler does not change. For a superintendent, only the
            // current user is loaded and may be pre-selected. A blank key starts neither.
            if (!IsSuperitendentSelected && !string.IsNullOrWhiteSpace(ReviewedBy))
            {
                var task = GetReviewerListAsync(token);
            }
            else if (IsSuperitendentSelected)
            {
                var task = SetUserDetailsAsync(token);
            }
        }

        /// <summary>
        /// If the next status is Completed, NextDueDate is cleared, because only OnTarget makes a
        /// next date required (see IsNextDateRequired and the NextDueDate rule).
        /// </summary>
        private void OnNextStatusIdChanged()
        {
            RaisePropertyChanged(() => IsStatusCompletedCancelled);
            RaisePropertyChanged(() => IsNextDateRequired);
            if(NextStatusId == ObjectiveReviewStatus.Completed.GetKeyValue())
            {
                NextDueDate = null;
            }
            MarkIsReviewDone();
        }

        /// <summary>
        /// True once a review edit has happened and either the objective is already saved or at
        /// least one review field is filled. Example: a new objective (blank CojId) whose reviewer
        /// was set and then cleared has every review field empty, so this is false and the review
        /// rules are skipped.
        /// </summary>
        private Boolean CanPerformValidation
        {
            get
            {
                return _isReviewDone && (!string.IsNullOrWhiteSpace(CojId)
                    || (
                        ReviewDate != null || !string.IsNullOrWhiteSpace(ReviewedBy)
                        || !string.IsNullOrWhiteSpace(NextStatusId) || NextDueDate != null
                        || !string.IsNullOrWhiteSpace(ReviewNotes)
                        ));
            }
        }

        /// <summary>
        /// For OB crew app and home page, IsViewMode will be set to true. If form source is other than OB then editing is allowed for fields
        /// </summary>
        public Boolean IsViewMode
        {
            // Null SourceTypeId is treated like the vessel-crew source, so objectives with no
            // source are read-only. The enum key value is parsed to an int on every read.
            get
            {
                return SourceTypeId == null || SourceTypeId == Int32.Parse(ApparisalSourceType.VesselCrew.GetKeyValue());
            }
        }

        /// <summary>
        /// The original due date is editable only for an unsaved objective that is not in view mode
        /// and not completed or cancelled, and only before any review edit. After a review edit,
        /// MarkIsReviewDone has already cleared DueDate.
        /// </summary>
        public Boolean CanEditDueDate
        {
            get
            {
                return !IsViewMode && string.IsNullOrWhiteSpace(CojId) && !IsReviewCompletedCancelled && !CanPerformValidation;
            }
        }

        public Boolean IsStatusCompletedCancelled
        {
            get
            {
                // Looks at the next status being chosen in the review, not the current StatusId.
                return object.Equals(NextStatusId, ObjectiveReviewStatus.Completed.GetKeyValue())
                    || object.Equals(NextStatusId, ObjectiveReviewStatus.Cancelled.GetKeyValue());
            }
        }

        public Boolean IsReviewCompletedCancelled
        {
            get
            {
                // Includes IsViewMode, so a read-only objective also reports true here and
                // CanEditDueDate is false for it.
                return IsViewMode || object.Equals(StatusId,ObjectiveReviewStatus.Completed.GetKeyValue())
                    || object.Equals(StatusId,ObjectiveReviewStatus.Cancelled.GetKeyValue());
            }
        }

        public Boolean IsNextDateRequired
        {
            get
            {
                // A next date is required only when the chosen next status is OnTarget and the
                // form is editable.
                return !IsViewMode && object.Equals(NextStatusId, ObjectiveReviewStatus.OnTarget.GetKeyValue());
            }
        }

        /// <summary>
        /// Wraps an existing entity. VesselId goes through its setter before setup, so
        /// OnInitialised's vessel check sees it. If the value differs from the entity's, it is
        /// handled like any other VesselId edit.
        /// </summary>
        public OfficeCrewObjectiveViewModel(OfficeCrewObjective entity, INavigationContext context, Boolean isStartMarkingDirty, string vesselId) : base(entity, context, false, isStartMarkingDirty, true)
        {
            VesselId = vesselId;
            OnInitialised();
        }

        #endregion

        #region "Command implementation"

        /// <summary>
        /// Created lazily and cached. Its can-execute check is CanGetObjectiveHistory, so the
        /// command stays disabled until the objective has an id.
        /// </summary>
        public RelayCommand NavigateHistoryCommand
        {
            get
            {
                return _navigateHistoryCommand
                    ?? (_navigateHistoryCommand = new RelayCommand(GetObjectiveHistory, CanGetObjectiveHistory));
            }
        }
        #endregion
        #region "Private functions"

        /// <summary>
        /// Called from the ReviewedBy and NextStatusId handlers. DueDate is cleared on every call,
        /// even while initialising. The review flag is only set outside setup. The CanEditDueDate
        /// notification is needed because that flag reads CanPerformValidation, which may have just
        /// become true.
        /// </summary>
        private void MarkIsReviewDone()
        {
            if (!_isInitialised && !_isReviewDone)
            {
                _isReviewDone = true;
            }
            DueDate = null;
            RaisePropertyChanged(()=> CanEditDueDate);
        }

        /// <summary>
        /// Each rule returns an error text or null. Most review rules depend on
        /// CanPerformValidation, so an objective whose review was never touched passes them even
        /// with empty review fields. Description, IsAgreed and the superintendent user rule apply
        /// regardless of that flag.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Description cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => DueDate, () =>
            {
                // Required only while the due date is editable. Once a review edit makes
                // CanEditDueDate false, this rule passes even though DueDate was cleared.
                if (CanEditDueDate && !DueDate.HasValue)
                {
                    return "Next review date cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => IsAgreed, () =>
            {
                if (!IsAgreed.HasValue)
                {
                    return "Agreed cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => ReviewDate, () =>
            {
                if (CanPerformValidation && !ReviewDate.HasValue)
                {
                    return Messages.ReviewDateBlankMessage;
                }
                return null;
            });

            // The rule is attached to SelectedReviewer but checks the ReviewedBy entity key, which
            // is what a reviewer change actually writes.
            AddPropertyValidation(() => SelectedReviewer, () =>
            {
                if (CanPerformValidation && string.IsNullOrWhiteSpace(ReviewedBy))
                {
                    return Messages.ReviewByBlankMessage;
                }
                return null;
            });

            AddPropertyValidation(() => NextStatusId, () =>
            {
                if (CanPerformValidation && string.IsNullOrWhiteSpace(NextStatusId))
                {
                    return Messages.ObjectiveStatusBlankMessage;
                }
                return null;
            });

            AddPropertyValidation(() => NextDueDate, () =>
            {
                // Mirrors IsNextDateRequired for the OnTarget case, but is also gated by
                // CanPerformValidation.
                if (CanPerformValidation && NextDueDate == null && NextStatusId == ObjectiveReviewStatus.OnTarget.GetKeyValue())
                {
                    return "Next date cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => ReviewNotes, () =>
            {
                if (CanPerformValidation && string.IsNullOrWhiteSpace(ReviewNotes))
                {
                    return "Notes cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => ReviewedByName, () =>
            {
                // The name is required only for a superintendent reviewer. For other ranks the
                // SelectedCrew rule below applies instead.
                if (CanPerformValidation && IsSuperitendentSelected && string.IsNullOrWhiteSpace(ReviewedByName))
                {
                    return "Reviewer name cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => SelectedSuperitendentUser, () =>
            {
                // A null SourceTypeId falls back to the vessel-crew key, so this only fails when
                // the source is explicitly OfficeCrew, a superintendent reviews, and no user is
                // chosen. It is not gated by CanPerformValidation.
                if (IsSuperitendentSelected 
                    &&  (SourceTypeId??Int32.Parse(ApparisalSourceType.VesselCrew.GetKeyValue())) == Int32.Parse(ApparisalSourceType.OfficeCrew.GetKeyValue())
                    && SelectedSuperitendentUser == null)
                {
                    return "Review by Invalid.";
                }
                return null;
            });

            AddPropertyValidation(() => SelectedCrew, () =>
            {
                // Non-superintendent reviewers must be picked from CrewReviewerList once review
                // validation is active.
                if (CanPerformValidation && !IsSuperitendentSelected && SelectedCrew == null)
                {
                    return "Reviewer name cannot be blank";
                }
                return null;
            });

        }
        /// <summary>
        /// History exists only for a saved objective.
        /// </summary>
        private bool CanGetObjectiveHistory()
        {
            return !string.IsNullOrWhiteSpace(CojId);
        }

        private void GetObjectiveHistory()
        {
            // Opens the history view for this objective, passing its id, description and vessel.
            VMService.ModuleNavigationService.Crew.NavigateObjectiveHistoryView(NavigationContext, CojId, Description, VesselId);
        }

        /// <summary>
        /// Prefers the stored full reviewer name. Otherwise it joins first and last names with one
        /// space, dropping the space when either part is blank. Example: first "Ana", last blank
        /// gives "Ana"; first blank, last "Ng" gives "Ng"; both blank gives "".
        /// </summary>
        private string SetReviewerName()
        {
            var name = "";
            if (!string.IsNullOrWhiteSpace(ReviewedByName))
            {
                name = ReviewedByName;
            }
            else
            {
                name = "";
                name = !string.IsNullOrWhiteSpace(ReviewedByFirstName) ? ReviewedByFirstName : "";
                name = !string.IsNullOrWhiteSpace(name) ? name + " " : "";
                name = !string.IsNullOrWhiteSpace(ReviewedByLastName) ? name + ReviewedByLastName : name;
            }
            return name;
        }

        /// <summary>
        /// Builds the reviewer choices in a fixed order: SuperintendentPIC, Master, ChiefEngineer,
        /// Superitendent. Setup matches the stored ReviewedBy against this list.
        /// </summary>
        private void GetReviewByList()
        {
            ReviewersList = new List<ObjectiveReviewedByRanks>();
            ReviewersList.Add(ObjectiveReviewedByRanks.SuperintendentPIC);
            ReviewersList.Add(ObjectiveReviewedByRanks.Master);
            ReviewersList.Add(ObjectiveReviewedByRanks.ChiefEngineer);
            ReviewersList.Add(ObjectiveReviewedByRanks.Superitendent);
        }

        /// <summary>
        /// Loads the current user once and may pre-select that user as the superintendent reviewer.
        /// A cancelled load is swallowed and leaves _user null, and the busy count is always
        /// released in finally. Only an office-sourced objective with a superintendent reviewer and
        /// no chosen user gets the default, so an existing choice is never overwritten.
        /// </summary>
        private async Task SetUserDetailsAsync(CancellationToken token)
        {
            if (_user == null)
            {
                AddIsBusy();
                try
                {
                    _user = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Null SourceTypeId is treated as vessel crew through the fallback below, so no
            // default user is set for objectives without a source.
            int officeTypeId = Int32.Parse(ApparisalSourceType.OfficeCrew.GetKeyValue());
            int vesselTypeId = Int32.Parse(ApparisalSourceType.VesselCrew.GetKeyValue());
            if (_user != null && IsSuperitendentSelected 
                && (SourceTypeId ?? vesselTypeId) == officeTypeId
                && SelectedSuperitendentUser == null)
            {
                SelectedSuperitendentUser = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse()
                {
                    UserName = _user.UserDisplayName
                    ,
                    UserId = _user.UserId
                });
            }
        }

        /// <summary>
        /// Cancels any in-flight load, then starts a new one with a fresh token, for callers that
        /// have no token of their own.
        /// </summary>
        public Task GetReviewerListAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            return GetReviewerListAsync(token);
        }

        /// <summary>
        /// Loads the current user first, then, when a reviewer rank is selected, asks the crewing
        /// service for crew who can review. The request uses the entity's vessel and its start and
        /// end dates. A cancelled call leaves the result null, so nothing is added. The list is
        /// created lazily and appended to, not replaced; OnReviewedByChanged clears it before a new
        /// load.
        /// </summary>
        public async Task GetReviewerListAsync(CancellationToken token)
        {
            await SetUserDetailsAsync(token);
            if (CrewReviewerList == null)
            {
                CrewReviewerList = new SpecialisedObservableCollection<CrewReviewerDetailViewModel>(NavigationContext);
            }
            List<CrewReviewerDetail> crewReviewerList = null;
            if (SelectedReviewer != null)
            {
                AddIsBusy();
                try
                {
                    var request = new OBCrewListRequest()
                    {
                        VesselId = Entity.VesselId,
                        FromDate = Entity.StartDate,
                        ToDate = Entity.EndDate
                    };
                    // The token is passed to the service so that ReleaseCurrentCancelationToken
                    // can stop a load that a reviewer change has made stale.
                    crewReviewerList = await VMService.DataService.CrewingDataserviceAPI.GetCrewObjectiveReviewerList(
                        new GetCrewObjectiveReviewerListRequest()
                        {
                            OBCrewListRequest = request,
                            ObjectiveReviewedByRank = SelectedReviewer.Value
                        }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }


            if (crewReviewerList != null && crewReviewerList.Any())
            {
                // Each returned record is wrapped in its own view model, and all of them are added
                // in one AddRange call.
                List<CrewReviewerDetailViewModel> CrewList = new List<CrewReviewerDetailViewModel>();
                crewReviewerList.ForEach(x => CrewList.Add(new CrewReviewerDetailViewModel(x, NavigationContext, false)));
                CrewReviewerList.AddRange(CrewList);
            }
            // Restores the stored crew reviewer after loading, which matters on first load of a
            // saved objective. If several entries share the id, the first one is chosen; if none
            // matches, SelectedCrew is left unchanged.
            if (!string.IsNullOrWhiteSpace(ReviewedByCrewId) && CrewReviewerList != null && CrewReviewerList.Any(x => x.CrewId == ReviewedByCrewId))
            {
                SelectedCrew = CrewReviewerList.Where(x => x.CrewId == ReviewedByCrewId).FirstOrDefault();
            }
        }
        #endregion
        
        /// <summary>
        /// Cleans up owned child view models and collections before the base cleanup, then drops
        /// the references. The history command is dropped so that a later read of
        /// NavigateHistoryCommand would create a new one.
        /// </summary>
        public override void Cleanup()
        {
            _navigateHistoryCommand = null;

            if (CrewReviewerList != null)
            {
                CrewReviewerList.Cleanup();
                CrewReviewerList = null;
            }

            if (SelectedCrew != null)
            {
                SelectedCrew.Cleanup();
                SelectedCrew = null;
            }
            
            if (ReviewersList != null)
            {
                ReviewersList.Clear();
                ReviewersList = null;
            }

            if (SuperitendentUserLookup != null)
            {
                SuperitendentUserLookup.Cleanup();
                SuperitendentUserLookup = null;
            }

            if (SelectedSuperitendentUser != null)
            {
                SelectedSuperitendentUser.Cleanup();
                SelectedSuperitendentUser = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Partial method hooks called from the matching setters. Under C# rules, a call to a
        /// partial method with no implementing declaration compiles to nothing.
        /// </summary>
        partial void OnNextDueDateChanged();
        partial void OnReviewedByCrewIdChanged();
        partial void OnReviewedByNameChanged();
        partial void OnReviewNotesChanged();
        partial void OnReviewDateChanged();

        /// <summary>
        /// Unlike SetUserDetailsAsync, which writes the field directly, assigning through this
        /// setter raises PropertyChanged.
        /// </summary>
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        /// <summary>
        /// A display string separate from the entity's ReviewedByName. It is set once during setup
        /// from SetReviewerName and used as the name of the pre-filled superintendent.
        /// </summary>
        public String ReviewByName
        {
            get { return _reviewByName; }
            set
            {
                _reviewByName = value;
                RaisePropertyChanged(() => ReviewByName);
            }
        }

        /// <summary>
        /// Set only during setup from StatusId. Later status changes do not recompute it in this
        /// class.
        /// </summary>
        public KPI ObjectiveStatusColor
        {
            get { return _objectiveStatusColor; }
            set
            {
                _objectiveStatusColor = value;
                RaisePropertyChanged(() => ObjectiveStatusColor);
            }
        }

        public ObjectiveReviewedByRanks? SelectedReviewer
        {
            get { return _selectedReviewer; }
            set
            {
                _selectedReviewer = value;
                RaisePropertyChanged(() => SelectedReviewer);
            }
        }

        /// <summary>
        /// Kept in sync with ReviewedBy by setup and OnReviewedByChanged. Setting it directly does
        /// not re-evaluate the reviewer or start any load.
        /// </summary>
        public Boolean IsSuperitendentSelected
        {
            get { return _isSuperitendentSelected; }
            set
            {
                _isSuperitendentSelected = value;
                RaisePropertyChanged(() => IsSuperitendentSelected);
            }
        }

        /// <summary>
        /// Filled by GetReviewerListAsync and cleared by OnReviewedByChanged. Null until the first
        /// load runs.
        /// </summary>
        public SpecialisedObservableCollection<CrewReviewerDetailViewModel> CrewReviewerList
        {
            get { return _crewReviewerList; }
            set
            {
                _crewReviewerList = value;
                RaisePropertyChanged(() => CrewReviewerList);
            }
        }

        /// <summary>
        /// Setting this does not write ReviewedByCrewId. GetReviewerListAsync only reads that id to
        /// restore the selection.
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

        public List<ObjectiveReviewedByRanks> ReviewersList
        {
            get { return _reviewersList; }
            set
            {
                _reviewersList = value;
                RaisePropertyChanged(() => ReviewersList);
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

        /// <summary>
        /// Setting this only raises PropertyChanged. It writes no entity field, so keeping
        /// Supdt_UsrId in step is left to callers.
        /// </summary>
        public BaseScrollItem<UserSearchResponse> SelectedSuperitendentUser
        {
            get { return _selectedSuperitendentUser; }
            set
            {
                _selectedSuperitendentUser = value;
                RaisePropertyChanged(() => SelectedSuperitendentUser);
            }
        }
    }
}
