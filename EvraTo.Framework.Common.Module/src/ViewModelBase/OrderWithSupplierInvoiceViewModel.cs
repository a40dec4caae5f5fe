/*
 * Wraps an OrderWithSupplierInvoice entity so a view can bind to its invoice fields, forwarding
 * each read and write straight to the wrapped Entity. Every property follows one pattern: the
 * getter yields the type's default while no entity is attached, and the setter does nothing at all
 * in that case. When an entity is present, the setter writes through and calls
 * AddConditionalIsDirty only if the value differs by Object.Equals, then raises PropertyChanged
 * whether or not it differed. No state is kept here beyond the entity inherited from
 * BaseEntityWrapper, so an entity must be assigned before any write takes effect.
 */
#region Usings
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields or constructors of its own; every member reads or writes Entity directly,
    /// so swapping Entity changes what all properties return at once, while this class itself
    /// raises change notifications only from its setters.
    /// </summary>
    public class OrderWithSupplierInvoiceViewModel : BaseEntityWrapper<OrderWithSupplierInvoice>
    {
    #region Entity Properties
        #region JournalType

        /// <summary>
        /// With no entity the getter gives default(JournalType), the enum value 0, so a reader
        /// cannot tell a missing entity from one whose journal type is that zero value.
        /// </summary>
        public JournalType JournalType
        {
            get { return Entity == null ? default(JournalType) : Entity.JournalType; }
            set
            {
                // Writes made while no entity is attached are dropped without error and without
                // any change notification, so a binding that pushes a value before Entity is set
                // loses it.
                if (Entity != null)
                {
                    // Object.Equals boxes both enum values and compares them by value, so
                    // reassigning the current journal type skips AddConditionalIsDirty.
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh after every
                    // assignment; moving this inside the inequality check would stop that.
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        #endregion
        #region InvoiceVoucherNumber

        public  string InvoiceVoucherNumber
        {
            // A missing entity reads as null here, the same as an entity whose voucher number was
            // never filled.
            get { return Entity == null ? default(string) : Entity.InvoiceVoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    // String comparison through Object.Equals is ordinal and case-sensitive:
                    // changing inv-1 to INV-1 counts as a change, and so does replacing null with
                    // an empty string, because null and an empty string are not equal.
                    if (!Object.Equals(Entity.InvoiceVoucherNumber, value))
                    {
                        Entity.InvoiceVoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceVoucherNumber);
                }
            }
        }

        #endregion
        #region CoyId

        public  string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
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

        #endregion
        #region OrderNo

        public  string OrderNo
        {
            get { return Entity == null ? default(string) : Entity.OrderNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        #endregion
        #region InvoiceDate

        /// <summary>
        /// With no entity this reports default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public  DateTime InvoiceDate
        {
            get { return Entity == null ? default(DateTime) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so assigning the same instant with a
                    // different DateTimeKind is treated as unchanged and the entity keeps its old
                    // Kind.
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        #endregion
        #region SupplierReferenceNumber

        public  string SupplierReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.SupplierReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReferenceNumber);
                }
            }
        }

        #endregion
        #region InvoiceStatus

        /// <summary>
        /// Set independently of InvoiceStatusCode; neither setter updates the other, so callers
        /// must keep the text and the code in step themselves.
        /// </summary>
        public  string InvoiceStatus
        {
            get { return Entity == null ? default(string) : Entity.InvoiceStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }

        #endregion
        #region InvoiceStatusCode

        /// <summary>
        /// Reads 0 with no entity, indistinguishable from an entity whose status code really is 0.
        /// </summary>
        public  Int32 InvoiceStatusCode
        {
            get { return Entity == null ? default(Int32) : Entity.InvoiceStatusCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceStatusCode, value))
                    {
                        Entity.InvoiceStatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusCode);
                }
            }
        }

        #endregion
        #region LastUpdatedDate

        /// <summary>
        /// Object.Equals on two null DateTime? values returns true, so clearing an already empty
        /// date marks nothing dirty; going from a date to null or back counts as a change.
        /// </summary>
        public  DateTime? LastUpdatedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastUpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }

        #endregion
        #region InvoiceGoodsServicesAmount

        public  Decimal? InvoiceGoodsServicesAmount
        {
            get { return Entity == null ? default(Decimal?) : Entity.InvoiceGoodsServicesAmount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: replacing 12.5 with 12.50 compares equal, so
                    // the entity keeps 12.5 and is not marked dirty even though the two would
                    // format differently.
                    if (!Object.Equals(Entity.InvoiceGoodsServicesAmount, value))
                    {
                        Entity.InvoiceGoodsServicesAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceGoodsServicesAmount);
                }
            }
        }

        #endregion
        #region InvoiceFreightAmount

        public  Decimal? InvoiceFreightAmount
        {
            get { return Entity == null ? default(Decimal?) : Entity.InvoiceFreightAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceFreightAmount, value))
                    {
                        Entity.InvoiceFreightAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceFreightAmount);
                }
            }
        }

        #endregion
        #region InvoiceTaxAmount

        public  Decimal? InvoiceTaxAmount
        {
            get { return Entity == null ? default(Decimal?) : Entity.InvoiceTaxAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTaxAmount, value))
                    {
                        Entity.InvoiceTaxAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTaxAmount);
                }
            }
        }

        #endregion
        #region InvoiceTotalAmount

        /// <summary>
        /// Stored exactly as assigned; nothing in this class derives it from the goods, freight,
        /// packaging or tax amounts, so it changes only when set directly.
        /// </summary>
        public  Decimal? InvoiceTotalAmount
        {
            get { return Entity == null ? default(Decimal?) : Entity.InvoiceTotalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTotalAmount, value))
                    {
                        Entity.InvoiceTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTotalAmount);
                }
            }
        }

        #endregion
        #region InvoiceTotalAmountInbaseCurrency

        /// <summary>
        /// Held apart from InvoiceTotalAmount and not converted here; a caller changing one must
        /// set the other as well if the two are to agree.
        /// </summary>
        public  Decimal? InvoiceTotalAmountInbaseCurrency
        {
            get { return Entity == null ? default(Decimal?) : Entity.InvoiceTotalAmountInbaseCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTotalAmountInbaseCurrency, value))
                    {
                        Entity.InvoiceTotalAmountInbaseCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTotalAmountInbaseCurrency);
                }
            }
        }

        #endregion
        #region Tax2Description

        /// <summary>
        /// Tax2 to Tax4 are each a description and a value set through separate properties; nothing
        /// ties a description to its value, so clearing one leaves the other as it was.
        /// </summary>
        public  string Tax2Description
        {
            get { return Entity == null ? default(string) : Entity.Tax2Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Tax2Description, value))
                    {
                        Entity.Tax2Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax2Description);
                }
            }
        }

        #endregion
        #region Tax2Value

        public  Decimal? Tax2Value
        {
            get { return Entity == null ? default(Decimal?) : Entity.Tax2Value; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Tax2Value, value))
                    {
                        Entity.Tax2Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax2Value);
                }
            }
        }

        #endregion
        #region Tax3Description

        public  string Tax3Description
        {
            get { return Entity == null ? default(string) : Entity.Tax3Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Tax3Description, value))
                    {
                        Entity.Tax3Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax3Description);
                }
            }
        }

        #endregion
        #region Tax3Value

        public  Decimal? Tax3Value
        {
            get { return Entity == null ? default(Decimal?) : Entity.Tax3Value; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Tax3Value, value))
                    {
                        Entity.Tax3Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax3Value);
                }
            }
        }

        #endregion
        #region Tax4Description

        public  string Tax4Description
        {
            get { return Entity == null ? default(string) : Entity.Tax4Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Tax4Description, value))
                    {
                        Entity.Tax4Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax4Description);
                }
            }
        }

        #endregion
        #region Tax4Value

        public  Decimal? Tax4Value
        {
            get { return Entity == null ? default(Decimal?) : Entity.Tax4Value; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Tax4Value, value))
                    {
                        Entity.Tax4Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax4Value);
                }
            }
        }

        #endregion
        #region InvoiceDocumentId

        public  string InvoiceDocumentId
        {
            get { return Entity == null ? default(string) : Entity.InvoiceDocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }

        #endregion
        #region InvoiceHeaderId

        /// <summary>
        /// Accepted as any string, including empty; no format or uniqueness check happens here, and
        /// it is not kept in step with InvoiceDocumentId.
        /// </summary>
        public  string InvoiceHeaderId
        {
            get { return Entity == null ? default(string) : Entity.InvoiceHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        #endregion
        #region InvoicePaidDate

        /// <summary>
        /// Nullable like LastUpdatedDate, so null means no paid date and moving between null and a
        /// date counts as a change.
        /// </summary>
        public  DateTime? InvoicePaidDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoicePaidDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePaidDate, value))
                    {
                        Entity.InvoicePaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaidDate);
                }
            }
        }

        #endregion
        #region InvoiceSupplier

        public  string InvoiceSupplier
        {
            get { return Entity == null ? default(string) : Entity.InvoiceSupplier; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceSupplier, value))
                    {
                        Entity.InvoiceSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplier);
                }
            }
        }

        #endregion
        #region InvoiceCurrency

        /// <summary>
        /// Changing the currency leaves every amount untouched; the numbers keep their values under
        /// the new currency code.
        /// </summary>
        public  string InvoiceCurrency
        {
            get { return Entity == null ? default(string) : Entity.InvoiceCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }

        #endregion
        #region InvoiceSupplierId

        /// <summary>
        /// Not kept in step with InvoiceSupplier; each setter touches only its own entity field, so
        /// the id and the name can disagree.
        /// </summary>
        public  string InvoiceSupplierId
        {
            get { return Entity == null ? default(string) : Entity.InvoiceSupplierId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceSupplierId, value))
                    {
                        Entity.InvoiceSupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplierId);
                }
            }
        }

        #endregion
        #region CanInvDelete

        /// <summary>
        /// Reads false when no entity is attached, the same as an entity that forbids deletion;
        /// writing it goes through the same dirty check as the data fields.
        /// </summary>
        public  Boolean CanInvDelete
        {
            get { return Entity == null ? default(Boolean) : Entity.CanInvDelete; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanInvDelete, value))
                    {
                        Entity.CanInvDelete = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanInvDelete);
                }
            }
        }

        #endregion
        #region InvoicePackagingAmount

        /// <summary>
        /// Null and 0 differ under Object.Equals, so setting 0 over a null packaging amount counts
        /// as a change and marks the wrapper dirty.
        /// </summary>
        public  Decimal? InvoicePackagingAmount
        {
            get { return Entity == null ? default(Decimal?) : Entity.InvoicePackagingAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePackagingAmount, value))
                    {
                        Entity.InvoicePackagingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePackagingAmount);
                }
            }
        }

        #endregion
        #region IsProformaInv

        /// <summary>
        /// Has three states, null, true and false; a missing entity also reads as null, so it
        /// cannot be told apart from an entity whose flag was never set.
        /// </summary>
        public  Boolean? IsProformaInv
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsProformaInv; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsProformaInv, value))
                    {
                        Entity.IsProformaInv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProformaInv);
                }
            }
        }

        #endregion
        #region EttId

        /// <summary>
        /// Follows the same write-through pattern as the other strings and reads null with no
        /// entity.
        /// </summary>
        public  string EttId
        {
            get { return Entity == null ? default(string) : Entity.EttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        #endregion

        #endregion
    }
}
