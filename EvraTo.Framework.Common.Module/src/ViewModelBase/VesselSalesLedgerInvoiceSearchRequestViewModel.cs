/*
 * Binds the filter fields of a VesselSalesLedgerInvoiceSearchRequest through BaseEntityWrapper, so
 * that edits change the wrapped request object in place. Each setter ignores writes while no
 * entity is wrapped. Otherwise it updates the field and calls AddConditionalIsDirty only when
 * object.Equals reports a difference, then raises PropertyChanged in either case. Getters fall
 * back to null, false or the enum default when Entity is null.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The class is not partial, so these setters have no hooks; all their behaviour is in the
    /// property bodies shown.
    /// </summary>
    public class VesselSalesLedgerInvoiceSearchRequestViewModel : BaseEntityWrapper<VesselSalesLedgerInvoiceSearchRequest>
    {
        /// <summary>
        /// Leaves construction to the base default constructor; while Entity stays null, every
        /// getter returns its fallback and every setter does nothing.
        /// </summary>
        public VesselSalesLedgerInvoiceSearchRequestViewModel()
        {
        }

        /// <summary>
        /// Uses the two-argument base constructor, so the dirty-tracking options are whatever that
        /// overload defaults to rather than being set here.
        /// </summary>
        public VesselSalesLedgerInvoiceSearchRequestViewModel(VesselSalesLedgerInvoiceSearchRequest entity, INavigationContext context)
            : base(entity, context)
        {
        }

        public string AccountCode
        {
            get
            {
                return Entity?.AccountCode;
            }
            set
            {
                // Writes made with no entity are dropped and raise no notification.
                if (Entity == null) return;
                if (!Equals(Entity.AccountCode, value))
                {
                    Entity.AccountCode = value;
                    AddConditionalIsDirty();
                }
                // Notifies even when the value was equal, for example when the same account code
                // is typed again.
                RaisePropertyChanged(() => AccountCode);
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
                if (Entity == null) return;
                if (!Equals(Entity.AccountingCompanyId, value))
                {
                    Entity.AccountingCompanyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        /// <summary>
        /// Dates compare by ticks and ignore Kind, so setting the same instant with another Kind is
        /// no change; setting null over a date is a change and marks the request dirty.
        /// </summary>
        public DateTime? AsAtDate
        {
            get
            {
                return Entity?.AsAtDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AsAtDate, value))
                {
                    Entity.AsAtDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AsAtDate);
            }
        }

        public SalesInvoiceStatusViewCategory StatusCategory
        {
            // Falls back to the enum's default, which is the member with underlying value 0, or
            // plain 0 if no member has that value.
            get { return Entity != null ? Entity.StatusCategory : default(SalesInvoiceStatusViewCategory); }
            set
            {
                if (Entity == null) return;
                // Enum values are boxed and compared by value, so selecting the current category
                // again is no change.
                if (!Equals(Entity.StatusCategory, value))
                {
                    Entity.StatusCategory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StatusCategory);
            }
        }

        public bool FetchDescription
        {
            get
            {
                // A missing entity reads as false, identical to a stored false, so this flag alone
                // cannot show that no request is wrapped.
                return Entity != null ? Entity.FetchDescription : false;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FetchDescription, value))
                {
                    Entity.FetchDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FetchDescription);
            }
        }

        public bool FetchManagementOffice
        {
            get
            {
                return Entity != null ? Entity.FetchManagementOffice : false;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FetchManagementOffice, value))
                {
                    Entity.FetchManagementOffice = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FetchManagementOffice);
            }
        }

        public bool FetchOwner
        {
            get
            {
                return Entity != null ? Entity.FetchOwner : false;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FetchOwner, value))
                {
                    Entity.FetchOwner = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FetchOwner);
            }
        }

        public bool IsFetchAccount
        {
            get
            {
                return Entity != null ? Entity.IsFetchAccount : false;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsFetchAccount, value))
                {
                    Entity.IsFetchAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsFetchAccount);
            }
        }

        /// <summary>
        /// Stored independently of ToEffectiveDate; nothing in this setter relates the two bounds.
        /// </summary>
        public DateTime? FromEffectiveDate
        {
            get
            {
                return Entity?.FromEffectiveDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FromEffectiveDate, value))
                {
                    Entity.FromEffectiveDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FromEffectiveDate);
            }
        }

        /// <summary>
        /// Writing this bound leaves FromEffectiveDate untouched, and the two bounds are marked
        /// dirty separately.
        /// </summary>
        public DateTime? ToEffectiveDate
        {
            get
            {
                return Entity?.ToEffectiveDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ToEffectiveDate, value))
                {
                    Entity.ToEffectiveDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ToEffectiveDate);
            }
        }

        public string DestinationBankAccount
        {
            get
            {
                return Entity?.DestinationBankAccount;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DestinationBankAccount, value))
                {
                    Entity.DestinationBankAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DestinationBankAccount);
            }
        }

        /// <summary>
        /// Comparison is by content and treats null and empty as different, so changing the field
        /// from null to empty marks the request dirty.
        /// </summary>
        public string DestinationCurrencyId
        {
            get
            {
                return Entity?.DestinationCurrencyId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DestinationCurrencyId, value))
                {
                    Entity.DestinationCurrencyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DestinationCurrencyId);
            }
        }
    }
}
