/*
 * Presents an order together with one supplier invoice as bindable properties: identifiers,
 * invoice status, dates, amounts and four tax description/value pairs. Every property forwards to
 * the same field on the wrapped Entity. While none is attached, reads return null, 0 or
 * default(DateTime), and writes are ignored. A write that changes the stored value copies it and
 * calls AddConditionalIsDirty, and any write with an Entity present then raises that property's
 * change notification. Properties are independent: no setter recomputes a total, keeps a status
 * code in step with its text, or touches another field.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a Entity ViewModel Class whose basic function is to expose Entity properties for binding into View.
    /// </summary>
    public class EntityOrderWithSupplierInvoiceViewModel : BaseEntityWrapper<EntityOrderWithSupplierInvoice>
    {
        /// <summary>
        /// Strings compare by exact characters, so a change of case or an added trailing space
        /// counts as an edit and reaches AddConditionalIsDirty.
        /// </summary>
        public string JournalType
        {
            get { return Entity != null ? Entity.JournalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        public string InvoiceVoucherNumber
        {
            get { return Entity != null ? Entity.InvoiceVoucherNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceVoucherNumber, value))
                    {
                        Entity.InvoiceVoucherNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceVoucherNumber);
                }
            }
        }

        /// <summary>
        /// CoyId is a plain string copied as given; no lookup or format check happens on
        /// assignment.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Changing OrderNo rewrites only this field; no other property is reloaded or cleared.
        /// </summary>
        public string OrderNo
        {
            get { return Entity != null ? Entity.OrderNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        /// <summary>
        /// The only non-nullable date in the class. With no Entity it reads as default(DateTime),
        /// which is DateTime.MinValue rather than null, so a bound view shows that minimum date
        /// instead of a blank.
        /// </summary>
        public DateTime InvoiceDate
        {
            get { return Entity != null ? Entity.InvoiceDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed DateTime values compared by ticks, so a value that
                    // differs only in DateTimeKind counts as no change and is not written.
                    if (!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public string SupplierReferenceNumber
        {
            get { return Entity != null ? Entity.SupplierReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierReferenceNumber);
                }
            }
        }

        /// <summary>
        /// InvoiceStatus and InvoiceStatusCode are separate fields: setting the text leaves the
        /// code untouched and the reverse, so callers that change one must set the other
        /// themselves.
        /// </summary>
        public string InvoiceStatus
        {
            get { return Entity != null ? Entity.InvoiceStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }

        /// <summary>
        /// Reads 0 without an Entity, the same as a record whose code is 0, so 0 cannot be used to
        /// detect a missing record.
        /// </summary>
        public int InvoiceStatusCode
        {
            get { return Entity != null ? Entity.InvoiceStatusCode : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceStatusCode, value))
                    {
                        Entity.InvoiceStatusCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceStatusCode);
                }
            }
        }

        /// <summary>
        /// LastUpdatedDate is not stamped by any setter here; it changes only when assigned
        /// directly, so edits to other fields leave it as it was.
        /// </summary>
        public DateTime? LastUpdatedDate
        {
            get { return Entity != null ? Entity.LastUpdatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }

        /// <summary>
        /// Decimal equality is numeric, so replacing 12.5 with 12.50 is seen as no change: the
        /// stored value keeps its old scale and the record is not marked dirty.
        /// </summary>
        public decimal? InvoiceGoodsServicesAmount
        {
            get { return Entity != null ? Entity.InvoiceGoodsServicesAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // Null and a number differ, so going from null to 0 is a change that marks the
                    // record dirty, while null to null is not.
                    if (!object.Equals(Entity.InvoiceGoodsServicesAmount, value))
                    {
                        Entity.InvoiceGoodsServicesAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceGoodsServicesAmount);
                }
            }
        }

        public decimal? InvoiceFreightAmount
        {
            get { return Entity != null ? Entity.InvoiceFreightAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceFreightAmount, value))
                    {
                        Entity.InvoiceFreightAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceFreightAmount);
                }
            }
        }

        public decimal? InvoiceTaxAmount
        {
            get { return Entity != null ? Entity.InvoiceTaxAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceTaxAmount, value))
                    {
                        Entity.InvoiceTaxAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceTaxAmount);
                }
            }
        }

        /// <summary>
        /// The total is stored, not derived: setting goods 100, freight 10 and tax 15 leaves
        /// InvoiceTotalAmount at whatever it held until it is assigned 125 itself.
        /// </summary>
        public decimal? InvoiceTotalAmount
        {
            get { return Entity != null ? Entity.InvoiceTotalAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceTotalAmount, value))
                    {
                        Entity.InvoiceTotalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceTotalAmount);
                }
            }
        }

        /// <summary>
        /// Held separately from InvoiceTotalAmount. No currency conversion is done here, and
        /// InvoiceCurrency is not consulted when either one is written.
        /// </summary>
        public decimal? InvoiceTotalAmountInbaseCurrency
        {
            get { return Entity != null ? Entity.InvoiceTotalAmountInbaseCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceTotalAmountInbaseCurrency, value))
                    {
                        Entity.InvoiceTotalAmountInbaseCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceTotalAmountInbaseCurrency);
                }
            }
        }

        /// <summary>
        /// Each half of a tax pair is its own property, so a description with a null value, or a
        /// value with a null description, is accepted.
        /// </summary>
        public string Tax2Description
        {
            get { return Entity != null ? Entity.Tax2Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax2Description, value))
                    {
                        Entity.Tax2Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax2Description);
                }
            }
        }

        /// <summary>
        /// A null tax value stays null; it is not treated as zero and is not added into
        /// InvoiceTaxAmount.
        /// </summary>
        public decimal? Tax2Value
        {
            get { return Entity != null ? Entity.Tax2Value : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax2Value, value))
                    {
                        Entity.Tax2Value = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax2Value);
                }
            }
        }

        public string Tax3Description
        {
            get { return Entity != null ? Entity.Tax3Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax3Description, value))
                    {
                        Entity.Tax3Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax3Description);
                }
            }
        }

        public decimal? Tax3Value
        {
            get { return Entity != null ? Entity.Tax3Value : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax3Value, value))
                    {
                        Entity.Tax3Value = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax3Value);
                }
            }
        }

        /// <summary>
        /// Tax4Description and Tax4Value behave like the other tax pairs: clearing the description
        /// does not clear the value.
        /// </summary>
        public string Tax4Description
        {
            get { return Entity != null ? Entity.Tax4Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax4Description, value))
                    {
                        Entity.Tax4Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax4Description);
                }
            }
        }

        public decimal? Tax4Value
        {
            get { return Entity != null ? Entity.Tax4Value : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax4Value, value))
                    {
                        Entity.Tax4Value = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax4Value);
                }
            }
        }

        /// <summary>
        /// InvoiceDocumentId, InvoiceHeaderId and InvoiceDocEttId are three unrelated string fields
        /// as far as this wrapper goes; none is derived from another.
        /// </summary>
        public string InvoiceDocumentId
        {
            get { return Entity != null ? Entity.InvoiceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }

        public string InvoiceHeaderId
        {
            get { return Entity != null ? Entity.InvoiceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// Null both when the record holds no paid date and when no Entity is attached; this
        /// property cannot tell those apart.
        /// </summary>
        public DateTime? InvoicePaidDate
        {
            get { return Entity != null ? Entity.InvoicePaidDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicePaidDate, value))
                    {
                        Entity.InvoicePaidDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoicePaidDate);
                }
            }
        }

        /// <summary>
        /// InvoiceSupplier is a plain string and is not checked against SupplierReferenceNumber or
        /// any other field.
        /// </summary>
        public string InvoiceSupplier
        {
            get { return Entity != null ? Entity.InvoiceSupplier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceSupplier, value))
                    {
                        Entity.InvoiceSupplier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceSupplier);
                }
            }
        }

        /// <summary>
        /// Changing InvoiceCurrency rewrites no amount, so values entered under one currency stay
        /// as entered.
        /// </summary>
        public string InvoiceCurrency
        {
            get { return Entity != null ? Entity.InvoiceCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }

        /// <summary>
        /// Tax1Description and Tax1Value come after the other invoice fields in the class but
        /// behave exactly like tax pairs 2 to 4.
        /// </summary>
        public string Tax1Description
        {
            get { return Entity != null ? Entity.Tax1Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax1Description, value))
                    {
                        Entity.Tax1Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax1Description);
                }
            }
        }

        /// <summary>
        /// Setting Tax1Value to its current value raises only the notification; any different
        /// value, including null, also marks the record dirty.
        /// </summary>
        public decimal? Tax1Value
        {
            get { return Entity != null ? Entity.Tax1Value : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax1Value, value))
                    {
                        Entity.Tax1Value = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Tax1Value);
                }
            }
        }

        /// <summary>
        /// Like every other property here, a write made while no Entity is attached is discarded
        /// without a notification.
        /// </summary>
        public string InvoiceDocEttId
        {
            get { return Entity != null ? Entity.InvoiceDocEttId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocEttId, value))
                    {
                        Entity.InvoiceDocEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDocEttId);
                }
            }
        }
    }
}
