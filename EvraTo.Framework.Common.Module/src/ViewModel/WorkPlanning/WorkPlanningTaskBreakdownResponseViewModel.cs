/*
 * Wraps a task-breakdown step entity for editing, exposing its step, task, crew and rank fields
 * and keeping two derived values in the wrapper: a "Surname, Forename" display name and NewCrewId,
 * the single crew identifier that validation checks. When built with a vessel id, it also creates
 * a crew lookup preset to the current crew and passes it SelectedCrew, which copies a chosen crew
 * member's fields into the entity or clears them all. Every constructor runs OnInitialised first,
 * which derives both values and registers validation rules; the vessel constructor builds the
 * lookup only after that. Neighbouring steps can be linked through PreviousTask and NextTask.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    using System;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Specialised version of the <see cref="WorkPlanningTaskBreakdownResponse"/> entity wrapper.
    /// </summary>
    public partial class WorkPlanningTaskBreakdownResponseViewModel : BaseEntityWrapper<WorkPlanningTaskBreakdownResponse>
    {
        #region Public properties

        /// <summary>
        /// Will give the details for WtbId
        /// </summary>
        public string WtbId
        {
            get => Entity?.WtbId;
            set
            {
                if (Entity != null)
                {
                    OnWtbIdChanging(ref value);
                    if (!Equals(Entity.WtbId, value))
                    {
                        Entity.WtbId = value;
                        AddConditionalIsDirty();
                        OnWtbIdChanged();
                    }

                    RaisePropertyChanged(() => WtbId);
                }
            }
        }

        /// <summary>
        /// Will give the details for SeqNo
        /// </summary>
        public int SeqNo
        {
            // Reads as 0 while no entity is wrapped; IsDeleted below falls back to false in the
            // same way.
            get => Entity?.SeqNo ?? default(int);
            set
            {
                if (Entity != null)
                {
                    OnSeqNoChanging(ref value);
                    // Entity-backed setters share one shape: a Changing hook that may rewrite the
                    // value, a skip when the value is equal, then the write, dirty marking, the
                    // Changed hook and a notification raised even when nothing changed.
                    if (!Equals(Entity.SeqNo, value))
                    {
                        Entity.SeqNo = value;
                        AddConditionalIsDirty();
                        OnSeqNoChanged();
                    }

                    RaisePropertyChanged(() => SeqNo);
                }
            }
        }

        /// <summary>
        /// Will give the details for StepDescription
        /// </summary>
        public string StepDescription
        {
            get => Entity?.StepDescription;
            set
            {
                if (Entity != null)
                {
                    OnStepDescriptionChanging(ref value);
                    if (!Equals(Entity.StepDescription, value))
                    {
                        Entity.StepDescription = value;
                        AddConditionalIsDirty();
                        OnStepDescriptionChanged();
                    }

                    RaisePropertyChanged(() => StepDescription);
                }
            }
        }

        /// <summary>
        /// Will give the details for TaskDescription
        /// </summary>
        public string TaskDescription
        {
            get => Entity?.TaskDescription;
            set
            {
                if (Entity != null)
                {
                    OnTaskDescriptionChanging(ref value);
                    if (!Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                        OnTaskDescriptionChanged();
                    }

                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }

        /// <summary>
        /// Will give the details for CrewId
        /// </summary>
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Will give the details for CrewIdTp
        /// </summary>
        public string CrewIdTp
        {
            get => Entity?.CrewIdTp;
            set
            {
                if (Entity != null)
                {
                    OnCrewIdTpChanging(ref value);
                    if (!Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                        OnCrewIdTpChanged();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// Will give the details for ResponsiblePersonForename
        /// </summary>
        public string ResponsiblePersonForename
        {
            get => Entity?.ResponsiblePersonForename;
            set
            {
                if (Entity != null)
                {
                    OnResponsiblePersonForenameChanging(ref value);
                    if (!Equals(Entity.ResponsiblePersonForename, value))
                    {
                        Entity.ResponsiblePersonForename = value;
                        AddConditionalIsDirty();
                        OnResponsiblePersonForenameChanged();
                    }

                    RaisePropertyChanged(() => ResponsiblePersonForename);
                }
            }
        }

        /// <summary>
        /// Will give the details for ResponsiblePersonMiddlename
        /// </summary>
        public string ResponsiblePersonMiddlename
        {
            get => Entity?.ResponsiblePersonMiddlename;
            set
            {
                if (Entity != null)
                {
                    OnResponsiblePersonMiddlenameChanging(ref value);
                    if (!Equals(Entity.ResponsiblePersonMiddlename, value))
                    {
                        Entity.ResponsiblePersonMiddlename = value;
                        AddConditionalIsDirty();
                        OnResponsiblePersonMiddlenameChanged();
                    }

                    RaisePropertyChanged(() => ResponsiblePersonMiddlename);
                }
            }
        }

        /// <summary>
        /// Will give the details for ResponsiblePersonSurname
        /// </summary>
        public string ResponsiblePersonSurname
        {
            get => Entity?.ResponsiblePersonSurname;
            set
            {
                if (Entity != null)
                {
                    OnResponsiblePersonSurnameChanging(ref value);
                    if (!Equals(Entity.ResponsiblePersonSurname, value))
                    {
                        Entity.ResponsiblePersonSurname = value;
                        AddConditionalIsDirty();
                        OnResponsiblePersonSurnameChanged();
                    }

                    RaisePropertyChanged(() => ResponsiblePersonSurname);
                }
            }
        }

        /// <summary>
        /// Will give the details for RankId
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Will give the details for RankShortCode
        /// </summary>
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    OnRankShortCodeChanging(ref value);
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                        OnRankShortCodeChanged();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Will give the details for Rank
        /// </summary>
        public string Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity != null)
                {
                    OnRankChanging(ref value);
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }

                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// Will give the details for EstimatedCompletionDate
        /// </summary>
        public DateTime? EstimatedCompletionDate
        {
            // Nullable in both wrapper and entity, so a missing entity and an unset date both read
            // as null.
            get => Entity?.EstimatedCompletionDate;
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCompletionDateChanging(ref value);
                    if (!Equals(Entity.EstimatedCompletionDate, value))
                    {
                        Entity.EstimatedCompletionDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedCompletionDateChanged();
                    }

                    RaisePropertyChanged(() => EstimatedCompletionDate);
                }
            }
        }

        /// <summary>
        /// Will give the details for IsDeleted
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Holds whichever one of CrewId or CrewIdTp is filled, as decided by SetNewCrewId;
        /// validation checks this value rather than the two entity fields.
        /// </summary>
        private string _newCrewId;
        public string NewCrewId
        {
            get => _newCrewId;
            set => Set(() => NewCrewId, ref _newCrewId, value);
        }

        /// <summary>
        /// A display name kept only in the wrapper; OnInitialised composes it, and SelectedCrew
        /// takes it from the chosen crew's FullName.
        /// </summary>
        private string _responsiblePerson;
        public string ResponsiblePerson
        {
            get => _responsiblePerson;
            set => Set(() => ResponsiblePerson, ref _responsiblePerson, value);
        }

        /// <summary>
        /// Created only by the vessel-id constructor, so it is null for wrappers built any other
        /// way, and SelectedCrew and Cleanup both check for that.
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set => Set(() => CrewLookup, ref _crewLookup, value);
        }

        /// <summary>
        /// Links are one-way: setting this step's NextTask does not set the other step's
        /// PreviousTask, so callers must link both sides themselves.
        /// </summary>
        private WorkPlanningTaskBreakdownResponseViewModel _previousTask;
        public WorkPlanningTaskBreakdownResponseViewModel PreviousTask
        {
            get => _previousTask;
            set => Set(() => PreviousTask, ref _previousTask, value);
        }

        private WorkPlanningTaskBreakdownResponseViewModel _nextTask;
        public WorkPlanningTaskBreakdownResponseViewModel NextTask
        {
            get => _nextTask;
            set => Set(() => NextTask, ref _nextTask, value);
        }

        /// <summary>
        /// Plain wrapper over the property setter, so the same change notification is raised.
        /// </summary>
        public void SetPreviousTask(WorkPlanningTaskBreakdownResponseViewModel previousTask)
        {
            PreviousTask = previousTask;
        }

        public void SetNextTask(WorkPlanningTaskBreakdownResponseViewModel nextTask)
        {
            NextTask = nextTask;
        }
        #endregion Public properties


        #region Constructors

        /// <summary>
        /// Creates an empty entity, so OnInitialised sets ResponsiblePerson and NewCrewId to null
        /// and NewCrewId fails validation until a crew member is chosen.
        /// </summary>
        public WorkPlanningTaskBreakdownResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new WorkPlanningTaskBreakdownResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded entity; the derived fields are computed from it.
        /// </summary>
        public WorkPlanningTaskBreakdownResponseViewModel(WorkPlanningTaskBreakdownResponse entity, INavigationContext context) :
            base(entity, context, false, true, true)
        {
            // Passes true as the dirty-start flag, where the new-entity constructor takes it from
            // the caller.
            OnInitialised();
        }

        /// <summary>
        /// The chained constructor runs first, so OnInitialised has already derived
        /// ResponsiblePerson and NewCrewId when the lookup is built here.
        /// </summary>
        public WorkPlanningTaskBreakdownResponseViewModel(WorkPlanningTaskBreakdownResponse entity, INavigationContext context, string vesselId) : this(entity, context)
        {
            // Stays null when neither crew id is set, so the lookup starts with no preselected
            // crew.
            BaseScrollItem<OnboardCrewSearchResponseViewModel> crewItem = null;
            if(!string.IsNullOrWhiteSpace(CrewId) || !string.IsNullOrWhiteSpace(CrewIdTp))
            {
                // Builds the preset from the entity; FullName is always "Surname, Forename" even
                // with a blank part, so surname "Smith" alone gives "Smith, ", and RankShortCode
                // is taken from Rank, the same field SelectedCrew fills from the crew's short
                // code.
                crewItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel()
                {
                    CrewId = this.CrewId,
                    CrewTempId = this.CrewIdTp,
                    FirstName = this.ResponsiblePersonForename,
                    LastName = this.ResponsiblePersonSurname,
                    MiddleName = this.ResponsiblePersonMiddlename,
                    FullName = $"{ResponsiblePersonSurname}, {ResponsiblePersonForename}",
                    RankId = this.RankId,
                    RankShortCode = this.Rank
                });
            }
            // SelectedCrew is passed to the lookup as a delegate, and VesselId is set by the
            // initializer after the lookup's constructor has run.
            CrewLookup = new OnBoardCrewLookupControlViewModel(this.NavigationContext, crewItem, SelectedCrew, true) { VesselId = vesselId };
        }
        #endregion Constructors

        /// <summary>
        /// Shared by every constructor, so all wrappers start with derived values and validation
        /// rules in place.
        /// </summary>
        private void OnInitialised()
        {
            // Needs both surname and forename; surname "Smith" with forename "Ann" gives "Smith,
            // Ann", and either part blank gives null.
            ResponsiblePerson = (string.IsNullOrWhiteSpace(ResponsiblePersonSurname) || string.IsNullOrWhiteSpace(ResponsiblePersonForename)) ? null : ResponsiblePersonSurname + ", " + ResponsiblePersonForename;
            // Must run before CreateValidations so the crew rule sees NewCrewId already computed.
            SetNewCrewId();
            CreateValidations();
        }

        /// <summary>
        /// Either copies the chosen crew member into the entity or, for a null selection or one
        /// with no entity, clears every crew field; each entity-backed assignment goes through its
        /// setter and can mark the wrapper dirty.
        /// </summary>
        public void SelectedCrew(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Keeps the lookup's selection in step with the value applied here; skipped when the
            // wrapper was built without a vessel id.
            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = selectedCrew;
            }
            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                CrewId = selectedCrew.Entity.CrewId;
                ResponsiblePersonForename = selectedCrew.Entity.FirstName;
                ResponsiblePersonSurname = selectedCrew.Entity.LastName;
                ResponsiblePersonMiddlename = selectedCrew.Entity.MiddleName;
                // Rank receives the crew's short code, while the RankShortCode property is left
                // untouched by both branches.
                Rank = selectedCrew.Entity.RankShortCode;
                RankId = selectedCrew.Entity.RankId;
                CrewIdTp = selectedCrew.Entity.CrewTempId;
                // Taken as supplied by the crew entity rather than recomposed from the names
                // copied above.
                ResponsiblePerson = selectedCrew.Entity.FullName;
                // Called after CrewId and CrewIdTp are both written, so NewCrewId reflects the new
                // pair.
                SetNewCrewId();
            }
            else
            {
                // Clearing the crew sets every crew-related field to null, so the crew validation
                // rule fails until another selection is made.
                CrewId = null;
                ResponsiblePersonForename = null;
                ResponsiblePersonSurname = null;
                ResponsiblePersonMiddlename = null;
                ResponsiblePerson = null;
                Rank = null;
                RankId = null;
                CrewIdTp = null;
                // Set directly; SetNewCrewId would also give null here because both ids were just
                // cleared.
                NewCrewId = null;

            }
        }

        /// <summary>
        /// Yields an id only when exactly one of the two is filled: CrewId "C1" with a blank
        /// CrewIdTp gives "C1", a blank CrewId with CrewIdTp "T1" gives "T1", and both filled or
        /// both blank give null.
        /// </summary>
        private void SetNewCrewId()
        {
            if (string.IsNullOrWhiteSpace(CrewId) && !string.IsNullOrWhiteSpace(CrewIdTp))
            {
                NewCrewId = CrewIdTp;
            }
            else if (!string.IsNullOrWhiteSpace(CrewId) && string.IsNullOrWhiteSpace(CrewIdTp))
            {
                NewCrewId = CrewId;
            }
            else
            {
                NewCrewId = null;
            }
        }

        /// <summary>
        /// Returns an empty string when a field is filled and a message when it is blank, for
        /// StepDescription, TaskDescription and NewCrewId.
        /// </summary>
        public void CreateValidations()
        {
            // If the base provides no rule collection, no rules are registered, but
            // ValidateTaskBreakdownSection still checks the same three fields.
            if (ValidationRules != null)
            {
                AddPropertyValidation(() => StepDescription, () => string.IsNullOrWhiteSpace(StepDescription) ? "Step description cannot be blank" : string.Empty);
                AddPropertyValidation(() => TaskDescription, () => string.IsNullOrWhiteSpace(TaskDescription) ? "Task description cannot be blank." : string.Empty);
                AddPropertyValidation(() => NewCrewId, () => string.IsNullOrWhiteSpace(NewCrewId) ? "Crew cannot be blank" : string.Empty);
            }
        }

        /// <summary>
        /// Checks the same three fields as CreateValidations, directly, and gives one result
        /// without messages, whether or not any rules were registered.
        /// </summary>
        public bool ValidateTaskBreakdownSection()
        {
            bool isValid = true;
            // Any blank field fails the check, including NewCrewId when both crew ids are set,
            // since SetNewCrewId gives null in that case.
            if(string.IsNullOrWhiteSpace(StepDescription) || string.IsNullOrWhiteSpace(TaskDescription) || string.IsNullOrWhiteSpace(NewCrewId))
            {
                isValid = false;
            }
            return isValid;
        }

        #region Cleanup
        /// <summary>
        /// Performs cleanup of content.
        /// </summary>
        public override void Cleanup()
        {
            // Disposes the lookup that this wrapper created in the vessel-id constructor.
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                // Clears the backing field directly, bypassing the property setter, so no change
                // notification is raised during cleanup.
                _crewLookup = null;
            }
        }
        #endregion Cleanup
        /// <summary>
        /// Per-property hooks called by the setters above; Changing hooks receive the value by ref
        /// and can replace it, and Changed hooks run only after a real change has been written to
        /// the entity.
        /// </summary>
        partial void OnWtbIdChanging(ref string value);
        partial void OnWtbIdChanged();
        partial void OnSeqNoChanging(ref int value);
        partial void OnSeqNoChanged();
        partial void OnStepDescriptionChanging(ref string value);
        partial void OnStepDescriptionChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnTaskDescriptionChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnResponsiblePersonForenameChanging(ref string value);
        partial void OnResponsiblePersonForenameChanged();
        partial void OnResponsiblePersonMiddlenameChanging(ref string value);
        partial void OnResponsiblePersonMiddlenameChanged();
        partial void OnResponsiblePersonSurnameChanging(ref string value);
        partial void OnResponsiblePersonSurnameChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankShortCodeChanging(ref string value);
        partial void OnRankShortCodeChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        partial void OnEstimatedCompletionDateChanging(ref DateTime? value);
        partial void OnEstimatedCompletionDateChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
    }
}
