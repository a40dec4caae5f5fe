/*
 * Wraps one cost-approval landing-page response so a view can bind to its company identity text
 * and its invoice counters. Each property reads straight from the wrapped entity and writes back
 * to it. A write that changes the stored value marks the wrapper dirty through
 * AddConditionalIsDirty, and every write made while an entity is present raises a change
 * notification, even when the value was already the same. With no entity, string reads give null,
 * count reads give 0, and writes are dropped without notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// No value is cached in the wrapper, so the entity is the only store, and edits made to it
    /// directly show up on the next read, though without a notification.
    /// </summary>
    public class APCostApprovalLandingPageResponseViewModel : BaseEntityWrapper<APCostApprovalLandingPageResponse>
    {
        /// <summary>
        /// Passes the response and navigation context straight to BaseEntityWrapper with the three
        /// flags unchanged; nothing else is set up, so the counters start as whatever the response
        /// carries.
        /// </summary>
        public APCostApprovalLandingPageResponseViewModel(APCostApprovalLandingPageResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        public string AccountingCompanyId
        {
            get
            {                
                // A wrapper without an entity yields null here rather than throwing.
                return Entity?.AccountingCompanyId;
            }
            set
            {
                // This guard keeps a write made before an entity exists from throwing; such a
                // write is lost, and no change event is raised for it.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // setting the same text again leaves the dirty state untouched.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so assigning an equal value still notifies
                    // bindings.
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

        public int TotalInvoices
        {
            get
            {                
                // The ?? 0 turns a missing entity into zero, so a counter bound before data
                // arrives shows 0 rather than failing.
                return Entity?.TotalInvoices ?? 0;                
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, which still compares by value:
                    // writing 5 over 5 skips AddConditionalIsDirty but still reaches
                    // RaisePropertyChanged.
                    if (!object.Equals(Entity.TotalInvoices, value))
                    {
                        Entity.TotalInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalInvoices);
                }
            }
        }

        public int TotalPendingInvoices
        {
            get
            {
                return Entity?.TotalPendingInvoices ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPendingInvoices, value))
                    {
                        Entity.TotalPendingInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPendingInvoices);
                }
            }
        }

        public int TotalDisputedInvoices
        {
            get
            {
                return Entity?.TotalDisputedInvoices ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalDisputedInvoices, value))
                    {
                        Entity.TotalDisputedInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDisputedInvoices);
                }
            }
        }

        public int TotalAwaitingApprovalInvoices
        {
            get
            {
                return Entity?.TotalAwaitingApprovalInvoices ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAwaitingApprovalInvoices, value))
                    {
                        Entity.TotalAwaitingApprovalInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAwaitingApprovalInvoices);
                }
            }
        }

        public int TotalGroupInvoices
        {
            get
            {
                return Entity?.TotalGroupInvoices ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalGroupInvoices, value))
                    {
                        Entity.TotalGroupInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalGroupInvoices);
                }
            }
        }

        /// <summary>
        /// Stored as given; the wrapper does no date arithmetic, so this count must arrive already
        /// computed in the entity.
        /// </summary>
        public int ThreeMonthsOlderInvoiceCount
        {
            get
            {
                return Entity?.ThreeMonthsOlderInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThreeMonthsOlderInvoiceCount, value))
                    {
                        Entity.ThreeMonthsOlderInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ThreeMonthsOlderInvoiceCount);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other counters: 0 without an entity, dirty only on a
        /// real change, and a notification on every write that reaches an entity.
        /// </summary>
        public int DraftInvoiceCount
        {
            get
            {
                return Entity?.DraftInvoiceCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DraftInvoiceCount, value))
                    {
                        Entity.DraftInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DraftInvoiceCount);
                }
            }
        }
    }
}
