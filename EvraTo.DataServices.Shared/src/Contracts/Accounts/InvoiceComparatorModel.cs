/*
 * Holds serializable data contracts for matching a supplier invoice against its purchase order.
 * InvoiceComparatorDetail carries the order's and the invoice's amounts, currencies, status,
 * limits and the people who may handle the invoice. Its one method turns these into
 * ComparatorWarning items, an overall warning priority, an allocated user and, when nothing stays
 * flagged, a ready-for-processing status. That method reads the order and invoice fields and
 * writes WarningList, ComparatorWarningType, AllocatedUserName, AllocatedUserId and
 * StatusInComparator, so the input fields must be filled before it is called. InvoiceDetail is a
 * separate flat record of one invoice with its dates, amounts and contact names and emails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// One comparator row joining an order to its invoice; because the class is a DataContract,
    /// only members marked DataMember are serialized.
    /// </summary>
    [DataContract]
    public class InvoiceComparatorDetail
    {
        [DataMember] public string OrderId { get; set; }
        [DataMember] public JournalType? JournalType { get; set; }
        [DataMember] public string InvoiceId { get; set; }
        [DataMember] public string AccountInvoicingServicesId { get; set; }
        [DataMember] public string VesselName { get; set; }
        [DataMember] public string AllocatedUserName { get; set; }
        [DataMember] public string OrderNumber { get; set; }
        [DataMember] public string AccountingCompanyId { get; set; }
        [DataMember] public string OrderSupplier { get; set; }
        [DataMember] public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember] public PurchaseOrderPriority OrderPriority { get; set; }
        [DataMember] public string OrderCurrency { get; set; }
        /// <summary>
        /// Order and invoice amounts are nullable, and the comparisons in
        /// CheckWarningAndAllocatedUserForInvoice are lifted. So when either side of a pair is
        /// null, the comparison is false and no warning is raised for that pair.
        /// </summary>
        [DataMember] public decimal? OrderGoodsServiceAmount { get; set; }
        [DataMember] public decimal? OrderDeliveryAmount { get; set; }
        [DataMember] public decimal? OrderPackagingAmount { get; set; } 
        [DataMember] public string InvoiceNumber { get; set; }
        [DataMember] public string PurchOrderSupplierId { get; set; }
        [DataMember] public string InvoiceSupplierId { get; set; }
        [DataMember] public string InvoiceSupplier { get; set; }
        [DataMember] public DateTime InvoiceDate { get; set; }
        [DataMember] public string InvoiceCurrency { get; set; }
        [DataMember] public decimal? InvoiceGoodsServiceAmount { get; set; }
        [DataMember] public decimal? InvoiceDeliveryAmount { get; set; }
        [DataMember] public decimal? InvoicePackagingAmount { get; set; }
        [DataMember] public decimal? InvoiceTaxAmount { get; set; }
        [DataMember] public decimal? InvoiceTotalAmount { get; set; } 
        /// <summary>
        /// The highest priority among the warnings raised, or None when the list ends up empty;
        /// written by CheckWarningAndAllocatedUserForInvoice.
        /// </summary>
        [DataMember] public WarningPriority ComparatorWarningType { get; set; }
        /// <summary>
        /// These two USD amounts have no DataMember attribute, so they are left out of
        /// serialization and hold zero on a deserialized instance; the delivery one is compared
        /// against FreightLimit.
        /// </summary>
        public decimal InvoiceDeliveryAmountInUSD { get; set; }
        public decimal InvoicePackagingAmountInUSD { get; set; }
        [DataMember]
        public List<ComparatorWarning> WarningList { get; set; }
        [DataMember] public PurchaseOrderStage OrderStage { get; set; }
        /// <summary>
        /// Freight ceiling in USD. An invoice whose InvoiceDeliveryAmountInUSD is above it gets a
        /// freight-limit warning whose text includes this value rounded to two places.
        /// </summary>
        [DataMember] public decimal FreightLimit { get; set; }
        [DataMember] public string InvoiceDocumentId { get; set; }
        [DataMember] public string SuperintendentName { get; set; }
        [DataMember] public string BuyerName { get; set; }
        [DataMember] public string SuperintendentId { get; set; }
        [DataMember] public string BuyerId { get; set; }
        [DataMember] public string AllocatedUserId { get; set; }
        [DataMember]
        public InvoiceComparatorStatus StatusInComparator { get; set; }
        /// <summary>
        /// A supplier delivery date counts like a received order status when deciding whether to
        /// skip or clear warnings, but not for the not-yet-received warning.
        /// </summary>
        [DataMember] public DateTime? SupplierDeliveryDate { get; set; }
        [DataMember] public string Source { get; set; }
        [DataMember] public int? SupplierCreditDays { get; set; }
        [DataMember] public decimal InvoiceGoodsServiceAmountUSD { get; set; }
        [DataMember] public string FleetManagerName { get; set; }
        [DataMember] public string FleetManagerId { get; set; }
        [DataMember] public bool IsAuthorised { get; set; }
        [DataMember] public bool IsPartInvoice { get; set; }
        [DataMember] public int AuthorisationLevel { get; set; }
        [DataMember] public decimal? VesselLimit { get; set; }
        [DataMember] public decimal? OfficeLimit { get; set; }
        [DataMember] public UserSecurityRole AllocatedUserRole { get; set; }
        [DataMember] public DateTime DueDate { get; set; }
        [DataMember] public bool IsFinalInvoice { get; set; }
        [DataMember] public bool CanInvDelete { get; set; }
        [DataMember] public PurchaseOrderStatus PrevOrderStatus { get; set; }
        [DataMember] public PurchaseOrderType OrderType { get; set; }
        [DataMember] public bool? IsProforma { get; set; }
        [DataMember] public string VesselId { get; set; }
        [DataMember] public string VarianceApproverId { get; set; }
        [DataMember] public string VarianceApproverName { get; set; }
        [DataMember] public bool? IsVarianceApprover { get; set; }
        [DataMember] public decimal OrderGoodsServiceAmtInUSD { get; set; }
        [DataMember] public decimal OrderDeliveryAmountInUSD { get; set; }
        [DataMember] public decimal VarianceGoodsLimit { get; set; }
        [DataMember] public decimal VarianceFreightLimit { get; set; }

        /// <summary>
        /// Rebuilds the warnings from scratch on each call, so earlier results are discarded. High
        /// warnings (currency, order status) always set the overall priority to High. Medium ones
        /// only set it while it is still None, so once High it never drops to Medium. The resulting
        /// warning texts then decide whether the buyer or the superintendent is allocated.
        /// </summary>
        [Obsolete]
        public void CheckWarningAndAllocatedUserForInvoice()
        {
            // Start empty so the result depends only on the current field values.
            ComparatorWarningType = WarningPriority.None;
            WarningList = new List<ComparatorWarning>();
            // An order that is received, or has a supplier delivery date, and is already
            // Authorized in the comparator gets no checks at all and keeps an empty list.
            if ((OrderStatus == PurchaseOrderStatus.ReceivedByAgent ||
                OrderStatus == PurchaseOrderStatus.ReceivedByVessel ||
                OrderStatus == PurchaseOrderStatus.ReceivedInTransit ||
                OrderStatus == PurchaseOrderStatus.StoredAtWarehouse ||
                SupplierDeliveryDate.HasValue) &&
                StatusInComparator == InvoiceComparatorStatus.Authorized
               )
            {
                ComparatorWarningType = WarningPriority.None;
                WarningList = new List<ComparatorWarning>();
            }
            else
            {
                // Flags for the clear-out step at the end; each is turned off by its matching
                // amount check below.
                bool isValidFreight = true;
                bool isValidGoodsService = true;
                bool isValidAmount = true;
                bool isValidPackagingAmount = true;

                // Currency codes are compared as strings with ordinal equality, so a difference in
                // letter case counts as a mismatch and two nulls count as matching.
                if (OrderCurrency != InvoiceCurrency)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription = EnumsHelper.GetKeyValue(InvoiceComparatorWarning
                            .CurrencyNotMatching),
                        ComparatorWarningPriority = WarningPriority.High
                    });
                    ComparatorWarningType = WarningPriority.High;
                }

                // Only purchase and freight orders in a live status pass. Any other stage, or a
                // cancelled or on-hold order, is flagged High.
                if (!(OrderStage == PurchaseOrderStage.PurchaseOrder ||
                      OrderStage == PurchaseOrderStage.FreightOrder)
                    || OrderStatus == PurchaseOrderStatus.OrderCancelled ||
                    OrderStatus == PurchaseOrderStatus.OnHold)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription =
                            EnumsHelper.GetKeyValue(InvoiceComparatorWarning.IncorrectOrderStatus),
                        ComparatorWarningPriority = WarningPriority.High
                    });
                    ComparatorWarningType = WarningPriority.High;
                }

                // Goods amounts must match exactly. This check and the less-than check below
                // exclude each other, so at most one goods warning is added.
                if (InvoiceGoodsServiceAmount > OrderGoodsServiceAmount)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription =
                            EnumsHelper.GetKeyValue(InvoiceComparatorWarning.InvoiceGoodsAmountGreater),
                        ComparatorWarningPriority = WarningPriority.Medium
                    });
                    if (ComparatorWarningType == WarningPriority.None)
                    {
                        ComparatorWarningType = WarningPriority.Medium;
                    }

                    isValidGoodsService = false;
                }

                if (InvoiceGoodsServiceAmount < OrderGoodsServiceAmount)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription =
                            EnumsHelper.GetKeyValue(InvoiceComparatorWarning.OrderGoodsAmountGreater),
                        ComparatorWarningPriority = WarningPriority.Medium
                    });
                    if (ComparatorWarningType == WarningPriority.None)
                    {
                        ComparatorWarningType = WarningPriority.Medium;
                    }

                    isValidGoodsService = false;
                }

                // Only invoice freight above the order's is flagged; lower invoice freight raises
                // nothing.
                if (InvoiceDeliveryAmount > OrderDeliveryAmount)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription =
                            EnumsHelper.GetKeyValue(InvoiceComparatorWarning.InvoiceFreightAmountExceed),
                        ComparatorWarningPriority = WarningPriority.Medium
                    });
                    if (ComparatorWarningType == WarningPriority.None)
                    {
                        ComparatorWarningType = WarningPriority.Medium;
                    }

                    isValidFreight = false;
                }

                // Example: with FreightLimit 250.456 and InvoiceDeliveryAmountInUSD 300, the
                // warning text is the limit key value followed by " (", the USD key value, and "
                // 250.46)". That appended text makes this description differ from the plain key
                // value.
                if (InvoiceDeliveryAmountInUSD > FreightLimit)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription = EnumsHelper.GetKeyValue(InvoiceComparatorWarning
                                                           .FreightAmountExceedLimit) + " (" +
                                                       EnumsHelper.GetKeyValue(CurrencyConstants.USD) + " " +
                                                       Math.Round(FreightLimit, 2) + ")",
                        ComparatorWarningPriority = WarningPriority.Medium
                    });
                    if (ComparatorWarningType == WarningPriority.None)
                    {
                        ComparatorWarningType = WarningPriority.Medium;
                    }

                    isValidAmount = false;
                }

                if (InvoicePackagingAmount > OrderPackagingAmount)
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription =
                            EnumsHelper.GetKeyValue(InvoiceComparatorWarning.InvoicePackagingAmountExceed),
                        ComparatorWarningPriority = WarningPriority.Medium
                    });
                    if (ComparatorWarningType == WarningPriority.None)
                    {
                        ComparatorWarningType = WarningPriority.Medium;
                    }

                    isValidPackagingAmount = false;
                }

                // Looks at OrderStatus alone, so an order with only a SupplierDeliveryDate still
                // gets this warning here, though the next step may clear it.
                if (OrderStatus != PurchaseOrderStatus.ReceivedByAgent &&
                    OrderStatus != PurchaseOrderStatus.ReceivedByVessel &&
                    OrderStatus != PurchaseOrderStatus.ReceivedInTransit &&
                    OrderStatus != PurchaseOrderStatus.StoredAtWarehouse
                )
                {
                    WarningList.Add(new ComparatorWarning
                    {
                        ComparatorWarningDescription =
                            EnumsHelper.GetKeyValue(InvoiceComparatorWarning.OrderNotYetReceived),
                        ComparatorWarningPriority = WarningPriority.Medium
                    });
                    if (ComparatorWarningType == WarningPriority.None)
                    {
                        ComparatorWarningType = WarningPriority.Medium;
                    }
                }

                // Once the order is received or has a delivery date, and the goods, freight amount
                // and freight limit checks all passed, every warning is dropped, High ones
                // included. Example: status ReceivedByVessel, currencies differ, amounts equal and
                // freight under the limit. The currency warning is added and then cleared here, so
                // the priority returns to None and the status becomes ReadyForProcessing below.
                if ((OrderStatus == PurchaseOrderStatus.ReceivedByAgent ||
                     OrderStatus == PurchaseOrderStatus.ReceivedByVessel ||
                     OrderStatus == PurchaseOrderStatus.ReceivedInTransit ||
                     OrderStatus == PurchaseOrderStatus.StoredAtWarehouse ||
                     SupplierDeliveryDate.HasValue)
                    && isValidAmount
                    && isValidGoodsService
                    && isValidFreight)
                {
                    ComparatorWarningType = WarningPriority.None;
                    WarningList = new List<ComparatorWarning>();
                }
            }


            // Order-related warnings are recognised by their description text, so this relies on
            // GetKeyValue returning the same string for a key on every call.
            var poRelatedIssues = new List<string>
            {
                EnumsHelper.GetKeyValue(InvoiceComparatorWarning.OrderNotYetReceived),
                EnumsHelper.GetKeyValue(InvoiceComparatorWarning.IncorrectOrderStatus)
            };

            var totalPoIssue = WarningList != null && WarningList.Any()
                ? WarningList.Where(x => poRelatedIssues.Contains(x.ComparatorWarningDescription)).Count()
                : 0;
            // Any order-related warning sends the invoice to the buyer; otherwise, including when
            // there are no warnings, it goes to the superintendent. Example: an on-hold order with
            // no delivery date gets IncorrectOrderStatus (High) and OrderNotYetReceived (Medium).
            // The buyer is allocated and the status is left unchanged.
            if (totalPoIssue > 0)
            {
                AllocatedUserName = BuyerName;
                AllocatedUserId = BuyerId;
            }
            else
            {
                AllocatedUserName = SuperintendentName;
                AllocatedUserId = SuperintendentId;
            }

            // While any warning remains, StatusInComparator keeps its incoming value; this method
            // only ever sets it to ReadyForProcessing.
            if (ComparatorWarningType == WarningPriority.None)
            {
                StatusInComparator = InvoiceComparatorStatus.ReadyForProcessing;
            }

        }

        /// <summary>
        /// The level limits and the fields below are carried as data only;
        /// CheckWarningAndAllocatedUserForInvoice does not read them.
        /// </summary>
        [DataMember] public string EttId { get; set; }
        [DataMember] public decimal? Level1Limit { get; set; }
        [DataMember] public bool? ApplicableForDryDock { get; set; }
        [DataMember] public string OrderTitle { get; set; }
        [DataMember] public decimal? Level2Limit { get; set; }
        [DataMember] public decimal? Level3Limit { get; set; }
        [DataMember] public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        [DataMember]
        public decimal? Poamount { get; set; }
        [DataMember]
        public string PONo { get; set; }
        [DataMember]
        public int? AuthStatus { get; set; }
        [DataMember]
        public DateTime? InvoiceDueDate { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string TotalLocal { get; set; }
        [DataMember]
        public string TotalUSD { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string FltDesc { get; set; }
        [DataMember]
        public string Office { get; set; }
        [DataMember]
        public int? Ponumber { get; set; }
        [DataMember]
        public string Posupplier { get; set; }
        [DataMember]
        public string SitName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }

    /// <summary>
    /// One entry in WarningList: the priority of one check and its description, which is the enum
    /// key value, with the limit appended for the freight-limit check.
    /// </summary>
    [DataContract]
    public class ComparatorWarning
    {
        [DataMember] public WarningPriority ComparatorWarningPriority { get; set; }
        [DataMember] public string ComparatorWarningDescription { get; set; }
    }

    /// <summary>
    /// A flat view of one invoice, not used by the comparator method above: order reference,
    /// amounts, currency, recorded, posted and paid dates, contacts, dispute reason and OCR fields.
    /// </summary>
    [DataContract]
    public class InvoiceDetail
    {
        [DataMember] public string VesselName { get; set; }
        [DataMember] public string AccountingCompanyId { get; set; }
        [DataMember] public string OrderNumber { get; set; }
        [DataMember] public decimal GoodsAmount { get; set; }
        [DataMember] public decimal? FreightAmount { get; set; }
        [DataMember] public decimal? TaxAmount { get; set; }
        [DataMember] public string SupplierName { get; set; }
        [DataMember] public string InvoiceCurrency { get; set; }
        [DataMember] public string Comments { get; set; }
        [DataMember] public DateTime? InvoiceDate { get; set; }
        [DataMember] public DateTime? RecordedDate { get; set; }
        [DataMember] public DateTime? PostedDate { get; set; }
        [DataMember] public DateTime? PaidDate { get; set; }
        [DataMember] public string BuyerName { get; set; }
        [DataMember] public string BuyerEmail { get; set; }
        [DataMember] public string SuperintendentName { get; set; }
        [DataMember] public string SuperintendentEmail { get; set; }
        [DataMember] public string AccountantName { get; set; }
        [DataMember] public string AccountantEmail { get; set; }
        [DataMember] public string SupplierInvoiceNumber { get; set; }
        [DataMember] public string DisputeReason { get; set; }
        [DataMember] public short InvoiceStatusId { get; set; }
        [DataMember] public string OcrId { get; set; }
        [DataMember] public string OcrDocumentId { get; set; }
        [DataMember] public DateTime? OcrCreatedOn { get; set; }
        [DataMember] public int? OcrStatus { get; set; }
        [DataMember] public decimal? PackagingAmount { get; set; }
        [DataMember] public bool? IsProforma { get; set; }
        [DataMember] public string VarianceApproverName { get; set; }
        [DataMember] public string VarianceApproverEmail { get; set; }
    }
}
