using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// ViewModel for LocalTaskMappedRanks
    /// </summary>
    public class TaskMappedRanksViewModel : BaseEntityWrapper<TaskMappedRanks>
    {
        /// <summary>
        /// Raise command changes
        /// </summary>
        #region "Methods and Operators"

        public Action ExternalChanges;
        /// <summary>
        /// Invoked whenever IsSelected actually changes, and by RaiseDeleteCommandChanges, so the
        /// owner can re-check its delete command.
        /// </summary>
        public Action DeleteCommandChanges;
        /// <summary>
        /// Raised after DeleteCommandChanges, and only when IsSelected really changes value.
        /// </summary>
        public Action SelectionChanged;
        private bool _isLoaded;
        private bool _isSelected;

        #region "Properties"

        /// <summary>
        /// Gets or sets TmrId
        /// </summary>
        public string TmrId
        {
            get
            {
                // With no entity the getter returns null, and the setter below ignores the
                // assignment.
                return Entity == null ? default(string) : Entity.TmrId;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by ref, so it could replace it before the
                    // comparison. It is empty now.
                    OnTmrIdChanging(ref value);
                    // Equals compares by value, so assigning the same text again does not mark
                    // dirty or run the Changed hook. PropertyChanged is still raised below on
                    // every assignment.
                    if (!Equals(Entity.TmrId, value))
                    {
                        Entity.TmrId = value;
                        // Dirty marking goes through the base class, which received
                        // isStartMarkingDirty at construction.
                        AddConditionalIsDirty();
                        OnTmrIdChanged();
                    }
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
        /// Gets or sets ManHours
        /// </summary>
        public int? ManHours
        {
            get
            {
                return Entity == null ? default(int?) : Entity.ManHours;
            }
            set
            {
                if (Entity != null)
                {
                    OnManHoursChanging(ref value);
                    // Equals also treats null and null as equal, so clearing an already blank
                    // ManHours is not a change.
                    if (!Equals(Entity.ManHours, value))
                    {
                        Entity.ManHours = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change. It raises command changes so commands that
                        // depend on hours are re-evaluated.
                        OnManHoursChanged();
                    }
                    RaisePropertyChanged(() => ManHours);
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
        /// Gets Cost
        /// </summary>
        public decimal Cost
        {
            get
            {
                // This is read-only and comes from the entity. This class raises no change
                // notification for it. It is 0 with no entity.
                return Entity == null ? default(decimal) : Entity.Cost;
            }
        }

        /// <summary>
        /// Gets CurId
        /// </summary>
        public string CurId
        {
            get
            {
                // This returns string.Empty with no entity, unlike the other string getters, which
                // return null.
                return Entity == null ? string.Empty : Entity.CurId;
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
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value differs, so both notifications fire once
                // per real change. The delete command is notified first.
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
            // This is for an existing entity: the base gets false, and validation rules are still
            // registered.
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
            // OnCreated runs only for a newly built entity, and always before OnInitialised.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This runs neither OnCreated nor OnInitialised, so no ManHours validation rule is
        /// registered on an instance built this way.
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
            // Deleting or restoring a row changes which commands apply, so they are re-evaluated
            // here.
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
            RaiseCommandChanges();
        }

        #endregion
        #region "Raise Events"

        /// <summary>
        /// This is public so the owner can force its delete command to be re-evaluated without
        /// changing IsSelected.
        /// </summary>
        public void RaiseDeleteCommandChanges()
        {
            if (DeleteCommandChanges != null)
            {
                DeleteCommandChanges();
            }
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #endregion

        #endregion

        #region "Internal Methods"

        private void CreateValidationRules()
        {
            // Null gives "blank", and values of 0 or less are rejected (0 or -3 fail, 1 passes).
            // An empty string means the value is valid.
            AddPropertyValidation(() => ManHours, () =>
            {
                if (!ManHours.HasValue)
                {
                    return "Hours cannot be blank.";
                }
                else if (ManHours <= 0)
                {
                    return "Hours should be greater than 0.";
                }

                return string.Empty;
            });
        }

        #endregion
        /// <summary>
        /// Calls the attached <see cref="RaiseCommandChanges"/> method
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The owner's handler runs before the base class raises its own command changes.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the attached <see cref="RaiseCommandChanges"/> method, clears the children's attached
        /// <see cref="RaiseCommandChanges"/> method
        /// </summary>
        /// <remarks>
        /// Be sure to call base.Cleanup() if overriden
        /// </remarks>
        public override void Cleanup()
        {
            // This drops the ExternalChanges and DeleteCommandChanges handlers before base cleanup
            // runs.
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            if (DeleteCommandChanges != null)
            {
                DeleteCommandChanges = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
