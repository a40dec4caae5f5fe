/*
 * Exposes each field of a spare part details entity as a bindable property that reads and writes
 * straight through to the entity held by the base wrapper, with no local copy. Each setter
 * compares the stored value with the new one using static object Equals, and only on a real change
 * writes it and calls AddConditionalIsDirty. It then raises PropertyChanged whether or not
 * anything changed. Sixteen properties follow this one pattern: fourteen strings and two booleans.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps the spare part details entity; every field reads null or false until an entity is
    /// attached, and writes made before that are dropped.
    /// </summary>
    public class PTOMPartDetailsViewModel : BaseEntityWrapper<PTOMPartDetails>
    {
        /// <summary>
        /// The second base flag is the one the category wrapper in this module exposes as
        /// isStartMarkingDirty; here it is fixed to true, so callers cannot build this part wrapper
        /// with that flag off.
        /// </summary>
        public PTOMPartDetailsViewModel(PTOMPartDetails entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// The change test uses ordinal string equality, so an empty string and null count as
        /// different values and either change marks the part dirty.
        /// </summary>
        public string TOMVesInventoryEquipmentId
        {
            get
            {
                // The value is read from the entity on every get, so code that writes the entity
                // directly is seen on the next read, but no notification is raised for such
                // writes.
                return this.Entity != null ? this.Entity.TOMVesInventoryEquipmentId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Static Equals returns true for two nulls and compares strings by content, so
                    // setting "P-100" over "P-100" skips the write and the dirty call.
                    if (!Equals(this.Entity.TOMVesInventoryEquipmentId, value))
                    {
                        // The entity already holds the new value by the time AddConditionalIsDirty
                        // runs, because the write comes first.
                        this.Entity.TOMVesInventoryEquipmentId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality branch, so it fires on every set
                    // while an entity is attached, including sets that change nothing.
                    this.RaisePropertyChanged(() => TOMVesInventoryEquipmentId);
                }
            }
        }
        public string TimId
        {
            get
            {
                return this.Entity != null ? this.Entity.TimId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Trace: setting TimId to "A1" twice writes and calls AddConditionalIsDirty
                    // once, and raises the notification twice.
                    if (!Equals(this.Entity.TimId, value))
                    {
                        this.Entity.TimId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TimId);
                }
            }
        }
        /// <summary>
        /// The identifier and its display name (CategoryName) are separate fields with no link
        /// between them here, so a caller changing one has to set the other itself.
        /// </summary>
        public string CategoryId
        {
            get
            {
                return this.Entity != null ? this.Entity.CategoryId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Changing CategoryId alone leaves CategoryName as it was on the entity, since
                    // this setter writes only its own field.
                    if (!Equals(this.Entity.CategoryId, value))
                    {
                        this.Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        /// <summary>
        /// Kept apart from TypeName the same way as CategoryId and CategoryName; nothing here keeps
        /// them consistent.
        /// </summary>
        public string TypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.TypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // TypeId is written on its own; TypeName and IsTypeLocked stay as they were.
                    if (!Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TypeId);
                }
            }
        }
        public string VaiId
        {
            get
            {
                return this.Entity != null ? this.Entity.VaiId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Trace: with VaiId null, setting "" counts as a change and marks dirty;
                    // setting null again afterwards is another change.
                    if (!Equals(this.Entity.VaiId, value))
                    {
                        this.Entity.VaiId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VaiId);
                }
            }
        }
        /// <summary>
        /// Paired with SystemAreaName in the same way, and neither setter touches the other.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return this.Entity != null ? this.Entity.SystemAreaId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemAreaId, value))
                    {
                        // Only SystemAreaId is written here; SystemAreaName keeps its old text
                        // until its own setter runs.
                        this.Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public string CategoryName
        {
            get
            {
                return this.Entity != null ? this.Entity.CategoryName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda form names the property at compile time, so renaming CategoryName
                    // keeps the notification in step with it.
                    this.RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        public string TypeName
        {
            get
            {
                return this.Entity != null ? this.Entity.TypeName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TypeName, value))
                    {
                        this.Entity.TypeName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TypeName);
                }
            }
        }
        public string SystemAreaName
        {
            get
            {
                return this.Entity != null ? this.Entity.SystemAreaName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemAreaName, value))
                    {
                        this.Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }
        public string PartName
        {
            get
            {
                // A detached wrapper and an entity whose PartName is null both read as null, so a
                // caller cannot tell them apart through this getter.
                return this.Entity != null ? this.Entity.PartName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PartName, value))
                    {
                        this.Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string PlateSheetNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.PlateSheetNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No trimming is done, so " 12" and "12" are different values and switching
                    // between them marks the part dirty.
                    if (!Equals(this.Entity.PlateSheetNumber, value))
                    {
                        this.Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.MakerReferenceNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MakerReferenceNumber, value))
                    {
                        // The reference number is stored exactly as given; format and length are
                        // not checked here.
                        this.Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get
            {
                return this.Entity != null ? this.Entity.DrawingPosition : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DrawingPosition, value))
                    {
                        // The drawing position is kept as free text and not parsed, so "3" and
                        // "03" are distinct values.
                        this.Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public string Unit
        {
            get
            {
                return this.Entity != null ? this.Entity.Unit : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Unit is compared by exact characters, so "pcs" replacing "PCS" counts as a
                    // change.
                    if (!Equals(this.Entity.Unit, value))
                    {
                        this.Entity.Unit = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Unit);
                }
            }
        }
        /// <summary>
        /// This flag only stores the value; the CategoryId and CategoryName setters above still
        /// accept changes while it is true.
        /// </summary>
        public bool IsCategoryLocked
        {
            get
            {
                // A detached wrapper reads as unlocked, because the fallback for this flag is
                // false.
                return this.Entity != null ? this.Entity.IsCategoryLocked : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Equals boxes both booleans and compares their values, so setting true over
                    // true leaves the part clean.
                    if (!Equals(this.Entity.IsCategoryLocked, value))
                    {
                        this.Entity.IsCategoryLocked = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCategoryLocked);
                }
            }
        }
        /// <summary>
        /// Like IsCategoryLocked, it is only stored here, and the type setters do not check it.
        /// </summary>
        public bool IsTypeLocked
        {
            get
            {
                return this.Entity != null ? this.Entity.IsTypeLocked : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Trace: toggling IsTypeLocked from false to true and back calls
                    // AddConditionalIsDirty twice, and nothing here restores a clean state even
                    // though the entity ends where it started.
                    if (!Equals(this.Entity.IsTypeLocked, value))
                    {
                        this.Entity.IsTypeLocked = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsTypeLocked);
                }
            }
        }
        /// <summary>
        /// Plain string with the same null-without-entity rule as the other part fields.
        /// </summary>
        public string Maker
        {
            get
            {
                return this.Entity != null ? this.Entity.Maker : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Maker is the last field and uses the same rules: it is written only on a
                    // real change, and a notification is raised on every set while an entity is
                    // attached.
                    if (!Equals(this.Entity.Maker, value))
                    {
                        this.Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Maker);
                }
            }
        }
    }
}
