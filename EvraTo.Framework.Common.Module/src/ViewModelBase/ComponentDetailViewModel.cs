/*
 * Presents one ComponentDetail entity to bound views as string, bool and date properties. Each
 * getter reads straight from Entity. Each setter writes to Entity, calls AddConditionalIsDirty
 * only when Object.Equals finds a different value, and then raises a change notification for that
 * property. The parameterless constructor passes nothing to the base, while the entity constructor
 * forwards the entity and navigation context with the fixed flags false, true and true. No
 * property derives from or validates another, so related ids and names stay in step only if the
 * caller sets both.
 */
using System;
using System.Linq.Expressions;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity wrapper class for ComponentDetail.  Use this class for 
    ///  presentations that deal directly with one ComponentDetail entity.
    /// </summary>
    public class ComponentDetailViewModel : BaseEntityWrapper<ComponentDetail>
    {
        /// <summary>
        /// Leaves entity setup to the base default constructor; until an entity is wrapped, the
        /// properties read null or false and ignore writes.
        /// </summary>
        public ComponentDetailViewModel()
        {
        }

        /// <summary>
        /// Forwards the entity unchanged with the fixed flags false, true, true; a null entity is
        /// accepted here, and then every setter returns early.
        /// </summary>
        public ComponentDetailViewModel(ComponentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Each setter ignores writes when no entity is wrapped and the getter returns null, so
        /// bindings are safe before an entity is attached.
        /// </summary>
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set 
            {
                // Without this early return, the assignment below would throw on a missing entity,
                // while the null-conditional getter would not.
                if (Entity == null) return;

                // Equals on two strings is ordinal and case-sensitive, so changing only the letter
                // case, say from abc to ABC, counts as a change and marks the wrapper dirty.
                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    // The dirty flag is only added when the stored value differs from the new one.
                    AddConditionalIsDirty();
                }

                // Notification is raised even when the value is equal, which refreshes bound
                // controls after an unchanged assignment.
                RaisePropertyChanged(() => ComponentId);
            }
        } 
        /// <summary>
        /// Kept apart from ComponentId; nothing here checks that the code is unique or matches the
        /// id.
        /// </summary>
        public string ComponentCode
        {
            get { return Entity?.ComponentCode; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.ComponentCode, value))
                {
                    Entity.ComponentCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentCode);
            }
        } 
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentName);
            }
        } 
        /// <summary>
        /// Plain text here, with no lookup against a list of allowed component types.
        /// </summary>
        public string ComponentType
        {
            get { return Entity?.ComponentType; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.ComponentType, value))
                {
                    Entity.ComponentType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentType);
            }
        } 
        /// <summary>
        /// Stored as typed, with no trimming or format check, so leading or trailing spaces make a
        /// different value.
        /// </summary>
        public string SerialNumber
        {
            get { return Entity?.SerialNumber; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.SerialNumber, value))
                {
                    Entity.SerialNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SerialNumber);
            }
        } 
        /// <summary>
        /// MakerId and Maker are separate fields; setting the id leaves the name as it was, and
        /// setting the name leaves the id as it was.
        /// </summary>
        public string MakerId
        {
            get { return Entity?.MakerId; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.MakerId, value))
                {
                    Entity.MakerId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MakerId);
            }
        } 
        public string Maker
        {
            // Reads the stored name only; it is not looked up from MakerId.
            get { return Entity?.Maker; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.Maker, value))
                {
                    Entity.Maker = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Maker);
            }
        } 
        public string DesignType
        {
            get { return Entity?.DesignType; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.DesignType, value))
                {
                    Entity.DesignType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DesignType);
            }
        } 
        /// <summary>
        /// Unlike the other properties this one is non-nullable, so a missing entity reads as false
        /// instead of null.
        /// </summary>
        public bool IsCriticalComponent
        {
            get { return Entity?.IsCriticalComponent ?? false; }
            set 
            {
                if (Entity == null) return;

                // Equals boxes both bools, so identical values compare equal and leave the dirty
                // flag untouched.
                if (!Equals(Entity.IsCriticalComponent, value))
                {
                    Entity.IsCriticalComponent = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCriticalComponent);
            }
        } 
        /// <summary>
        /// An empty string differs from a stored null, so replacing null with an empty string
        /// counts as a change.
        /// </summary>
        public string ComponentNotes
        {
            get { return Entity?.ComponentNotes; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.ComponentNotes, value))
                {
                    Entity.ComponentNotes = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentNotes);
            }
        } 
        /// <summary>
        /// Nullable date; assigning null when the entity already holds null counts as no change.
        /// </summary>
        public DateTime? WarrantyEndDate
        {
            get { return Entity?.WarrantyEndDate; }
            set 
            {
                if (Entity == null) return;

                // Boxed nullable dates compare by value, so a date equal to the stored one, time
                // part included, is not a change.
                if (!Equals(Entity.WarrantyEndDate, value))
                {
                    Entity.WarrantyEndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => WarrantyEndDate);
            }
        }
        /// <summary>
        /// Vessel id and name are set independently, like the maker pair above.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselId);
            }
        }
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }
        /// <summary>
        /// No check ties the position to the vessel or component; any string, null included, is
        /// stored.
        /// </summary>
        public string Position
        {
            get { return Entity?.Position; }
            set 
            {
                if (Entity == null) return;

                if (!Equals(Entity.Position, value))
                {
                    Entity.Position = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Position);
            }
        }
    }
}
