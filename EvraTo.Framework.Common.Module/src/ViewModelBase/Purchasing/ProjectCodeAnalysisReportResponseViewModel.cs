/*
 * Wraps a purchase-order report row (the wrapped Entity) for binding. Nullable date and amount
 * properties read from the entity and write back to it. Read-only properties turn those values
 * into short-date strings, parsed enums and a KPI colour. Each setter changes the entity only when
 * one exists and the value differs, and calls AddConditionalIsDirty only on a real change. It
 * raises the change notice even when the value is the same. The derived properties are recomputed
 * on every read from the current entity values; nothing is cached.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class ProjectCodeAnalysisReportResponseViewModel : BaseEntityWrapper<ProjectCodeAnalysisReportResponse>
    {
        /// <summary>
        /// Gives OrdAuthDate in the current culture's short date pattern, or null when no date is
        /// set; the other Filter properties follow the same rule for their own dates.
        /// </summary>
        public String OrdAuthDateFilter
        {
            get
            {
                if (OrdAuthDate.HasValue)
                    return OrdAuthDate.Value.ToShortDateString();
                return null;
            }
        }

        public String EnteredDateFilter
        {
            get
            {
                if (EnteredDate.HasValue)
                    return EnteredDate.Value.ToShortDateString();
                return null;
            }
        }

        public String OrdDateFilter
        {
            get
            {
                if (OrdDate.HasValue)
                    return OrdDate.Value.ToShortDateString();
                return null;
            }
        }

        public String DeliveryDateFilter
        {
            get
            {
                if (DeliveryDate.HasValue)
                    return DeliveryDate.Value.ToShortDateString();
                return null;
            }
        }

        public String OrdReceiveDateFilter
        {
            get
            {
                if (OrdReceiveDate.HasValue)
                    return OrdReceiveDate.Value.ToShortDateString();
                return null;
            }
        }

        /// <summary>
        /// Status only decides whether a colour is given, so with no status the result is KPINone
        /// even for an emergency order. With a status and Priority Emergency the result is
        /// KPIStopped; with a status and any other priority, or none, it is KPINormal.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                if (Status.HasValue)
                {
                    if (Priority == PurchaseOrderPriority.Emergency)
                        return KPI.KPIStopped;
                    return KPI.KPINormal;
                }
                return KPI.KPINone;
            }
        }

        public PurchaseOrderPriority? Priority
        {
            get
            {
                // Enum.Parse matches OrdPriority against PurchaseOrderPriority and throws
                // ArgumentException when the text matches no member, so a bad priority surfaces as
                // an exception on read rather than as null.
                if (this.OrdPriority != null)
                {
                    PurchaseOrderPriority priority = (PurchaseOrderPriority)(Enum.Parse(typeof(PurchaseOrderPriority), this.OrdPriority));
                    return priority;
                }
                return null;
            }
        }

        public PurchaseOrderStatus? Status
        {
            get
            {
                // OrdStatus is first passed through EnumsHelper.GetEnumItemFromKeyValue and that
                // result is then parsed by Enum.Parse. A null OrdStatus gives null, which makes
                // OrderStatusColor return KPINone.
                return (this.OrdStatus != null) ? (PurchaseOrderStatus?)(Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), this.OrdStatus))) : null;
            }
        }

        public DateTime? EnteredDate
        {
            // With no wrapped entity the getter returns null instead of throwing.
            get { return Entity == null ? default(DateTime?) : Entity.EnteredDate; }
            set
            {
                // Without an entity the assignment is dropped and no change notice is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares boxed values, so
                    // assigning the date already held skips AddConditionalIsDirty.
                    if (!object.Equals(Entity.EnteredDate, value))
                    {
                        Entity.EnteredDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after any assignment while an entity exists, even an unchanged one;
                    // the remaining dates and amounts repeat this pattern.
                    RaisePropertyChanged(() => EnteredDate);
                }
            }
        }       
       
        
        public DateTime? OrdAuthDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.OrdAuthDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdAuthDate, value))
                    {
                        Entity.OrdAuthDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAuthDate);
                }
            }
        }       
        
        public DateTime? OrdDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.OrdDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdDate, value))
                    {
                        Entity.OrdDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDate);
                }
            }
        }       
        
        public DateTime? OrdReceiveDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.OrdReceiveDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdReceiveDate, value))
                    {
                        Entity.OrdReceiveDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdReceiveDate);
                }
            }
        }       
        
        public DateTime? DeliveryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }       
        
        public decimal? OrdAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.OrdAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdAmount, value))
                    {
                        Entity.OrdAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmount);
                }
            }
        }       
        
        /// <summary>
        /// OrdAmountBase is stored apart from OrdAmount; setting one does not change the other
        /// here.
        /// </summary>
        public decimal? OrdAmountBase
        {
            get { return Entity == null ? default(decimal?) : Entity.OrdAmountBase; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdAmountBase, value))
                    {
                        Entity.OrdAmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmountBase);
                }
            }
        }       
    }    
}
