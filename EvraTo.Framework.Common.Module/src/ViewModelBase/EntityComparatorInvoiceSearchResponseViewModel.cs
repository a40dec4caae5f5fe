/*
 * Wraps an EntityComparatorInvoiceSearchResponse for binding by exposing each of its fields as a
 * property that reads from the wrapped Entity and writes back into it. Every settable property
 * follows the same path: with no Entity the getter returns a type default and the setter does
 * nothing; otherwise a changed value is stored on the entity, AddConditionalIsDirty is called, and
 * RaisePropertyChanged fires for that property. Two read-only properties at the end build display
 * text from the entity and have no setters. All state lives in the wrapped entity, so reads always
 * show its current fields, even changes made to it directly, though those raise no notification
 * here.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityComparatorInvoiceSearchResponseViewModel : BaseEntityWrapper<EntityComparatorInvoiceSearchResponse>
    {
        /// <summary>
        /// Passes the entity and navigation context straight to the base wrapper with fixed flags;
        /// the class adds no construction logic of its own.
        /// </summary>
        public EntityComparatorInvoiceSearchResponseViewModel(EntityComparatorInvoiceSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        #region Properties

        /// <summary>
        /// Template for every settable property below. The getter maps a missing Entity to null,
        /// and the setter's steps appear in the same order in each copy, so a change to the pattern
        /// has to be repeated in all of them.
        /// </summary>
        public string ProjectCodeDesc
        {
            get
            {
                return Entity == null ? null : Entity.ProjectCodeDesc;
            }
            set
            {
                // When Entity is null the assignment is dropped silently and no change
                // notification is raised, so a bound control keeps showing the default it read.
                if (Entity != null)
                {
                    // Equals(object, object) compares by value after boxing and treats two nulls
                    // as equal, so reassigning the current value skips both the write and the
                    // dirty call.
                    if (!Equals(Entity.ProjectCodeDesc, value))
                    {
                        Entity.ProjectCodeDesc = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so a binding that pushed an equal
                    // value still gets a refresh; only the dirty marking depends on an actual
                    // change.
                    RaisePropertyChanged(() => ProjectCodeDesc);
                }
            }
        }
        public string ProjectDesc
        {
            get
            {
                return Entity == null ? null : Entity.ProjectDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }
        public string CoyName
        {
            get
            {
                return Entity == null ? null : Entity.CoyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyName);
                }
            }
        }
        public string CoyId
        {
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string InvoiceNumber
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public string OrderNumber
        {
            get
            {
                return Entity == null ? null : Entity.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string SupplierName
        {
            get
            {
                return Entity == null ? null : Entity.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// For the nullable date, null against null counts as equal and null against any date
        /// counts as a change, so clearing a set date stores null and calls AddConditionalIsDirty.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public string Currency
        {
            get
            {
                return Entity == null ? null : Entity.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        /// <summary>
        /// Decimal equality ignores scale: if the entity holds 10.0 and the view sets 10.00, Equals
        /// returns true, the entity keeps 10.0 and AddConditionalIsDirty is not called. The same
        /// holds for every decimal property here.
        /// </summary>
        public decimal? InvoiceGoodsServiceAmount
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceGoodsServiceAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceGoodsServiceAmount, value))
                    {
                        Entity.InvoiceGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceGoodsServiceAmount);
                }
            }
        }
        public decimal? InvoiceDeliveryAmount
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceDeliveryAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDeliveryAmount, value))
                    {
                        Entity.InvoiceDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDeliveryAmount);
                }
            }
        }
        public decimal? TaxAmount
        {
            get
            {
                return Entity == null ? null : Entity.TaxAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaxAmount, value))
                    {
                        Entity.TaxAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TaxAmount);
                }
            }
        }
        /// <summary>
        /// Without an Entity this reads false, which a view cannot tell apart from a real false
        /// value on the entity; IsOrderExists behaves the same way.
        /// </summary>
        public bool IsPartInvoice
        {
            get
            {
                return Entity == null ? false : Entity.IsPartInvoice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPartInvoice, value))
                    {
                        Entity.IsPartInvoice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPartInvoice);
                }
            }
        }
        public string JournalType
        {
            get
            {
                return Entity == null ? null : Entity.JournalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        /// <summary>
        /// Int properties fall back to 0 when there is no Entity, so CreditDays and AgedDays show
        /// zero rather than an empty value.
        /// </summary>
        public int CreditDays
        {
            get
            {
                return Entity == null ? 0 : Entity.CreditDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreditDays);
                }
            }
        }
        public string DocumentId
        {
            get
            {
                return Entity == null ? null : Entity.DocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public bool IsOrderExists
        {
            get
            {
                return Entity == null ? false : Entity.IsOrderExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOrderExists, value))
                    {
                        Entity.IsOrderExists = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOrderExists);
                }
            }
        }
        /// <summary>
        /// Non-nullable dates fall back to new DateTime(), the same value as DateTime.MinValue,
        /// when there is no Entity; DueDate below does the same.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                return Entity == null ? new DateTime() : Entity.CreatedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public DateTime DueDate
        {
            get
            {
                return Entity == null ? new DateTime() : Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public int AgedDays
        {
            get
            {
                return Entity == null ? 0 : Entity.AgedDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgedDays, value))
                    {
                        Entity.AgedDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AgedDays);
                }
            }
        }
        public decimal? LocalAmount
        {
            get
            {
                return Entity == null ? null : Entity.LocalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalAmount, value))
                    {
                        Entity.LocalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalAmount);
                }
            }
        }
        /// <summary>
        /// Unlike the other amounts this one is non-nullable and falls back to decimal.Zero, so a
        /// missing entity and a zero total read the same.
        /// </summary>
        public decimal InvoiceTotalAmountUSD
        {
            get
            {
                return Entity == null ? decimal.Zero : Entity.InvoiceTotalAmountUSD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceTotalAmountUSD, value))
                    {
                        Entity.InvoiceTotalAmountUSD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceTotalAmountUSD);
                }
            }
        }
        public string Allocated
        {
            get
            {
                return Entity == null ? null : Entity.Allocated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Allocated, value))
                    {
                        Entity.Allocated = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Allocated);
                }
            }
        }

        /// <summary>
        /// Read-only and never raises a change notification; it returns string.Empty rather than
        /// null when there is no Entity, unlike the string properties above.
        /// </summary>
        public string ProjectCode
        {
            get
            {
                return Entity == null ? string.Empty : Entity.ProjectCode;
            }
        }

        /// <summary>
        /// Joins company id and order number with " - ". Setting CoyId or OrderNumber raises
        /// notifications only under those two names, so a view bound here does not refresh by
        /// itself after either one changes.
        /// </summary>
        public string AccountingCompanyIdOrderNumber
        {
            get
            {
                // String concatenation turns null parts into empty text: CoyId "A1" with
                // OrderNumber "77" gives "A1 - 77", a null OrderNumber gives "A1 - ", and both
                // null give " - ".
                return Entity == null ? null : Entity.CoyId + " - " + Entity.OrderNumber;
            }
        }
        #endregion
    }
}
