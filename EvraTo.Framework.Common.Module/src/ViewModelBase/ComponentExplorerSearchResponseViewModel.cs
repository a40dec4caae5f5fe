/*
 * Wraps a ComponentExplorerSearchResponse entity as a bindable view model whose entity properties
 * read from and write into the entity held by the base class. Every getter returns null or false
 * when no entity is attached, and every setter then discards the value. When an entity is present,
 * a setter writes the new value into the entity and calls AddConditionalIsDirty only if
 * object.Equals finds the value changed. It then calls RaisePropertyChanged whether or not
 * anything changed. The entity properties keep no copy of their own, so the wrapped entity holds
 * the only copy of the data.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity, AddConditionalIsDirty and RaisePropertyChanged come from BaseEntityWrapper; each
    /// property in the region below is a pass-through over the same-named member of the wrapped
    /// search response.
    /// </summary>
    public class ComponentExplorerSearchResponseViewModel : BaseEntityWrapper<ComponentExplorerSearchResponse>
    {

        private Boolean _isSelected;


        #region Entity Property
        public string VesselId
        {
            get
            {
                // Returning null when no entity is attached lets bindings read the property before
                // an entity is set, instead of failing on a null Entity.
                return base.Entity == null ? null : base.Entity.VesselId;

            }
            set
            {
                // With no entity the assignment is silently dropped: nothing is stored,
                // AddConditionalIsDirty is not called and no change notification is raised.
                if (base.Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning "A" over "A", or null over null, skips the dirty step.
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        // Reached only on a real change, so AddConditionalIsDirty is not called
                        // for assignments that repeat the current value.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, as long as an entity exists; the
                    // entity is written first, so a listener that reads VesselId here gets the new
                    // value.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }


        /// <summary>
        /// Independent of VesselId: setting either one never touches the other, so keeping an id
        /// and its display name consistent is up to the caller.
        /// </summary>
        public string VesselName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VesselName;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselName, value))
                    {
                        base.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }


        /// <summary>
        /// Same pattern as the properties above: null without an entity, and a dirty call only when
        /// the string actually differs.
        /// </summary>
        public string PtrId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PtrId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PtrId, value))
                    {
                        base.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }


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
        /// Stored as a plain string; nothing here checks that it matches another row's PtrId or
        /// that it differs from this row's own PtrId.
        /// </summary>
        public string PtrParentId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PtrParentId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PtrParentId, value))
                    {
                        base.Entity.PtrParentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrParentId);
                }
            }
        }


        /// <summary>
        /// Changing SystemAreaId leaves SystemAreaName as it was; each setter writes only its own
        /// entity member and notifies only its own property.
        /// </summary>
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


        public string SystemAreaName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SystemAreaName;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SystemAreaName, value))
                    {
                        base.Entity.SystemAreaName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemAreaName);
                }
            }
        }


        /// <summary>
        /// A missing entity reads as false, the same as an inactive one, so false alone does not
        /// show whether an entity is attached.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsActive;

            }
            set
            {
                if (base.Entity != null)
                {
                    // For a bool both sides are boxed and compared by value: going from false to
                    // true calls AddConditionalIsDirty, while assigning true over true does not.
                    if (!object.Equals(base.Entity.IsActive, value))
                    {
                        base.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }


        /// <summary>
        /// Example: with an entity whose IsCritical is false, setting true writes the entity, calls
        /// AddConditionalIsDirty, then notifies; setting true again only notifies.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsCritical;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsCritical, value))
                    {
                        base.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }


        /// <summary>
        /// Paired by name with Designer but set separately; assigning a new id does not refresh or
        /// clear the Designer text.
        /// </summary>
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
        /// Same write-through rule as DesignerId: MakerName keeps its old value until it is set on
        /// its own.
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
        /// Null when no entity is attached; otherwise the entity's TypeId is returned unchanged.
        /// </summary>
        public string TypeId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.TypeId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.TypeId, value))
                    {
                        base.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TypeId);
                }
            }
        }


        /// <summary>
        /// Setting ModelType does not alter TypeId; the two are stored and notified independently.
        /// </summary>
        public string ModelType
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ModelType;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ModelType, value))
                    {
                        base.Entity.ModelType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ModelType);
                }
            }
        }


        /// <summary>
        /// Free text with no format check; any string, including empty or null, is stored as given
        /// once an entity is attached.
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
        /// An unchanged code still raises a property change but skips AddConditionalIsDirty.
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
        /// The three counter flags are separate booleans; setting one never changes the other two.
        /// </summary>
        public bool HasRunningHoursCounter
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasRunningHoursCounter;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasRunningHoursCounter, value))
                    {
                        base.Entity.HasRunningHoursCounter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasRunningHoursCounter);
                }
            }
        }


        /// <summary>
        /// Reads false both when no entity is attached and when the entity flag is false.
        /// </summary>
        public bool HasRevolutionCounter
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasRevolutionCounter;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasRevolutionCounter, value))
                    {
                        base.Entity.HasRevolutionCounter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasRevolutionCounter);
                }
            }
        }


        /// <summary>
        /// Last of the counter flags; the same rules apply: dropped without an entity, dirty only
        /// on a real change.
        /// </summary>
        public bool HasEventsCounter
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasEventsCounter;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.HasEventsCounter, value))
                    {
                        base.Entity.HasEventsCounter = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notifies only HasEventsCounter; the other counter flags are not re-announced
                    // when this one changes.
                    this.RaisePropertyChanged(() => this.HasEventsCounter);
                }
            }
        }

        #endregion
    }
}
