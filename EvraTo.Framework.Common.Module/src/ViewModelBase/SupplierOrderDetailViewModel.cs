/*
 * Wraps a SupplierOrderDetail entity for binding and adds display state computed from it. Each
 * wrapped property reads from the entity, giving null, false, 0 or the enum default when there is
 * none, and writes back through a shared setter pattern. The read-only properties such as
 * SupplierOrderStatusColor, PriceKPI, IsStillValid and ShortPortName are computed on each read
 * from those values and from Items, NotQuotedItemsCount and IsLowestPrice, which have public
 * setters and are not computed here. Two commands start lookups that are not awaited: the company
 * lookup replaces CompanySDocDetail and copies TermsAndConditionDocId into it, and the rating
 * lookup fills RatingsBreakdown and then AverageRating, which RatingWarningTypeColor reads.
 * Cleanup drops loaded data, commands, the event and the items before the base cleanup runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SupplierOrderDetailViewModel : BaseEntityWrapper<SupplierOrderDetail>
    {
        /// <summary>
        /// Passes only the entity and context to the base and does not call OnInitialised, unlike
        /// the constructors further down, so IsDocumentsAttached is not raised here.
        /// </summary>
        public SupplierOrderDetailViewModel(SupplierOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        private Action RaiseParentCommandChanges;
        public string DeclineSubReasonTx
		{
			// A null status never equals Declined, so a missing entity or an unset status also
			// gives null.
			get => SupplierOrderStatus == PurchaseOrderStatus.Declined ? DeclineSubReason : null;
		}

		public string DeclineReasonTx
		{
			get => SupplierOrderStatus == PurchaseOrderStatus.Declined ? DeclineReason : null;
		}

		public string SupplierNotesTx
		{
			get => SupplierOrderStatus == PurchaseOrderStatus.Declined ? SupplierNotes : null;
		}

		public DateTime? QuoteReceivedDateTx
		{
			// Gives the stored date as it is, even DateTime.MinValue, whenever the status is
			// Declined.
			get => SupplierOrderStatus == PurchaseOrderStatus.Declined ? QuoteReceivedDate : null;
		}

		public string DeclineSubReason
		{
			get => Entity?.DeclineSubReason;
			// Every wrapped setter below follows this pattern. With no entity the value is dropped
			// and nothing is raised. With an entity, the value is written and
			// AddConditionalIsDirty is called only when it differs, but RaisePropertyChanged fires
			// on every set, even for an unchanged value.
			set
			{
				if (Entity != null)
				{
					// Equals here resolves to the static object.Equals, so two nulls count as
					// equal, strings compare by content and case, and nullable values compare by
					// their boxed values.
					if (!Equals(Entity.DeclineSubReason, value))
					{
						Entity.DeclineSubReason = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DeclineSubReason);
				}
			}
		}

		public string DeclineReason
		{
			get => Entity?.DeclineReason;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DeclineReason, value))
					{
						Entity.DeclineReason = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DeclineReason);
				}
			}
		}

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

		public string OrderNumber
		{
			get => Entity?.OrderNumber;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OrderNumber, value))
					{
						Entity.OrderNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OrderNumber);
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
					if (!Equals(Entity.SupplierOrderId, value))
					{
						Entity.SupplierOrderId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierOrderId);
				}
			}
		}

		/// <summary>
		/// GetRatingsBreakdown reads this id straight from the entity; a null or whitespace id
		/// makes that call do nothing.
		/// </summary>
		public string SupplierCompanyId
		{
			get => Entity?.SupplierCompanyId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierCompanyId, value))
					{
						Entity.SupplierCompanyId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierCompanyId);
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
					if (!Equals(Entity.SupplierReferenceNumber, value))
					{
						Entity.SupplierReferenceNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierReferenceNumber);
				}
			}
		}

		/// <summary>
		/// CompanyName reads the same entity field, but this setter raises only
		/// SupplierCompanyName.
		/// </summary>
		public string SupplierCompanyName
		{
			get => Entity?.SupplierCompanyName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierCompanyName, value))
					{
						Entity.SupplierCompanyName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierCompanyName);
				}
			}
		}

		public string SupplierOrderCurrency
		{
			get => Entity?.SupplierOrderCurrency;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierOrderCurrency, value))
					{
						Entity.SupplierOrderCurrency = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierOrderCurrency);
				}
			}
		}

		public bool? IsSupplierOrdered
		{
			get => Entity?.IsSupplierOrdered;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsSupplierOrdered, value))
					{
						Entity.IsSupplierOrdered = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsSupplierOrdered);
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
					if (!Equals(Entity.ExWorkDays, value))
					{
						Entity.ExWorkDays = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ExWorkDays);
				}
			}
		}

		/// <summary>
		/// IsStillValid and ValidDateUntilColor read this date, but the setter does not raise
		/// either of them, so their bindings update only when they are read again.
		/// </summary>
		public DateTime? SupplierOrderValidTillDate
		{
			get => Entity?.SupplierOrderValidTillDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierOrderValidTillDate, value))
					{
						Entity.SupplierOrderValidTillDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierOrderValidTillDate);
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
					if (!Equals(Entity.IsCompleteQuote, value))
					{
						Entity.IsCompleteQuote = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCompleteQuote);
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
					if (!Equals(Entity.TotalCost, value))
					{
						Entity.TotalCost = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TotalCost);
				}
			}
		}

		/// <summary>
		/// TotalCost and BaseTotalCost are stored independently; no currency conversion between
		/// them happens in this class.
		/// </summary>
		public decimal? BaseTotalCost
		{
			get => Entity?.BaseTotalCost;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.BaseTotalCost, value))
					{
						Entity.BaseTotalCost = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BaseTotalCost);
				}
			}
		}

		/// <summary>
		/// SupplierOrderStatusColor reads this at the ExternalQuote stage, where a null value
		/// counts the same as false.
		/// </summary>
		public bool? IsOrderAuthorised
		{
			get => Entity?.IsOrderAuthorised;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsOrderAuthorised, value))
					{
						Entity.IsOrderAuthorised = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsOrderAuthorised);
				}
			}
		}

		/// <summary>
		/// Setting the status raises only this property; the Tx properties,
		/// SupplierOrderStatusName, IsValidSupplierOrderStatus and SupplierOrderStatusColor all
		/// read it but are not raised.
		/// </summary>
		public PurchaseOrderStatus? SupplierOrderStatus
		{
			get => Entity?.SupplierOrderStatus;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierOrderStatus, value))
					{
						Entity.SupplierOrderStatus = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierOrderStatus);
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
					if (!Equals(Entity.ExWorkCountryId, value))
					{
						Entity.ExWorkCountryId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ExWorkCountryId);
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
					if (!Equals(Entity.ExWorkCountry, value))
					{
						Entity.ExWorkCountry = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ExWorkCountry);
				}
			}
		}

		public PurchaseOrderStatus OrderStatus
		{
			// Entity?. lifts the value to nullable, so ?? brings back the enum's zero value when
			// there is no entity; the bool and int properties below use ?? false and ?? 0 the same
			// way.
			get => Entity?.OrderStatus ?? default(PurchaseOrderStatus);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OrderStatus, value))
					{
						Entity.OrderStatus = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OrderStatus);
				}
			}
		}

		public bool IsBelvito
		{
			get => Entity?.IsBelvito ?? false;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsBelvito, value))
					{
						Entity.IsBelvito = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsBelvito);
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
					if (!Equals(Entity.IsPreferred, value))
					{
						Entity.IsPreferred = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsPreferred);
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
					if (!Equals(Entity.SupplierPreferredReason, value))
					{
						Entity.SupplierPreferredReason = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierPreferredReason);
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
					if (!Equals(Entity.IsContracted, value))
					{
						Entity.IsContracted = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsContracted);
				}
			}
		}

		public string PortId
		{
			get => Entity?.PortId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PortId, value))
					{
						Entity.PortId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PortId);
				}
			}
		}

		/// <summary>
		/// ShortPortName is derived from this name but is not raised when it changes.
		/// </summary>
		public string PortName
		{
			get => Entity?.PortName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PortName, value))
					{
						Entity.PortName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PortName);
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
					if (!Equals(Entity.RFQIssueDate, value))
					{
						Entity.RFQIssueDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RFQIssueDate);
				}
			}
		}

		/// <summary>
		/// QuoteReceivedDateTx and IsQuoteSubmitted both read this date; only IsQuoteSubmitted
		/// treats DateTime.MinValue specially.
		/// </summary>
		public DateTime? QuoteReceivedDate
		{
			get => Entity?.QuoteReceivedDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.QuoteReceivedDate, value))
					{
						Entity.QuoteReceivedDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => QuoteReceivedDate);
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
					if (!Equals(Entity.SparePartTypeCode, value))
					{
						Entity.SparePartTypeCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SparePartTypeCode);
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
					if (!Equals(Entity.SparePartTypeId, value))
					{
						Entity.SparePartTypeId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SparePartTypeId);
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
					if (!Equals(Entity.SparePartTypeName, value))
					{
						Entity.SparePartTypeName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SparePartTypeName);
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
					if (!Equals(Entity.IsHazardous, value))
					{
						Entity.IsHazardous = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsHazardous);
				}
			}
		}

		/// <summary>
		/// Rating turns a null value here into 0, but this setter does not raise Rating.
		/// </summary>
		public int? SupplierRating
		{
			get => Entity?.SupplierRating;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierRating, value))
					{
						Entity.SupplierRating = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierRating);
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
					if (!Equals(Entity.PurchaseOrderDate, value))
					{
						Entity.PurchaseOrderDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PurchaseOrderDate);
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
					if (!Equals(Entity.BaseCurrency, value))
					{
						Entity.BaseCurrency = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BaseCurrency);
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
					if (!Equals(Entity.FreightCost, value))
					{
						Entity.FreightCost = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => FreightCost);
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
					if (!Equals(Entity.BaseFreightCost, value))
					{
						Entity.BaseFreightCost = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BaseFreightCost);
				}
			}
		}

		/// <summary>
		/// SupplierOrderStatusColor checks this stage before it looks at OrderStatus, so
		/// ExternalQuote takes precedence over any order status.
		/// </summary>
		public PurchaseOrderStage OrderStage
		{
			get => Entity?.OrderStage ?? default(PurchaseOrderStage);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OrderStage, value))
					{
						Entity.OrderStage = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OrderStage);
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
					if (!Equals(Entity.SupplierCountry, value))
					{
						Entity.SupplierCountry = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierCountry);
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
					if (!Equals(Entity.SupplierNotes, value))
					{
						Entity.SupplierNotes = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierNotes);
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
					if (!Equals(Entity.HaveReadNotes, value))
					{
						Entity.HaveReadNotes = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HaveReadNotes);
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
					if (!Equals(Entity.HasDiscountApplied, value))
					{
						Entity.HasDiscountApplied = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HasDiscountApplied);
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
					if (!Equals(Entity.HasSupplierNotes, value))
					{
						Entity.HasSupplierNotes = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HasSupplierNotes);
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
					if (!Equals(Entity.CreditDays, value))
					{
						Entity.CreditDays = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CreditDays);
				}
			}
		}

		public bool IsCompanyCertified
		{
			get => Entity?.IsCompanyCertified ?? false;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsCompanyCertified, value))
					{
						Entity.IsCompanyCertified = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCompanyCertified);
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
					if (!Equals(Entity.SupplierOrderLineTotalCost, value))
					{
						Entity.SupplierOrderLineTotalCost = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierOrderLineTotalCost);
				}
			}
		}

		public bool IsCompanyCompliance
		{
			get => Entity?.IsCompanyCompliance ?? false;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsCompanyCompliance, value))
					{
						Entity.IsCompanyCompliance = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCompanyCompliance);
				}
			}
		}

		public string CompanyComplianceDocId
		{
			get => Entity?.CompanyComplianceDocId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompanyComplianceDocId, value))
					{
						Entity.CompanyComplianceDocId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CompanyComplianceDocId);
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
					if (!Equals(Entity.IsProformaRequested, value))
					{
						Entity.IsProformaRequested = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsProformaRequested);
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
					if (!Equals(Entity.IsSupplierAuditCompleted, value))
					{
						Entity.IsSupplierAuditCompleted = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsSupplierAuditCompleted);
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
					if (!Equals(Entity.SupplierAuditStartDate, value))
					{
						Entity.SupplierAuditStartDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierAuditStartDate);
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
					if (!Equals(Entity.SupplierAuditEndDate, value))
					{
						Entity.SupplierAuditEndDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplierAuditEndDate);
				}
			}
		}

		/// <summary>
		/// IsDocumentsAttached reads this count, but this setter raises only DocumentCount; in this
		/// file IsDocumentsAttached is raised only by OnInitialised.
		/// </summary>
		public int DocumentCount
		{
			get => Entity?.DocumentCount ?? 0;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DocumentCount, value))
					{
						Entity.DocumentCount = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DocumentCount);
				}
			}
		}

		public decimal? PackagingCost
		{
			get => Entity?.PackagingCost;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PackagingCost, value))
					{
						Entity.PackagingCost = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PackagingCost);
				}
			}
		}

		public decimal? BasePackagingCost
		{
			get => Entity?.BasePackagingCost;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.BasePackagingCost, value))
					{
						Entity.BasePackagingCost = value;
						// DeclineReasonTx and its neighbours give their value only while the
						// supplier order status is Declined, and null otherwise.
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BasePackagingCost);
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
					if (!Equals(Entity.IsGroupCompany, value))
					{
						Entity.IsGroupCompany = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsGroupCompany);
				}
			}
		}

		public string ItsId
		{
			get => Entity?.ItsId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ItsId, value))
					{
						Entity.ItsId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ItsId);
				}
			}
		}

		public string AuthReasonCode
		{
			get => Entity?.AuthReasonCode;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AuthReasonCode, value))
					{
						Entity.AuthReasonCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AuthReasonCode);
				}
			}
		}

		public string AuthReasonDesc
		{
			get => Entity?.AuthReasonDesc;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AuthReasonDesc, value))
					{
						Entity.AuthReasonDesc = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AuthReasonDesc);
				}
			}
		}

		/// <summary>
		/// Wraps an existing entity; the third base argument is false here and true for the
		/// new-entity constructor below.
		/// </summary>
		public SupplierOrderDetailViewModel(SupplierOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
		  : base(entity, context, false, isStartMarkingDirty, true)
		{
			// Raises IsDocumentsAttached after the base constructor has taken the entity, so the
			// count from the wrapped entity is visible at once.
			OnInitialised();
		}

		/// <summary>
		/// The entity is created fresh here and is never null, so every wrapped setter writes
		/// through and marks changes.
		/// </summary>
		public SupplierOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
		  : base(new SupplierOrderDetail(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Parameterless constructor with no base arguments and no OnInitialised call.
		/// </summary>
		public SupplierOrderDetailViewModel()
    {
		}

		/// <summary>
		/// No other derived property is raised at start-up; bindings to them read their values on
		/// first use.
		/// </summary>
		private void OnInitialised()
		{
			RaisePropertyChanged(() => IsDocumentsAttached);
		}

		/// <summary>
		/// Starts with an empty handler, so invoking it cannot fail before Cleanup. Cleanup sets it
		/// to null, and the null-conditional invoke in IsVisible still covers that case.
		/// </summary>
		public event System.EventHandler VisibilityChanged = new EventHandler((a, b) => { });

		public string ShortPortName
		{
			// A null or whitespace-only name gives an empty string, not null.
			get
			{
				// Names longer than 15 characters become the first 12 plus "...", 15 characters in
				// all; a 15-character name is kept whole.
				return (!string.IsNullOrWhiteSpace(PortName)) ? PortName.Length > 15 ? PortName.Substring(0, 12) + "..." : PortName : "";
			}
		}

		/// <summary>
		/// The time part is kept. A value of today at 18:00 is after today's midnight and still
		/// counts as valid; only a value of exactly midnight today fails.
		/// </summary>
		public bool IsStillValid
		{
			get
			{
				// Strictly after today, so a quote whose valid-till date is today already counts
				// as no longer valid.
				return SupplierOrderValidTillDate.HasValue && SupplierOrderValidTillDate.Value > DateTime.Today;
			}
		}

		public EvraTo.Framework.Common.Model.KPI PriceKPI
		{
			get
			{
				// Unquoted items outrank lowest price, so a cheapest supplier with any missing
				// line is still Bad.
				if (NotQuotedItemsCount > 0)
				{
					return EvraTo.Framework.Common.Model.KPI.Bad;
				}
				else if (IsLowestPrice)
				{
					return EvraTo.Framework.Common.Model.KPI.Good;
				}

				// Normal covers the case where every item is quoted but IsLowestPrice is false.
				// Both inputs are set from outside, and setting them does not raise PriceKPI.
				return EvraTo.Framework.Common.Model.KPI.Normal;
			}
		}

		public bool IsShowBelvitoBar
		{
			// && binds before ||, so this is (IsBelvito && IsPreferred) || IsContracted: a
			// contracted supplier always shows the bar.
			get => IsBelvito && IsPreferred || IsContracted;
		}

		public bool IsValidSupplierOrderStatus
		{
			// True for every status except null and DeclinedSupplierNotify, so Declined still
			// counts as valid here.
			get => SupplierOrderStatus != null && SupplierOrderStatus != PurchaseOrderStatus.DeclinedSupplierNotify;
		}

		public PurchaseOrderStatus? SupplierOrderStatusName
		{
			// Hides the DeclinedSupplierNotify status by giving null, matching
			// IsValidSupplierOrderStatus.
			get => SupplierOrderStatus == null || SupplierOrderStatus == PurchaseOrderStatus.DeclinedSupplierNotify ? null : SupplierOrderStatus;
		}

		public bool IsQuoteSubmitted
		{
			// Reads base.Entity without a null check, so this throws if the entity is null, unlike
			// the other properties. A DateTime.MinValue date counts as not received.
			get => base.Entity.QuoteReceivedDate != null && base.Entity.QuoteReceivedDate != DateTime.MinValue &&
				(base.Entity.SupplierOrderStatus == PurchaseOrderStatus.QuoteReceived || base.Entity.SupplierOrderStatus == PurchaseOrderStatus.DeclinedSupplierNotify);
		}

		/// <summary>
		/// Of these fields, _items, _isLowestPrice, _isVisible, _ratingsBreakdown, _averageRating,
		/// the command fields, _company, _companySDocDetail, _supplierOrderLineSubTotal and
		/// _termsAndConditionDocId back the properties in this class.
		/// </summary>
		private bool _isItemsNotQuoted;
		private int _notQuotedItemsCount;
		private SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel> _items;
		private bool _isLowestPrice;
		private bool _isVisible;
		private SupplierRatingBreakdown _ratingsBreakdown;
		/// <summary>
		/// Average on a one-to-four scale from GetRatingsBreakdownAsync, because only four star
		/// counts enter it. It starts at 0, so it can never reach the Good band above 4.
		/// </summary>
		private double _averageRating;
		GalaSoft.MvvmLight.Command.RelayCommand _hideCommand;
		GalaSoft.MvvmLight.Command.RelayCommand _getRatingsBreakdownCommand;
		GalaSoft.MvvmLight.Command.RelayCommand<string> _getCompanyDetailCommand;
		private EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails _company;
		private string _incoTermName;
		private string _incoTermCode;
		private CompanyEntityDetailsViewModel _companySDocDetail;
		private bool _isBaseTotalNotMatched;
		private decimal? _supplierOrderLineSubTotal;
		private string _termsAndConditionDocId;
		/// <summary>
		/// Sum of the quoted lines' base subtotals, compared with the header's base total.
		/// </summary>
		public decimal? SupplierOrderLineSubTotal
		{
			// Holds whatever value it was given; this class does not compute the sum itself.
			get { return _supplierOrderLineSubTotal; }
			set { Set(() => SupplierOrderLineSubTotal, ref _supplierOrderLineSubTotal, value); }
		}

        public EvraTo.Framework.Common.Model.KPI SupplierOrderStatusColor
		{
			get
			{
				// Gives None whenever the supplier order status is null; otherwise the colour
				// depends first on the order stage and then on the overall order status.
				if (Entity != null && (Entity?.SupplierOrderStatus).HasValue)
				{
					// At the ExternalQuote stage only authorisation counts: an authorised order is
					// Good and every other case falls through to None.
					if (Entity.OrderStage == PurchaseOrderStage.ExternalQuote)
					{
						if (Entity.IsOrderAuthorised.HasValue && Entity.IsOrderAuthorised.Value) return EvraTo.Framework.Common.Model.KPI.Good;
					}
					else if (Entity.OrderStatus == PurchaseOrderStatus.New || Entity.OrderStatus == PurchaseOrderStatus.Pending)
					{
						// While the whole order is New or Pending, a supplier at QuoteReceived
						// also counts as Good; once the order is Sent or Quoted, only Sent or
						// Quoted does.
						if (Entity.SupplierOrderStatus == PurchaseOrderStatus.QuoteReceived || Entity.SupplierOrderStatus == PurchaseOrderStatus.Sent || Entity.SupplierOrderStatus == PurchaseOrderStatus.Quoted)
						{
							return EvraTo.Framework.Common.Model.KPI.Good;
						}
						else if (Entity.SupplierOrderStatus == PurchaseOrderStatus.Declined) return EvraTo.Framework.Common.Model.KPI.Bad;
						else if (Entity.SupplierOrderStatus == PurchaseOrderStatus.SupplierBounced) return EvraTo.Framework.Common.Model.KPI.Warning;
					}
					else if (Entity.OrderStatus == PurchaseOrderStatus.Sent || Entity.OrderStatus == PurchaseOrderStatus.Quoted)
					{
						if (Entity.SupplierOrderStatus == PurchaseOrderStatus.Sent || Entity.SupplierOrderStatus == PurchaseOrderStatus.Quoted)
						{
							return EvraTo.Framework.Common.Model.KPI.Good;
						}
						else if (Entity.SupplierOrderStatus == PurchaseOrderStatus.Declined) return EvraTo.Framework.Common.Model.KPI.Bad;
						else if (Entity.SupplierOrderStatus == PurchaseOrderStatus.SupplierBounced) return EvraTo.Framework.Common.Model.KPI.Warning;
					}
					else if (Entity.OrderStatus == PurchaseOrderStatus.Authorised)
					{
						// For example, OrderStatus Authorised with supplier status Declined
						// matches none of these checks and gives None, not Bad. Bad and Warning
						// come only from the New, Pending, Sent and Quoted branches.
						if (Entity.SupplierOrderStatus == PurchaseOrderStatus.Authorised || Entity.SupplierOrderStatus == PurchaseOrderStatus.Ordered) return EvraTo.Framework.Common.Model.KPI.Good;
					}
				}

				return EvraTo.Framework.Common.Model.KPI.None;
			}
		}

		/// <summary>
		/// Convert.ToDateTime unwraps the nullable once HasValue has been checked. For example, a
		/// valid-till of yesterday at 23:59 has yesterday's date, which is before today, so the
		/// flag is true.
		/// </summary>
		public bool ValidDateUntilColor
		{
			// Only the date parts are compared, so the colour flag is set from the day after the
			// valid-till date; a date of today is neither still valid nor flagged.
			get => (SupplierOrderValidTillDate.HasValue && Convert.ToDateTime(SupplierOrderValidTillDate).Date < System.DateTime.Now.Date) ? true : false;
		}

		/// <summary>
		/// In this file AverageRating is set only by GetRatingsBreakdownAsync, so before any
		/// breakdown loads it is 0 and this shows Bad. A loaded 2.5 gives Warning, and 2.7 gives
		/// Good.
		/// </summary>
		public EvraTo.Framework.Common.Model.KPI RatingWarningTypeColor
		{
			get
			{
				// Bands are 0 to 1 Bad, above 1 to 2.5 Warning, above 2.5 to 5 Good; a negative
				// value or one above 5 gives None.
				if (AverageRating >= 0 && AverageRating <= 1)
				{
					return EvraTo.Framework.Common.Model.KPI.Bad;
				}
				else if (AverageRating > 1 && AverageRating <= 2.5)
				{
					return EvraTo.Framework.Common.Model.KPI.Warning;
				}
				else if (AverageRating > 2.5 && AverageRating <= 5)
				{
					return EvraTo.Framework.Common.Model.KPI.Good;
				}
				else
				{
					return EvraTo.Framework.Common.Model.KPI.None;
				}
			}
		}

		public int Rating
		{
			// Turns a missing entity or a null rating into 0, while SupplierRating itself stays
			// null.
			get => Entity == null || !Entity.SupplierRating.HasValue ? 0 : Entity.SupplierRating.Value;
		}
		/// <summary>
		/// Only a missing entity gives an empty string; an entity with a null company name still
		/// gives null.
		/// </summary>
		public string CompanyName { get => Entity == null ? "" : Entity.SupplierCompanyName; }
		public bool IsSelectedSupplier
		{
			// A null IsSupplierOrdered counts as not selected.
			get => Entity == null || !Entity.IsSupplierOrdered.HasValue ? false : Entity.IsSupplierOrdered.Value;
		}

		public GalaSoft.MvvmLight.Command.RelayCommand HideCommand
		{
			// Created on first read. Its can-execute answer comes from CanHide, which is true only
			// while the row is visible.
			get => _hideCommand ?? (_hideCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Hide, CanHide));
		}

		/// <summary>
		/// False when there is no entity or the count is 0 or below.
		/// </summary>
		public bool IsDocumentsAttached => Entity != null && Entity.DocumentCount > 0;

		public bool IsVisible
		{
			// Starts false, so Hide and HideCommand do nothing until something sets this true.
			get { return _isVisible; }
			set
			{
				// Only a real change stores the value, raises IsVisible and then fires
				// VisibilityChanged, in that order.
				if (!object.Equals(_isVisible, value))
				{
					_isVisible = value;
					RaisePropertyChanged(() => IsVisible);
					VisibilityChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public void Hide()
		{
			// The setter already ignores an unchanged value, so this check only skips a call that
			// would have no effect.
			if (IsVisible)
			{
				IsVisible = false;
			}
		}

		public bool CanHide()
		{
			return IsVisible;
		}

		public GalaSoft.MvvmLight.Command.RelayCommand GetRatingsBreakdownCommand
		{
			// Has no can-execute test, so it runs even without a supplier id; in that case
			// GetRatingsBreakdown returns without doing anything.
			get => _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => GetRatingsBreakdown()));
		}

		public GalaSoft.MvvmLight.Command.RelayCommand<string> GetCompanyDetailCommand
		{
			// The command parameter from the binding is passed as the company id.
			get => _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(companyId => GetCompanyDetail(companyId)));
		}

		/// <summary>
		/// Starts loading the company's details; a blank id loads nothing.
		/// </summary>
		/// <param name="companyId">The company identifier.</param>
		private void GetCompanyDetail(string companyId)
		{
			if (!string.IsNullOrWhiteSpace(companyId))
			{
				// The task is kept in a local and not awaited, so this returns at once, and an
				// exception other than cancellation from the lookup is not observed here.
				var task = GetCompanyDetailId(companyId);
			}
		}

		private async Task GetCompanyDetailId(string companyId)
		{
			// The previous detail view model is cleaned up and dropped first, so a failed or
			// cancelled lookup never leaves the old company on show.
			if (CompanySDocDetail != null)
			{
				CompanySDocDetail.Cleanup();
				CompanySDocDetail = null;
			}
			// Company is cleared before the busy flag and the request, so bindings show no company
			// while the lookup runs.
			Company = null;

			// Paired with the RemoveIsBusy in the finally block, so the busy state is released
			// whether the lookup succeeds, is cancelled or throws.
			AddIsBusy();
			// Releasing the current token before creating a new one means a lookup still in flight
			// is superseded by this one; a cancelled lookup leaves Company null.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();
			try
			{
				Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				// An exception other than cancellation still reaches this finally block and then
				// leaves the method, so in that case no new detail view model is created and
				// CompanySDocDetail stays null.
				RemoveIsBusy();
			}

			// A detail view model is always created, empty when no company came back, so the terms
			// and conditions values below are always applied.
			if (Company != null)
			{
				CompanySDocDetail = new CompanyEntityDetailsViewModel(Company, NavigationContext);
			}
			else
			{
				CompanySDocDetail = new CompanyEntityDetailsViewModel(NavigationContext);
			}

			if (CompanySDocDetail != null)
			{
				// TermsAndConditionDocId is read after the await, so a value set while the lookup
				// was running is the one that gets copied.
				CompanySDocDetail.TermsAndConditionDoc = TermsAndConditionDocId;
				// A null or whitespace id marks the detail as having no terms-and-conditions
				// document.
				CompanySDocDetail.IsTermsAndConditionDoc = string.IsNullOrWhiteSpace(TermsAndConditionDocId) ? false : true;
			}
		}

		/// <summary>
		/// Does nothing when there is no entity or the supplier company id is blank, so the rating
		/// average keeps its earlier value.
		/// </summary>
		public void GetRatingsBreakdown()
		{
			if (Entity != null && !string.IsNullOrWhiteSpace(Entity.SupplierCompanyId))
			{
				// The task is not awaited, so this method returns before the breakdown arrives,
				// and an exception other than cancellation is not observed here.
				GetRatingsBreakdownAsync();
			}
		}

		private async Task GetRatingsBreakdownAsync()
		{
			AddIsBusy();
			// Entity is read again inside the try after the busy flag is raised, so this relies on
			// GetRatingsBreakdown having checked the entity and the supplier id beforehand.
			try
			{
				// This call uses CancellationToken.None and does not go through the shared
				// cancellation token, so a later company lookup does not cancel it.
				RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(Entity.SupplierCompanyId,CancellationToken.None);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			// An OperationCanceledException leaves RatingsBreakdown as it was before the call, so
			// the average may be worked out again from an earlier breakdown.
			if (RatingsBreakdown != null)
			{
				// Weighted sum of star counts; with 2 one-star, 1 two-star and 3 four-star
				// responses the score is 2 + 2 + 12 = 16 over 6 responses, so the average is 16 /
				// 6 = 2.67, rounded to one decimal as 2.7.
				double scoretotal = RatingsBreakdown.OneStar + (RatingsBreakdown.TwoStar * 2) + (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4);
				// Only the four star counts enter either sum, each counted once here and weighted
				// by its star value in scoretotal.
				double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;

				// With no responses the average is set to 0, not NaN, which RatingWarningTypeColor
				// then shows as Bad because 0 falls in the 0 to 1 band.
				AverageRating = (responsetotal > 0) ? Math.Round(scoretotal / responsetotal, 1) : 0;
			}
		}

		public override void Cleanup()
		{
			// RatingsBreakdown, Company and Items are cleared through their setters and so raise
			// change notifications; the command fields, the event and _companySDocDetail are
			// cleared directly and raise nothing.
			if (RatingsBreakdown != null)
			{
				RatingsBreakdown = null;
			}

			// Commands are only dropped here; the next read of the command property creates a
			// fresh one.
			if (_getRatingsBreakdownCommand != null)
			{
				_getRatingsBreakdownCommand = null;
			}

			if (RaiseParentCommandChanges != null)
			{
				RaiseParentCommandChanges = null;
			}

			if (Company != null)
			{
				Company = null;
			}

			if (_companySDocDetail != null)
			{
				// The field is cleared directly, so unlike GetCompanyDetailId this raises no
				// CompanySDocDetail change.
				_companySDocDetail.Cleanup();
				_companySDocDetail = null;
			}

			if (_getCompanyDetailCommand != null)
			{
				_getCompanyDetailCommand = null;
			}

			if (_hideCommand != null)
			{
				_hideCommand = null;
			}

			if (VisibilityChanged != null)
			{
				VisibilityChanged = null;
			}

			// Items are cleaned up and cleared before the reference is dropped, then the base
			// cleanup runs last.
			if (Items != null)
			{
				Items.Cleanup();
				Items.Clear();
				Items = null;
			}

			base.Cleanup();
		}

        public int NotQuotedItemsCount
        {
            get { return _notQuotedItemsCount; }
            set
            {
                // Stores and raises on every set, even for the same value, and does not raise
                // PriceKPI, which reads this count.
                _notQuotedItemsCount = value;
                RaisePropertyChanged(() => NotQuotedItemsCount);
            }
        }

        public SpecialisedObservableCollection<SupplierOrderLineQuoteDetailViewModel> Items
        {
            get { return _items; }
            set
            {
                // Replacing the collection does not clean up the previous one; only Cleanup calls
                // Cleanup and Clear on it.
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public bool IsLowestPrice
        {
            get { return _isLowestPrice; }
            set
            {
                // Set from outside. PriceKPI reads it only when NotQuotedItemsCount is 0 or below,
                // and is not raised by this setter.
                _isLowestPrice = value;
                RaisePropertyChanged(() => IsLowestPrice);
            }
        }

        public SupplierRatingBreakdown RatingsBreakdown
        {
            get { return _ratingsBreakdown; }
            set
            {
                // Setting this does not recompute AverageRating; only GetRatingsBreakdownAsync
                // does that after its request returns.
                _ratingsBreakdown = value;
                RaisePropertyChanged(() => RatingsBreakdown);
            }
        }

        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                // Raises AverageRating only; RatingWarningTypeColor is computed from it on each
                // read and is not raised.
                _averageRating = value;
                RaisePropertyChanged(() => AverageRating);
            }
        }

        public EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails Company
        {
            get { return _company; }
            set
            {
                // GetCompanyDetailId sets this to null before each lookup and then to the result,
                // or leaves it null when the lookup is cancelled.
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get { return _companySDocDetail; }
            set
            {
                // Setting a new value does not clean up the old one; GetCompanyDetailId and
                // Cleanup call Cleanup on it before replacing it.
                _companySDocDetail = value;
                RaisePropertyChanged(() => CompanySDocDetail);
            }
        }

        public string TermsAndConditionDocId
        {
            get { return _termsAndConditionDocId; }
            set
            {
                // Copied into CompanySDocDetail only during GetCompanyDetailId, so a later change
                // does not reach an existing detail view model.
                _termsAndConditionDocId = value;
                RaisePropertyChanged(() => TermsAndConditionDocId);
            }
        }

        /// <summary>
        /// Gives the base a fresh entity and true, with no dirty-marking flag, unlike the
        /// constructors that take isStartMarkingDirty.
        /// </summary>
        public SupplierOrderDetailViewModel(INavigationContext context)
            : base(new SupplierOrderDetail(), context, true)
        {
            OnInitialised();
        }

	    private bool _isBaseTotalNotMatchedValue;

	    public bool IsBaseTotalNotMatched
	    {
	        get { return _isBaseTotalNotMatchedValue; }
	        // This class stores the flag as given and does not work it out from
	        // SupplierOrderLineSubTotal or BaseTotalCost itself.
	        set { Set(() => IsBaseTotalNotMatched, ref _isBaseTotalNotMatchedValue, value); }
	    }

	    private bool _isItemsNotQuotedValue;

	    public bool IsItemsNotQuoted
	    {
	        get { return _isItemsNotQuotedValue; }
	        // Kept apart from NotQuotedItemsCount; setting one does not change or raise the other,
	        // and PriceKPI reads only the count.
	        set { Set(() => IsItemsNotQuoted, ref _isItemsNotQuotedValue, value); }
	    }
	}
}
