/*
 * Wraps the accounts-payable details landing-page response for binding: a currency code, company
 * identity text and invoice counters named for posting, payment selection, payment finalising,
 * payment confirmation and discounts. Every property forwards to the wrapped entity behind the
 * same guard. Reads fall back to null or 0 when no entity is held, and writes are ignored in that
 * case. Otherwise a changed value marks the wrapper dirty, and a change notification follows every
 * write.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Holds no state of its own; each property passes straight through to Entity, so editing the
    /// entity changes what the bindings read.
    /// </summary>
    public class APDetailsLandingPageResponseViewModel : BaseEntityWrapper<APDetailsLandingPageResponse>
    {
        public string CoyCurrency
        {
            get
            {                
                // The currency code is returned as stored; no formatting or validation happens
                // here.
                return Entity?.CoyCurrency;
            }
            set
            {
                // Because of this check, a write made before an entity is attached is discarded
                // silently.
                if (Entity != null)
                {
                    // object.Equals makes null-to-null and identical text count as no change,
                    // which leaves the dirty flag alone.
                    if (!object.Equals(Entity.CoyCurrency, value))
                    {
                        Entity.CoyCurrency = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits after the change test, so it fires on every write that
                    // finds an entity, whether the value changed or not.
                    RaisePropertyChanged(() => CoyCurrency);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {                
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string Identifier
        {
            get
            {                
                return Entity?.Identifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public string Description
        {
            get
            {                
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public int AvailableForPostingInvoiceCount
        {
            get
            {
                // Falls back to 0 when there is no entity, which keeps count bindings numeric.
                return Entity?.AvailableForPostingInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Equal ints compare equal after boxing, so writing 3 over 3 does not mark the
                    // wrapper dirty.
                    if (!object.Equals(Entity.AvailableForPostingInvoiceCount, value))
                    {
                        Entity.AvailableForPostingInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableForPostingInvoiceCount);
                }
            }
        }

        public int SelectForPaymentInvoiceCount
        {
            get
            {
                return Entity?.SelectForPaymentInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SelectForPaymentInvoiceCount, value))
                    {
                        Entity.SelectForPaymentInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SelectForPaymentInvoiceCount);
                }
            }
        }
        /// <summary>
        /// Uses the same guarded pattern; counts are stored as given, with no check that they are
        /// non-negative or agree with one another.
        /// </summary>
        public int FinalisePaymentInvoiceCount
        {
            get
            {
                return Entity?.FinalisePaymentInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinalisePaymentInvoiceCount, value))
                    {
                        Entity.FinalisePaymentInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinalisePaymentInvoiceCount);
                }
            }
        }

        public int ConfirmPaymentInvoiceCount
        {
            get
            {
                return Entity?.ConfirmPaymentInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConfirmPaymentInvoiceCount, value))
                    {
                        Entity.ConfirmPaymentInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConfirmPaymentInvoiceCount);
                }
            }
        }

        /// <summary>
        /// Like the other counters, this keeps no separate copy, so the value read is always the
        /// entity's current field.
        /// </summary>
        public int DiscountedInvoiceCount
        {
            get
            {
                return Entity?.DiscountedInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DiscountedInvoiceCount, value))
                    {
                        Entity.DiscountedInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiscountedInvoiceCount);
                }
            }
        }
    }
}
