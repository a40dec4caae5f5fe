/*
 * Presents a VesselCrewProfileResponse to bindings as properties that read from and write to the
 * wrapped Entity. Each setter passes the value through a Changing hook, and only when it differs
 * writes it, calls AddConditionalIsDirty and then the Changed hook. It then raises PropertyChanged
 * by name. The six list properties skip the hooks, so only a new list instance counts as a change.
 * All three constructors hand an entity to the base class and then call OnCreated followed by
 * OnInitialised. Any setup in those two therefore runs once the entity is in place.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.Common;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselCrewProfileResponseViewModel : BaseEntityWrapper<VesselCrewProfileResponse>
    {
        #region Notification Properties
        /// <summary>
        /// Setups the <see cref="VesselManagementId" /> property.
        /// </summary>
        public string VesselManagementId
        {
            // Every property here follows one pattern. With no Entity, the getter returns null and
            // the setter does nothing. The Changing hook may replace the value by ref before it is
            // compared. The entity is written, marked dirty and the Changed hook run only when the
            // value differs. PropertyChanged is still raised when nothing changed, so a binding
            // re-reads the value after the hook has adjusted it.
            get
            {
                // Reading through Entity on every call means the value always reflects the entity
                // as it is now. That includes edits made directly on the entity object, though
                // such edits raise no notification.
                return Entity == null ? null : Entity.VesselManagementId;

            }
            set
            {
                // The null test comes first, so with no Entity even the Changing hook is skipped
                // and no PropertyChanged is raised; the assignment is simply dropped.
                if (Entity != null)
                {
                    // The hook receives the value by ref, and the comparison below uses whatever
                    // it leaves there. With no implementation of the partial method, the call is
                    // compiled away and the value passes through as given.
                    OnVesselManagementIdChanging(ref value);
                    // The static Equals handles nulls on either side: null against null is equal,
                    // null against text is not. For strings it compares content ordinally and
                    // case-sensitively. Changing "abc" to "ABC" therefore counts as a change, and
                    // so does replacing null with an empty string.
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        // The entity is written before the dirty mark and the Changed hook, so
                        // both see the new value when they run.
                        Entity.VesselManagementId = value;
                        // Reached once per real change. Assigning the same value twice in a row,
                        // with the hook leaving it alone, gets here only the first time.
                        AddConditionalIsDirty();
                        // Runs only after a real change, unlike the Changing hook above, which
                        // runs on every assignment while an Entity exists.
                        OnVesselManagementIdChanged();
                    }

                    // The lambda overload of MvvmLight's RaisePropertyChanged takes the name from
                    // the expression, so renaming the property keeps the notification in step.
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="VesselId" /> property.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;

            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="VcpId" /> property.
        /// </summary>
        public string VcpId
        {
            get
            {
                return Entity == null ? null : Entity.VcpId;

            }
            set
            {
                if (Entity != null)
                {
                    OnVcpIdChanging(ref value);
                    if (!Equals(Entity.VcpId, value))
                    {
                        Entity.VcpId = value;
                        AddConditionalIsDirty();
                        OnVcpIdChanged();
                    }

                    RaisePropertyChanged(() => VcpId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="VlkIdInvoiceType" /> property.
        /// </summary>
        public string VlkIdInvoiceType
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdInvoiceType;

            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdInvoiceTypeChanging(ref value);
                    if (!Equals(Entity.VlkIdInvoiceType, value))
                    {
                        // Nothing in this setter updates InvoiceTypeName. A caller that changes
                        // the id must also set the name if both are shown.
                        Entity.VlkIdInvoiceType = value;
                        AddConditionalIsDirty();
                        OnVlkIdInvoiceTypeChanged();
                    }

                    RaisePropertyChanged(() => VlkIdInvoiceType);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="InvoiceTypeName" /> property.
        /// </summary>
        public string InvoiceTypeName
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceTypeName;

            }
            set
            {
                if (Entity != null)
                {
                    OnInvoiceTypeNameChanging(ref value);
                    if (!Equals(Entity.InvoiceTypeName, value))
                    {
                        Entity.InvoiceTypeName = value;
                        AddConditionalIsDirty();
                        OnInvoiceTypeNameChanged();
                    }

                    RaisePropertyChanged(() => InvoiceTypeName);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="CmpIdInvoiceCompany" /> property.
        /// </summary>
        public string CmpIdInvoiceCompany
        {
            get
            {
                return Entity == null ? null : Entity.CmpIdInvoiceCompany;

            }
            set
            {
                if (Entity != null)
                {
                    OnCmpIdInvoiceCompanyChanging(ref value);
                    if (!Equals(Entity.CmpIdInvoiceCompany, value))
                    {
                        // As with the invoice type, the company id and the InvoiceCompany text are
                        // separate fields, and setting one leaves the other as it was.
                        Entity.CmpIdInvoiceCompany = value;
                        AddConditionalIsDirty();
                        OnCmpIdInvoiceCompanyChanged();
                    }

                    RaisePropertyChanged(() => CmpIdInvoiceCompany);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="InvoiceCompany" /> property.
        /// </summary>
        public string InvoiceCompany
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceCompany;

            }
            set
            {
                if (Entity != null)
                {
                    OnInvoiceCompanyChanging(ref value);
                    if (!Equals(Entity.InvoiceCompany, value))
                    {
                        Entity.InvoiceCompany = value;
                        AddConditionalIsDirty();
                        OnInvoiceCompanyChanged();
                    }

                    RaisePropertyChanged(() => InvoiceCompany);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="CrewHOB" /> property.
        /// </summary>
        public int? CrewHOB
        {
            // Equals on two int? values compares the numbers, so setting the same count again is
            // not a change.
            get
            {
                return Entity == null ? null : Entity.CrewHOB;

            }
            set
            {
                if (Entity != null)
                {
                    // A hook may replace the count here with null or any number. The setter itself
                    // applies no range and writes whatever the hook leaves.
                    OnCrewHOBChanging(ref value);
                    if (!Equals(Entity.CrewHOB, value))
                    {
                        Entity.CrewHOB = value;
                        AddConditionalIsDirty();
                        OnCrewHOBChanged();
                    }

                    RaisePropertyChanged(() => CrewHOB);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="HOBDayOfMonth" /> property.
        /// </summary>
        public int? HOBDayOfMonth
        {
            get
            {
                return Entity == null ? null : Entity.HOBDayOfMonth;

            }
            set
            {
                if (Entity != null)
                {
                    // No range is enforced in the setter, so 0, 31 or 40 are all written as given
                    // unless the Changing hook alters them.
                    OnHOBDayOfMonthChanging(ref value);
                    if (!Equals(Entity.HOBDayOfMonth, value))
                    {
                        Entity.HOBDayOfMonth = value;
                        AddConditionalIsDirty();
                        OnHOBDayOfMonthChanged();
                    }

                    RaisePropertyChanged(() => HOBDayOfMonth);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="BankId" /> property.
        /// </summary>
        public string BankId
        {
            get
            {
                return Entity == null ? null : Entity.BankId;

            }
            set
            {
                if (Entity != null)
                {
                    OnBankIdChanging(ref value);
                    if (!Equals(Entity.BankId, value))
                    {
                        // Setting BankId does not change BankName; the two are kept in step only
                        // by whoever sets them.
                        Entity.BankId = value;
                        AddConditionalIsDirty();
                        OnBankIdChanged();
                    }

                    RaisePropertyChanged(() => BankId);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="BankName" /> property.
        /// </summary>
        public string BankName
        {
            get
            {
                return Entity == null ? null : Entity.BankName;

            }
            set
            {
                if (Entity != null)
                {
                    OnBankNameChanging(ref value);
                    if (!Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                        OnBankNameChanged();
                    }

                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="Segment" /> property.
        /// </summary>
        public string Segment
        {
            get
            {
                return Entity == null ? null : Entity.Segment;

            }
            set
            {
                if (Entity != null)
                {
                    OnSegmentChanging(ref value);
                    if (!Equals(Entity.Segment, value))
                    {
                        Entity.Segment = value;
                        AddConditionalIsDirty();
                        OnSegmentChanged();
                    }

                    RaisePropertyChanged(() => Segment);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="DistributionAccount" /> property.
        /// </summary>
        public string DistributionAccount
        {
            get
            {
                return Entity == null ? null : Entity.DistributionAccount;

            }
            set
            {
                if (Entity != null)
                {
                    OnDistributionAccountChanging(ref value);
                    if (!Equals(Entity.DistributionAccount, value))
                    {
                        Entity.DistributionAccount = value;
                        AddConditionalIsDirty();
                        OnDistributionAccountChanged();
                    }

                    RaisePropertyChanged(() => DistributionAccount);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="CompanyIdUSD" /> property.
        /// </summary>
        public string CompanyIdUSD
        {
            get
            {
                return Entity == null ? null : Entity.CompanyIdUSD;

            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyIdUSDChanging(ref value);
                    if (!Equals(Entity.CompanyIdUSD, value))
                    {
                        Entity.CompanyIdUSD = value;
                        AddConditionalIsDirty();
                        OnCompanyIdUSDChanged();
                    }

                    RaisePropertyChanged(() => CompanyIdUSD);
                }
            }
        }

        /// <summary>
        /// Setups the <see cref="CompanyIdEUR" /> property.
        /// </summary>
        public string CompanyIdEUR
        {
            get
            {
                return Entity == null ? null : Entity.CompanyIdEUR;

            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyIdEURChanging(ref value);
                    if (!Equals(Entity.CompanyIdEUR, value))
                    {
                        // The USD and EUR company ids are independent fields, and a change to one
                        // never touches the other.
                        Entity.CompanyIdEUR = value;
                        AddConditionalIsDirty();
                        OnCompanyIdEURChanged();
                    }

                    RaisePropertyChanged(() => CompanyIdEUR);
                }
            }
        }
        /// <summary>
        /// The hooks for this property are PaymentLimitChanging and PaymentLimitChanged, without
        /// the On prefix that the other properties use.
        /// </summary>
        public VesselSpecificAttribute PaymentLimit
        {
            get
            {
                return Entity == null ? null : Entity.PaymentLimit;
            }
            set
            {
                if (Entity != null)
                {
                    PaymentLimitChanging(ref value);
                    // Whether a different instance with the same contents counts as unchanged
                    // depends on VesselSpecificAttribute's own Equals. Without an override, only
                    // the same reference is equal, so any new instance marks the entity dirty.
                    if (!Equals(Entity.PaymentLimit, value))
                    {
                        Entity.PaymentLimit = value;
                        AddConditionalIsDirty();
                        PaymentLimitChanged();
                    }

                    RaisePropertyChanged(() => PaymentLimit);
                }
            }
        }

        /// <summary>
        /// The currency lists have no Changing or Changed hooks. Equals on two lists compares
        /// references. Adding to or removing from the current list in place therefore neither marks
        /// the entity dirty nor raises a notification through this setter. Only assigning a
        /// different list instance does both.
        /// </summary>
        public List<VesselSpecificAttribute> CashAccountCurrency
        {
            get
            {
                return Entity == null ? null : Entity.CashAccountCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null while a list is held counts as a change. The entity's list
                    // becomes null and the getter then returns null, the same result as having no
                    // Entity at all.
                    if (!Equals(Entity.CashAccountCurrency, value))
                    {
                        // The entity keeps the very list passed in, so the caller and the entity
                        // share it. Later in-place edits by the caller reach the entity without a
                        // dirty mark.
                        Entity.CashAccountCurrency = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the same list is assigned again. Reassigning the current
                    // list therefore makes a binding re-read it after in-place edits, but still
                    // leaves the entity unmarked.
                    RaisePropertyChanged(() => CashAccountCurrency);
                }
            }
        }
        /// <summary>
        /// Same rule as CashAccountCurrency: only a new list instance counts as a change.
        /// </summary>
        public List<VesselSpecificAttribute> WelfareAccountCurrency
        {
            get
            {
                return Entity == null ? null : Entity.WelfareAccountCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelfareAccountCurrency, value))
                    {
                        Entity.WelfareAccountCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelfareAccountCurrency);
                }
            }
        }

        /// <summary>
        /// Same rule as CashAccountCurrency: only a new list instance counts as a change.
        /// </summary>
        public List<VesselSpecificAttribute> SlopchestAccountCurrency
        {
            get
            {
                return Entity == null ? null : Entity.SlopchestAccountCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlopchestAccountCurrency, value))
                    {
                        Entity.SlopchestAccountCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlopchestAccountCurrency);
                }
            }
        }

        /// <summary>
        /// Same rule as CashAccountCurrency: only a new list instance counts as a change.
        /// </summary>
        public List<VesselSpecificAttribute> PaymentCardAccountCurrency
        {
            get
            {
                return Entity == null ? null : Entity.PaymentCardAccountCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaymentCardAccountCurrency, value))
                    {
                        Entity.PaymentCardAccountCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaymentCardAccountCurrency);
                }
            }
        }
        /// <summary>
        /// Same rule as CashAccountCurrency: only a new list instance counts as a change.
        /// </summary>
        public List<VesselSpecificAttribute> CommunicationsAccountCurrency
        {
            get
            {
                return Entity == null ? null : Entity.CommunicationsAccountCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CommunicationsAccountCurrency, value))
                    {
                        Entity.CommunicationsAccountCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CommunicationsAccountCurrency);
                }
            }
        }
        /// <summary>
        /// Same rule as CashAccountCurrency: only a new list instance counts as a change. Unlike
        /// the other lists, its name does not mark it as a currency list.
        /// </summary>
        public List<VesselSpecificAttribute> TransactionTypes
        {
            get
            {
                return Entity == null ? null : Entity.TransactionTypes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionTypes, value))
                    {
                        Entity.TransactionTypes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionTypes);
                }
            }
        }
        /// <summary>
        /// Unlike the lists, this single attribute goes through the OnEditTravelDays Changing and
        /// Changed hooks, so the hook may replace the value before it is compared.
        /// </summary>
        public VesselSpecificAttribute EditTravelDays
        {
            get
            {
                return Entity == null ? null : Entity.EditTravelDays;
            }
            set
            {
                if (Entity != null)
                {
                    OnEditTravelDaysChanging(ref value);
                    // As with PaymentLimit, equality here rests on VesselSpecificAttribute's own
                    // Equals, and by default on the reference.
                    if (!Equals(Entity.EditTravelDays, value))
                    {
                        Entity.EditTravelDays = value;
                        AddConditionalIsDirty();
                        OnEditTravelDaysChanged();
                    }

                    RaisePropertyChanged(() => EditTravelDays);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a fresh empty response and passes null where the other constructors pass a
        /// navigation context. It does not pass isStartMarkingDirty.
        /// </summary>
        public VesselCrewProfileResponseViewModel()
            : base(new VesselCrewProfileResponse(), null, true)
        {
            // The base constructor has already run by now, so OnCreated and OnInitialised can read
            // the wrapped entity through the properties.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps the caller's entity itself rather than a new one, so the view model and the caller
        /// share it. Writes through the setters are visible to anyone else holding that entity.
        /// </summary>
        public VesselCrewProfileResponseViewModel(VesselCrewProfileResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// A new empty response is always wrapped. OnCreated runs before OnInitialised, so
        /// initialisation sees whatever OnCreated prepared.
        /// </summary>
        public VesselCrewProfileResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new VesselCrewProfileResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// The PaymentLimit hooks keep their unprefixed names in both the declarations and the
        /// calls. Renaming only one side would fail to compile, since each call must match a
        /// declared partial method.
        /// </summary>
        partial void PaymentLimitChanging(ref VesselSpecificAttribute value);
        partial void PaymentLimitChanged();

        /// <summary>
        /// Each pair matches one property above. A partial void method may be left without a body,
        /// and then both the call and its argument are compiled away. A Changing hook with no
        /// implementation therefore leaves the incoming value untouched.
        /// </summary>
        partial void OnVesselManagementIdChanging(ref string value);
        partial void OnVesselManagementIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVcpIdChanging(ref string value);
        partial void OnVcpIdChanged();
        partial void OnVlkIdInvoiceTypeChanging(ref string value);
        partial void OnVlkIdInvoiceTypeChanged();
        partial void OnInvoiceTypeNameChanging(ref string value);
        partial void OnInvoiceTypeNameChanged();
        partial void OnCmpIdInvoiceCompanyChanging(ref string value);
        partial void OnCmpIdInvoiceCompanyChanged();
        partial void OnInvoiceCompanyChanging(ref string value);
        partial void OnInvoiceCompanyChanged();
        /// <summary>
        /// The int? hooks can replace the value with null or any number, and the setter stores
        /// whatever they leave.
        /// </summary>
        partial void OnCrewHOBChanging(ref int? value);
        partial void OnCrewHOBChanged();
        partial void OnHOBDayOfMonthChanging(ref int? value);
        partial void OnHOBDayOfMonthChanged();
        partial void OnBankIdChanging(ref string value);
        partial void OnBankIdChanged();
        partial void OnBankNameChanging(ref string value);
        partial void OnBankNameChanged();
        partial void OnSegmentChanging(ref string value);
        partial void OnSegmentChanged();
        partial void OnDistributionAccountChanging(ref string value);
        partial void OnDistributionAccountChanged();
        partial void OnCompanyIdUSDChanging(ref string value);
        partial void OnCompanyIdUSDChanged();
        partial void OnCompanyIdEURChanging(ref string value);
        partial void OnCompanyIdEURChanged();
        /// <summary>
        /// No hooks are declared for the six list properties, so nothing can adjust a list before
        /// it is stored.
        /// </summary>
        partial void OnEditTravelDaysChanging(ref VesselSpecificAttribute value);
        partial void OnEditTravelDaysChanged();
    }
}
