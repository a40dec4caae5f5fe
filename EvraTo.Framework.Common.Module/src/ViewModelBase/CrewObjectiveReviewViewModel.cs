/*
 * Wraps one crew objective review entity as a bindable view model. Entity-backed properties write
 * straight through to the entity, flag it dirty and raise change notifications. A second set of
 * properties holds screen-only state such as the reviewer rank, the candidate crew and the
 * superintendent selection. Each constructor ends in OnInitialised, which derives that screen
 * state from the entity and registers the validation rules. Edits made after initialisation set
 * _isReviewDone, which arms most of those rules. Changing the reviewer or the review date reloads
 * candidate reviewers from a crewing service; for a superintendent on an office-added review, it
 * fills in the current user instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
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
    public partial class CrewObjectiveReviewViewModel : BaseEntityWrapper<CrewObjectiveReview>
    {
        /// <summary>
        /// Wraps an existing entity. VesselId stays unset on this path, so OnInitialised skips the
        /// initial reviewer-list load.
        /// </summary>
        public CrewObjectiveReviewViewModel(CrewObjectiveReview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity, because OnInitialised reads
            // entity fields such as StatusDescription, ReviewedBy and Supdt_UsrId.
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above, with true passed for isStartMarkingDirty.
        /// </summary>
        public CrewObjectiveReviewViewModel(CrewObjectiveReview entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Fields
        /// <summary>
        /// Current user, fetched by SetUserDetailsAsync and reused on later calls while it is
        /// non-null.
        /// </summary>
        EvraTo.DataServices.Shared.Contracts.Common.User _user = null;
        /// <summary>
        /// True only while OnInitialised runs. The change hooks check it, so values set during
        /// setup do not count as review edits.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// Set by the change hooks once a review field is edited after setup. Every validation rule
        /// except the SelectedSuperitendentUser rule returns no error until it is true.
        /// </summary>
        private bool _isReviewDone = false;
        /// <summary>
        /// Copied into the reviewer-list request as IsCrewStructureApplicable.
        /// </summary>
        private bool _isTeamStructureApplicable;


        // Derived property fields
        private int? _id;
        private string _reviewByName;
        private KPI _objectiveStatusColor;
        private bool _isReviewCompletedCancelled;
        private bool _isExpanded;
        /// <summary>
        /// Rank chosen for the review. GetReviewerListAsync reads its Value, so it must hold a rank
        /// whenever that load runs.
        /// </summary>
        private ObjectiveReviewedByRanks? _selectedReviewer;
        private bool _isSuperitendentSelected;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CrewReviewerDetailViewModel> _crewReviewerList;
        /// <summary>
        /// Entry in CrewReviewerList whose CrewId equals ReviewedByCrewId, picked after a list
        /// load.
        /// </summary>
        private CrewReviewerDetailViewModel _selectedCrew;
        /// <summary>
        /// Sent in the reviewer-list request and passed to history navigation. OnInitialised starts
        /// a reviewer load only when it is non-blank.
        /// </summary>
        private string _vesselId;
        private List<ObjectiveReviewedByRanks> _reviewersList;
        /// <summary>
        /// Chooses the data service and the date window for the reviewer list, and the navigation
        /// service used for history.
        /// </summary>
        private bool _isObjCreatedFromOffice;
        /// <summary>
        /// Bounds of the reviewer-list request for office-created objectives. Each bound is applied
        /// only when it is not null.
        /// </summary>
        private DateTime? _serviceStartDate;
        private DateTime? _serviceEndDate;
        #endregion

        #region lookupcontrol
        /// <summary>
        /// Lookup over users of the Marine, Office and Others departments, built in OnInitialised.
        /// </summary>
        private UserLookupControlViewModel _superitendentUserLookup;
        /// <summary>
        /// OnInitialised writes this field directly and then raises the change for
        /// SelectedSuperitendentUser.
        /// </summary>
        private BaseScrollItem<UserSearchResponse> _selectedSuperitendentUser;
        #endregion

        /// <summary>
        /// Created lazily by NavigateHistoryCommand and dropped in Cleanup.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateHistoryCommand;

        #region Properties

        /// <summary>
        /// Entity-backed properties share one pattern. The getter returns null, or false for bool,
        /// when there is no entity. The setter ignores the value when there is no entity. It writes
        /// the value and calls AddConditionalIsDirty only when object.Equals reports a difference.
        /// It raises PropertyChanged either way, so bindings refresh even when the value is
        /// unchanged.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return Entity == null ? null : Entity.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        public string CreatedBy
        {
            get { return Entity == null ? null : Entity.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        /// <summary>
        /// Key of the saved review. ValidateRequiredForNewRecord treats a blank value as a new
        /// record, and the history command can run only when it is set.
        /// </summary>
        public string CojId
        {
            get { return Entity == null ? null : Entity.CojId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CojId, value))
                    {
                        Entity.CojId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CojId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CahId. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("CahId")]
        public string CahId
        {
            get { return Entity == null ? null : Entity.CahId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CahId, value))
                    {

                        Entity.CahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CahId);
                }
            }
        }

        public string CohId
        {
            get { return Entity == null ? null : Entity.CohId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CohId, value))
                    {
                        Entity.CohId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CohId);
                }
            }
        }

        [LocalizedDisplayName("ObjectiveDescription")]
        public string ObjectiveDescription
        {
            get { return Entity == null ? null : Entity.ObjectiveDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObjectiveDescription, value))
                    {

                        Entity.ObjectiveDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObjectiveDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ObjectiveNextDueDate. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ObjectiveNextDueDate")]
        public DateTime? ObjectiveNextDueDate
        {
            get { return Entity == null ? null : Entity.ObjectiveNextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObjectiveNextDueDate, value))
                    {

                        Entity.ObjectiveNextDueDate = value;
                        AddConditionalIsDirty();
                        OnObjectiveNextDueDateChanged();
                    }
                    RaisePropertyChanged(() => this.ObjectiveNextDueDate);
                }
            }
        }

        /// <summary>
        /// Marks the review as edited, except while OnInitialised is running. The hooks for status,
        /// reviewer crew id, reviewer name and notes follow the same rule.
        /// </summary>
        private void OnObjectiveNextDueDateChanged()
        {
            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;
            }
        }

        /// <summary>
        /// Sets and gets the ObjectiveStatusId. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ObjectiveStatusId")]
        public string ObjectiveStatusId
        {
            get { return Entity == null ? null : Entity.ObjectiveStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObjectiveStatusId, value))
                    {

                        Entity.ObjectiveStatusId = value;
                        AddConditionalIsDirty();
                        OnObjectiveStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.ObjectiveStatusId);
                }
            }
        }

        public bool? IsAgreed
        {
            get { return Entity == null ? null : Entity.IsAgreed; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAgreed, value))
                    {
                        Entity.IsAgreed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsAgreed);
                }
            }
        }
        public bool IsObjectiveHistoryPresent
        {
            get { return Entity == null ? false : Entity.IsObjectiveHistoryPresent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsObjectiveHistoryPresent, value))
                    {
                        Entity.IsObjectiveHistoryPresent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsObjectiveHistoryPresent);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedBy. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedBy")]
        public string ReviewedBy
        {
            get { return Entity == null ? null : Entity.ReviewedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedBy, value))
                    {
                        Entity.ReviewedBy = value;
                        AddConditionalIsDirty();
                        OnReviewedByChanged();
                    }
                    RaisePropertyChanged(() => this.ReviewedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedByCrewId. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedByCrewId")]
        public string ReviewedByCrewId
        {
            get { return Entity == null ? null : Entity.ReviewedByCrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedByCrewId, value))
                    {
                        Entity.ReviewedByCrewId = value;
                        AddConditionalIsDirty();
                        OnReviewedByCrewIdChanged();
                    }
                    RaisePropertyChanged(() => this.ReviewedByCrewId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedByName. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedByName")]
        public string ReviewedByName
        {
            get { return Entity == null ? null : Entity.ReviewedByName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedByName, value))
                    {
                        Entity.ReviewedByName = value;
                        AddConditionalIsDirty();
                        OnReviewedByNameChanged();
                    }
                    RaisePropertyChanged(() => this.ReviewedByName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedByDescription. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedByDescription")]
        public string ReviewedByDescription
        {
            get { return Entity == null ? null : Entity.ReviewedByDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedByDescription, value))
                    {
                        Entity.ReviewedByDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReviewedByDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the StatusId. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("StatusId")]
        public string StatusId
        {
            get { return Entity == null ? null : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {

                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the StatusDescription. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("StatusDescription")]
        public string StatusDescription
        {
            get { return Entity == null ? null : Entity.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {

                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewNotes. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewNotes")]
        public string ReviewNotes
        {
            get { return Entity == null ? null : Entity.ReviewNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewNotes, value))
                    {
                        Entity.ReviewNotes = value;
                        AddConditionalIsDirty();
                        OnReviewNotesChanged();
                    }
                    RaisePropertyChanged(() => this.ReviewNotes);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ObjectiveDueDate. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ObjectiveDueDate")]
        public DateTime? ObjectiveDueDate
        {
            get { return Entity == null ? null : Entity.ObjectiveDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObjectiveDueDate, value))
                    {
                        Entity.ObjectiveDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObjectiveDueDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewDate. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewDate")]
        public DateTime? ReviewDate
        {
            get { return Entity == null ? null : Entity.ReviewDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewDate, value))
                    {
                        Entity.ReviewDate = value;
                        AddConditionalIsDirty();
                        OnReviewDateChanged();
                    }
                    RaisePropertyChanged(() => this.ReviewDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedByFirstName. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedByFirstName")]
        public string ReviewedByFirstName
        {
            get { return Entity == null ? null : Entity.ReviewedByFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedByFirstName, value))
                    {
                        Entity.ReviewedByFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReviewedByFirstName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedByMiddleName. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedByMiddleName")]
        public string ReviewedByMiddleName
        {
            get { return Entity == null ? null : Entity.ReviewedByMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedByMiddleName, value))
                    {
                        Entity.ReviewedByMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReviewedByMiddleName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReviewedByLastName. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("ReviewedByLastName")]
        public string ReviewedByLastName
        {
            get { return Entity == null ? null : Entity.ReviewedByLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedByLastName, value))
                    {
                        Entity.ReviewedByLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReviewedByLastName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsDeleted. Changes to this property's value raise the PropertyChanged event. 
        /// This property is persisted.
        /// </summary>
        [LocalizedDisplayName("IsDeleted")]
        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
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

        /// <summary>
        /// When set, a superintendent reviewer is filled from the current user, and
        /// OnReviewDateChanged does not reload crew candidates.
        /// </summary>
        public bool IsAddedByOffice
        {
            get { return Entity == null ? false : Entity.IsAddedByOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAddedByOffice, value))
                    {
                        Entity.IsAddedByOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAddedByOffice);
                }
            }
        }

        /// <summary>
        /// User id of the superintendent reviewer. On a saved review, OnInitialised uses it to seed
        /// SelectedSuperitendentUser.
        /// </summary>
        public string Supdt_UsrId
        {
            get { return Entity == null ? null : Entity.Supdt_UsrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Supdt_UsrId, value))
                    {
                        Entity.Supdt_UsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Supdt_UsrId);
                }
            }
        }


        #endregion

        #region Methods
        /// <summary>
        /// Builds a view model over a new, empty entity. Unlike the constructors that wrap an
        /// existing entity, it passes true as the third base argument.
        /// </summary>
        public CrewObjectiveReviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewObjectiveReview(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Derives all screen state from the entity, registers validations, and then clears
        /// _isInitialised. Edits made after it returns count as review edits.
        /// </summary>
        private void OnInitialised()
        {
            _isInitialised = true;
            // Snapshot taken from the status text. It is not recomputed when ObjectiveStatusId
            // changes, unlike IsStatusCompletedCancelled, which compares key values.
            IsReviewCompletedCancelled = (StatusDescription == EnumsHelper.GetDescription<ObjectiveReviewStatus>(ObjectiveReviewStatus.Closed) || StatusDescription == EnumsHelper.GetDescription<ObjectiveReviewStatus>(ObjectiveReviewStatus.Cancelled));

            // The rank list must exist before the match below, which compares ReviewedBy with each
            // rank's key value.
            GetReviewByList();
            if (!string.IsNullOrWhiteSpace(ReviewedBy))
            {
                // If ReviewedBy matches no rank, SelectedReviewer stays null and no initial load
                // starts.
                if (ReviewersList.Any(x => ReviewedBy == EnumsHelper.GetKeyValue(x)))
                {
                    SelectedReviewer = ReviewersList.Where(x => ReviewedBy == EnumsHelper.GetKeyValue(x)).FirstOrDefault();
                }
            }

            IsSuperitendentSelected = !string.IsNullOrWhiteSpace(ReviewedBy) && ReviewedBy == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.Supdt);
            // The initial load runs only for a non-superintendent rank that resolved to
            // SelectedReviewer, and only when a vessel is known. The task is not awaited, so it
            // may finish after _isInitialised has been reset.
            if (!IsSuperitendentSelected && SelectedReviewer.HasValue && !string.IsNullOrWhiteSpace(_vesselId))
            {
                ReleaseCurrentCancelationToken();
                var token1 = CreateCurrentCancelationToken();
                var task = GetReviewerListAsync(token1);

            }

            // Set before the superintendent selection below, which uses it as the display name.
            ReviewByName = SetReviewerName();

            SuperitendentUserLookup = new UserLookupControlViewModel(NavigationContext, new List<UserDepartmentViewModel>() {
                        new UserDepartmentViewModel(Departments.Marine, NavigationContext),
                        new UserDepartmentViewModel(Departments.Office, NavigationContext),
                          new UserDepartmentViewModel(Departments.Others, NavigationContext) });

            // For a saved review with a superintendent user id, the selection is rebuilt from that
            // id and ReviewByName.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CojId) && !string.IsNullOrWhiteSpace(Supdt_UsrId))
            {
                this._selectedSuperitendentUser = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse { UserName = ReviewByName, UserId = Supdt_UsrId });
                RaisePropertyChanged(() => this.SelectedSuperitendentUser);
            }

            // Open maps to Green, Cancelled to Amber, and any other description, including Closed
            // or null, to Ignore.
            ObjectiveStatusColor = StatusDescription == EnumsHelper.GetDescription<ObjectiveReviewStatus>(ObjectiveReviewStatus.Open) ? KPI.Green : StatusDescription == EnumsHelper.GetDescription<ObjectiveReviewStatus>(ObjectiveReviewStatus.Cancelled) ? KPI.Amber : KPI.Ignore;

            // Rules are registered once, after the state they read has been derived.
            CreateValidations();

            // From here on, edits to hooked fields set _isReviewDone.
            _isInitialised = false;
        }

        private void OnObjectiveStatusIdChanged()
        {
            // Both flags are derived from ObjectiveStatusId, so the view is told to re-read them.
            RaisePropertyChanged(() => this.IsStatusCompletedCancelled);
            RaisePropertyChanged(() => this.IsNextDateRequired);
            // Closing clears the next due date through its setter, which marks the entity dirty
            // and raises that property's own change.
            if (ObjectiveStatusId == EnumsHelper.GetKeyValue(ObjectiveReviewStatus.Closed))
            {
                ObjectiveNextDueDate = null;
            }
            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;
            }
        }


        /// <summary>
        /// Resets everything tied to the previous reviewer rank, then either starts a candidate
        /// load or fills in the superintendent.
        /// </summary>
        private void OnReviewedByChanged()
        {
            // Candidates for the old rank no longer apply. The list is emptied so the reload can
            // append into it.
            if (CrewReviewerList != null)
            {
                CrewReviewerList.Clear();
            }
            if (SelectedCrew != null)
            {
                // The old selection is cleaned up before its reference is dropped.
                SelectedCrew.Cleanup();
                SelectedCrew = null;
            }

            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;
            }

            // These go through their setters, so clearing a value that was set marks the entity
            // dirty.
            ReviewedByCrewId = null;
            ReviewedByName = null;
            SelectedSuperitendentUser = null;
            // Recomputed from the new key. The branch below depends on it.
            IsSuperitendentSelected = !string.IsNullOrWhiteSpace(ReviewedBy) && ReviewedBy == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.Supdt);
            // A fresh token is obtained from the base class on every path, even when no load
            // follows.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // A non-superintendent rank loads crew candidates, and a superintendent on an
            // office-added review gets the current user. A blank ReviewedBy starts nothing.
            // Neither task is awaited.
            if (!IsSuperitendentSelected && !string.IsNullOrWhiteSpace(ReviewedBy))
            {
                var task = GetReviewerListAsync(token);
            }
            else if (IsSuperitendentSelected && IsAddedByOffice)
            {
                var task = SetUserDetailsAsync(token);
            }
        }

        private void OnReviewedByCrewIdChanged()
        {
            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;
            }
        }

        private void OnReviewedByNameChanged()
        {
            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;
            }
        }

        private void OnReviewNotesChanged()
        {
            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;
            }
        }

        /// <summary>
        /// Marks the review as edited, then reloads candidates when the new date can change them.
        /// </summary>
        private void OnReviewDateChanged()
        {
            if (_isReviewDone == false && _isInitialised == false)
            {
                _isReviewDone = true;

            }

            // Reloads only crew-based ranks (Captain, ChiefAll or Crew) on reviews not added by
            // office. Superintendent and office-added reviews keep their current selection.
            if (!IsAddedByOffice && !string.IsNullOrWhiteSpace(ReviewedBy) && (ReviewedBy == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.Captain) || ReviewedBy == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.ChiefAll) || ReviewedBy == EnumsHelper.GetKeyValue(ObjectiveReviewedByRanks.Crew)))
            {
                if (CrewReviewerList != null)
                {
                    CrewReviewerList.Clear();
                }
                if (SelectedCrew != null)
                {
                    SelectedCrew.Cleanup();
                    SelectedCrew = null;
                }

                // The old reviewer may fall outside the new date window, so the ids are cleared
                // before the list is reloaded.
                ReviewedByCrewId = null;
                ReviewedByName = null;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var task = GetReviewerListAsync(token);
            }
        }

        #region Conditional Properties
        /// <summary>
        /// Live value computed from ObjectiveStatusId and refreshed by OnObjectiveStatusIdChanged.
        /// True for Closed or Cancelled.
        /// </summary>
        public bool IsStatusCompletedCancelled
        {
            get
            {
                return ObjectiveStatusId == EnumsHelper.GetKeyValue(ObjectiveReviewStatus.Closed)
                    || ObjectiveStatusId == EnumsHelper.GetKeyValue(ObjectiveReviewStatus.Cancelled);
            }
        }

        /// <summary>
        /// True only for Open. The next-due-date rule applies the same check.
        /// </summary>
        public bool IsNextDateRequired
        {
            get
            {
                return ObjectiveStatusId == EnumsHelper.GetKeyValue(ObjectiveReviewStatus.Open);
            }
        }
        #endregion
        /// <summary>
        /// VesselId is assigned before OnInitialised, so the initial reviewer load can run.
        /// </summary>
        public CrewObjectiveReviewViewModel(CrewObjectiveReview entity, INavigationContext context, bool isStartMarkingDirty, string vesselId)
          : base(entity, context, false, isStartMarkingDirty)
        {
            VesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// Every input of GetReviewerListAsync is assigned before OnInitialised, because setup may
        /// start a load that reads the office flag, the service dates and the vessel id.
        /// </summary>
        public CrewObjectiveReviewViewModel(CrewObjectiveReview entity, INavigationContext context, bool isStartMarkingDirty, string vesselId, bool isObjCreatedFromOffice, DateTime? serviceStartDate,
           DateTime? serviceEndDate)
            : base(entity, context, false, isStartMarkingDirty)
        {
            ServiceStartDate = serviceStartDate;
            ServiceEndDate = serviceEndDate;
            IsObjCreatedFromOffice = isObjCreatedFromOffice;
            VesselId = vesselId;
            OnInitialised();
        }


        #region command
        /// <summary>
        /// Built on first access. It can execute only when CojId is set, and it opens the history
        /// of this objective.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateHistoryCommand
        {
            get
            {
                return _navigateHistoryCommand ?? (_navigateHistoryCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => GetObjectiveHistory(),
                  () => CanGetObjectiveHistory()));
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Prefers the stored full name; otherwise it joins the non-blank name parts with spaces.
        /// Example: "Ann", "M", "Lee" gives "Ann " then "Ann M" then "Ann M " then "Ann M Lee".
        /// With only "Lee", every step before the last leaves an empty string, so the result is
        /// "Lee".
        /// </summary>
        private string SetReviewerName()
        {
            string name = "";
            if (!string.IsNullOrWhiteSpace(ReviewedByName))
            {
                name = ReviewedByName;
            }
            else
            {
                name = "";
                name = !string.IsNullOrWhiteSpace(ReviewedByFirstName) ? ReviewedByFirstName : "";
                name = !string.IsNullOrWhiteSpace(name) ? name + " " : "";
                name = !string.IsNullOrWhiteSpace(ReviewedByMiddleName) ? (name + ReviewedByMiddleName) : name;
                name = !string.IsNullOrWhiteSpace(name) ? name + " " : "";
                name = !string.IsNullOrWhiteSpace(ReviewedByLastName) ? (name + ReviewedByLastName) : name;
            }
            return name;
        }
        /// <summary>
        /// Replaces the rank list on each call, in the fixed order Crew, Captain, ChiefAll, Supdt.
        /// </summary>
        private void GetReviewByList()
        {
            ReviewersList = new List<ObjectiveReviewedByRanks>();
            ReviewersList.Add(ObjectiveReviewedByRanks.Crew);
            ReviewersList.Add(ObjectiveReviewedByRanks.Captain);
            ReviewersList.Add(ObjectiveReviewedByRanks.ChiefAll);
            ReviewersList.Add(ObjectiveReviewedByRanks.Supdt);
        }

        /// <summary>
        /// Fetches and caches the current user, then proposes that user as the superintendent
        /// reviewer.
        /// </summary>
        private async Task SetUserDetailsAsync(CancellationToken token)
        {
            if (_user == null)
            {
                AddIsBusy();
                try
                {
                    // A cancelled fetch is swallowed and leaves _user null, so no selection is
                    // made.
                    _user = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Busy state is released whether the fetch succeeds, is cancelled or throws.
                    RemoveIsBusy();
                }
            }
            if (_user != null)
            {
                // Rechecked after the await, because the reviewer choice may have changed
                // meanwhile. An existing selection is never overwritten.
                if (IsSuperitendentSelected && IsAddedByOffice && SelectedSuperitendentUser == null)
                {
                    SelectedSuperitendentUser = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse() { UserName = _user.UserDisplayName, UserId = _user.UserId });
                }

            }
        }
        /// <summary>
        /// Requests candidate reviewers for SelectedReviewer, appends them to CrewReviewerList, and
        /// reselects the stored reviewer.
        /// </summary>
        private async Task GetReviewerListAsync(CancellationToken token)
        {
            // Created on first use. Results are appended, so callers that reload empty the list
            // first.
            if (CrewReviewerList == null)
            {
                CrewReviewerList = new SpecialisedObservableCollection<CrewReviewerDetailViewModel>(NavigationContext);
            }
            List<Contracts.Custom.AppraisalManagement.CrewReviewerDetail> crewReviewerList = null;
            AddIsBusy();
            try
            {
                var request = new Contracts.Custom.CrewOnBoard.OBCrewListRequest() { VesselId = VesselId };
                request.IsCrewStructureApplicable = IsTeamStructureApplicable;

                // Office-created objectives call the crewing API, with the service period as
                // optional bounds and the rank wrapped in the request.
                if (IsObjCreatedFromOffice)
                {
                    if (ServiceStartDate != null)
                        request.FromDate = ServiceStartDate;
                    if (ServiceEndDate != null)
                        request.ToDate = ServiceEndDate;
                    crewReviewerList = await VMService.DataService.CrewingDataserviceAPI.GetCrewObjectiveReviewerList(new GetCrewObjectiveReviewerListRequest { OBCrewListRequest = request, ObjectiveReviewedByRank = SelectedReviewer.Value }, token);
                }
                else
                {
                    // Otherwise the onboard service is used, with a window from the first day of
                    // the review month to the review date. Example: a review on the 17th gives a
                    // range from the 1st to the 17th of that month, time of day dropped.
                    if (ReviewDate != null)
                    {
                        request.FromDate = new DateTime(ReviewDate.Value.Year, ReviewDate.Value.Month, 1);
                        request.ToDate = ReviewDate.Value.Date;
                    }
                    else
                    {
                        // Without a review date, both bounds are sent as null.
                        request.FromDate = request.ToDate = null;
                    }
                    crewReviewerList = await VMService.DataService.VesselOnboardCrewService.GetCrewObjectiveReviewerList(request, SelectedReviewer.Value, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result adds nothing, but the reselect below still runs against any
            // existing entries.
            if (crewReviewerList != null && crewReviewerList.Any())
            {
                List<CrewReviewerDetailViewModel> CrewList = new System.Collections.Generic.List<CrewReviewerDetailViewModel>();
                crewReviewerList.ForEach(x => CrewList.Add(new CrewReviewerDetailViewModel(x, NavigationContext)));
                CrewReviewerList.AddRange(CrewList);
            }

            // Restores the stored reviewer when the loaded list contains that crew id; otherwise
            // SelectedCrew keeps its current value.
            if (!string.IsNullOrWhiteSpace(ReviewedByCrewId) && CrewReviewerList != null && CrewReviewerList.Any(x => x.CrewId == ReviewedByCrewId))
            {
                SelectedCrew = CrewReviewerList.Where(x => x.CrewId == ReviewedByCrewId).FirstOrDefault();
            }

        }
        /// <summary>
        /// Registers one rule per field. Each rule returns a message when invalid and null
        /// otherwise. Most of them apply only after an edit (_isReviewDone) and only when
        /// ValidateRequiredForNewRecord holds.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.ReviewDate, () =>
            {
                if (_isReviewDone && ValidateRequiredForNewRecord() && !ReviewDate.HasValue)
                {
                    return Messages.ReviewDateBlankMessage;
                }
                return null;
            });
            AddPropertyValidation(() => this.SelectedReviewer, () =>
            {
                if (_isReviewDone && ValidateRequiredForNewRecord() && string.IsNullOrWhiteSpace(ReviewedBy))
                {
                    return Messages.ReviewByBlankMessage;
                }
                return null;
            });
            AddPropertyValidation(() => this.ObjectiveStatusId, () =>
            {
                if (_isReviewDone && ValidateRequiredForNewRecord() && string.IsNullOrWhiteSpace(ObjectiveStatusId))
                {
                    return Messages.ObjectiveStatusBlankMessage;
                }
                return null;
            });
            AddPropertyValidation(() => this.ObjectiveNextDueDate, () =>
            {
                // A next date is required only while the status key is Open.
                if (_isReviewDone && ValidateRequiredForNewRecord() && !ObjectiveNextDueDate.HasValue && ObjectiveStatusId == EnumsHelper.GetKeyValue(ObjectiveReviewStatus.Open))
                {
                    return "Next date cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => this.ReviewNotes, () =>
            {
                // Only null fails; an empty string passes this rule.
                if (_isReviewDone && ReviewNotes == null && ValidateRequiredForNewRecord())
                {
                    return "Notes cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => this.ReviewedByName, () =>
            {
                // The typed reviewer name is required only for superintendent reviews.
                if (_isReviewDone && IsSuperitendentSelected && string.IsNullOrWhiteSpace(ReviewedByName) && ValidateRequiredForNewRecord())
                {
                    return "Reviewer name cannot be blank";
                }
                return null;
            });
            // Not gated by _isReviewDone. It applies only to superintendent reviews that were both
            // added by office and created from office.
            AddPropertyValidation(() => this.SelectedSuperitendentUser, () =>
            {
                if (IsSuperitendentSelected && IsAddedByOffice && IsObjCreatedFromOffice && SelectedSuperitendentUser == null && ValidateRequiredForNewRecord())
                {
                    return "Review by Invalid.";
                }
                return null;
            });

            AddPropertyValidation(() => this.SelectedCrew, () =>
            {
                // Non-superintendent reviews need a crew member picked from the loaded list.
                if (_isReviewDone && !IsSuperitendentSelected && SelectedCrew == null && ValidateRequiredForNewRecord())
                {
                    return "Reviewer name cannot be blank";
                }
                return null;
            });

        }
        /// <summary>
        /// A saved review (CojId set) is always validated. A new review is validated only once any
        /// of its five review fields holds a value. Example: CojId blank with notes "x" gives true;
        /// CojId blank with all five fields empty falls to the else branch and gives false, so an
        /// untouched new row raises no errors.
        /// </summary>
        private bool ValidateRequiredForNewRecord()
        {
            if (string.IsNullOrWhiteSpace(CojId) && !(!ReviewDate.HasValue && string.IsNullOrWhiteSpace(ReviewedBy) && string.IsNullOrWhiteSpace(ObjectiveStatusId) && !ObjectiveNextDueDate.HasValue && string.IsNullOrWhiteSpace(ReviewNotes)))
            {
                return true;
            }
            else
            {
                return !string.IsNullOrWhiteSpace(CojId);
            }
        }

        private bool CanGetObjectiveHistory()
        {
            return !string.IsNullOrWhiteSpace(CojId);
        }

        private void GetObjectiveHistory()
        {
            // The office flag selects which module's history view opens. The objective key, its
            // description and the vessel id are passed along.
            if (IsObjCreatedFromOffice)
            {
                VMService.ModuleNavigationService.Crew.NavigateObjectiveHistoryView(NavigationContext, CojId, ObjectiveDescription, _vesselId);
            }
            else
            {
                VMService.ModuleNavigationService.OnboardCrewing.NavigateObjectiveHistoryView(NavigationContext, CojId, ObjectiveDescription, _vesselId);
            }
        }
        #endregion
        /// <summary>
        /// Cleans up and releases child view models and collections, then calls the base cleanup
        /// last.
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
        #endregion

        /// <summary>
        /// Screen-only properties below keep state outside the entity. Their setters always raise
        /// PropertyChanged and never call AddConditionalIsDirty.
        /// </summary>
        public bool IsTeamStructureApplicable
        {
            get { return _isTeamStructureApplicable; }
            set
            {
                _isTeamStructureApplicable = value;
                RaisePropertyChanged(() => IsTeamStructureApplicable);
            }
        }

        /// <summary>
        /// Display name computed once in OnInitialised by SetReviewerName.
        /// </summary>
        public string ReviewByName
        {
            get { return _reviewByName; }
            set
            {
                _reviewByName = value;
                RaisePropertyChanged(() => ReviewByName);
            }
        }

        /// <summary>
        /// Status colour set once in OnInitialised from the status description.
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

        public bool IsReviewCompletedCancelled
        {
            get { return _isReviewCompletedCancelled; }
            set
            {
                _isReviewCompletedCancelled = value;
                RaisePropertyChanged(() => IsReviewCompletedCancelled);
            }
        }

        /// <summary>
        /// Not tied to ReviewedBy by its setter. OnInitialised sets it from the stored rank key.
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

        /// <summary>
        /// Recomputed in OnInitialised and in OnReviewedByChanged, and read by validations and the
        /// load branches.
        /// </summary>
        public bool IsSuperitendentSelected
        {
            get { return _isSuperitendentSelected; }
            set
            {
                _isSuperitendentSelected = value;
                RaisePropertyChanged(() => IsSuperitendentSelected);
            }
        }

        /// <summary>
        /// Replaced with a new collection only when null. Reloads clear it and append to it.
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

        public CrewReviewerDetailViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                _selectedCrew = value;
                RaisePropertyChanged(() => SelectedCrew);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Filled by GetReviewByList and searched in OnInitialised to resolve SelectedReviewer.
        /// </summary>
        public List<ObjectiveReviewedByRanks> ReviewersList
        {
            get { return _reviewersList; }
            set
            {
                _reviewersList = value;
                RaisePropertyChanged(() => ReviewersList);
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

        /// <summary>
        /// Set from the lookup, from Supdt_UsrId at setup, or from the current user by
        /// SetUserDetailsAsync. OnReviewedByChanged clears it.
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

        public int? Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

    }
}
