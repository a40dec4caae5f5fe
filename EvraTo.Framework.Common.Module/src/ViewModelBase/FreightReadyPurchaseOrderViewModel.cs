/*
 * Presents one FreightReadyPurchaseOrder as bindable properties, each reading from and writing
 * into the wrapped Entity. A setter writes and calls AddConditionalIsDirty only when Object.Equals
 * finds the new value different, and raises PropertyChanged in either case. With no entity, a
 * setter does nothing at all. Most fields are nullable and read as null without an entity.
 * IsLongTermItem and BaseCurrencyAmount are plain value types, so they read as false and 0
 * instead. No property derives its value from another, so related fields change only when each is
 * set.
 */
using System;
using System.Linq.Expressions;

using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
public class FreightReadyPurchaseOrderViewModel : BaseEntityWrapper<FreightReadyPurchaseOrder>
    {
        private string _freightCoyId;
        private string _freightOrderNo;

        /// <summary>
        /// OrderId and OrderNumber are separate stored values; setting one neither changes nor
        /// notifies the other.
        /// </summary>
        public String OrderId
        {
            get
            {
                return Entity != null ? Entity.OrderId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // An exact, case-sensitive text comparison decides whether the write and the
                    // dirty call happen.
                    if (!Object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }

                    // The entity already holds the new value when this is raised, so a handler
                    // that reads OrderId back gets the update.
                    RaisePropertyChanged<String>(() => OrderId);
                }
            }
        }

        public String AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => AccountingCompanyId);
                }
            }
        }
        public String OrderNumber
        {
            get
            {
                return Entity != null ? Entity.OrderNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => OrderNumber);
                }
            }
        }
        public String OrderTitle
        {
            get
            {
                return Entity != null ? Entity.OrderTitle : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => OrderTitle);
                }
            }
        }
        public String AccountCode
        {
            get
            {
                return Entity != null ? Entity.AccountCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => AccountCode);
                }
            }
        }
        public String AccountCodeDescription
        {
            get
            {
                return Entity != null ? Entity.AccountCodeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => AccountCodeDescription);
                }
            }
        }
        /// <summary>
        /// The warehouse date is stored as given. NumberOfDaysStored is not computed from it here,
        /// so the two can disagree after an edit.
        /// </summary>
        public System.DateTime? DateReceivedInWarehouse
        {
            get
            {
                return Entity != null ? Entity.DateReceivedInWarehouse : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateReceivedInWarehouse, value))
                    {
                        Entity.DateReceivedInWarehouse = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<System.DateTime?>(() => DateReceivedInWarehouse);
                }
            }
        }
        /// <summary>
        /// Null means no day count is held; with no entity the getter also returns null.
        /// </summary>
        public Int32? NumberOfDaysStored
        {
            get
            {
                return Entity != null ? Entity.NumberOfDaysStored : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NumberOfDaysStored, value))
                    {
                        Entity.NumberOfDaysStored = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => NumberOfDaysStored);
                }
            }
        }
        public Boolean IsLongTermItem
        {
            get
            {
                return Entity != null ? Entity.IsLongTermItem : false;
            }
            set
            {
                if (Entity != null)
                {
                    // For the non-nullable flag, Object.Equals(true, true) is true, so setting the
                    // same value again neither writes nor marks dirty but still notifies.
                    if (!Object.Equals(Entity.IsLongTermItem, value))
                    {
                        Entity.IsLongTermItem = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Boolean>(() => IsLongTermItem);
                }
            }
        }
        public Int32? NumberOfPieces
        {
            get
            {
                return Entity != null ? Entity.NumberOfPieces : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NumberOfPieces, value))
                    {
                        Entity.NumberOfPieces = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => NumberOfPieces);
                }
            }
        }
        /// <summary>
        /// Weight and TotalCubicMeters are nullable decimals whose equality ignores trailing zeros.
        /// So 2.5m replacing 2.50m is treated as no change, and the stored value keeps its 2.50
        /// scale.
        /// </summary>
        public Decimal? Weight
        {
            get
            {
                return Entity != null ? Entity.Weight : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Decimal?>(() => Weight);
                }
            }
        }
        public Decimal? TotalCubicMeters
        {
            get
            {
                return Entity != null ? Entity.TotalCubicMeters : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Null against 0m is unequal, so clearing a zero volume writes and marks
                    // dirty.
                    if (!Object.Equals(Entity.TotalCubicMeters, value))
                    {
                        Entity.TotalCubicMeters = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Decimal?>(() => TotalCubicMeters);
                }
            }
        }
        /// <summary>
        /// OrderDate is compared by ticks, so a differing DateTimeKind alone does not count as a
        /// change.
        /// </summary>
        public System.DateTime? OrderDate
        {
            get
            {
                return Entity != null ? Entity.OrderDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<System.DateTime?>(() => OrderDate);
                }
            }
        }
        /// <summary>
        /// Supplier text is stored as given, with no trimming, so an added trailing space counts as
        /// a change.
        /// </summary>
        public String SupplierName
        {
            get
            {
                return Entity != null ? Entity.SupplierName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// Without an entity this reads 0, not null, so an empty wrapper looks like an order with a
        /// zero amount.
        /// </summary>
        public Decimal BaseCurrencyAmount
        {
            get
            {
                return Entity != null ? Entity.BaseCurrencyAmount : default(Decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BaseCurrencyAmount, value))
                    {
                        Entity.BaseCurrencyAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Decimal>(() => BaseCurrencyAmount);
                }
            }
        }
        /// <summary>
        /// The currency code is held apart from BaseCurrencyAmount; changing it neither converts
        /// nor re-notifies the amount.
        /// </summary>
        public String BaseCurrency
        {
            get
            {
                return Entity != null ? Entity.BaseCurrency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BaseCurrency, value))
                    {
                        Entity.BaseCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => BaseCurrency);
                }
            }
        }
        /// <summary>
        /// Same nullable integer handling as NumberOfPieces: 4 to 4 only notifies, while 4 to null
        /// writes and marks dirty.
        /// </summary>
        public Int32? OrdStock
        {
            get
            {
                return Entity != null ? Entity.OrdStock : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrdStock, value))
                    {
                        Entity.OrdStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => OrdStock);
                }
            }
        }
    }
}
