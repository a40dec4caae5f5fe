/*
 * Wraps one accounting company's bank summary for display. It pairs the company id, vessel name,
 * base currency and amount selected for payment with a list of per-bank view models and their
 * summed balance. The constructor builds a fresh summary entity and then runs OnInitialised, which
 * creates the bank list and, if the entity holds bank details, wraps each one and totals their
 * balances. Cleanup releases the bank list before the base cleanup runs.
 */
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class APOverviewBankSummaryViewModel : BaseEntityWrapper<APOverviewBankSummary>
    {
        /// <summary>
        /// Holds the child view models built from Entity.BankDetails; this wrapper owns them and
        /// releases them in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<AccountingCompanyBankDetailViewModel> _bankDetailCollection;
        /// <summary>
        /// Backing value for TotalBankBalance; it starts at 0 and is set from the bank list in
        /// OnInitialised.
        /// </summary>
        private decimal _toatlBankBalance = 0;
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
        public string ManagementVesselName
        {
            get
            {                
                return Entity?.ManagementVesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementVesselName, value))
                    {
                        Entity.ManagementVesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementVesselName);
                }
            }
        }

        public string BaseCurrency
        {
            get
            {
                return Entity?.BaseCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseCurrency, value))
                    {
                        Entity.BaseCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseCurrency);
                }
            }
        }
        /// <summary>
        /// Nullable, so a missing entity or an unset total reads as null rather than 0, and callers
        /// must handle that case.
        /// </summary>
        public decimal? SelectForPaymentTotal
        {
            get
            {
                return Entity?.SelectForPaymentTotal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SelectForPaymentTotal, value))
                    {
                        Entity.SelectForPaymentTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SelectForPaymentTotal);
                }
            }
        }

        /// <summary>
        /// Always starts from a new APOverviewBankSummary, so the wrapper owns its entity;
        /// isStartMarkingDirty is forwarded to the base unchanged.
        /// </summary>
        public APOverviewBankSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new APOverviewBankSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();


        }
        private void OnInitialised()
        {
            // Creates the collection only if none exists, so a second call keeps the current list
            // instead of replacing it.
            if (BankDetailCollection == null)
            {
                BankDetailCollection = new SpecialisedObservableCollection<AccountingCompanyBankDetailViewModel>(NavigationContext);
            }

            // Every link in the chain is checked, so a null or empty BankDetails leaves the list
            // empty and TotalBankBalance at 0.
            if (Entity != null && Entity.BankDetails != null && Entity.BankDetails.Any() && BankDetailCollection != null)
            {
                // Each bank detail gets its own AccountingCompanyBankDetailViewModel sharing this
                // wrapper's navigation context, and all are added in one AddRange call.
                BankDetailCollection.AddRange(Entity.BankDetails.Select(x => new AccountingCompanyBankDetailViewModel(x, NavigationContext)).ToList());
                // Null balances count as zero, so balances of 100, null and 50 total 150.
                TotalBankBalance = BankDetailCollection.Sum(x => x.BankBalance.GetValueOrDefault());
            }
        }


        public string AccountingCompanyHeader
        {
            get
            {
              // Appends " - " and the vessel name only when the name has text: C1 with Ship gives
              // C1 - Ship, and C1 with a blank name gives C1. A null company id becomes empty in
              // the concatenation, so the result can be " - Ship".
              return AccountingCompanyId+ (!string.IsNullOrWhiteSpace(ManagementVesselName) ?" - "+ManagementVesselName:"");
            }
        }

        public override void Cleanup()
        {
            // Uses the field rather than the property, so clearing it raises no change
            // notification; the child list is cleaned before the base cleanup.
            if (_bankDetailCollection != null)
            {
                _bankDetailCollection.Cleanup();
                _bankDetailCollection = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Gets or sets the sum of the bank balances of the company's banks.
        /// </summary>
        public decimal TotalBankBalance
        {
            get { return _toatlBankBalance; }
            set
            {
                _toatlBankBalance = value;
                RaisePropertyChanged(() => TotalBankBalance);
            }
        }

        public SpecialisedObservableCollection<AccountingCompanyBankDetailViewModel> BankDetailCollection
        {
            get { return _bankDetailCollection; }
            set
            {
                _bankDetailCollection = value;
                RaisePropertyChanged(() => BankDetailCollection);
            }
        }
    }
}
