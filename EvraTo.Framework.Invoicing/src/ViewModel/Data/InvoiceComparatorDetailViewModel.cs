/*
 * View-model wrappers for invoice comparison screens. InvoiceComparatorDetailViewModel wraps an
 * InvoiceComparatorDetail. Its constructor maps each entity warning into a
 * ComparatorWarningDetailsWithKPI and stores absolute order-versus-invoice differences, which the
 * KPI colour properties then read. OrderInvoiceComparatorDetailViewModel does the same for an
 * OrderInvoiceComparatorDetail and also turns its OCR status into text and a finished flag. The
 * summary classes hold counts and a list of summary items, and the remaining types are small
 * observable selection holders plus a plain parameter bag. Each Cleanup override clears and nulls
 * its list or reference before calling the base Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{    
    public class InvoiceComparatorDetailViewModel : EvraTo.Framework.Common.Module.ViewModelBase.InvoiceComparatorDetailViewModel
    {
        #region Fields

        private bool _isCurrentUser;
        private decimal _goodsServiceAmountDifference;
        private decimal _deliveryAmountDifference;
        private bool _selected;
        private bool _isApplicableForDryDock;
        private decimal _packagingAmountDifference;

        #endregion

        #region Properties

        /// <summary>
        /// Removes the time of day so filtering matches by calendar day, for example 14:30 on a day
        /// becomes midnight of that day; null when there is no entity or no created date.
        /// </summary>
        public DateTime? CreatedDateFilter
        {
            get
            {
                return Entity?.CreatedDate == null ? null : Entity.CreatedDate.Value.Date;
            }
        }

        /// <summary>
        /// InvoiceDate is read without a null check on the value itself, so only a missing entity
        /// yields null.
        /// </summary>
        public DateTime? InvoiceDateFilter
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceDate.Date;
            }
        }

        public DateTime? DueDateFilter
        {
            get
            {
                return Entity == null ? null : Entity.DueDate.Date;
            }
        }

        /// <summary>
        /// Set once in the constructor by comparing the allocated user id with the current user id.
        /// </summary>
        public bool IsCurrentUser
        {
            get { return _isCurrentUser; }
            set { Set(() => IsCurrentUser, ref _isCurrentUser, value); }
        }

        /// <summary>
        /// Produces "name (role description)" when a user name is present, the role description
        /// alone when the name is blank, and null when there is no entity or the description is
        /// also blank.
        /// </summary>
        public string AllocatedUserWithRole
        {
            get
            {
                return Entity != null
                       && !string.IsNullOrWhiteSpace(Entity.AllocatedUserName)
                           ? Entity.AllocatedUserName + " (" + Entity.AllocatedUserRole.GetDescription() + ")"
                           : (Entity != null
                              && !string.IsNullOrWhiteSpace(Entity.AllocatedUserRole.GetDescription())
                                  ? Entity.AllocatedUserRole.GetDescription()
                                  : null);
            }
        }

        /// <summary>
        /// Joins the accounting company id and order number with " - ", for example "C1 - 42"; null
        /// without an entity.
        /// </summary>
        public string AccountingCompanyIdOrderNumber => Entity != null ? Entity.AccountingCompanyId + " - " + Entity.OrderNumber : null;

        /// <summary>
        /// Adds only the order-side goods/service and delivery amounts, with missing amounts
        /// counted as zero; invoice amounts are not included.
        /// </summary>
        public decimal GoodServiceDeliveryAmount
        {
            get
            {
                return Entity != null
                           ? Entity.OrderGoodsServiceAmount.GetValueOrDefault() +
                             Entity.OrderDeliveryAmount.GetValueOrDefault()
                           : decimal.Zero;
            }
        }

        /// <summary>
        /// Filled by the constructor with an absolute value, so it is non-negative unless a caller
        /// assigns otherwise.
        /// </summary>
        public decimal GoodsServiceAmountDifference
        {
            get { return _goodsServiceAmountDifference; }
            set
            {
                Set(() => GoodsServiceAmountDifference, ref _goodsServiceAmountDifference, value);
            }
        }

        public decimal DeliveryAmountDifference
        {
            get { return _deliveryAmountDifference; }
            set
            {
                Set(() => DeliveryAmountDifference, ref _deliveryAmountDifference, value);
            }
        }

        /// <summary>
        /// Maps the inherited warning priority: High gives Red, Medium gives Orange, and every
        /// other value gives Green.
        /// </summary>
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                if (ComparatorWarningType.Equals(WarningPriority.High))
                    return KPI.Red;

                if (ComparatorWarningType.Equals(WarningPriority.Medium))
                    return KPI.Orange;

                return KPI.Green;
            }
        }


        /// <summary>
        /// Any non-zero difference is flagged; for order 100 and invoice 99.5 the stored difference
        /// is 0.5, which gives Red.
        /// </summary>
        public KPI GoodsServiceAmountDifferenceColor => GoodsServiceAmountDifference != decimal.Zero ? KPI.Red : KPI.None;

        /// <summary>
        /// Any non-zero invoice tax amount, positive or negative, is flagged Red.
        /// </summary>
        public KPI InvoiceTaxAmountColor => InvoiceTaxAmount == 0 ? KPI.None : KPI.Red;

        /// <summary>
        /// Strict comparison against the inherited freight limit: with a limit of 50, a difference
        /// of 50 gives None and 50.01 gives Red.
        /// </summary>
        public KPI DeliveryAmountDifferenceColor => DeliveryAmountDifference > FreightLimit ? KPI.Red : KPI.None;

        /// <summary>
        /// Approved, VoucherExported and Exported all show Orange; every other status shows no
        /// colour.
        /// </summary>
        public KPI ComparatorStatusColor
            => (StatusInComparator == InvoiceComparatorStatus.Approved || StatusInComparator == InvoiceComparatorStatus.VoucherExported || StatusInComparator == InvoiceComparatorStatus.Exported) 
                ? KPI.Orange 
                : KPI.None;

        /// <summary>
        /// Relies on WarningList being non-null, which holds from construction until Cleanup sets
        /// it to null.
        /// </summary>
        public int ComparatorWarningCount => WarningList.Count;

        public bool Selected
        {
            get { return _selected; }
            set { Set(() => Selected, ref _selected, value); }
        }


        /// <summary>
        /// Starts as an empty list even when the entity has no warnings, so bindings see zero items
        /// rather than null.
        /// </summary>
        public List<ComparatorWarningDetailsWithKPI> WarningList { get; set; }

        public string PoOrderType
       => Entity != null
           ? Entity.OrderType.GetDescription()
           : null;

        public string IsPartInvoiceBoolToString
            => Entity != null ? (Entity.IsPartInvoice ? "Yes" : "No") : null;

        /// <summary>
        /// Compared with == true, so any value other than true, including null, shows as "No".
        /// </summary>
        public string IsProformaBoolToString
            => Entity != null ? (Entity.IsProforma == true ? "Yes" : "No") : null;

        public string IsFinalInvoiceBoolToString
            => Entity != null ? (Entity.IsFinalInvoice ? "Yes" : "No") : null;

        /// <summary>
        /// As with the proforma flag, anything other than true reads as "No"; without an entity the
        /// result is null rather than "No".
        /// </summary>
        public string IsDryDockBoolToString
            => Entity != null ? (Entity.ApplicableForDryDock == true ? "Yes" : "No") : null;

        public bool IsApplicableForDryDock=> Entity != null && Entity.ApplicableForDryDock == true;

        public decimal PackagingAmountDifference
        {
            get { return _packagingAmountDifference; }
            set
            {
                Set(() => PackagingAmountDifference, ref _packagingAmountDifference, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the warning list and the three difference values from the entity; when the entity
        /// is null, all of them keep their defaults and WarningList stays empty.
        /// </summary>
        public InvoiceComparatorDetailViewModel(InvoiceComparatorDetail entity, INavigationContext context, string currentUserId) : base(entity, context)
        {
            Entity = entity;
            WarningList = new List<ComparatorWarningDetailsWithKPI>();

            if (Entity != null)
            {
                if (Entity.WarningList != null && Entity.WarningList.Any())
                {
                    // Each entity warning becomes exactly one ComparatorWarningDetailsWithKPI, in
                    // the same order.
                    WarningList = new List<ComparatorWarningDetailsWithKPI>(Entity.WarningList.Select(warning => new ComparatorWarningDetailsWithKPI(warning)));
                }

                // Missing amounts count as zero before taking the absolute value: order 120 with
                // no invoice amount gives 120, and order 80 with invoice 100 gives 20.
                GoodsServiceAmountDifference = Math.Abs((entity.OrderGoodsServiceAmount ?? 0) - (entity.InvoiceGoodsServiceAmount ?? 0));

                DeliveryAmountDifference = Math.Abs((entity.OrderDeliveryAmount ?? 0) - (entity.InvoiceDeliveryAmount ?? 0));

                PackagingAmountDifference = Math.Abs((entity.OrderPackagingAmount ?? 0) - (entity.InvoicePackagingAmount ?? 0));

                // Uses string equality, so two null ids also count as the current user.
                IsCurrentUser = Entity.AllocatedUserId == currentUserId;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears and detaches the warnings before base cleanup; afterwards ComparatorWarningCount
        /// cannot be read.
        /// </summary>
        public override void Cleanup()
        {
            if (WarningList != null)
            {
                WarningList.Clear();
                WarningList = null;
            }
            base.Cleanup();
        }

        #endregion
    }

    #region Summary

    /// <summary>
    /// Holds the per-status invoice counts of one summary entry together with its underlying
    /// summary item; each setter raises change notification through Set.
    /// </summary>
    public class InvoiceComparatorSummaryItemViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Fields

        private int _disputedCount;
        private int _authorisedCount;
        private int _pendingCount;
        private int _agedInvoiceCount;
        private InvoiceComparatorSummaryItem _invoiceComparatorSummary;

        #endregion

        #region Properties

        public int DisputedCount
        {
            get { return _disputedCount; }
            set { Set(() => DisputedCount, ref _disputedCount, value); }
        }

        public int AuthorisedCount
        {
            get { return _authorisedCount; }
            set { Set(() => AuthorisedCount, ref _authorisedCount, value); }
        }

        public int PendingCount
        {
            get { return _pendingCount; }
            set { Set(() => PendingCount, ref _pendingCount, value); }
        }

        public int AgedInvoiceCount  
        {
            get { return _agedInvoiceCount; }
            set { Set(() => AgedInvoiceCount, ref _agedInvoiceCount, value); }
        }

        /// <summary>
        /// The aged count is not added: 3 authorised, 5 pending and 2 disputed give 10, whatever
        /// AgedInvoiceCount is.
        /// </summary>
        public int TotalInvoiceCount => AuthorisedCount + PendingCount + DisputedCount;

        public InvoiceComparatorSummaryItem InvoiceComparatorSummary
        {
            get { return _invoiceComparatorSummary; }
            set { Set(() => InvoiceComparatorSummary, ref _invoiceComparatorSummary, value); }
        }

        #endregion

        #region Methods

        public override void Cleanup()
        {
            // Drops the reference to the summary item before the base cleanup runs.
            InvoiceComparatorSummary = null;
            base.Cleanup();
        }

        #endregion
    }

    /// <summary>
    /// Adds a list of summary item view models on top of an existing summary view model's entity.
    /// </summary>
    public class InvoiceComparatorSummaryViewModelWrapper : InvoiceComparatorSummaryViewModel
    {
        #region Fields

        private List<InvoiceComparatorSummaryItemViewModel> _comparatorSummaryList;

        #endregion

        #region Properties

        public List<InvoiceComparatorSummaryItemViewModel> ComparatorSummaryList
        {
            get { return _comparatorSummaryList; }
            set { Set(() => ComparatorSummaryList, ref _comparatorSummaryList, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only the Entity of the given view model is passed to the base; ComparatorSummaryList
        /// stays null until a caller assigns it.
        /// </summary>
        public InvoiceComparatorSummaryViewModelWrapper(InvoiceComparatorSummaryViewModel invoiceComparatorSummaryViewModel, INavigationContext context) : base(invoiceComparatorSummaryViewModel.Entity, context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the list before releasing it, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (ComparatorSummaryList != null)
            {
                ComparatorSummaryList.Clear();
                ComparatorSummaryList = null;
            }
            base.Cleanup();
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Comparator view model for a single order/invoice pair, reading most values through the
    /// nested ComparatorInvoiceDetail.
    /// </summary>
    public class OrderInvoiceComparatorDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseWrapper<OrderInvoiceComparatorDetail>
    {
        #region Properties

        /// <summary>
        /// Same "name (role)" rule as the detail view model, but it also returns null when
        /// ComparatorInvoiceDetail is missing.
        /// </summary>
        public string AllocatedUserWithRole
        {
            get
            {
                return Entity != null && Entity.ComparatorInvoiceDetail != null && !string.IsNullOrWhiteSpace(Entity.ComparatorInvoiceDetail.AllocatedUser) ? Entity.ComparatorInvoiceDetail.AllocatedUser + " (" + Entity.ComparatorInvoiceDetail.AllocatedUserRole.GetDescription() + ")" : (Entity != null && Entity.ComparatorInvoiceDetail != null && !string.IsNullOrWhiteSpace(Entity.ComparatorInvoiceDetail.AllocatedUserRole.GetDescription()) ? Entity.ComparatorInvoiceDetail.AllocatedUserRole.GetDescription() : null);
            }
        }

        /// <summary>
        /// Without an entity the colour falls back to Green, the same as a low or unknown priority.
        /// </summary>
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                if (Entity != null)
                {
                    if (Entity.ComparatorWarningPriority.Equals(WarningPriority.High))
                        return KPI.Red;

                    if (Entity.ComparatorWarningPriority.Equals(WarningPriority.Medium))
                        return KPI.Orange;

                    return KPI.Green;
                }
                return KPI.Green;
            }
        }

        /// <summary>
        /// Counts the entity's raw warning list rather than the mapped property, giving zero when
        /// the entity or its list is null.
        /// </summary>
        public int ComparatorWarningCount => Entity?.ComparatorWarningDetails != null ? Entity.ComparatorWarningDetails.Count : 0;

        /// <summary>
        /// Filled by the constructor; empty unless the entity carries warnings.
        /// </summary>
        public List<ComparatorWarningDetailsWithKPI> ComparatorWarningDetails { get; set; }

        public string OcrStatusDesciption
        {
            get
            {
                // Requires the entity, its invoice detail and an OCR status value; otherwise the
                // description is null.
                if (Entity != null && Entity.ComparatorInvoiceDetail != null && Entity.ComparatorInvoiceDetail.OcrStatus.HasValue)
                {
                    // The status is turned into a string and parsed as DocumentTrackerStatus, so
                    // it must match a member name or a number; Enum.TryParse accepts numeric
                    // strings even when no member has that value.
                    if (Enum.TryParse(Convert.ToString(Entity.ComparatorInvoiceDetail.OcrStatus), out DocumentTrackerStatus status))
                    {
                        return status.GetDescription();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// True only when OCR has finished, either passed or failed; an absent, unparsable or other
        /// status gives false.
        /// </summary>
        public bool OcrPassOrFailedStatus
        {
            get
            {
                if (Entity != null && Entity.ComparatorInvoiceDetail != null && Entity.ComparatorInvoiceDetail.OcrStatus.HasValue)
                {
                    if (Enum.TryParse(Convert.ToString(Entity.ComparatorInvoiceDetail.OcrStatus), out DocumentTrackerStatus status))
                    {
                        return status == DocumentTrackerStatus.OcrFailed || status == DocumentTrackerStatus.OcrPassed;
                    }
                }

                return false;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Maps each entity warning one-to-one into ComparatorWarningDetailsWithKPI, keeping an
        /// empty list when there are none.
        /// </summary>
        public OrderInvoiceComparatorDetailViewModel(OrderInvoiceComparatorDetail entity) : base(entity)
        {
            ComparatorWarningDetails = new List<ComparatorWarningDetailsWithKPI>();

            if (entity != null && entity.ComparatorWarningDetails != null && entity.ComparatorWarningDetails.Any())
            {
                ComparatorWarningDetails = new List<ComparatorWarningDetailsWithKPI>(entity.ComparatorWarningDetails.Select(warning => new ComparatorWarningDetailsWithKPI(warning)));
            }
        }

        #endregion
    }

    /// <summary>
    /// Selectable invoice status entry; Set raises property-changed notification only when the
    /// value actually changes.
    /// </summary>
    public class PendingInvoicesStatusViewModel : GalaSoft.MvvmLight.ObservableObject
    {
        #region Fields

        private bool _isStatusSelected;
        private InvoiceStatus _typeValue;

        #endregion

        #region Properties

        public bool IsStatusSelected
        {
            get { return _isStatusSelected; }
            set { Set(() => IsStatusSelected, ref _isStatusSelected, value); }
        }

        public InvoiceStatus TypeValue
        {
            get { return _typeValue; }
            set { Set(() => TypeValue, ref _typeValue, value); }
        }

        #endregion
    }


    #region Recoveries

    /// <summary>
    /// Pairs a selection flag with an arbitrary column object so extra columns can be toggled on or
    /// off.
    /// </summary>
    public class SeafarerRecoveriesAdditionalWrapperColumns : GalaSoft.MvvmLight.ObservableObject
    {
        #region Fields

        private bool _isSelected;
        private object _additionalColumn;

        #endregion

        #region Properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public object AdditionalColumn
        {
            get { return _additionalColumn; }
            set { Set(() => AdditionalColumn, ref _additionalColumn, value); }
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Plain bag of public fields that carries the inputs of one request together; it raises no
    /// change notification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TreeDetailNonPOInputParameterViewModel
    {
        public string AccountingCompanyId;

        public string VesselEntityName;

        public bool IsForEntityAccountingCompany;

        public UserMenuItem MenuItem;

        public List<int> UserLimitList;

        public List<EvraTo.Contracts.Custom.Accounts.AccountVesselManagementDetail> VesManagementDetailsList;

        public string DefaultSelectedVoucher;

        public VesselEntityType CoyType;

        /// <summary>
        /// Invoice approval statuses to include; the list may be null, since nothing here
        /// initialises it.
        /// </summary>
        public List<InvoiceApprovalStatus> Status;

        public bool ShowAgedInvoices;

        public AwaitingApprovalInvoiceTypeEnum? AwaitingApprovalInvoiceType;

        public bool ShowVChatOnView;
    }
}
