using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    /// <summary>
    /// Wraps one vessel state mapping. The description lookup and the overlap check are delegated
    /// to attached handlers. With none attached, the description is empty and the overlap check
    /// passes.
    /// </summary>
    public class CrewVesselStateMappingDetailsViewModel : BaseEntityWrapper<CrewVesselStateMappingDetails>
    {
        #region Events

        public event EventHandler IsSelectedChanged;
        #endregion

        #region Declarations

        private bool _isSelected;
        #endregion

        #region Properties

        public event Func<string, string> VesselStateDescByIdRequested;
        public string VesselStateDescById
        {
            get
            {
                // With several subscribers, only the last one's return value is used.
                return VesselStateDescByIdRequested != null ? VesselStateDescByIdRequested(StateId) : string.Empty;
            }
        }

        /// <summary>
        /// A plain property that raises no notification of its own. UpdateVesselStateDescInternally
        /// raises it.
        /// </summary>
        public string VesselStateDesc { get; set; }
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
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
        public string VesselStateMappingId
        {
            get
            {
                return Entity?.VesselStateMappingId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselStateMappingId, value))
                    {
                        Entity.VesselStateMappingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStateMappingId);
                }
            }
        }
        public string StateId
        {
            get
            {
                return Entity?.StateId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StateId, value))
                    {
                        Entity.StateId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new id, so the lookup resolves the new
                        // state. VesselStateDesc is raised before StateId itself. Assigning the
                        // same id again does not run this.
                        OnStateIdChanged();
                    }
                    RaisePropertyChanged(() => StateId);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                return Entity?.IsActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public DateTime? EffectiveFrom
        {
            get
            {
                return Entity != null ? Entity.EffectiveFrom : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EffectiveFrom, value))
                    {
                        Entity.EffectiveFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveFrom);
                }
            }
        }
        public DateTime? EffectiveTo
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.EffectiveTo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EffectiveTo, value))
                    {
                        Entity.EffectiveTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveTo);
                }
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Raised only on a real change. UpdateIsSelectedInternally never raises it.
                    RaiseIsSelectedChanged();
                }
            }
        }

        public event Predicate<CrewVesselStateMappingDetailsViewModel> VesselStateValidating;
        public bool IsVesselSateIdValid
        {
            get
            {
                // With several subscribers only the last result counts. With no subscriber the
                // mapping counts as valid.
                return VesselStateValidating != null ? VesselStateValidating(this) : true;
            }
        }
        #endregion
        #region Constructors

        public CrewVesselStateMappingDetailsViewModel(CrewVesselStateMappingDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public CrewVesselStateMappingDetailsViewModel(CrewVesselStateMappingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validations are registered only in the constructors that receive or create an
            // entity. The parameterless constructor registers none.
            OnInitialised();
        }

        public CrewVesselStateMappingDetailsViewModel(INavigationContext context) : this(context, true)
        {

        }

        public CrewVesselStateMappingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : 
            base(new CrewVesselStateMappingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CrewVesselStateMappingDetailsViewModel()
        {

        }
        #endregion

        #region Methods

        /// <summary>
        /// Changes selection and refreshes the binding without raising IsSelectedChanged. A handler
        /// that reacts to one row can therefore update other rows without re-entering itself.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        #endregion

        #region Event Raisers

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        #endregion
        #region Private Methods        
        #region Validations Region
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => StateId, () =>
            {
                return string.IsNullOrWhiteSpace(StateId) ? "Vessel State cannot be blank." : null;
            });
            AddPropertyValidation(() => EffectiveFrom, () =>
            {
                // A missing date reports the blank message first. The overlap check runs only once
                // a date is present.
                return !EffectiveFrom.HasValue ? "Effective date cannot be blank." : EffectiveFrom.HasValue && !IsVesselSateIdValid ? 
                  string.Format("A state mapping already exists for the selected date range. Please select a different effective date range.") : null;
            });
            AddPropertyValidation(() => EffectiveTo, () =>
            {
                // Equal values also fail because the test is From >= To. For example, From 10:00
                // and To 09:00 on the same day fails, and so do both at 00:00 of the same day.
                return !EffectiveTo.HasValue ? "Effective date cannot be blank." :
                EffectiveFrom.HasValue && EffectiveTo.HasValue && EffectiveFrom.Value >= EffectiveTo.Value ? "Vessel State Effect From date cannot be greater than or equal to Effective To date" :  null;
            });
        }        
        #endregion
        #endregion

        #region Public Methods        
        public void OnInitialised()
        {
            AddPropertyValidations();
        }

        public void OnStateIdChanged()
        {
            UpdateVesselStateDescInternally();
        }

        public void UpdateVesselStateDescInternally()
        {
            // Takes whatever the lookup returns, or an empty string if no handler is attached.
            VesselStateDesc = VesselStateDescById;
            RaisePropertyChanged(() => VesselStateDesc);
        }
        #endregion

        public override void Cleanup()
        {
            // Each subscriber is removed and the field cleared, so after cleanup the mapping holds
            // no references to the handlers' owners.
            if (VesselStateValidating != null)
            {
                foreach (Predicate<CrewVesselStateMappingDetailsViewModel> invoker in VesselStateValidating.GetInvocationList())
                {
                    VesselStateValidating -= invoker;
                }
                VesselStateValidating = null;
            }

            if (VesselStateDescByIdRequested != null)
            {
                foreach (Func<string, string> invoker in VesselStateDescByIdRequested.GetInvocationList())
                {
                    VesselStateDescByIdRequested -= invoker;
                }
                VesselStateDescByIdRequested = null;
            }

            if (IsSelectedChanged != null)
            {
                foreach (EventHandler invoker in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= invoker;
                }
                IsSelectedChanged = null;
            }

            // Handlers are detached before the base cleanup runs.
            base.Cleanup();
        }
    }
}
