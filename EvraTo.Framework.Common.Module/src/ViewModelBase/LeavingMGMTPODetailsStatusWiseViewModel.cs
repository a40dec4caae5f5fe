/*
 * Exposes each field of a LeavingMGMTPODetailsStatusWise entity as a bindable property, and
 * derives a CompanyTypeEnum from its company type text. Every getter reads through the wrapped
 * Entity and yields null while none is attached. Every setter writes straight into that same
 * Entity object, so the view model holds no separate copy of the data. A setter calls
 * AddConditionalIsDirty only when the stored value actually changes, but calls
 * RaisePropertyChanged on each assignment while an Entity is present. An Entity must be attached
 * before values are assigned, or those values are dropped.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   /// <summary>
   /// Wraps one LeavingMGMTPODetailsStatusWise record; Entity, AddConditionalIsDirty and
   /// RaisePropertyChanged, used by every accessor below, are inherited.
   /// </summary>
   public class LeavingMGMTPODetailsStatusWiseViewModel : BaseEntityWrapper<LeavingMGMTPODetailsStatusWise>
    {

        private CompanyTypeEnum? _companyTypeValue;

        /// <summary>
        /// All the accessors follow the pattern shown here. The getter uses ?. so a missing Entity
        /// gives null instead of throwing. The setter ignores the incoming value entirely when
        /// Entity is null.
        /// </summary>
        public String CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals handles null on either side, so clearing an already null CoyId
                    // counts as no change. String comparison here is ordinal and case-sensitive,
                    // so changing abc to ABC marks the record dirty.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the change check, so assigning the current value
                    // again still notifies listeners but leaves the dirty state untouched.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String OrderNo
        {
            get => Entity?.OrderNo;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public String OrderTitle
        {
            get => Entity?.OrderTitle;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        /// <summary>
        /// Nullable DateTime values are boxed before Object.Equals, and DateTime equality compares
        /// ticks only. Replacing a value with the same instant under a different DateTimeKind is
        /// therefore not treated as a change, and the entity keeps its old Kind.
        /// </summary>
        public DateTime? EnteredDate
        {
            get => Entity?.EnteredDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EnteredDate, value))
                    {
                        Entity.EnteredDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnteredDate);
                }
            }
        }

        public DateTime? OrderDate
        {
            get => Entity?.OrderDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public DateTime? ExpectedDate
        {
            get => Entity?.ExpectedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedDate, value))
                    {
                        Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDate);
                }
            }
        }

        public String ExpectedPort
        {
            get => Entity?.ExpectedPort;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedPort, value))
                    {
                        Entity.ExpectedPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedPort);
                }
            }
        }

        public String ExpWareHouseAgent
        {
            get => Entity?.ExpWareHouseAgent;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpWareHouseAgent, value))
                    {
                        Entity.ExpWareHouseAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpWareHouseAgent);
                }
            }
        }

        /// <summary>
        /// Enum values are compared by their underlying number after boxing, so setting the same
        /// PurchaseOrderType again does not mark the record dirty.
        /// </summary>
        public PurchaseOrderType? Type
        {
            get => Entity?.Type;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public String AccId
        {
            get => Entity?.AccId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public String AccountDesc
        {
            get => Entity?.AccountDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountDesc, value))
                    {
                        Entity.AccountDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDesc);
                }
            }
        }

        public PurchaseOrderPriority? Priority
        {
            get => Entity?.Priority;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public String SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public PurchaseOrderStatus? OrderStatus
        {
            get => Entity?.OrderStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// Raw text form of the company type, which CompanyTypeValue below maps to an enum. This
        /// setter raises a notification for CompanyType only, so listeners bound to
        /// CompanyTypeValue are not told of a change by this code.
        /// </summary>
        public String CompanyType
        {
            get => Entity?.CompanyType;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyType, value))
                    {
                        Entity.CompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyType);
                }
            }
        }

        public String Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Decimal equality is numeric. Replacing 1.0 with 1.00 is not a change: the record is not
        /// marked dirty, and the entity keeps 1.0 with its original scale.
        /// </summary>
        public Decimal? AmountBalance
        {
            get => Entity?.AmountBalance;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AmountBalance, value))
                    {
                        Entity.AmountBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountBalance);
                }
            }
        }

        public Decimal? FreightBalance
        {
            get => Entity?.FreightBalance;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightBalance, value))
                    {
                        Entity.FreightBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightBalance);
                }
            }
        }

        /// <summary>
        /// Set independently of AmountBalance; neither setter reads or adjusts the other value.
        /// </summary>
        public Decimal? AmountBalanceProposed
        {
            get => Entity?.AmountBalanceProposed;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AmountBalanceProposed, value))
                    {
                        Entity.AmountBalanceProposed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountBalanceProposed);
                }
            }
        }

        public Decimal? FreightBalanceProposed
        {
            get => Entity?.FreightBalanceProposed;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightBalanceProposed, value))
                    {
                        Entity.FreightBalanceProposed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightBalanceProposed);
                }
            }
        }

        /// <summary>
        /// The packaging balances follow the same decimal rule as AmountBalance, so a numerically
        /// equal value with a different scale counts as unchanged.
        /// </summary>
        public Decimal? PackagingBalance
        {
            get => Entity?.PackagingBalance;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PackagingBalance, value))
                    {
                        Entity.PackagingBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackagingBalance);
                }
            }
        }

        public Decimal? PackagingBalanceProposed
        {
            get => Entity?.PackagingBalanceProposed;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PackagingBalanceProposed, value))
                    {
                        Entity.PackagingBalanceProposed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackagingBalanceProposed);
                }
            }
        }

        /// <summary>
        /// Read-only and computed on every get, with no backing storage. It compares CompanyType
        /// against the key text that EnumsHelper.GetKeyValue returns, checking Supplier first and
        /// then Manufacturer; any other text yields null. For example, when CompanyType holds
        /// exactly the Supplier key the result is CompanyTypeEnum.Supplier, while the same text in
        /// a different letter case falls through to null.
        /// </summary>
        public CompanyTypeEnum? CompanyTypeValue
        {
            get
            {
                // String == is ordinal and case-sensitive, so surrounding spaces or a different
                // case in CompanyType prevent a match.
                if (CompanyType == EnumsHelper.GetKeyValue(CompanyTypeEnum.Supplier))
                    return CompanyTypeEnum.Supplier;

                else if (CompanyType == EnumsHelper.GetKeyValue(CompanyTypeEnum.Manufacturer))
                    return CompanyTypeEnum.Manufacturer;

                else
                    return null;
            }
        }

    }

}
