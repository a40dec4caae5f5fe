/*
 * Presents an ExceptionInvoiceResponse for binding, exposing its incident, company, order, vessel,
 * supplier, office and invoice figures as properties that read from and write through to the
 * wrapped entity. Every setter follows the same order: it skips when there is no Entity, writes
 * and calls AddConditionalIsDirty only when Object.Equals reports a change, and then raises the
 * change notification for that property. The invoice amounts are stored side by side, and none of
 * them is computed from the others in this class.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Only one constructor is declared, so both an entity and a navigation context must be
    /// supplied to create this wrapper.
    /// </summary>
    public class ExceptionInvoiceResponseViewModel : BaseEntityWrapper<ExceptionInvoiceResponse>
    {
        /// <summary>
        /// Forwards the entity and context to BaseEntityWrapper with three flags fixed at false,
        /// true and true; what those flags switch is decided by the base.
        /// </summary>
        public ExceptionInvoiceResponseViewModel(ExceptionInvoiceResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        #region Properties

        /// <summary>
        /// A null Entity makes the getter return null and the setter a no-op, so edits made before
        /// an entity is present are dropped without error.
        /// </summary>
        public String IncId
        {
            get { return Entity == null ? null : Entity.IncId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IncId, value))
                    {
                        Entity.IncId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncId);
                }
            }
        }

        /// <summary>
        /// Strings are compared by content through Object.Equals, so assigning an equal string from
        /// a different instance counts as unchanged.
        /// </summary>
        public String CoyId
        {
            get { return Entity == null ? null : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String OrderNumber
        {
            get { return Entity == null ? null : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public String VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// SupplierName is stored as plain text, and no supplier lookup is made in this class.
        /// </summary>
        public String SupplierName
        {
            get { return Entity == null ? null : Entity.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        /// <summary>
        /// OfficeId and OfficeName are independent properties, so setting one neither looks up nor
        /// changes the other.
        /// </summary>
        public String OfficeId
        {
            get { return Entity == null ? null : Entity.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }

        public String OfficeName
        {
            get { return Entity == null ? null : Entity.OfficeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        public String InvoiceNumber
        {
            get { return Entity == null ? null : Entity.InvoiceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

        /// <summary>
        /// Currency is kept as free text, and this class does not check it against any currency
        /// list.
        /// </summary>
        public String Currency
        {
            get { return Entity == null ? null : Entity.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// This date is non-nullable, so with no Entity the getter returns default(DateTime), the
        /// minimum date, rather than null.
        /// </summary>
        public DateTime InvoiceDate
        {
            get { return Entity == null ? default(DateTime) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        /// <summary>
        /// Decimal amounts compare by value: writing 0.00 over a stored 0 counts as no change, so
        /// the dirty mark is not added, although the notification still fires.
        /// </summary>
        public decimal Goods
        {
            get { return Entity == null ? default(decimal) : Entity.Goods; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Goods, value))
                    {
                        Entity.Goods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Goods);
                }
            }
        }

        public decimal Freight
        {
            get { return Entity == null ? default(decimal) : Entity.Freight; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Freight, value))
                    {
                        Entity.Freight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Freight);
                }
            }
        }

        public decimal VAT
        {
            get { return Entity == null ? default(decimal) : Entity.VAT; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VAT, value))
                    {
                        Entity.VAT = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VAT);
                }
            }
        }

        /// <summary>
        /// Stored exactly as set. Changing Goods, Freight, VAT or Packaging does not update this
        /// total, and none of those setters raises a notification for it. For example, entering
        /// Goods 100, Freight 10 and VAT 22 leaves TotalAmount at whatever value was last assigned.
        /// </summary>
        public decimal TotalAmount
        {
            get { return Entity == null ? default(decimal) : Entity.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        /// <summary>
        /// Packaging is held as a separate component alongside Goods and Freight, and like them it
        /// reads 0 when no Entity is present.
        /// </summary>
        public decimal Packaging
        {
            get { return Entity == null ? default(decimal) : Entity.Packaging; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Packaging, value))
                    {
                        Entity.Packaging = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Packaging);
                }
            }
        }

        #endregion
    }
}
