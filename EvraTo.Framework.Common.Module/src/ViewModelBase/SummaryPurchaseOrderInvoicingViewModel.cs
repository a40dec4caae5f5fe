/*
 * Presents an invoicing summary entity for binding: reference and status text, amount and
 * currency, the invoice document id, the invoice and paid dates, a proforma flag and EttId. Each
 * property passes straight through to the wrapped Entity and returns the type's default when none
 * is wrapped. Setters ignore writes while Entity is null. Otherwise they store the value and call
 * AddConditionalIsDirty only when Object.Equals reports a difference, and they raise
 * PropertyChanged on every write that reaches an entity. The class declares no constructors, so
 * only the implicit parameterless one exists and the wrapped entity comes from whatever the base
 * type provides.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region VM Class

    public class SummaryPurchaseOrderInvoicingViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderInvoicing>
    {
        #region Public Properties

        #region Reference
        public string Reference
        {
            get { return Entity == null ? default(string) : Entity.Reference; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reference);
                }
            }
        }

        #endregion

        #region Status
        public string Status
        {
            get { return Entity == null ? default(string) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal string comparison decides whether the entity is marked dirty, so a
                    // status that differs only by letter case still counts as a change.
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        #endregion

        #region StatusCategory
        public string StatusCategory
        {
            get { return Entity == null ? default(string) : Entity.StatusCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusCategory, value))
                    {
                        Entity.StatusCategory = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCategory);
                }
            }
        }

        #endregion

        #region Amount
        public decimal Amount
        {
            // Amount is not nullable: with no entity wrapped the getter yields 0, which looks the
            // same as a real zero amount.
            get { return Entity == null ? default(decimal) : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed as decimal, so 100 and 100.00 compare equal: the
                    // stored scale is left as it was and no dirty mark is added.
                    if (!Object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        #endregion

        #region Currency
        public string Currency
        {
            get { return Entity == null ? default(string) : Entity.Currency; }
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

        #endregion

        #region InvoiceDocumentId
        public string InvoiceDocumentId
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

        #region InvoiceDate
        public DateTime? InvoiceDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a new value with the same ticks
                    // but a different Kind (local versus UTC) is not a change, and the entity
                    // keeps its old Kind.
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

        #region InvoicePaidDate
        public DateTime? InvoicePaidDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoicePaidDate; }
            set
            {
                if (Entity != null)
                {
                    // Clearing a paid date back to null after it was set counts as a change and
                    // marks the entity dirty; clearing a date that is already null only re-raises
                    // the notification.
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

        #region IsProforma
        public bool? IsProforma
        {
            get { return Entity == null ? default(bool?) : Entity.IsProforma; }
            set
            {
                if (Entity != null)
                {
                    // bool? has three states, so going from null to false is a change and marks
                    // the entity dirty, while false to false only raises the notification again.
                    if (!Object.Equals(Entity.IsProforma, value))
                    {
                        Entity.IsProforma = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProforma);
                }
            }
        }

        #endregion

        #region EttId
        public string EttId
        {
            get { return Entity == null ? default(string) : Entity.EttId; }
            set
            {
                if (Entity != null)
                {
                    // Same guarded write as the other setters: with no entity wrapped the value is
                    // lost and no notification is raised.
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

    #endregion
}
