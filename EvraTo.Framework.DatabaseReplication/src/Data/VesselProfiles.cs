/*
 * VesselProfiles is a plain holder of public fields for one vessel profile: its id, name, upper
 * size limit in kilobytes, active flag and file-sync flag. VesselProfileViewModel wraps it through
 * BaseEntityWrapper and exposes all five fields as bindable properties. Getters return the type's
 * default (0, null or false) when no entity is wrapped, and setters then ignore the assignment.
 * With an entity, a changed value is written and AddConditionalIsDirty is called. PropertyChanged
 * is raised on every assignment while an entity exists, whether or not the value changed.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class VesselProfiles
    {
        public int VesselProfileId;
        public string VesselProfileName;
        /// <summary>
        /// The limit is a plain int with no range check, so zero or negative values are stored as
        /// given.
        /// </summary>
        public int UpperLimitSizeInKB;
        public bool IsActive;
        public bool IsFileSync;
    }

    public class VesselProfileViewModel : BaseEntityWrapper<VesselProfiles>
    {
        public int VesselProfileId
        {
            // Returns 0 without an entity, so a missing entity looks the same as profile id 0.
            get { return Entity != null ?  Entity.VesselProfileId  : default(int); }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares values, so writing 10 over 10 leaves the
                    // dirty state alone but still raises PropertyChanged below.
                    if (!Equals(Entity.VesselProfileId, value))
                    {
                        Entity.VesselProfileId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileId);
                }
            }
        }

        public string VesselProfileName
        {
            // Returns null without an entity. String comparison in the setter is ordinal and
            // case-sensitive.
            get { return Entity != null ?  Entity.VesselProfileName  :  null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselProfileName, value))
                    {
                        Entity.VesselProfileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileName);
                }
            }
        }

        public int UpperLimitSizeInKB
        {
            // Returns 0 without an entity. Setting 512 when 1024 is stored writes 512 and calls
            // AddConditionalIsDirty.
            get { return Entity != null ?  Entity.UpperLimitSizeInKB  : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpperLimitSizeInKB, value))
                    {
                        Entity.UpperLimitSizeInKB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpperLimitSizeInKB);
                }
            }
        }

        public bool IsActive
        {
            // Returns false without an entity, which is the same as an inactive profile.
            get { return Entity != null ?  Entity.IsActive  : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsFileSync
        {
            // Returns false when no entity is wrapped, as the other bool property does.
            get { return Entity != null ?  Entity.IsFileSync  : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFileSync, value))
                    {
                        Entity.IsFileSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileSync);
                }
            }
        }

        /// <summary>
        /// Builds the wrapper without passing an entity to the base.
        /// </summary>
        public VesselProfileViewModel()
        {
             
        }

        /// <summary>
        /// Forwards isStartMarkingDirty to the base wrapper and fixes the other two base flags to
        /// false.
        /// </summary>
        public VesselProfileViewModel(VesselProfiles entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, false)
        {
            
        }
    }
}
