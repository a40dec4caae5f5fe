/*
 * Wraps a CopyComponentToLibraryDetails entity as a bindable view model whose properties read from
 * and write into the entity held by the base class. Without an entity, getters return null, false
 * or 0 depending on the type, and setters discard the value. With an entity, a setter writes the
 * entity, calls AddConditionalIsDirty only when object.Equals finds a different value, and then
 * raises a change notification in every case. Ids, names, counts and flags are all stored
 * independently, so no setter updates another property such as a count and its matching Has flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property in the region below forwards to the same-named member of the wrapped copy
    /// details entity through the inherited Entity.
    /// </summary>
    public class CopyComponentToLibraryDetailsViewModel : BaseEntityWrapper<CopyComponentToLibraryDetails>
    {

        #region Entity Property
        public string ComponentId
        {
            get
            {
                // Null when no entity is attached, so bindings can read the property before an
                // entity is set.
                return base.Entity == null ? null : base.Entity.ComponentId;

            }
            set
            {
                // Without an entity the value is dropped: nothing is stored, nothing is marked
                // dirty and no notification is raised.
                if (base.Entity != null)
                {
                    // Strings compare by value here, and null equals null, so repeating the
                    // current id skips AddConditionalIsDirty.
                    if (!object.Equals(base.Entity.ComponentId, value))
                    {
                        base.Entity.ComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged; the entity is updated first, so a
                    // listener reading ComponentId sees the new value.
                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }



        public string VesselId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VesselId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }


        /// <summary>
        /// PositionId and Position are stored separately; setting one leaves the other unchanged.
        /// </summary>
        public string PositionId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PositionId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PositionId, value))
                    {
                        base.Entity.PositionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PositionId);
                }
            }
        }


        /// <summary>
        /// Setting MakerId does not refresh MakerName; keeping the id and its name consistent is up
        /// to the caller.
        /// </summary>
        public string MakerId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.MakerId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MakerId, value))
                    {
                        base.Entity.MakerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MakerId);
                }
            }
        }


        public string DesignerId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DesignerId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DesignerId, value))
                    {
                        base.Entity.DesignerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DesignerId);
                }
            }
        }


        /// <summary>
        /// Paired by name with Model, but each is written and notified on its own.
        /// </summary>
        public string ModelId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ModelId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ModelId, value))
                    {
                        base.Entity.ModelId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ModelId);
                }
            }
        }


        public string SystemAreaId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SystemAreaId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SystemAreaId, value))
                    {
                        base.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }


        /// <summary>
        /// Stored as given; nothing here checks that it differs from ComponentId or names an
        /// existing component.
        /// </summary>
        public string ParentComponentId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ParentComponentId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ParentComponentId, value))
                    {
                        base.Entity.ParentComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentComponentId);
                }
            }
        }


        public int ParentWoCount
        {
            get
            {
                // Returns 0 when no entity is attached, which cannot be told apart from a real
                // count of zero.
                return base.Entity == null ? 0 : base.Entity.ParentWoCount;

            }
            set
            {
                if (base.Entity != null)
                {
                    // Both ints are boxed and compared by value: 3 over 3 skips
                    // AddConditionalIsDirty, while 3 to 4 calls it.
                    if (!object.Equals(base.Entity.ParentWoCount, value))
                    {
                        // No range check is made, so a negative count is stored as given.
                        base.Entity.ParentWoCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentWoCount);
                }
            }
        }


        /// <summary>
        /// Independent of ParentWoCount; changing one count never recalculates another.
        /// </summary>
        public int ChildComponentWoCount
        {
            get
            {
                return base.Entity == null ? 0 : base.Entity.ChildComponentWoCount;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ChildComponentWoCount, value))
                    {
                        base.Entity.ChildComponentWoCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChildComponentWoCount);
                }
            }
        }


        /// <summary>
        /// Setting this to 0 does not clear HasChildComponents, and setting HasChildComponents does
        /// not change this count.
        /// </summary>
        public int ChildComponentCount
        {
            get
            {
                return base.Entity == null ? 0 : base.Entity.ChildComponentCount;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ChildComponentCount, value))
                    {
                        base.Entity.ChildComponentCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChildComponentCount);
                }
            }
        }


        /// <summary>
        /// Same int rule as the other counts: 0 without an entity, dirty only on a different value.
        /// </summary>
        public int SparesCount
        {
            get
            {
                return base.Entity == null ? 0 : base.Entity.SparesCount;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SparesCount, value))
                    {
                        base.Entity.SparesCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SparesCount);
                }
            }
        }


        /// <summary>
        /// Null without an entity; otherwise the entity's name is returned as is.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ComponentName;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ComponentName, value))
                    {
                        base.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }


        /// <summary>
        /// Free text; an unchanged code still raises a notification but skips
        /// AddConditionalIsDirty.
        /// </summary>
        public string ClassCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ClassCode;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ClassCode, value))
                    {
                        base.Entity.ClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClassCode);
                }
            }
        }


        /// <summary>
        /// Display text kept apart from PositionId, with the same write-through rules.
        /// </summary>
        public string Position
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Position;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Position, value))
                    {
                        base.Entity.Position = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Position);
                }
            }
        }


        /// <summary>
        /// Setting Designer does not change DesignerId.
        /// </summary>
        public string Designer
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Designer;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Designer, value))
                    {
                        base.Entity.Designer = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Designer);
                }
            }
        }


        /// <summary>
        /// Independent of ModelId; each is notified only for itself.
        /// </summary>
        public string Model
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Model;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Model, value))
                    {
                        base.Entity.Model = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Model);
                }
            }
        }


        public string MakerName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.MakerName;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MakerName, value))
                    {
                        base.Entity.MakerName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MakerName);
                }
            }
        }


        /// <summary>
        /// A missing entity reads as false, the same as an entity without children.
        /// </summary>
        public bool HasChildComponents
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasChildComponents;

            }
            set
            {
                if (base.Entity != null)
                {
                    // For a bool, false to true calls AddConditionalIsDirty; true over true only
                    // notifies.
                    if (!object.Equals(base.Entity.HasChildComponents, value))
                    {
                        base.Entity.HasChildComponents = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasChildComponents);
                }
            }
        }


        /// <summary>
        /// Kept apart from SparesCount; neither count is derived from the other here.
        /// </summary>
        public int ChildSparesCount
        {
            get
            {
                return base.Entity == null ? 0 : base.Entity.ChildSparesCount;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ChildSparesCount, value))
                    {
                        base.Entity.ChildSparesCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChildSparesCount);
                }
            }
        }


        /// <summary>
        /// This flag and the two that follow are separate booleans; setting one never changes
        /// another.
        /// </summary>
        public bool HasRunningHours
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasRunningHours;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasRunningHours, value))
                    {
                        base.Entity.HasRunningHours = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasRunningHours);
                }
            }
        }


        /// <summary>
        /// Reads false both with no entity and when the entity flag is false.
        /// </summary>
        public bool HasRevolutions
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasRevolutions;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasRevolutions, value))
                    {
                        base.Entity.HasRevolutions = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasRevolutions);
                }
            }
        }


        /// <summary>
        /// Same bool rules as the flags above: dropped without an entity, dirty only on a real
        /// change.
        /// </summary>
        public bool HasEvents
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasEvents;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasEvents, value))
                    {
                        base.Entity.HasEvents = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasEvents);
                }
            }
        }


        /// <summary>
        /// Named as the entity member is spelled, since the getter and setter forward to
        /// Entity.HasForcastAverages directly.
        /// </summary>
        public bool HasForcastAverages
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasForcastAverages;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasForcastAverages, value))
                    {
                        base.Entity.HasForcastAverages = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasForcastAverages);
                }
            }
        }


        /// <summary>
        /// Last entity property; null without an entity, and a write with no entity is discarded
        /// without notification.
        /// </summary>
        public string ComponentCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ComponentCode;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ComponentCode, value))
                    {
                        base.Entity.ComponentCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentCode);
                }
            }
        }
        #endregion
    }
}
