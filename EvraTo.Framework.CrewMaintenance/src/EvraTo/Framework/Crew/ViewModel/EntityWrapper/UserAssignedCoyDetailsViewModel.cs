/*
 * Wraps a UserAssignedCoyDetails entity for binding, passing each entity-backed property through
 * to the entity and adding a display-only CoyType label. Setters mark the wrapper dirty only when
 * the value really changes, and they raise a change notice on every assignment while an entity
 * exists. The constructors either wrap a given entity or create a new one, then derive CoyType
 * once from IsVesselCoy.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Crew.ViewModel.EntityWrapper
{
    public class UserAssignedCoyDetailsViewModel:BaseEntityWrapper<UserAssignedCoyDetails>
    {
        public bool IsVesselCoy
        {
            get
            {
                // With no entity, the getter yields false and the setter does nothing, not even
                // raising a change notice.
                return Entity != null ? Entity.IsVesselCoy : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning an equal value skips AddConditionalIsDirty, but
                    // RaisePropertyChanged below still fires.
                    if (!object.Equals(Entity.IsVesselCoy, value))
                    {
                        Entity.IsVesselCoy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselCoy);
                }
            }
        }
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string CoyName
        {
            get
            {
                return Entity != null ? Entity.CoyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }
        public UserAssignedCoyDetailsViewModel(UserAssignedCoyDetails entity, INavigationContext context)
            : this(entity, context, true) { }
        /// <summary>
        /// Passes false as the third base argument, where the constructor that builds a new entity
        /// passes true.
        /// </summary>
        public UserAssignedCoyDetailsViewModel(UserAssignedCoyDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public UserAssignedCoyDetailsViewModel(INavigationContext context)
            : this(context, true) { }
        public UserAssignedCoyDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UserAssignedCoyDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Calls neither OnInitialised nor a base constructor with an entity, so CoyType stays
        /// null.
        /// </summary>
        public UserAssignedCoyDetailsViewModel() { }
        private void OnInitialised()
        {
            // Runs only once, at construction, so a later change to IsVesselCoy does not refresh
            // this label; for example, true gives "Vessel".
            CoyType = IsVesselCoy ? "Vessel" : "Entity";
        }

        private string _coyType;
        public string CoyType
        {
            get
            {
                return _coyType;
            }
            set
            {
                // Stored in a local field rather than the entity, and never calls
                // AddConditionalIsDirty.
                Set(() => CoyType, ref _coyType, value);
            }
        }
    }
}
