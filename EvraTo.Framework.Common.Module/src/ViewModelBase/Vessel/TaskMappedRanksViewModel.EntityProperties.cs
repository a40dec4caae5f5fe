/*
 * Wraps a TaskMappedRanks entity so a view can read and edit TmrId, RnkId, Rank,
 * ThirdPartyPosition and IsDeleted through properties that delegate to Entity, plus an IsSelected
 * flag kept only on the view model. Each entity-backed setter runs a private Changing hook, writes
 * the entity only when the value differs, calls AddConditionalIsDirty, runs a Changed hook and
 * then raises PropertyChanged. The constructors hand an existing or new entity to the base wrapper
 * and run the creation and initialisation hooks, and initialisation builds the validation rules.
 * Most hooks here are empty; the IsDeleted and ManHours Changed hooks refresh command state.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// ViewModel for LocalTaskMappedRanks
    /// </summary>
    public partial class TaskMappedRanksViewModel : BaseEntityWrapper<TaskMappedRanks>
    {

        #region "Methods and Operators"

        #region "Properties"

        /// <summary>
        /// Gets or sets TmrId
        /// </summary>
        public string TmrId
        {
            // Returns null while no entity is wrapped, so bindings read an empty value instead of
            // failing; every entity-backed getter here follows the same rule, giving false for
            // IsDeleted.
            get
            {
                return Entity == null ? default(string) : Entity.TmrId;
            }
            set
            {
                // With no entity the assignment is dropped: no hook runs, nothing is marked dirty
                // and no PropertyChanged is raised.
                if (Entity != null)
                {
                    // The hook gets the value by reference, so it may replace the incoming value
                    // before it is compared and stored; it is empty here.
                    OnTmrIdChanging(ref value);
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // value, so assigning the same text again writes nothing and skips
                    // AddConditionalIsDirty and the Changed hook.
                    if (!Equals(Entity.TmrId, value))
                    {
                        Entity.TmrId = value;
                        // The entity is written before this call and before the Changed hook, so
                        // the hook sees the new value.
                        AddConditionalIsDirty();
                        OnTmrIdChanged();
                    }
                    // Raised even when nothing changed, as long as an entity exists, so a bound
                    // view re-reads the stored value after every assignment.
                    RaisePropertyChanged(() => TmrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets RnkId
        /// </summary>
        public string RnkId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RnkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Rank
        /// </summary>
        public string Rank
        {
            get
            {
                return Entity == null ? default(string) : Entity.Rank;
            }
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
        /// Gets or sets ThirdPartyPosition
        /// </summary>
        public string ThirdPartyPosition
        {
            get
            {
                return Entity == null ? default(string) : Entity.ThirdPartyPosition;
            }
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDeleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        // Unlike the string setters, a real change of IsDeleted also refreshes
                        // command state through OnIsDeletedChanged.
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// Gets or sets IsSelected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // Selection lives in a field of the view model, not in the entity, so changing it
                // never reaches the dirty marking.
                return _isSelected;
            }
            set
            {
                // The delete command state and the selection notification are refreshed only when
                // Set reports a change, so selecting an already selected row raises neither.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseDeleteCommandChanges();
                    RaiseSelectionChanged();
                }
            }
        }

        #endregion

        #region "Constructors"
        /// <summary>
        /// Generated
        /// </summary>
        /// <param name="entity">
        /// Entity instance
        /// </param>
        /// <param name="context">
        /// Navigation context
        /// </param>
        public TaskMappedRanksViewModel(TaskMappedRanks entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Generated
        /// </summary>
        /// <param name="entity">
        /// Entity instance
        /// </param>
        /// <param name="context">
        /// Navigation context
        /// </param>
        /// <param name="isStartMarkingDirty">
        /// Whether should start marking entity as dirty
        /// </param> 
        public TaskMappedRanksViewModel(TaskMappedRanks entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Passes false as the third base argument, where the constructor that creates a fresh
            // TaskMappedRanks passes true; validation rules are built only after the base
            // constructor has finished.
            OnInitialised();
        }

        /// <summary>
        /// Generated
        /// </summary>
        /// <param name="context">
        /// Navigation context
        /// </param>
        public TaskMappedRanksViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Generated
        /// </summary>
        /// <param name="context">
        /// Navigation context
        /// </param>
        /// <param name="isStartMarkingDirty">
        /// Whether should start marking entity as dirty
        /// </param> 
        public TaskMappedRanksViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TaskMappedRanks(), context, true, isStartMarkingDirty)
        {
            // OnCreated runs before OnInitialised, so anything set on the new entity would be in
            // place when the validation rules are created.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Calls no hooks, so OnInitialised does not run and no validation rules are created for an
        /// instance built this way.
        /// </summary>
        public TaskMappedRanksViewModel() {
        
        }
        #endregion

        #region Events

        #region "OnCreated"

        private void OnCreated()
        {

        }

        #endregion
        #region "OnInitialised"

        private void OnInitialised()
        {
            // Each of the four constructors that take a navigation context reaches this exactly
            // once.
            CreateValidationRules();
        }

        #endregion
        #region "OnTmrIdChanging"

        private void OnTmrIdChanging(ref string value)
        {

        }

        #endregion
        #region "OnTmrIdChanged"

        private void OnTmrIdChanged()
        {

        }

        #endregion

        #region "OnThirdPartyPositionChanging"

        private void OnThirdPartyPositionChanging(ref string value)
        {

        }

        #endregion

        #region "OnThirdPartyPositionChanged"

        private void OnThirdPartyPositionChanged()
        {

        }

        #endregion
        #region "OnRnkIdChanging"

        private void OnRnkIdChanging(ref string value)
        {

        }

        #endregion
        #region "OnRnkIdChanged"

        private void OnRnkIdChanged()
        {

        }

        #endregion
        #region "OnRankChanging"

        private void OnRankChanging(ref string value)
        {

        }

        #endregion
        #region "OnRankChanged"

        private void OnRankChanged()
        {

        }

        #endregion
        #region "OnIsDeletedChanged"

        private void OnIsDeletedChanged()
        {
            // Called by the IsDeleted setter only after the flag actually flips, so command state
            // is refreshed once per real change.
            RaiseCommandChanges();
        }

        #endregion
        #region "OnIsDeletedChanging"

        private void OnIsDeletedChanging(ref bool value)
        {

        }

        #endregion
        #region "OnManHoursChanging"

        private void OnManHoursChanging(ref int? value)
        {

        }

        #endregion
        #region "OnManHoursChanged"

        private void OnManHoursChanged()
        {
            // Refreshes command state in the same way as OnIsDeletedChanged.
            RaiseCommandChanges();
        }

        #endregion
        #region "Raise Events"
        #endregion
        #endregion
        #region "Internal Methods"
        #endregion

        #endregion
    }
}
