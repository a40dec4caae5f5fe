/*
 * Wraps an on-board crew transaction's extra details and exposes its date and amount fields for
 * binding, plus a Currency summary text. Each setter first passes the incoming value by reference
 * to an OnXChanging hook, so the hook can change it before the comparison. Only when the adjusted
 * value differs from the entity's is it stored, the wrapper marked dirty and the OnXChanged hook
 * run. PropertyChanged is raised on every write while an entity exists, and writes without an
 * entity are dropped.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.CrewOnBoard;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewTransactionExtraDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.CrewOnBoard.OBCrewTransactionExtraDetails>
    {

        #region Public Properties

        #region TransactionDate
        public System.Nullable<System.DateTime> TransactionDate
        {
            get { return (Entity != null) ? Entity.TransactionDate : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    // The hook may rewrite value, so the equality check below compares the
                    // adjusted value, not the raw input.
                    OnTransactionDateChanging(ref value);
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                        OnTransactionDateChanged();
                    }

                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        #endregion

        #region AccountAmount
        /// <summary>
        /// Same changing/changed hook pattern as TransactionDate.
        /// </summary>
        public System.Nullable<decimal> AccountAmount
        {
            get { return (Entity != null) ? Entity.AccountAmount : default(System.Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    OnAccountAmountChanging(ref value);
                    if (!object.Equals(Entity.AccountAmount, value))
                    {
                        Entity.AccountAmount = value;
                        AddConditionalIsDirty();
                        OnAccountAmountChanged();
                    }

                    RaisePropertyChanged(() => AccountAmount);
                }
            }
        }
        #endregion

        #region CreditAmount
        public System.Nullable<decimal> CreditAmount
        {
            get { return (Entity != null) ? Entity.CreditAmount : default(System.Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    OnCreditAmountChanging(ref value);
                    if (!object.Equals(Entity.CreditAmount, value))
                    {
                        Entity.CreditAmount = value;
                        AddConditionalIsDirty();
                        OnCreditAmountChanged();
                    }

                    RaisePropertyChanged(() => CreditAmount);
                }
            }
        }
        #endregion

        #region DebitAmount
        public System.Nullable<decimal> DebitAmount
        {
            get { return (Entity != null) ? Entity.DebitAmount : default(System.Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    OnDebitAmountChanging(ref value);
                    if (!object.Equals(Entity.DebitAmount, value))
                    {
                        Entity.DebitAmount = value;
                        AddConditionalIsDirty();
                        OnDebitAmountChanged();
                    }

                    RaisePropertyChanged(() => DebitAmount);
                }
            }
        }
        #endregion

        #region InputAmount
        /// <summary>
        /// The amount entered in the input currency; Currency shows it rounded to two decimals.
        /// </summary>
        public System.Nullable<decimal> InputAmount
        {
            get { return (Entity != null) ? Entity.InputAmount : default(System.Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    OnInputAmountChanging(ref value);
                    if (!object.Equals(Entity.InputAmount, value))
                    {
                        Entity.InputAmount = value;
                        AddConditionalIsDirty();
                        OnInputAmountChanged();
                    }

                    RaisePropertyChanged(() => InputAmount);
                }
            }
        }
        #endregion

        #region ExRateInputToAmount
        /// <summary>
        /// The rate shown after the "@" in Currency when an input currency is set.
        /// </summary>
        public System.Nullable<decimal> ExRateInputToAmount
        {
            get { return (Entity != null) ? Entity.ExRateInputToAmount : default(System.Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    OnExRateInputToAmountChanging(ref value);
                    if (!object.Equals(Entity.ExRateInputToAmount, value))
                    {
                        Entity.ExRateInputToAmount = value;
                        AddConditionalIsDirty();
                        OnExRateInputToAmountChanged();
                    }

                    RaisePropertyChanged(() => ExRateInputToAmount);
                }
            }
        }
        #endregion

        /// <summary>
        /// Built fresh on each read and raises no notification when amounts or currencies change.
        /// Amounts are rounded to 2 decimals with Math.Round's default to-even rule, so 56.005
        /// shows as 56.00 and 56.006 as 56.01, and the text follows the current culture's decimal
        /// separator. A missing amount leaves only the space before it.
        /// </summary>
        public string Currency
        {
            get
            {
                // A whitespace-only input currency counts as absent; when present, the text reads
                // input currency and input amount, then "@", then account currency and exchange
                // rate.
                if (!string.IsNullOrWhiteSpace(InputCurrency))
                {
                    // SGD 56 @ USD 54
                    return InputCurrency + " " + (InputAmount.HasValue ? Convert.ToString(System.Math.Round(InputAmount.Value, 2)) : null) +
                        " @ " + AccountCurrency + " " + (ExRateInputToAmount.HasValue ? Convert.ToString(System.Math.Round(ExRateInputToAmount.Value, 2)) : null);

                }
                else
                {
                    // Without an input currency, the input amount is labelled with the account
                    // currency and no rate is shown.
                    return AccountCurrency + " " + (InputAmount.HasValue ? Convert.ToString(System.Math.Round(InputAmount.Value, 2)) : null);
                }

            }
        }

        #endregion Public Properties

    }
}
