/*
 * Exposes one department-wise pending invoice row to bindings: every getter tolerates a missing
 * entity, and every setter writes straight into the entity. Each setter follows the same sequence:
 * it skips when there is no entity, compares old and new with object.Equals, assigns the entity
 * field and calls AddConditionalIsDirty when they differ, and finally raises the change
 * notification. The view model keeps no fields of its own. The entity passed to the constructor is
 * the only shared state, so a change made to it elsewhere shows up on the next read.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps one row of pending invoice counts per department (accounts, crew, QA, technical), with
    /// the same pass-through pattern as the other landing page rows.
    /// </summary>
    public class APPendingInvCountDeptwiseLandingPageResponseViewModel : BaseEntityWrapper<APPendingInvCountDeptwiseLandingPageResponse>
    {
        /// <summary>
        /// The caller supplies the entity and it goes straight to the base. A null entity is
        /// accepted here, and then every getter returns null or 0 and every setter does nothing.
        /// </summary>
        public APPendingInvCountDeptwiseLandingPageResponseViewModel(APPendingInvCountDeptwiseLandingPageResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        public string AccountingCompanyId
        {
            get
            {
                // No entity means a null id, and all counts below read as 0.
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    // Marks the row dirty only on a real change; the notification below is raised
                    // either way.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // The entity field is assigned before this call, so anything it checks
                        // sees the new value.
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
                    // String comparison here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as an edit, and so does going from null to an empty string.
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

        /// <summary>
        /// Pending invoices for the accounts department; this count is not added into any total
        /// here.
        /// </summary>
        public int TotalPendingInvoiceAccounts
        {
            get
            {
                // An entity that holds 0 and no entity at all read the same, so a bound 0 cannot
                // tell the two apart.
                return Entity?.TotalPendingInvoiceAccounts ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed int comparison by value, so setting the same number again leaves the
                    // dirty state as it is.
                    if (!object.Equals(Entity.TotalPendingInvoiceAccounts, value))
                    {
                        Entity.TotalPendingInvoiceAccounts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPendingInvoiceAccounts);
                }
            }
        }

        public int TotalPendingInvoiceCrew
        {
            get
            {
                return Entity?.TotalPendingInvoiceCrew ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPendingInvoiceCrew, value))
                    {
                        Entity.TotalPendingInvoiceCrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPendingInvoiceCrew);
                }
            }
        }

        public int TotalPendingInvoicesQA
        {
            get
            {
                return Entity?.TotalPendingInvoicesQA ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPendingInvoicesQA, value))
                    {
                        Entity.TotalPendingInvoicesQA = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda gives the property's name to the notification, so renaming the
                    // property keeps the two in step.
                    RaisePropertyChanged(() => TotalPendingInvoicesQA);
                }
            }
        }

        public int TotalPendingInvoicesTechnical
        {
            get
            {
                return Entity?.TotalPendingInvoicesTechnical ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPendingInvoicesTechnical, value))
                    {
                        // As with the other department counts, no bounds are checked, so a
                        // negative number is stored and marks the row dirty like any other change.
                        Entity.TotalPendingInvoicesTechnical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPendingInvoicesTechnical);
                }
            }
        }
    }
}
