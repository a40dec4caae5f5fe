/*
 * Wraps one intercompany voucher detail for binding, passing each amount and date through to the
 * entity and marking it dirty when a value changes. When it is built with a list, it also holds
 * one child view model per entry; the children are given a null list and so have no children of
 * their own. Cleanup releases the nested collection before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class GeneralLedgerIntercoVoucherDetailViewModel : BaseEntityWrapper<GeneralLedgerIntercoVoucherDetail>
    {
        #region Properties
        /// <summary>
        /// Backing field for TransactionList, which stays null when the constructor gets a null or
        /// empty list.
        /// </summary>
        SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> _transactionList = null;
        /// <summary>
        /// Returns null without an entity; the setter marks dirty only when the value changes but
        /// raises PropertyChanged on every set with an entity.
        /// </summary>
        public System.DateTime? TransactionDate
        {
            get { return Entity?.TransactionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        /// <summary>
        /// Nullable, so a missing entity and a missing amount both read as null.
        /// </summary>
        public decimal? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        /// <summary>
        /// Non-nullable, unlike Amount: reads as 0 when there is no entity, so a bound view cannot
        /// tell a zero amount from a missing entity.
        /// </summary>
        public decimal AmountEuro
        {
            get { return Entity?.AmountEuro ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountEuro, value))
                    {
                        Entity.AmountEuro = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountEuro);
                }
            }
        }
        public decimal AmountUSD
        {
            get { return Entity?.AmountUSD ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountUSD, value))
                    {
                        Entity.AmountUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountUSD);
                }
            }
        }

        public decimal? AmountBase
        {
            get { return Entity?.AmountBase; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountBase, value))
                    {
                        Entity.AmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountBase);
                }
            }
        }
        public decimal? AmountLocal
        {
            get { return Entity?.AmountLocal; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountLocal, value))
                    {
                        Entity.AmountLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountLocal);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Builds one child per list entry with the parent's NavigationContext, which is read after
        /// the base constructor has run.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(GeneralLedgerIntercoVoucherDetail entity,
                                            INavigationContext context,
                                            List<GeneralLedgerIntercoVoucherDetail> transactionList
                                          )
                                                    : base(entity, context, false, true)
        {
            if (transactionList != null && transactionList.Any())
            {
                TransactionList = new SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel>(transactionList.Select(y => new GeneralLedgerIntercoVoucherDetailViewModel(
                                                                                                                                                            y, NavigationContext, null)));
            }
        }
        #endregion
        #region Clean-up
        /// <summary>
        /// Cleans and clears the nested list through the backing field before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                _transactionList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
