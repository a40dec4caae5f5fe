/*
 * Wraps one supplier order entity for data binding: most properties read and write the entity's
 * fields, marking the wrapper dirty on real changes. Other read-only properties derive status
 * colours, validity and price flags from those fields and from a collection of line quote view
 * models. Commands start background loads of a company's details and of the supplier's rating
 * breakdown, which land in bindable properties and an average rating. A visibility flag fires a
 * callback when it changes. Cleanup drops the items, commands, company and callback before the
 * base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntitySupplierOrderDetailViewModel : BaseEntityWrapper<EntitySupplierOrderDetail>
    {
        #region Events

        /// <summary>
        /// Single delegate field, called after IsVisible turns on or off through the setter or
        /// Hide. Assigning it replaces any earlier handler, and Cleanup sets it to null.
        /// </summary>
        public Action VisibilityChanged;

        #endregion

        #region Public properties

        #region Custom

        #endregion

        #region Entity

        #region Public properties

        /// <summary>
        /// Entity pass-through pattern used by every property down to IsGroupCompany: with no
        /// entity the getter yields null and the setter does nothing. The dirty mark is added only
        /// when the new value differs from the stored one (object.Equals, so null equals null), but
        /// the change notification is raised on every set, even an unchanged one.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }


        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }


        public string SupplierOrderId
        {
            get => Entity?.SupplierOrderId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrderId);
                }
            }
        }


        public string SupplierCompanyId
        {
            get => Entity?.SupplierCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierCompanyId);
                }
            }
        }


        public string SupplierReferenceNumber
        {
            get => Entity?.SupplierReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierReferenceNumber);
                }
            }
        }


        public string SupplierCompanyName
        {
            get => Entity?.SupplierCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyName, value))
                    {
                        Entity.SupplierCompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierCompanyName);
                }
            }
        }


        /// <summary>
        /// Holds the order's currency. TotalCost and FreightCost are paired with base-currency
        /// values held separately in BaseTotalCost, BaseFreightCost and BaseCurrency.
        /// </summary>
        public string SupplierOrderCurrency
        {
            get => Entity?.SupplierOrderCurrency;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderCurrency, value))
                    {
                        Entity.SupplierOrderCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrderCurrency);
                }
            }
        }


        /// <summary>
        /// Read by IsSelectedSupplier, which treats null as false.
        /// </summary>
        public bool? IsSupplierOrdered
        {
            get => Entity?.IsSupplierOrdered;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSupplierOrdered, value))
                    {
                        Entity.IsSupplierOrdered = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSupplierOrdered);
                }
            }
        }


        public int? ExWorkDays
        {
            get => Entity?.ExWorkDays;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorkDays, value))
                    {
                        Entity.ExWorkDays = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExWorkDays);
                }
            }
        }


        /// <summary>
        /// Feeds IsStillValid and ValidDateUntilColor. Both are computed on each read, so they pick
        /// up a new date the next time they are read.
        /// </summary>
        public DateTime? SupplierOrderValidTillDate
        {
            get => Entity?.SupplierOrderValidTillDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderValidTillDate, value))
                    {
                        Entity.SupplierOrderValidTillDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrderValidTillDate);
                }
            }
        }


        public bool? IsCompleteQuote
        {
            get => Entity?.IsCompleteQuote;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompleteQuote, value))
                    {
                        Entity.IsCompleteQuote = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCompleteQuote);
                }
            }
        }


        public decimal? TotalCost
        {
            get => Entity?.TotalCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalCost);
                }
            }
        }


        /// <summary>
        /// Rounded to two places and compared with SupplierOrderLineSubTotal in
        /// IsBaseTotalNotMatched, with null counted as zero.
        /// </summary>
        public decimal? BaseTotalCost
        {
            get => Entity?.BaseTotalCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseTotalCost, value))
                    {
                        Entity.BaseTotalCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BaseTotalCost);
                }
            }
        }


        /// <summary>
        /// Only consulted by SupplierOrderStatusColor when EosId is the Authorisation stage; null
        /// and false both lead to KPI.None there.
        /// </summary>
        public bool? IsOrderAuthorised
        {
            get => Entity?.IsOrderAuthorised;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOrderAuthorised, value))
                    {
                        Entity.IsOrderAuthorised = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOrderAuthorised);
                }
            }
        }


        /// <summary>
        /// Read by IsQuoteSubmitted and SupplierOrderStatusColor. A null status makes the first
        /// false and the second KPI.None.
        /// </summary>
        public string SupplierOrderStatusId
        {
            get => Entity?.SupplierOrderStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderStatusId, value))
                    {
                        Entity.SupplierOrderStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrderStatusId);
                }
            }
        }


        public string SupplierOrderStatusDescription
        {
            get => Entity?.SupplierOrderStatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderStatusDescription, value))
                    {
                        Entity.SupplierOrderStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrderStatusDescription);
                }
            }
        }


        public string ExWorkCountryId
        {
            get => Entity?.ExWorkCountryId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorkCountryId, value))
                    {
                        Entity.ExWorkCountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExWorkCountryId);
                }
            }
        }


        public string ExWorkCountry
        {
            get => Entity?.ExWorkCountry;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorkCountry, value))
                    {
                        Entity.ExWorkCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExWorkCountry);
                }
            }
        }


        /// <summary>
        /// Picks which branch of SupplierOrderStatusColor applies, unless EosId is the
        /// Authorisation stage, which is checked first.
        /// </summary>
        public string PurchaseOrderStatusId
        {
            get => Entity?.PurchaseOrderStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderStatusId, value))
                    {
                        Entity.PurchaseOrderStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PurchaseOrderStatusId);
                }
            }
        }


        public string PurchaseOrderStatusDescription
        {
            get => Entity?.PurchaseOrderStatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderStatusDescription, value))
                    {
                        Entity.PurchaseOrderStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PurchaseOrderStatusDescription);
                }
            }
        }


        /// <summary>
        /// Non-nullable flag: with no entity the getter falls back to false instead of null.
        /// IsBelvito, IsPreferred and IsContracted together drive IsShowBelvitoBar.
        /// </summary>
        public bool IsBelvito
        {
            get => Entity?.IsBelvito ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBelvito, value))
                    {
                        Entity.IsBelvito = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsBelvito);
                }
            }
        }


        public bool IsPreferred
        {
            get => Entity?.IsPreferred ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPreferred, value))
                    {
                        Entity.IsPreferred = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPreferred);
                }
            }
        }


        public string SupplierPreferredReason
        {
            get => Entity?.SupplierPreferredReason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierPreferredReason, value))
                    {
                        Entity.SupplierPreferredReason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierPreferredReason);
                }
            }
        }


        public bool IsContracted
        {
            get => Entity?.IsContracted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContracted, value))
                    {
                        Entity.IsContracted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsContracted);
                }
            }
        }


        public DateTime? RFQIssueDate
        {
            get => Entity?.RFQIssueDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RFQIssueDate, value))
                    {
                        Entity.RFQIssueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RFQIssueDate);
                }
            }
        }


        /// <summary>
        /// IsQuoteSubmitted treats both null and DateTime.MinValue as no quote received.
        /// </summary>
        public DateTime? QuoteReceivedDate
        {
            get => Entity?.QuoteReceivedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuoteReceivedDate, value))
                    {
                        Entity.QuoteReceivedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuoteReceivedDate);
                }
            }
        }


        public string SparePartTypeCode
        {
            get => Entity?.SparePartTypeCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeCode, value))
                    {
                        Entity.SparePartTypeCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SparePartTypeCode);
                }
            }
        }


        public string SparePartTypeId
        {
            get => Entity?.SparePartTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeId, value))
                    {
                        Entity.SparePartTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SparePartTypeId);
                }
            }
        }


        public string SparePartTypeName
        {
            get => Entity?.SparePartTypeName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeName, value))
                    {
                        Entity.SparePartTypeName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SparePartTypeName);
                }
            }
        }


        public bool IsHazardous
        {
            get => Entity?.IsHazardous ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHazardous, value))
                    {
                        Entity.IsHazardous = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsHazardous);
                }
            }
        }


        /// <summary>
        /// Exposed as a plain int through Rating, where null becomes 0.
        /// </summary>
        public int? SupplierRating
        {
            get => Entity?.SupplierRating;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierRating, value))
                    {
                        Entity.SupplierRating = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierRating);
                }
            }
        }


        public DateTime? PurchaseOrderDate
        {
            get => Entity?.PurchaseOrderDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderDate, value))
                    {
                        Entity.PurchaseOrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PurchaseOrderDate);
                }
            }
        }


        public string BaseCurrency
        {
            get => Entity?.BaseCurrency;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseCurrency, value))
                    {
                        Entity.BaseCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BaseCurrency);
                }
            }
        }


        public decimal? FreightCost
        {
            get => Entity?.FreightCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FreightCost, value))
                    {
                        Entity.FreightCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FreightCost);
                }
            }
        }


        public decimal? BaseFreightCost
        {
            get => Entity?.BaseFreightCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseFreightCost, value))
                    {
                        Entity.BaseFreightCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BaseFreightCost);
                }
            }
        }


        /// <summary>
        /// Compared with the Authorisation stage key in SupplierOrderStatusColor before any
        /// purchase order status is looked at.
        /// </summary>
        public string EosId
        {
            get => Entity?.EosId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EosId, value))
                    {
                        Entity.EosId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EosId);
                }
            }
        }


        public string EosDescription
        {
            get => Entity?.EosDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EosDescription, value))
                    {
                        Entity.EosDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EosDescription);
                }
            }
        }


        public string SupplierCountry
        {
            get => Entity?.SupplierCountry;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCountry, value))
                    {
                        Entity.SupplierCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierCountry);
                }
            }
        }


        public string SupplierNotes
        {
            get => Entity?.SupplierNotes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierNotes, value))
                    {
                        Entity.SupplierNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierNotes);
                }
            }
        }


        public bool HaveReadNotes
        {
            get => Entity?.HaveReadNotes ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HaveReadNotes, value))
                    {
                        Entity.HaveReadNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HaveReadNotes);
                }
            }
        }


        public bool HasDiscountApplied
        {
            get => Entity?.HasDiscountApplied ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasDiscountApplied, value))
                    {
                        Entity.HasDiscountApplied = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasDiscountApplied);
                }
            }
        }


        public bool HasSupplierNotes
        {
            get => Entity?.HasSupplierNotes ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasSupplierNotes, value))
                    {
                        Entity.HasSupplierNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasSupplierNotes);
                }
            }
        }


        public int? CreditDays
        {
            get => Entity?.CreditDays;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreditDays);
                }
            }
        }


        public decimal? SupplierOrderLineTotalCost
        {
            get => Entity?.SupplierOrderLineTotalCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderLineTotalCost, value))
                    {
                        Entity.SupplierOrderLineTotalCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrderLineTotalCost);
                }
            }
        }


        public bool IsProformaRequested
        {
            get => Entity?.IsProformaRequested ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsProformaRequested, value))
                    {
                        Entity.IsProformaRequested = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsProformaRequested);
                }
            }
        }


        public bool IsSupplierAuditCompleted
        {
            get => Entity?.IsSupplierAuditCompleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSupplierAuditCompleted, value))
                    {
                        Entity.IsSupplierAuditCompleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSupplierAuditCompleted);
                }
            }
        }
        public DateTime? SupplierAuditStartDate
        {
            get => Entity?.SupplierAuditStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierAuditStartDate, value))
                    {
                        Entity.SupplierAuditStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierAuditStartDate);
                }
            }
        }


        public DateTime? SupplierAuditEndDate
        {
            get => Entity?.SupplierAuditEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierAuditEndDate, value))
                    {
                        Entity.SupplierAuditEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierAuditEndDate);
                }
            }
        }

        public decimal? TotalCostUSD
        {
            get => Entity?.TotalCostUSD;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCostUSD, value))
                    {
                        Entity.TotalCostUSD = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalCostUSD);
                }
            }
        }

        public bool IsGroupCompany
        {
            get => Entity?.IsGroupCompany ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsGroupCompany, value))
                    {
                        Entity.IsGroupCompany = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsGroupCompany);
                }
            }
        }
        /// <summary>
        /// True only when the valid-till value is later than midnight today. A date of today at
        /// 00:00 gives false, while today at 15:00 gives true because the time part counts.
        /// </summary>
        public bool IsStillValid
        {
            get => SupplierOrderValidTillDate.HasValue && SupplierOrderValidTillDate.Value > DateTime.Today;
        }
        /// <summary>
        /// Missing quotes take precedence over price. With 2 unquoted lines and IsLowestPrice true
        /// the result is still Critical. With none unquoted it is Good when lowest, otherwise
        /// Information.
        /// </summary>
        public KPI PriceKPI
        {
            get
            {
                if (NotQuotedItemsCount > 0)
                {
                    return KPI.Critical;
                }
                else if (IsLowestPrice)
                {
                    return KPI.Good;
                }
                else
                {
                    return KPI.Information;
                }
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads (IsBelvito &amp;&amp; IsPreferred) ||
        /// IsContracted. A contracted supplier shows the bar even when it is not Belvito.
        /// </summary>
        public bool IsShowBelvitoBar
        {
            get => IsBelvito && IsPreferred || IsContracted;
        }

        /// <summary>
        /// True when a quote date is set (not null, not MinValue) and the supplier order status is
        /// set and is not the cancelled key. For example, a received date with status
        /// OrderCancelled gives false.
        /// </summary>
        public bool IsQuoteSubmitted
        {
            get => Entity.QuoteReceivedDate != null && Entity.QuoteReceivedDate != DateTime.MinValue && SupplierOrderStatusId != null && SupplierOrderStatusId != EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.OrderCancelled) ? true : false;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first matching purchase order status branch
        /// decides. If no inner status matches, control falls through to KPI.None. For example,
        /// EosId at Authorisation with IsOrderAuthorised false gives None even when the purchase
        /// order is Reconciled.
        /// </summary>
        public KPI SupplierOrderStatusColor
        {
            get
            {
                if (SupplierOrderStatusId != null)
                {
                    if (EosId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStage.Authorisation))
                    {
                        if (IsOrderAuthorised != null && (bool)IsOrderAuthorised)
                            return KPI.Good;
                    }
                    else if (PurchaseOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Reconciled) ||
                        PurchaseOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.UnderReconciliation))
                    {
                        // Under a reconciled or under-reconciliation purchase order, a cancelled
                        // supplier order counts as Good along with the two approval states.
                        // Rejected is Critical, and not received is Warning.
                        if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.OrderCancelled) ||
                            SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.InitialApproval) ||
                            SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.FinalApproval))
                            return KPI.Good;
                        else if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.OrderRejected))
                            return KPI.Critical;
                        else if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.OrderNotRecieved))
                            return KPI.Warning;
                    }
                    else if (PurchaseOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.InitialApproval) ||
                        PurchaseOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.FinalApproval))
                    {
                        // In this branch a cancelled supplier order is not listed, so it ends as
                        // KPI.None rather than Good.
                        if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.InitialApproval) ||
                            SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.FinalApproval))
                            return KPI.Good;
                        else if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.OrderRejected))
                            return KPI.Critical;
                        else if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.OrderNotRecieved))
                            return KPI.Warning;
                    }
                    else if (PurchaseOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Active))
                    {
                        // For an active purchase order only Active or Ordered supplier statuses
                        // give Good. For example, OrderRejected here falls through to None.
                        if (SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Active) ||
                            SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Ordered))
                            return KPI.Good;
                    }
                }
                return KPI.None;
            }
        }
        public bool ValidDateUntilColor
        {
            // True when the valid-till date, ignoring its time, is before today's date. A date
            // equal to today gives false, and so does no date.
            get => SupplierOrderValidTillDate.HasValue && Convert.ToDateTime(SupplierOrderValidTillDate).Date < DateTime.Now.Date ? true : false;
        }
        /// <summary>
        /// Bands on the one-decimal average: 0 to 1 Critical, above 1 up to 2.5 Warning, above 2.5
        /// up to 5 Good, anything else None. The field starts at 0, so before a breakdown loads
        /// this reads Critical. For example, 2.8 gives Good.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                if (AverageRating >= 0 && AverageRating <= 1)
                {
                    return KPI.Critical;
                }
                else if (AverageRating > 1 && AverageRating <= 2.5)
                {
                    return KPI.Warning;
                }
                else if (AverageRating > 2.5 && AverageRating <= 5)
                {
                    return KPI.Good;
                }
                else
                {
                    return KPI.None;
                }
            }
        }
        /// <summary>
        /// Flattens the nullable rating so bindings always get a number, 0 when unset.
        /// </summary>
        public int Rating
        {
            get => SupplierRating.HasValue ? SupplierRating.Value : 0;
        }

        /// <summary>
        /// Null counts as not selected.
        /// </summary>
        public bool IsSelectedSupplier
        {
            get => IsSupplierOrdered.HasValue ? IsSupplierOrdered.Value : false;
        }

        #endregion

        #endregion

        #endregion

        #region Commands
        private RelayCommand _hideCommand;
        public RelayCommand HideCommand
        {
            // Created on first access and cached. Its can-execute delegate is CanHide, so the
            // command is only enabled while the item is visible.
            get { return _hideCommand ?? (_hideCommand = new RelayCommand(Hide, CanHide)); }
        }

        private RelayCommand _getRatingsBreakdownCommand;
        public RelayCommand GetRatingsBreakdownCommand
        {
            get
            {
                // No can-execute check; GetRatingsBreakdown itself skips the load when there is no
                // entity or supplier company id.
                return _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand =
                    new RelayCommand(GetRatingsBreakdown));
            }
        }

        private RelayCommand<string> _getCompanyDetailCommand;
        public RelayCommand<string> GetCompanyDetailCommand
        {
            // The command parameter is the company id passed to GetCompanyDetail.
            get { return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail)); }
        }
        #endregion

        #region Privates

        /// <summary>
        /// Starts loading the company's details; a blank id loads nothing.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        private void GetCompanyDetail(string companyId)
        {
            // A blank or whitespace id is ignored. Otherwise the load starts and the returned task
            // is not awaited, so this method returns before Company is filled.
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                var task = GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Loads one company into Company and then rebuilds CompanySDocDetail from it.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            // Cleared first so the previous company is not shown while the new one loads.
            Company = null;
            base.AddIsBusy();
            // The old token is released before a fresh one is made and passed to the lookup.
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            try
            {
                // Cancellation is swallowed below, leaving Company null. Other exceptions leave
                // this method after the finally block, so CompanySDocDetail is then not rebuilt.
                Company = await base.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or failure, so every AddIsBusy above is matched.
                base.RemoveIsBusy();
            }
            // After a cancelled or empty lookup, the details view model is built from the
            // navigation context alone, so an empty panel replaces the old one.
            if (Company != null)
            {
                CompanySDocDetail = new CompanyEntityDetailsViewModel(Company, base.NavigationContext);
            }
            else
            {
                CompanySDocDetail = new CompanyEntityDetailsViewModel(base.NavigationContext);
            }
        }
        /// <summary>
        /// Public entry point also used by GetRatingsBreakdownCommand. It needs an entity with a
        /// non-blank supplier company id, and the started task is not awaited.
        /// </summary>
        public void GetRatingsBreakdown()
        {
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.SupplierCompanyId))
            {
                Task task = GetRatingsBreakdownAsync();
            }
        }

        /// <summary>
        /// Fetches the supplier's rating counts and then derives AverageRating from them.
        /// </summary>
        private async Task GetRatingsBreakdownAsync()
        {
            AddIsBusy();            
            try
            {
                IPurchasingServiceCoreAPI purchasingService = VMService.DataService.PurchasingDataserviceAPI;
                string supplierCompanyId = Entity.SupplierCompanyId;
                // RatingsBreakdown is not cleared beforehand, so after a cancelled call the
                // earlier breakdown stays and the average below is recomputed from it.
                RatingsBreakdown = await purchasingService.GetSupplierRatingBreakdown(supplierCompanyId);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (RatingsBreakdown != null)
            {
                // Weighted sum over the four star counts only. For example, counts 2, 0, 1, 3 give
                // 2 + 0 + 3 + 12 = 17 points over 6 responses.
                double scoretotal = RatingsBreakdown.OneStar + (RatingsBreakdown.TwoStar * 2) +
                                          (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4);
                double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar +
                                           RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;
                // Continuing the example, 17 / 6 = 2.83 rounds to 2.8. With no responses the
                // average is set to 0, which RatingWarningTypeColor shows as Critical.
                AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }
        #endregion Privates

        /// <summary>
        /// Releases what this wrapper holds before the base cleanup. Nulling the command fields
        /// means a later access builds new commands. _company is cleared without a change
        /// notification.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                // Each line view model in the collection is cleaned up through the collection
                // before the reference is dropped. Items will lazily create an empty collection if
                // read again.
                _items.Cleanup();
                _items = null;
            }

            _hideCommand = null;
            _getRatingsBreakdownCommand = null;
            _getCompanyDetailCommand = null;
            _company = null;
            VisibilityChanged = null;

            base.Cleanup();
        }

        #region EntitySupplierOrderLineQuoteDetail

        /// <summary>
        /// Line quote view models of this order, created lazily by Items. PriceKPI,
        /// IsItemsNotQuoted, LowestPriceCurrency and NotQuotedItemsCount all read it.
        /// </summary>
        private SpecialisedObservableCollection<EntitySupplierOrderLineQuoteDetailViewModel> _items;
        private bool _isItemsNotQuoted;

        public SpecialisedObservableCollection<EntitySupplierOrderLineQuoteDetailViewModel> Items
        {
            get { return _items ?? (_items = new SpecialisedObservableCollection<EntitySupplierOrderLineQuoteDetailViewModel>()); }
        }

        public bool IsItemsNotQuoted
        {
            // Reading Items creates the collection if needed, so an empty or new order gives
            // false.
            get => Items.Any(i => i.IsNotQuoted);
        }

        #endregion EntitySupplierOrderLineQuoteDetail

        #region LowestPrice
        private bool _isLowestPrice;
        /// <summary>
        /// Set from outside this class. It notifies PriceKPI as well, because that property depends
        /// on it.
        /// </summary>
        public bool IsLowestPrice
        {
            get { return _isLowestPrice; }
            set
            {
                if (!object.Equals(_isLowestPrice, value))
                {
                    _isLowestPrice = value;
                    RaisePropertyChanged(() => IsLowestPrice);
                    RaisePropertyChanged(() => PriceKPI);
                }
            }
        }
        public string LowestPriceCurrency
        {
            // Takes the currency of the first line whose IsNotQuoted is not true, so false or null
            // both qualify. It is null when every line is unquoted or there are no lines.
            get => Items.FirstOrDefault(i => i.IsNotQuoted != true)?.SupplierCurrency;
        }

        #endregion IsLowestPrice

        #region NotQuotedItemsCount
        private int _notQuotedItemsCount;
        public int NotQuotedItemsCount
        {
            // Recounts on every read and stores the result in the field. Only lines whose flag is
            // exactly true are counted.
            get { return _notQuotedItemsCount = Items.Count(item => item.IsNotQuoted == true); }
        }
        #endregion NotQuotedItemsCount

        #region CompanyDetail
        private CompanyEntityDetailsViewModel _companySDocDetail;
        /// <summary>
        /// Filled by GetCompanyDetailId once a company lookup ends, and replaced on each later
        /// lookup.
        /// </summary>
        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get { return _companySDocDetail; }
            set
            {
                if (!object.Equals(_companySDocDetail, value))
                {
                    _companySDocDetail = value;
                    RaisePropertyChanged(() => CompanySDocDetail);
                }
            }
        }
        #endregion CompanyDetail

        #region Visibility
        private bool _isVisible;
        /// <summary>
        /// Changing it through this setter notifies bindings and then calls VisibilityChanged.
        /// Setting the same value does neither.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (!object.Equals(_isVisible, value))
                {
                    _isVisible = value;
                    RaisePropertyChanged(() => IsVisible);
                    VisibilityChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Same effect as setting IsVisible to false: it writes the field directly, then raises the
        /// same notification and callback. Calling it while hidden does nothing.
        /// </summary>
        public void Hide()
        {
            if (IsVisible)
            {
                _isVisible = false;
                RaisePropertyChanged(() => IsVisible);
                VisibilityChanged?.Invoke();
            }
        }
        /// <summary>
        /// Can-execute check for HideCommand; it mirrors IsVisible.
        /// </summary>
        public bool CanHide()
        {
            return IsVisible;
        }

        #endregion 

        #region Rating
        private SupplierRatingBreakdown _ratingsBreakdown;
        /// <summary>
        /// Set by GetRatingsBreakdownAsync. Replacing it does not recompute AverageRating; that
        /// happens only in the async loader.
        /// </summary>
        public SupplierRatingBreakdown RatingsBreakdown
        {
            get
            {
                return _ratingsBreakdown;
            }
            set
            {
                if (_ratingsBreakdown != value)
                {
                    _ratingsBreakdown = value;
                    RaisePropertyChanged(() => this.RatingsBreakdown);
                }
            }
        }

        private double _averageRating;
        public double AverageRating
        {
            // The getter rounds to one decimal. The setter compares and stores the raw value, then
            // notifies RatingWarningTypeColor so the colour follows the new average.
            get => Math.Round(_averageRating,1);
            set
            {
                if (value != _averageRating)
                {
                    _averageRating = value;
                    RaisePropertyChanged(() => AverageRating);
                    RaisePropertyChanged(() => RatingWarningTypeColor);                    
                }
            }
        }
        #endregion

        #region Company
        private CompanyEntityDetails _company;
        public CompanyEntityDetails Company
        {
            get
            {
                return _company;
            }
            set
            {
                if (_company != value)
                {
                    _company = value;
                    RaisePropertyChanged(() => this.Company);
                }
            }
        }
        #endregion

        #region BaseTotalCostMatchVender
        private bool _isBaseTotalNotMatched;
        /// <summary>
        /// Computed from BaseTotalCost and SupplierOrderLineSubTotal on every read, with nulls as
        /// 0. Decimal rounding is to even at the midpoint, so 100.004 and 100.005 both become
        /// 100.00 and match a subtotal of 100.00, while 100.006 becomes 100.01 and does not.
        /// </summary>
        public bool IsBaseTotalNotMatched
        {
            get
            {
                return Math.Round(BaseTotalCost.GetValueOrDefault(), 2) != Math.Round(SupplierOrderLineSubTotal.GetValueOrDefault(), 2);
            }
            set
            {
                if (_isBaseTotalNotMatched != value)
                {
                    _isBaseTotalNotMatched = value;
                    RaisePropertyChanged(() => this.IsBaseTotalNotMatched);
                }
            }
        }

        private decimal? _supplierOrderLineSubTotal;
        /// <summary>
        /// Set from outside this class. Changing it also notifies IsBaseTotalNotMatched, so the
        /// mismatch flag is re-read whenever the subtotal changes.
        /// </summary>
        public decimal? SupplierOrderLineSubTotal
        {
            get
            {
                return _supplierOrderLineSubTotal;
            }
            set
            {
                if (_supplierOrderLineSubTotal != value)
                {
                    _supplierOrderLineSubTotal = value;
                    RaisePropertyChanged(() => this.SupplierOrderLineSubTotal);
                    RaisePropertyChanged(() => this.IsBaseTotalNotMatched);
                }
            }
        }
        #endregion
    }
}
