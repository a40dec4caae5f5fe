/*
 * Wraps one order search result entity as a bindable row. Each property reads through to the
 * matching entity field and, when an entity is present, writes back to it. A write calls
 * AddConditionalIsDirty only on a real change, but raises the property's own change notice on
 * every assignment. Two computed properties at the end build a display label and a completeness
 * flag from the stored fields. They keep no state and are worked out again on every read.
 * Construction is the only setup step, and the two-argument constructor turns dirty marking on.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// One result row of an order search. It follows the same pattern as the other models: reads
    /// return null when no entity is set, and writes are ignored.
    /// </summary>
    public class EntityOrderSearchResponseViewModel : BaseEntityWrapper<EntityOrderSearchResponse>
    {
        /// <summary>
        /// Passes entity, context and isStartMarkingDirty to the base wrapper, with the other two
        /// base flags fixed at false and true for every row built here. Nothing here checks the
        /// entity; each property below guards its own access against a null entity.
        /// </summary>
        public EntityOrderSearchResponseViewModel(EntityOrderSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so
        /// callers that leave the flag out get true.
        /// </summary>
        public EntityOrderSearchResponseViewModel(EntityOrderSearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Properties
        /// <summary>
        /// Not used by the label or the completeness check at the end of the class, so a change
        /// here affects only this property's own notice and dirty state.
        /// </summary>
        public String OrderId
        {
            get
            {
                // Reading never touches the dirty state or raises a notice. It returns whatever
                // the entity holds, including empty or whitespace-only text.
                return this.Entity != null ? this.Entity.OrderId : null;
            }
            set
            {
                // With no entity the setter does nothing at all: the value is dropped, nothing is
                // marked dirty and no notice is raised. The same guard opens every setter in this
                // class.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by content, so writing "77" over an equal
                    // "77" counts as no change, and null over null is equal too. Case and
                    // whitespace still count: "77 " written over "77" is a change.
                    if (!object.Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;
                        // The dirty flag is only set when the value really changed. The change
                        // notice below is raised on every assignment.
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderId);
                }
            }
        }
        /// <summary>
        /// Supplies the left part of CoyIdAndOrderNumber. The label reads this property rather than
        /// the entity, so both share the same null handling.
        /// </summary>
        public String CoyId
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public String CoyName
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CoyName);
                }
            }
        }

        public String AccountCode
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        /// <summary>
        /// Supplies the right part of CoyIdAndOrderNumber. With CoyId "A1" and a null OrderNumber,
        /// the label reads "A1 - ".
        /// </summary>
        public String OrderNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// A separate field from OrderNumber, and only OrderNumber feeds the label.
        /// </summary>
        public String OrderName
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderName, value))
                    {
                        this.Entity.OrderName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderName);
                }
            }
        }
        /// <summary>
        /// One of the four fields that IsRequiredOrderDetailsNull checks. A value of "  " is stored
        /// and counts as a change here, yet that check still treats it as missing.
        /// </summary>
        public String StageId
        {
            get
            {
                return this.Entity != null ? this.Entity.StageId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StageId, value))
                    {
                        this.Entity.StageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StageId);
                }
            }
        }
        public String StageDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.StageDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Its content is never checked, so an empty description is accepted even when
                    // StageId holds a value.
                    if (!object.Equals(this.Entity.StageDescription, value))
                    {
                        this.Entity.StageDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StageDescription);
                }
            }
        }
        /// <summary>
        /// Also checked by IsRequiredOrderDetailsNull. This setter raises a notice only for
        /// StatusId and not for that flag, so the flag is brought up to date only when it is next
        /// read.
        /// </summary>
        public String StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public String StatusDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// TypeId and TypeDescription are set independently, so changing the id leaves the stored
        /// description as it was. The same holds for the stage, status and account code pairs.
        /// </summary>
        public String TypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.TypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TypeId);
                }
            }
        }
        public String TypeDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.TypeDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeDescription, value))
                    {
                        this.Entity.TypeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TypeDescription);
                }
            }
        }
        /// <summary>
        /// The fourth field checked by IsRequiredOrderDetailsNull, and the only one of the four
        /// with no description property in this class.
        /// </summary>
        public String OrderPriorityId
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderPriorityId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderPriorityId, value))
                    {
                        this.Entity.OrderPriorityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderPriorityId);
                }
            }
        }

        /// <summary>
        /// CompanyId and CompanyName are separate entity fields from CoyId and CoyName and are
        /// stored independently.
        /// </summary>
        public String CompanyId
        {
            get
            {
                return this.Entity != null ? this.Entity.CompanyId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyId, value))
                    {
                        this.Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public String CompanyName
        {
            get
            {
                return this.Entity != null ? this.Entity.CompanyName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Returns an empty DateTime? when no entity is set. Unlike the preview model, there is no
        /// combined display date here.
        /// </summary>
        public DateTime? OrderDate
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    // For DateTime? values, object.Equals compares the dates tick by tick. Writing
                    // 5 Mar 09:01 over 5 Mar 09:00 is a change, while two values with equal ticks
                    // but a different DateTimeKind count as equal. A null written over a null is
                    // also equal.
                    if (!object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        /// <summary>
        /// Compared and stored exactly like OrderDate. Nothing in this class relates the two dates
        /// or checks their order.
        /// </summary>
        public DateTime? RequisitionDate
        {
            get
            {
                return this.Entity != null ? this.Entity.RequisitionDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequisitionDate, value))
                    {
                        this.Entity.RequisitionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }

        /// <summary>
        /// Stored apart from AccountCode and not read by either computed property below.
        /// </summary>
        public String AccountCodeDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountCodeDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// Joins the two values with " - ". For example, CoyId "A1" and OrderNumber "77" give "A1 -
        /// 77". A null part becomes empty text, so with no entity the result is " - ". This
        /// property raises no change notice of its own when either part changes.
        /// </summary>
        public String CoyIdAndOrderNumber => CoyId + " - " + OrderNumber;

        /// <summary>
        /// True when any of stage, status, priority or type is null, empty or only whitespace. The
        /// description fields are not checked, and with no entity the result is true.
        /// </summary>
        public bool IsRequiredOrderDetailsNull => string.IsNullOrWhiteSpace(StageId) || string.IsNullOrWhiteSpace(StatusId) || string.IsNullOrWhiteSpace(OrderPriorityId) || string.IsNullOrWhiteSpace(TypeId);
        #endregion
    }
}
