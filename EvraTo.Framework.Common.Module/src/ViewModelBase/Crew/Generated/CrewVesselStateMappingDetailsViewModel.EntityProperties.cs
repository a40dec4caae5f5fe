/*
 * Wraps a CrewVesselStateMappingDetails entity for binding. Most properties forward to the entity
 * with the same guarded write: skip when Entity is null, write and mark dirty only on change, then
 * notify. A real change to StateId also runs OnStateIdChanged, which hands off to
 * UpdateVesselStateDescInternally. VesselStateDesc and IsSelected are held on the view model, not
 * the entity, so changing them never marks it dirty. The constructors that set up an entity finish
 * by calling OnInitialised, which registers property validations.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    public partial class CrewVesselStateMappingDetailsViewModel : BaseEntityWrapper<CrewVesselStateMappingDetails>
    {

        #region Events
        #endregion
        #region Declarations
        #endregion
        #region Properties

        /// <summary>
        /// Plain auto-property: stored outside Entity, never marks dirty and raises no
        /// PropertyChanged when assigned.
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
                        // Runs only for a real change, after the dirty mark and before StateId's
                        // own notification, so the new value is already on the entity when it
                        // runs.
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
                // Reads as false when there is no Entity.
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
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // MvvmLight's Set stores the value, raises PropertyChanged and returns true only
                // when the value differs. RaiseIsSelectedChanged therefore fires once per actual
                // change and not for repeated assignments.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseIsSelectedChanged();
                }
            }
        }
        #endregion
        #region Constructors

        public CrewVesselStateMappingDetailsViewModel(CrewVesselStateMappingDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor has completed.
        /// </summary>
        public CrewVesselStateMappingDetailsViewModel(CrewVesselStateMappingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the next constructor, so validations are registered once on this path.
        /// </summary>
        public CrewVesselStateMappingDetailsViewModel(INavigationContext context) : this(context, true)
        {

        }

        public CrewVesselStateMappingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : 
            base(new CrewVesselStateMappingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no property validations are registered when this constructor is
        /// used.
        /// </summary>
        public CrewVesselStateMappingDetailsViewModel()
        {

        }
        #endregion

        #region Methods


        #endregion
        #region Event Raisers
        #endregion
        #region Private Methods        
        #region Validations Region
        #endregion
        #endregion

        #region Public Methods        
        public void OnInitialised()
        {
            AddPropertyValidations();
        }

        /// <summary>
        /// Called by the StateId setter only when the value changed.
        /// </summary>
        public void OnStateIdChanged()
        {
            UpdateVesselStateDescInternally();
        }

        #endregion
    }
}
