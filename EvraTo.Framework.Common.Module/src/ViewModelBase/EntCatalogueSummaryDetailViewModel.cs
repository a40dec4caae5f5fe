/*
 * Wraps an EntCatalogueSummaryDetail entity so its name, type, validity dates and audit fields can
 * be bound. Each getter reads from Entity and falls back to null or a default when there is no
 * entity. Each setter writes to the entity and calls AddConditionalIsDirty only when Object.Equals
 * reports a difference. It then raises a change notification whenever an entity exists. No
 * constructor is declared, so C#'s default parameterless constructor is used.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityCatalogue;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>Represents view model for the <see cref="EntCatalogueSummaryDetail"/> objects.</summary>
    public class EntCatalogueSummaryDetailViewModel : BaseEntityWrapper<EntCatalogueSummaryDetail>
    {
        /// <summary>Gets or sets Name for the current instance.</summary>
        public String Name
        {
            // Returns null with no entity attached, so a bound label shows nothing instead of
            // failing.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.Name : null; }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive. Renaming "pump" to
                    // "Pump" counts as a change and marks the record dirty.
                    if (!Object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }
        /// <summary>Gets or sets EchId for the current instance.</summary>
        public String EchId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EchId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EchId, value))
                    {
                        this.Entity.EchId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EchId);
                }
            }
        }
        /// <summary>Gets or sets UpdatedBy for the current instance.</summary>
        public String UpdatedBy
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.UpdatedBy : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Nothing in this class fills in UpdatedBy or UpdatedOn automatically. They
                    // change only when a caller assigns them, and that assignment itself marks the
                    // record dirty like any user edit.
                    if (!Object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        /// <summary>Gets or sets IsActive for the current instance.</summary>
        public Boolean IsActive
        {
            // IsActive is a plain Boolean, so with no entity it reads false, the same as an
            // inactive entry.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.IsActive : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
        /// <summary>Gets or sets UpdatedOn for the current instance.</summary>
        public Nullable<DateTime> UpdatedOn
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.UpdatedOn : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks only, ignoring Kind. If the entity
                    // holds 10:00 as UTC and the view writes 10:00 as Local, the values count as
                    // equal. The entity keeps its original Kind and nothing is marked dirty.
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        /// <summary>Gets or sets FromDate for the current instance.</summary>
        public Nullable<DateTime> FromDate
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.FromDate : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    // FromDate is stored on its own. No check keeps it on or before ToDate.
                    if (!Object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }
        /// <summary>Gets or sets ToDate for the current instance.</summary>
        public Nullable<DateTime> ToDate
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.ToDate : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    // ToDate is accepted even when it falls before FromDate. Each date goes
                    // through its own compare-and-store step.
                    if (!Object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        /// <summary>Gets or sets Type for the current instance.</summary>
        public String Type
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.Type : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }
        /// <summary>Gets or sets CatalogUrl for the current instance.</summary>
        public String CatalogUrl
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.CatalogUrl : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The URL is stored as plain text with no format check. Any string that
                    // differs from the current one, including an empty string, replaces it.
                    if (!Object.Equals(this.Entity.CatalogUrl, value))
                    {
                        this.Entity.CatalogUrl = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatalogUrl);
                }
            }
        }
        /// <summary>Gets or sets EquipmentName for the current instance.</summary>
        public String EquipmentName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.EquipmentName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EquipmentName, value))
                    {
                        this.Entity.EquipmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }
        /// <summary>Gets or sets TypeId for the current instance.</summary>
        public String TypeId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.Entity != null ? this.Entity.TypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // TypeId and Type are stored separately. Changing one does not update the
                    // other, so a caller that needs them to stay in step must set both.
                    if (!Object.Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    // As elsewhere, this notification is raised even when TypeId did not change,
                    // as long as an entity is attached.
                    this.RaisePropertyChanged(() => this.TypeId);
                }
            }
        }
    }
}
