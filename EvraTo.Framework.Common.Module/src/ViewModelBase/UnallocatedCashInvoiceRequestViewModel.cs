/*
 * Holds the fields of an UnallocatedCashInvoiceRequest for editing: account, currency, amount,
 * invoice date, attachment flag and customer details all read through to the wrapped entity.
 * Setters change the entity only when the value differs and flag the wrapper dirty on that change.
 * They raise PropertyChanged whenever an entity exists. AddValidations registers presence checks
 * for AccountCode, CurrencyId, Amount and InvoiceDate, each returning an error message or null.
 * The constructor builds the base around a new entity and then calls OnInitialised.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UnallocatedCashInvoiceRequestViewModel : BaseEntityWrapper<UnallocatedCashInvoiceRequest>
    {
        #region Public properties
        /// <summary>
        /// When Entity is null, the getter returns null and a set is discarded without
        /// notification, as with every property here.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string AccountCode
        {
            get => Entity?.AccountCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string CurrencyId
        {
            get => Entity?.CurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public decimal? Amount
        {
            get => Entity?.Amount;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality is numeric, so assigning 25.50 over 25.5 is not a change.
                    // No dirty mark is added and the stored value stays 25.5, though
                    // PropertyChanged still fires.
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get => Entity?.InvoiceDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime? values are equal when both are null or when their ticks match, so
                    // re-picking the same date and time adds no dirty mark.
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public bool FileAttached
        {
            // Without an entity, this non-nullable flag reads as false.
            get => Entity != null ? Entity.FileAttached : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileAttached, value))
                    {
                        Entity.FileAttached = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileAttached);
                }
            }
        }
        public string CustomerCompanyId
        {
            get => Entity?.CustomerCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerCompanyId, value))
                    {
                        Entity.CustomerCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCompanyId);
                }
            }
        }

        /// <summary>
        /// CustomerCoyId is stored separately from CustomerCompanyId; each setter touches only its
        /// own entity field.
        /// </summary>
        public string CustomerCoyId
        {
            get => Entity?.CustomerCoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerCoyId, value))
                    {
                        Entity.CustomerCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCoyId);
                }
            }
        }

        public string CustomerName
        {
            get => Entity?.CustomerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerName);
                }
            }
        }
        #endregion Public properties
        #region Constructors

        /// <summary>
        /// isStartMarkingDirty passes through to the base unchanged, alongside a newly created
        /// request entity and fixed flags.
        /// </summary>
        public UnallocatedCashInvoiceRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new UnallocatedCashInvoiceRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion Constructors

        #region Private methods

        private void AddValidations()
        {
            // Rules here signal success by returning null. A null or whitespace-only AccountCode
            // such as "  " yields the missing-code message.
            AddPropertyValidation(() => AccountCode, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountCode))
                {
                    return "Account code is missing.";
                }
                return null;
            });
            AddPropertyValidation(() => CurrencyId, () =>
            {
                // CurrencyId uses the same blank test, so whitespace alone counts as missing.
                if (string.IsNullOrWhiteSpace(CurrencyId))
                {
                    return "Currency is missing.";
                }
                return null;
            });
            AddPropertyValidation(() => Amount, () =>
            {
                // Only a missing or exactly zero amount fails: 0.00 and 0 are equal as decimals,
                // while negative amounts such as -12.50 pass.
                if (!Amount.HasValue || Amount.Value == 0.00m)
                {
                    return "Amount cannot be zero.";
                }
                return null;
            });
            AddPropertyValidation(() => InvoiceDate, () =>
            {
                // Only presence is checked, so any date, past or future, passes.
                if (!InvoiceDate.HasValue)
                {
                    return "Date is missing.";
                }
                return null;
            });
        }
        #endregion Private methods
    }
}
