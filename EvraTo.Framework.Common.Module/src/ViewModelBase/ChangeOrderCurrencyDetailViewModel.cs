/*
 * Presents a ChangeOrderCurrencyDetail for editing: the order and company identifiers, the order,
 * base and new currency codes, the order date, and outstanding goods, freight and packaging
 * amounts in each of three variants (plain, base currency and new currency). Every entity-backed
 * setter writes through to the entity, marks the wrapper dirty only on a real change and then
 * raises change notification for its own name. Three totals each add one variant's goods, freight
 * and packaging amounts. Each amount is rounded to two places first and null counts as zero, and
 * the total is recomputed from the entity on every read.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.ShipSure.DAL;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChangeOrderCurrencyDetailViewModel : BaseEntityWrapper<ChangeOrderCurrencyDetail>
    {
        /// <summary>
        /// These are the backing fields used by the three totals' setters. The totals' getters
        /// never read them and always rebuild the sum from the entity.
        /// </summary>
        private decimal _outstandingCurrentAmountTotal;
        private decimal _outstandingAmountInBaseCurrencyTotal;
        private decimal _outstandingAmountInNewCurrencyTotal;

        public string OrderNumber
        {
            // When no entity is wrapped, reads return null and writes are dropped without any
            // notification.
            get => Entity != null ? Entity.OrderNumber : default;
            set
            {
                if (Entity != null)
                {
                   
                    // Setting the same string again leaves the dirty state untouched, but bindings
                    // are still notified below.
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        public string AccountingCompanyId
        {
            get => Entity != null ? Entity.AccountingCompanyId : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        public string OrderCurrency
        {
            get => Entity != null ? Entity.OrderCurrency : default;
            set
            {
                if (Entity != null)
                {
                    
                    // Changing a currency code here touches no amount or total. The per-currency
                    // amounts are separate entity values, each set on its own.
                    if (!object.Equals(Entity.OrderCurrency, value))
                    {
                        Entity.OrderCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderCurrency);
                }
            }
        }

        public string BaseCurrency
        {
            // Currency codes are plain strings with no checks in this class, so any value,
            // including null, is stored.
            get => Entity != null ? Entity.BaseCurrency : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.BaseCurrency, value))
                    {
                        Entity.BaseCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BaseCurrency);
                }
            }
        }

        public string NewCurrency
        {
            get => Entity != null ? Entity.NewCurrency : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.NewCurrency, value))
                    {
                        Entity.NewCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NewCurrency);
                }
            }
        }

        public decimal? OutstandingGoodsAmount
        {
            // Here default is a null decimal?, which every total treats as zero.
            get => Entity != null ? Entity.OutstandingGoodsAmount : default;
            set
            {
                if (Entity != null)
                {
                   
                    // object.Equals on boxed nullable decimals treats null against null, and 1.50
                    // against 1.5, as equal, so neither case marks the wrapper dirty.
                    if (!object.Equals(Entity.OutstandingGoodsAmount, value))
                    {
                        Entity.OutstandingGoodsAmount = value;
                        AddConditionalIsDirty();
                    }

                    // Only this property is announced. OutstandingCurrentAmountTotal, which is
                    // built from it, gets no notification from this setter, so a binding to that
                    // total refreshes only when something raises the total's name.
                    RaisePropertyChanged(() => this.OutstandingGoodsAmount);
                }
            }
        }

        public decimal? OutstandingFreightAmount
        {
            get => Entity != null ? Entity.OutstandingFreightAmount : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.OutstandingFreightAmount, value))
                    {
                        Entity.OutstandingFreightAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingFreightAmount);
                }
            }
        }

        public decimal? OutstandingGoodsAmountInBaseCurrency
        {
            // This base-currency amount is stored independently, so nothing here converts between
            // it and OutstandingGoodsAmount or keeps them in step.
            get => Entity != null ? Entity.OutstandingGoodsAmountInBaseCurrency : default;
            set
            {
                if (Entity != null)
                {
                  
                    if (!object.Equals(Entity.OutstandingGoodsAmountInBaseCurrency, value))
                    {
                        Entity.OutstandingGoodsAmountInBaseCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingGoodsAmountInBaseCurrency);
                }
            }
        }

        public decimal? OutstandingFreightAmountInBaseCurrency
        {
            get => Entity != null ? Entity.OutstandingFreightAmountInBaseCurrency : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.OutstandingFreightAmountInBaseCurrency, value))
                    {
                        Entity.OutstandingFreightAmountInBaseCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingFreightAmountInBaseCurrency);
                }
            }
        }

        public decimal? OutstandingGoodsAmountInNewCurrency
        {
            // The new-currency amounts are likewise stored as given and are not derived from the
            // plain or base amounts by any rate.
            get => Entity != null ? Entity.OutstandingGoodsAmountInNewCurrency : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.OutstandingGoodsAmountInNewCurrency, value))
                    {
                        Entity.OutstandingGoodsAmountInNewCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingGoodsAmountInNewCurrency);
                }
            }
        }

        public decimal? OutstandingFreightAmountInNewCurrency
        {
            get => Entity != null ? Entity.OutstandingFreightAmountInNewCurrency : default;
            set
            {
                if (Entity != null)
                {
                    
                    if (!object.Equals(Entity.OutstandingFreightAmountInNewCurrency, value))
                    {
                        Entity.OutstandingFreightAmountInNewCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingFreightAmountInNewCurrency);
                }
            }
        }

        public DateTime? OrderDate
        {
            // For a DateTime? the default is null, not DateTime.MinValue.
            get => Entity != null ? Entity.OrderDate : default;
            set
            {
                if (Entity != null)
                {
                    
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderDate);
                }
            }
        }

        public decimal? OutstandingPackagingAmount
        {
            // Packaging is the third part of each total, and its three variants follow the same
            // null-as-zero and rounding rule there.
            get => Entity != null ? Entity.OutstandingPackagingAmount : default;
            set
            {
                if (Entity != null)
                {
                    
                    if (!object.Equals(Entity.OutstandingPackagingAmount, value))
                    {
                        Entity.OutstandingPackagingAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingPackagingAmount);
                }
            }
        }

        public decimal? OutstandingPackagingAmountInBaseCurrency
        {
            get => Entity != null ? Entity.OutstandingPackagingAmountInBaseCurrency : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.OutstandingPackagingAmountInBaseCurrency, value))
                    {
                        Entity.OutstandingPackagingAmountInBaseCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingPackagingAmountInBaseCurrency);
                }
            }
        }

        public decimal? OutstandingPackagingAmountInNewCurrency
        {
            get => Entity != null ? Entity.OutstandingPackagingAmountInNewCurrency : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.OutstandingPackagingAmountInNewCurrency, value))
                    {
                        Entity.OutstandingPackagingAmountInNewCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OutstandingPackagingAmountInNewCurrency);
                }
            }
        }

        /// <summary>
        /// Sums the goods, freight and packaging amounts that carry no currency suffix.
        /// </summary>
        public decimal OutstandingCurrentAmountTotal
        {
            get
            {
                // Each part is rounded to two places before adding, and decimal Math.Round rounds
                // a midpoint to the even digit. For example, goods 10.005, freight 2.5 and null
                // packaging give 10.00 + 2.50 + 0 = 12.50. Two parts of 1.005 give 2.00, whereas
                // rounding their sum would give 2.01.
                return (this.OutstandingGoodsAmount.HasValue ? Math.Round(this.OutstandingGoodsAmount.Value, 2) : decimal.Zero) +
                        (this.OutstandingFreightAmount.HasValue ? Math.Round(this.OutstandingFreightAmount.Value, 2): decimal.Zero) +
                        (this.OutstandingPackagingAmount.HasValue ? Math.Round(this.OutstandingPackagingAmount.Value, 2) : decimal.Zero);
            }
            // Set stores the value in the backing field and raises a change for this name only
            // when the value differs. Reads still come from the sum above, so the getter returns
            // that sum rather than the assigned value.
            set { Set(() => this.OutstandingCurrentAmountTotal, ref _outstandingCurrentAmountTotal, value); }
        }
        /// <summary>
        /// Sums the base-currency variants of goods, freight and packaging.
        /// </summary>
        public decimal OutstandingAmountInBaseCurrencyTotal
        {
            get
            {
                // The same rounding and null-as-zero rule applies here. For example, goods 99.995
                // rounds to 100.00 under half-to-even and freight 0.004 rounds to 0.00, so with
                // null packaging the total is 100.00.
                return (this.OutstandingGoodsAmountInBaseCurrency.HasValue ? Math.Round(this.OutstandingGoodsAmountInBaseCurrency.Value, 2) : decimal.Zero) +
                        (this.OutstandingFreightAmountInBaseCurrency.HasValue ? Math.Round(this.OutstandingFreightAmountInBaseCurrency.Value, 2) : decimal.Zero) +
                        (this.OutstandingPackagingAmountInBaseCurrency.HasValue ? Math.Round(this.OutstandingPackagingAmountInBaseCurrency.Value, 2) : decimal.Zero);
            }
            set { Set(() => this.OutstandingAmountInBaseCurrencyTotal, ref _outstandingAmountInBaseCurrencyTotal, value); }
        }
        /// <summary>
        /// Sums the new-currency variants of goods, freight and packaging.
        /// </summary>
        public decimal OutstandingAmountInNewCurrencyTotal
        {
            get
            {
                // The same rule applies over the new-currency amounts, so when all three are null
                // the total is 0.
                return (this.OutstandingGoodsAmountInNewCurrency.HasValue ? Math.Round(this.OutstandingGoodsAmountInNewCurrency.Value, 2) : decimal.Zero) +
                        (this.OutstandingFreightAmountInNewCurrency.HasValue ? Math.Round(this.OutstandingFreightAmountInNewCurrency.Value, 2) : decimal.Zero) +
                        (this.OutstandingPackagingAmountInNewCurrency.HasValue ? Math.Round(this.OutstandingPackagingAmountInNewCurrency.Value, 2) : decimal.Zero);
            }
            // As with the other totals, this setter only updates the backing field and raises a
            // notification. It does not change the entity amounts the getter reads.
            set { Set(() => this.OutstandingAmountInNewCurrencyTotal, ref _outstandingAmountInNewCurrencyTotal, value); }
        }
    }
}
