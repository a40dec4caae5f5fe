/*
 * Exposes one hierarchy mapping detail entity to a view as bindable properties, with every read
 * and write going straight through to that entity. This class declares no fields of its own, so
 * the wrapped entity is the only state. Each setter follows the same order. It does nothing if
 * there is no entity. Otherwise it compares the new value with the stored one using object.Equals,
 * and only on a difference writes the field and calls AddConditionalIsDirty. It then raises a
 * change notification for the property. All three constructors route to the base wrapper.
 */
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one hierarchy mapping row. Flags and text fields write straight into the entity, and a
    /// real change marks the wrapper dirty.
    /// </summary>
    public class HierarchyExplorerMappingDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail>
    {
        #region Constructors

        /// <summary>
        /// Delegates to the three-argument constructor with isStartMarkingDirty set to true, so
        /// passing only an entity and context behaves like passing true explicitly.
        /// </summary>
        public HierarchyExplorerMappingDetailViewModel(EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the base's third argument;
        /// the final base argument is true in all three constructors.
        /// </summary>
        public HierarchyExplorerMappingDetailViewModel(EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds its own new entity instead of taking one, and is the only constructor that passes
        /// true as the base's third argument.
        /// </summary>
        public HierarchyExplorerMappingDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        #endregion

        #region public Property
        /// <summary>
        /// With no entity, reads give null or false and writes are dropped without notifying the
        /// view.
        /// </summary>
        public string HemId
        {
            get
            {
                // default(string) is null, so a missing entity and an entity whose HemId is null
                // read the same to a caller.
                return (this.Entity != null) ? this.Entity.HemId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats null and empty as different values: changing null to ""
                    // writes the field and marks dirty, while assigning "X" over "X" skips both
                    // steps.
                    if (!object.Equals(this.Entity.HemId, value))
                    {
                        this.Entity.HemId = value;
                        // Runs only after the entity already holds the new value, and never for a
                        // same-value assignment.
                        this.AddConditionalIsDirty();
                    }
                    // Raised inside the entity check but outside the equality check, so a
                    // same-value assignment still notifies while a missing entity never does.
                    this.RaisePropertyChanged(() => this.HemId);
                }
            }
        }
        public string SourceIdReference
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SourceIdReference : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceIdReference, value))
                    {
                        this.Entity.SourceIdReference = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SourceIdReference);
                }
            }
        }
        public string SourceId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SourceId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceId, value))
                    {
                        // Writing SourceId leaves SourceIdReference untouched; the two fields are
                        // stored and compared independently.
                        this.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SourceId);
                }
            }
        }
        public string PgrId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.PgrId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        // Each property writes only its own entity field and notifies only for
                        // itself, so changing PgrId raises no notification for any other property.
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        public string PtrId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.PtrId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        // Setting PtrId from "A" to "B" writes "B", calls AddConditionalIsDirty
                        // once and then notifies; assigning "B" a second time only notifies.
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        /// <summary>
        /// The flag only changes the entity field. The row stays in the entity, so later processing
        /// decides what a deleted mapping means.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // A missing entity reads as not deleted.
                return (this.Entity != null) ? this.Entity.IsDeleted : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The bools are boxed for object.Equals but compare by value, so only a real
                    // true/false flip counts as a change.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notifies even when the value is unchanged, so a checkbox bound here resyncs
                    // after a toggle that was rejected.
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return (this.Entity != null) ? this.Entity.ComponentName : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    // No trimming is done, so "Pump" and "Pump " count as different values and
                    // mark the row dirty.
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        public string Maker
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Maker : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Maker, value))
                    {
                        // No validation or length check is applied here; any string, null
                        // included, is stored as given.
                        this.Entity.Maker = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Maker);
                }
            }
        }
        public string Model
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Model : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Model, value))
                    {
                        // Assigning null over a non-null Model counts as a change, clears the
                        // field on the entity and marks dirty.
                        this.Entity.Model = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Model);
                }
            }
        }
        public string Designer
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Designer : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Designer, value))
                    {
                        this.Entity.Designer = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Designer);
                }
            }
        }
        public string Position
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Position : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Position, value))
                    {
                        // Position is held and compared as text, so "01" and "1" are different
                        // values and switching between them marks dirty.
                        this.Entity.Position = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Position);
                }
            }
        }
        public string SystemArea
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SystemArea : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SystemArea, value))
                    {
                        this.Entity.SystemArea = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemArea);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as false, so the view cannot tell a non-critical item from an
        /// absent one.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return (this.Entity != null) ? this.Entity.IsCritical : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Setting false on an entity that already holds false neither writes nor marks
                    // dirty, but the notification below still fires.
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }
        /// <summary>
        /// Text comparison uses ordinal string equality, so a change in letter case alone marks the
        /// row dirty.
        /// </summary>
        public string ClassCode
        {
            get
            {
                return (this.Entity != null) ? this.Entity.ClassCode : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClassCode, value))
                    {
                        // The value is stored exactly as received; no case or whitespace
                        // normalization happens before the write.
                        this.Entity.ClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClassCode);
                }
            }
        }
        #endregion
    }
}
