/*
 * Exposes the fields of a HierarchyExplorerMappingDetail entity as bindable properties that read
 * from and write straight through to the Entity held by the BaseEntityWrapper base. No values are
 * stored here, so every property reflects whatever entity is currently wrapped. Getters tolerate a
 * missing entity, returning null for strings and false for the two bools. Each setter is ignored
 * while Entity is null. Otherwise it writes the value, calls AddConditionalIsDirty only when the
 * value actually differs, and raises a property-change notification either way.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBased
{
    public class HierarchyExplorerMappingDetailViewModel : BaseEntityWrapper<HierarchyExplorerMappingDetail>
    {
        /// <summary>
        /// Typical of every property below: the getter's null-conditional access returns null
        /// rather than throwing when no entity is wrapped.
        /// </summary>
        public string HemId
        {
            get
            {
                return this.Entity?.HemId;
            }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised,
                // so a bound control keeps showing its own value.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal but null and "" as different, so
                    // changing null to "" still counts as a change and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.HemId, value))
                    {
                        this.Entity.HemId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged; for example, setting HemId to "A"
                    // when it is already "A" skips the dirty call but still notifies bindings.
                    this.RaisePropertyChanged<string>(() => HemId);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern as HemId: it writes to the entity and calls the dirty hook
        /// only when the value differs.
        /// </summary>
        public string SourceIdReference
        {
            get
            {
                return this.Entity?.SourceIdReference;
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
                    this.RaisePropertyChanged<string>(() => SourceIdReference);
                }
            }
        }
        /// <summary>
        /// Follows the HemId rules, including the silent no-op when Entity is null.
        /// </summary>
        public string SourceId
        {
            get
            {
                return this.Entity?.SourceId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => SourceId);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern; comparison is ordinal string equality, so case-only edits
        /// count as changes.
        /// </summary>
        public string PgrId
        {
            get
            {
                return this.Entity?.PgrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PgrId);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern as the other string properties.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity?.PtrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PtrId);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                // Reports false when no entity is wrapped, so bindings cannot tell a missing
                // entity from a record that is not deleted.
                return this.Entity?.IsDeleted ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed here, and object.Equals compares their values, so
                    // writing the current flag again does not call the dirty hook.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern as the other string properties.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return this.Entity?.ComponentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; an unchanged value only raises the notification.
        /// </summary>
        public string Maker
        {
            get
            {
                return this.Entity?.Maker;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Maker, value))
                    {
                        this.Entity.Maker = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Maker);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern as the other string properties.
        /// </summary>
        public string Model
        {
            get
            {
                return this.Entity?.Model;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Model, value))
                    {
                        this.Entity.Model = value;
                        this.AddConditionalIsDirty();
                    }
                    // The lambda yields the property name for the notification, so renaming the
                    // property keeps the notification in step.
                    this.RaisePropertyChanged<string>(() => this.Model);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern as the other string properties.
        /// </summary>
        public string Designer
        {
            get
            {
                return this.Entity?.Designer;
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
                    this.RaisePropertyChanged<string>(() => Designer);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern; the value is stored as text without any validation.
        /// </summary>
        public string Position
        {
            get
            {
                return this.Entity?.Position;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Position, value))
                    {
                        this.Entity.Position = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Position);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern as the other string properties.
        /// </summary>
        public string SystemArea
        {
            get
            {
                return this.Entity?.SystemArea;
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
                    this.RaisePropertyChanged<string>(() => SystemArea);
                }
            }
        }
        public bool IsCritical
        {
            get
            {
                // Like IsDeleted, it falls back to false when Entity is null.
                return this.Entity?.IsCritical ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern; the value is written to the entity as given, with no trimming
        /// or normalisation.
        /// </summary>
        public string ClassCode
        {
            get
            {
                return this.Entity?.ClassCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClassCode, value))
                    {
                        this.Entity.ClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    // Like every setter here, it notifies only after the entity has been updated,
                    // so handlers that read ClassCode see the new value.
                    this.RaisePropertyChanged<string>(() => ClassCode);
                }
            }
        }
    }
}
