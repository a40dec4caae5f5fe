/*
 * Wraps an EntCatalogueItemDetails entity so a view can bind to its fields, with every property
 * reading from and writing to the object returned by Entity. The class declares no fields of its
 * own, so all data lives on that entity. Each setter runs the same steps in the same order. If
 * there is no entity, it does nothing. Otherwise it copies the value onto the entity and calls
 * AddConditionalIsDirty, but only when Object.Equals says the value differs. It then calls
 * RaisePropertyChanged, whether or not anything changed.
 */
using System;
using System.ComponentModel;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityCatalogue;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>Represents view model for the <see cref="EntCatalogueItemDetails"/> objects.</summary>
    public class EntCatalogueItemDetailsViewModel : BaseEntityWrapper<EntCatalogueItemDetails>
    {
        /// <summary>
        /// Passes the entity, the navigation context and isStartMarkingDirty to the base
        /// constructor, along with two fixed flags: false before isStartMarkingDirty and true after
        /// it. BaseEntityWrapper decides what those flags mean, so changing either one changes this
        /// view model's behaviour only through the base class.
        /// </summary>
        public EntCatalogueItemDetailsViewModel(EntCatalogueItemDetails entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so
        /// leaving out the flag behaves the same as passing true.
        /// </summary>
        public EntCatalogueItemDetailsViewModel(EntCatalogueItemDetails entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Gets or sets EchId for the current instance.</summary>
        public String EchId
        {
            // DebuggerStepThrough makes the debugger step over this getter instead of into it, and
            // every getter below carries it too. When Entity is null the getter returns null
            // instead of throwing, so a binding that reads before an entity is attached sees an
            // empty value.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EchId : null; }
            // When Entity is null the setter drops the value. Nothing is stored, no dirty mark is
            // added and no notification is raised, so a write made before an entity is attached is
            // lost.
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals on two strings compares them ordinally and case-sensitively,
                    // and it treats null and empty as different. So changing "abc" to "ABC", or
                    // null to "", counts as an edit and reaches the entity.
                    if (!Object.Equals(this.Entity.EchId, value))
                    {
                        this.Entity.EchId = value;
                        // Called only after the entity has really changed, so writing back the
                        // same value leaves dirty tracking alone. Moving this call outside the if
                        // would flag records whose values never changed.
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every write while an entity exists, even when the comparison found
                    // no change. Only the entity update and the dirty mark depend on the
                    // comparison. The property is passed as a lambda, not as a string.
                    this.RaisePropertyChanged(() => this.EchId);
                }
            }
        }
        /// <summary>Gets or sets EpiId for the current instance.</summary>
        public String EpiId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EpiId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Same comparison as EchId: the old and new identifiers must match exactly,
                    // including case, for the write to be skipped.
                    if (!Object.Equals(this.Entity.EpiId, value))
                    {
                        this.Entity.EpiId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EpiId);
                }
            }
        }
        /// <summary>Gets or sets EciId for the current instance.</summary>
        public String EciId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EciId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EciId, value))
                    {
                        this.Entity.EciId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EciId);
                }
            }
        }
        /// <summary>Gets or sets CatalogueName for the current instance.</summary>
        public String CatalogueName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CatalogueName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CatalogueName, value))
                    {
                        // The entity is updated before AddConditionalIsDirty and
                        // RaisePropertyChanged run. Anything those calls or notification handlers
                        // read through this property therefore already sees the new name.
                        this.Entity.CatalogueName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatalogueName);
                }
            }
        }
        /// <summary>Gets or sets PartName for the current instance.</summary>
        public String PartName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.PartName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PartName, value))
                    {
                        this.Entity.PartName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PartName);
                }
            }
        }
        /// <summary>Gets or sets MakerReferenceNumber for the current instance.</summary>
        public String MakerReferenceNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.MakerReferenceNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.MakerReferenceNumber, value))
                    {
                        this.Entity.MakerReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }
        /// <summary>Gets or sets DglId for the current instance.</summary>
        public String DglId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.DglId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DglId, value))
                    {
                        this.Entity.DglId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DglId);
                }
            }
        }
        /// <summary>Gets or sets DangerousGoodsDescription for the current instance.</summary>
        public String DangerousGoodsDescription
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.DangerousGoodsDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DangerousGoodsDescription, value))
                    {
                        this.Entity.DangerousGoodsDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DangerousGoodsDescription);
                }
            }
        }
        /// <summary>Gets or sets DrawingPosition for the current instance.</summary>
        public String DrawingPosition
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.DrawingPosition : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DrawingPosition, value))
                    {
                        this.Entity.DrawingPosition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }
        /// <summary>Gets or sets Description for the current instance.</summary>
        public String Description
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.Description : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }
        /// <summary>Gets or sets CertificateRequired for the current instance.</summary>
        public Nullable<Boolean> CertificateRequired
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CertificateRequired : default(Nullable<Boolean>); }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals boxes both nullable values, and an empty nullable boxes to
                    // null. So null against null is equal and the write is skipped. Null against
                    // false is a change: moving from unset to false stores false and marks the
                    // record dirty.
                    if (!Object.Equals(this.Entity.CertificateRequired, value))
                    {
                        this.Entity.CertificateRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CertificateRequired);
                }
            }
        }
        /// <summary>Gets or sets CertificateName for the current instance.</summary>
        public String CertificateName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CertificateName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CertificateName, value))
                    {
                        this.Entity.CertificateName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CertificateName);
                }
            }
        }
        /// <summary>Gets or sets HarmonizedNumber for the current instance.</summary>
        public String HarmonizedNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.HarmonizedNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.HarmonizedNumber, value))
                    {
                        this.Entity.HarmonizedNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HarmonizedNumber);
                }
            }
        }
        /// <summary>Gets or sets HarmonizedWeight for the current instance.</summary>
        public Nullable<Decimal> HarmonizedWeight
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.HarmonizedWeight : default(Nullable<Decimal>); }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by numeric value, not by scale. If the entity holds
                    // 2.5 and the view writes 2.50, Object.Equals returns true. The entity keeps
                    // 2.5 with its original scale and nothing is marked dirty.
                    if (!Object.Equals(this.Entity.HarmonizedWeight, value))
                    {
                        this.Entity.HarmonizedWeight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HarmonizedWeight);
                }
            }
        }
        /// <summary>Gets or sets UnitOfMeasurement for the current instance.</summary>
        public String UnitOfMeasurement
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.UnitOfMeasurement : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UnitOfMeasurement, value))
                    {
                        this.Entity.UnitOfMeasurement = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UnitOfMeasurement);
                }
            }
        }
        /// <summary>Gets or sets RequiredQuantity for the current instance.</summary>
        public Nullable<Int32> RequiredQuantity
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.RequiredQuantity : default(Nullable<Int32>); }
            set
            {
                if (this.Entity != null)
                {
                    // No range check is made here. Zero or negative quantities go to the entity
                    // exactly as given, and null against 0 counts as a change.
                    if (!Object.Equals(this.Entity.RequiredQuantity, value))
                    {
                        this.Entity.RequiredQuantity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RequiredQuantity);
                }
            }
        }
        /// <summary>Gets or sets UnitPrice for the current instance.</summary>
        public Nullable<Decimal> UnitPrice
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.UnitPrice : default(Nullable<Decimal>); }
            set
            {
                if (this.Entity != null)
                {
                    // Uses the same numeric decimal comparison as HarmonizedWeight: 10 and 10.00
                    // are equal, so only a different amount reaches the entity.
                    if (!Object.Equals(this.Entity.UnitPrice, value))
                    {
                        this.Entity.UnitPrice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UnitPrice);
                }
            }
        }
        /// <summary>Gets or sets BaseUnitCost for the current instance.</summary>
        public Nullable<Decimal> BaseUnitCost
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.BaseUnitCost : default(Nullable<Decimal>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BaseUnitCost, value))
                    {
                        this.Entity.BaseUnitCost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BaseUnitCost);
                }
            }
        }
        /// <summary>Gets or sets IsDeleted for the current instance.</summary>
        public Nullable<Boolean> IsDeleted
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.IsDeleted : default(Nullable<Boolean>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        // This flag goes through the same compare, store and mark-dirty path as
                        // every other field. Nothing in this class removes or hides the item when
                        // it is set.
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>Gets or sets IsDangerousGoods for the current instance.</summary>
        public Nullable<Boolean> IsDangerousGoods
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.IsDangerousGoods : default(Nullable<Boolean>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDangerousGoods, value))
                    {
                        this.Entity.IsDangerousGoods = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        }
        /// <summary>Gets or sets SupplierId for the current instance.</summary>
        public String SupplierId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.SupplierId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SupplierId, value))
                    {
                        this.Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierId);
                }
            }
        }
        /// <summary>Gets or sets CurrencyId for the current instance.</summary>
        public String CurrencyId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }
        /// <summary>Gets or sets ComponentName for the current instance.</summary>
        public String ComponentName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.ComponentName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        /// <summary>Gets or sets MinOrderQuantity for the current instance.</summary>
        public Nullable<Int32> MinOrderQuantity
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.MinOrderQuantity : default(Nullable<Int32>); }
            set
            {
                if (this.Entity != null)
                {
                    // MinOrderQuantity and RequiredQuantity are stored independently. Neither
                    // setter checks one value against the other.
                    if (!Object.Equals(this.Entity.MinOrderQuantity, value))
                    {
                        this.Entity.MinOrderQuantity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MinOrderQuantity);
                }
            }
        }
        /// <summary>Gets or sets EttId for the current instance.</summary>
        public String EttId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EttId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EttId, value))
                    {
                        this.Entity.EttId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EttId);
                }
            }
        }
        /// <summary>Gets or sets CloudDocumentStatus for the current instance.</summary>
        public Nullable<Int32> CloudDocumentStatus
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CloudDocumentStatus : default(Nullable<Int32>); }
            set
            {
                if (this.Entity != null)
                {
                    // CloudDocumentStatus is nullable. With no entity it reads null, unlike
                    // SectionCloudDocumentStatus further down, which falls back to 0.
                    if (!Object.Equals(this.Entity.CloudDocumentStatus, value))
                    {
                        this.Entity.CloudDocumentStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CloudDocumentStatus);
                }
            }
        }
        /// <summary>Gets or sets UnitCost for the current instance.</summary>
        public String UnitCost
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.UnitCost : null; }
            set
            {
                if (this.Entity != null)
                {
                    // UnitCost is a String on the entity, unlike the decimal BaseUnitCost and
                    // UnitPrice, so its comparison is textual. "10" and "10.0" are different, and
                    // changing one to the other marks the record dirty.
                    if (!Object.Equals(this.Entity.UnitCost, value))
                    {
                        this.Entity.UnitCost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UnitCost);
                }
            }
        }
        /// <summary>Gets or sets ParentSectionName for the current instance.</summary>
        public String ParentSectionName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.ParentSectionName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ParentSectionName, value))
                    {
                        this.Entity.ParentSectionName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentSectionName);
                }
            }
        }
        /// <summary>Gets or sets ParentSectionId for the current instance.</summary>
        public String ParentSectionId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.ParentSectionId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The section identifiers and names are stored separately. Setting
                    // ParentSectionId does not update ParentSectionName, or the other way round.
                    if (!Object.Equals(this.Entity.ParentSectionId, value))
                    {
                        this.Entity.ParentSectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentSectionId);
                }
            }
        }
        /// <summary>Gets or sets SectionId for the current instance.</summary>
        public String SectionId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.SectionId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SectionId, value))
                    {
                        this.Entity.SectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SectionId);
                }
            }
        }
        /// <summary>Gets or sets SectionName for the current instance.</summary>
        public String SectionName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.SectionName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SectionName, value))
                    {
                        this.Entity.SectionName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SectionName);
                }
            }
        }
        /// <summary>Gets or sets SectionDocumentId for the current instance.</summary>
        public String SectionDocumentId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.SectionDocumentId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SectionDocumentId, value))
                    {
                        this.Entity.SectionDocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SectionDocumentId);
                }
            }
        }
        /// <summary>Gets or sets SectionCloudDocumentStatus for the current instance.</summary>
        public Int32 SectionCloudDocumentStatus
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.SectionCloudDocumentStatus : default(Int32); }
            set
            {
                if (this.Entity != null)
                {
                    // Both Int32 values are boxed and compared by number, so writing 3 over 3
                    // skips the entity update but still raises the notification below.
                    if (!Object.Equals(this.Entity.SectionCloudDocumentStatus, value))
                    {
                        this.Entity.SectionCloudDocumentStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SectionCloudDocumentStatus);
                }
            }
        }
        /// <summary>Gets or sets IsDiscontinued for the current instance.</summary>
        public Boolean IsDiscontinued
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.IsDiscontinued : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDiscontinued, value))
                    {
                        this.Entity.IsDiscontinued = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDiscontinued);
                }
            }
        }
        /// <summary>Gets or sets PackSize for the current instance.</summary>
        public Nullable<Decimal> PackSize
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.PackSize : default(Nullable<Decimal>); }
            set
            {
                if (this.Entity != null)
                {
                    // PackSize and PackSizeUnit are stored independently. Changing one does not
                    // touch the other, and each change marks the record dirty on its own.
                    if (!Object.Equals(this.Entity.PackSize, value))
                    {
                        this.Entity.PackSize = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PackSize);
                }
            }
        }
        /// <summary>Gets or sets PackSizeUnit for the current instance.</summary>
        public String PackSizeUnit
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.PackSizeUnit : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PackSizeUnit, value))
                    {
                        this.Entity.PackSizeUnit = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PackSizeUnit);
                }
            }
        }
        /// <summary>Gets or sets EanNo for the current instance.</summary>
        public String EanNo
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EanNo : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EanNo, value))
                    {
                        this.Entity.EanNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EanNo);
                }
            }
        }
        /// <summary>Gets or sets EppRob for the current instance.</summary>
        public Nullable<Int32> EppRob
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EppRob : default(Nullable<Int32>); }
            set
            {
                if (this.Entity != null)
                {
                    // Like the other nullable integers, null and 0 are distinct here. Setting 0
                    // over an unset value stores it and marks the record dirty.
                    if (!Object.Equals(this.Entity.EppRob, value))
                    {
                        this.Entity.EppRob = value;
                        this.AddConditionalIsDirty();
                    }
                    // The last property in this class. Any field added to the wrapper should
                    // follow the same order: check for an entity, compare, store, mark dirty, then
                    // notify.
                    this.RaisePropertyChanged(() => this.EppRob);
                }
            }
        }
    }
}
