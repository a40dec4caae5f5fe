/*
 * Adds screen state that sits outside the entity: period dates, the chosen financial year, a
 * company id and tab visibility, all held as plain public fields. It also declares the backing
 * fields for TotalBudget and ChartDetailType, an entity-backed BaseBalance, and a constructor that
 * derives ChartDetailType from the entity.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Contracts.Custom.Accounts;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class AccountBalanceConsDetailResponseViewModel : BaseEntityWrapper<AccountBalanceConsDetailResponse>
    {
        /// <summary>
        /// These are plain fields, so writing them raises no PropertyChanged and does not mark the
        /// view model dirty.
        /// </summary>
        public DateTime FromDate;
        public DateTime ToDate;
        public AccountingFinancialYearDetail SelectedFinancialYear;
        public bool isTransactionTabVisible;
        public string selectedCoyId;
        decimal _totalBudget;
        string _chartDetailType;
        public decimal? BaseBalance
        {
            get => Entity?.BaseBalance;
            set
            {
                if (Entity != null)
                {
                    // Both sides box to decimal or null. Decimal equality ignores scale, so 1.0
                    // replacing 1.00 is not a change, and null replacing null is not one either.
                    if (!object.Equals(Entity.BaseBalance, value))
                    {
                        Entity.BaseBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseBalance);
                }
            }
        }
        
      

        public AccountBalanceConsDetailResponseViewModel(AccountBalanceConsDetailResponse entity, INavigationContext context)
               : this(entity, context, true)
        {
            // The account type key is turned into the ChartDetailAccountType item name; entity
            // must not be null here.
            ChartDetailType = EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailAccountType), entity.AccountType);

            // The transaction tab is shown for every item built through this constructor.
            isTransactionTabVisible = true; 
        }
    }
}
