/*
 * Wraps an EditInvoiceDetail for an invoice edit form, pairing pass-through entity properties with
 * view-only state: a freight-order flag, a comparator-invoice flag and a separate supplier invoice
 * date. Construction seeds that date from InvoiceDate and registers validation rules. The rules
 * are lambdas that read current state each time they are evaluated. CheckIfInvoiceAlreadyExists
 * queries the accounts service, stores the result in a field that the ReferenceNumber rule reads,
 * and then raises ReferenceNumber so the duplicate message can appear or clear.
 */
using System;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Practices.Prism.Regions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EditInvoiceDetailViewModel : BaseEntityWrapper<EditInvoiceDetail>
    {
        /// <summary>
        /// Written only by CheckIfInvoiceAlreadyExists and read by the ReferenceNumber validation
        /// rule, so a duplicate error shows only after a check has run.
        /// </summary>
        private bool _isInvoiceAlreadyExists;
        /// <summary>
        /// Decides which of GoodsAmount or FreightAmount is mandatory; it lives here, not on
        /// Entity.
        /// </summary>
        private bool _isFreightOrder;
        /// <summary>
        /// Kept apart from Entity.InvoiceDate: editing SupplierInvoiceDate never writes back to the
        /// entity.
        /// </summary>
        private DateTime? _supplierInvoiceDate;
        /// <summary>
        /// Decides which request field receives InvoiceIdentifier in the duplicate check.
        /// </summary>
        private bool _isComparatorInvoice;

        public string AccountingCompanyId { get => Entity?.AccountingCompanyId; set { if (Entity != null) { if (Entity.AccountingCompanyId != value) { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountingCompanyId); } } }

        public string OrderNumber { get => Entity?.OrderNumber; set { if (Entity != null) { if (Entity.OrderNumber != value) { Entity.OrderNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderNumber); } } }

        public string VesselName { get => Entity?.VesselName; set { if (Entity != null) { if (Entity.VesselName != value) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }

        public string SupplierName { get => Entity?.SupplierName; set { if (Entity != null) { if (Entity.SupplierName != value) { Entity.SupplierName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SupplierName); } } }

        public string VoucherNumber { get => Entity?.VoucherNumber; set { if (Entity != null) { if (Entity.VoucherNumber != value) { Entity.VoucherNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VoucherNumber); } } }

        public string Currency { get => Entity?.Currency; set { if (Entity != null) { if (Entity.Currency != value) { Entity.Currency = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Currency); } } }

        public decimal? POAccruals { get => Entity?.POAccruals; set { if (Entity != null) { if (Entity.POAccruals != value) { Entity.POAccruals = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => POAccruals); } } }

        public decimal? GoodsAmount { get => Entity?.GoodsAmount; set { if (Entity != null) { if (Entity.GoodsAmount != value) { Entity.GoodsAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => GoodsAmount); } } }

        public decimal? FreightAmount { get => Entity?.FreightAmount; set { if (Entity != null) { if (Entity.FreightAmount != value) { Entity.FreightAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FreightAmount); } } }

        /// <summary>
        /// Uses object.Equals instead of != so that a null on either side is handled and the type's
        /// own equality is used.
        /// </summary>
        public InvoiceTaxDescriptor TaxDescriptor { get => Entity?.TaxDescriptor; set { if (Entity != null) { if (!Equals(Entity.TaxDescriptor, value)) { Entity.TaxDescriptor = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxDescriptor); } } }

        public decimal? Tax2Amount { get => Entity?.Tax2Amount; set { if (Entity != null) { if (Entity.Tax2Amount != value) { Entity.Tax2Amount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Tax2Amount); } } }

        public decimal? Tax3Amount { get => Entity?.Tax3Amount; set { if (Entity != null) { if (Entity.Tax3Amount != value) { Entity.Tax3Amount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Tax3Amount); } } }

        public decimal? Tax4Amount { get => Entity?.Tax4Amount; set { if (Entity != null) { if (Entity.Tax4Amount != value) { Entity.Tax4Amount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Tax4Amount); } } }

        public decimal? TotalAmount { get => Entity?.TotalAmount; set { if (Entity != null) { if (Entity.TotalAmount != value) { Entity.TotalAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalAmount); } } }

        /// <summary>
        /// OnReferenceNumberChanged runs only on a real change, after Entity has been updated, so
        /// the hook sees the new value.
        /// </summary>
        public string ReferenceNumber { get => Entity?.ReferenceNumber; set { if (Entity != null) { if (Entity.ReferenceNumber != value) { Entity.ReferenceNumber = value; AddConditionalIsDirty(); OnReferenceNumberChanged(); } RaisePropertyChanged(() => ReferenceNumber); } } }

        /// <summary>
        /// Reads as default(DateTime) when Entity is null.
        /// </summary>
        public DateTime InvoiceDate { get => Entity?.InvoiceDate ?? default(DateTime); set { if (Entity != null) { if (Entity.InvoiceDate != value) { Entity.InvoiceDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoiceDate); } } }

        public string InvoiceIdentifier { get => Entity?.InvoiceIdentifier; set { if (Entity != null) { if (Entity.InvoiceIdentifier != value) { Entity.InvoiceIdentifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoiceIdentifier); } } }

        public string InvoiceDocumentIdentifier { get => Entity?.InvoiceDocumentIdentifier; set { if (Entity != null) { if (Entity.InvoiceDocumentIdentifier != value) { Entity.InvoiceDocumentIdentifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoiceDocumentIdentifier); } } }

        public JournalType? JournalType { get => Entity?.JournalType; set { if (Entity != null) { if (Entity.JournalType != value) { Entity.JournalType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JournalType); } } }

        public string InvoiceSupplierName { get => Entity?.InvoiceSupplierName; set { if (Entity != null) { if (Entity.InvoiceSupplierName != value) { Entity.InvoiceSupplierName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoiceSupplierName); } } }

        /// <summary>
        /// As with ReferenceNumber, the change hook fires only when the value actually differs and
        /// after the entity is updated.
        /// </summary>
        public string InvoiceSupplierId { get => Entity?.InvoiceSupplierId; set { if (Entity != null) { if (Entity.InvoiceSupplierId != value) { Entity.InvoiceSupplierId = value; AddConditionalIsDirty(); OnInvoiceSupplierIdChanged(); } RaisePropertyChanged(() => InvoiceSupplierId); } } }

        public string Project { get => Entity?.Project; set { if (Entity != null) { if (Entity.Project != value) { Entity.Project = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Project); } } }

        public decimal? PackagingAmount { get => Entity?.PackagingAmount; set { if (Entity != null) { if (Entity.PackagingAmount != value) { Entity.PackagingAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackagingAmount); } } }

        public bool? IsProformaInv { get => Entity?.IsProformaInv; set { if (Entity != null) { if (Entity.IsProformaInv != value) { Entity.IsProformaInv = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsProformaInv); } } }

        public string InvoiceDocEttId { get => Entity?.InvoiceDocEttId; set { if (Entity != null) { if (Entity.InvoiceDocEttId != value) { Entity.InvoiceDocEttId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoiceDocEttId); } } }

        public string SupplierId { get => Entity?.SupplierId; set { if (Entity != null) { if (Entity.SupplierId != value) { Entity.SupplierId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SupplierId); } } }



        /// <summary>
        /// Called from the constructor body, so it runs after the base constructor has set up
        /// Entity. If Entity is null, InvoiceDate reads as default(DateTime), which is a value, so
        /// SupplierInvoiceDate starts non-null and the date rule passes. The rules are added once
        /// per instance here.
        /// </summary>
        private void OnInitialised ()
        {
            _supplierInvoiceDate = InvoiceDate;
            RaisePropertyChanged(() => SupplierInvoiceDate);
            AddValidationRules();
        }

        /// <summary>
        /// The other arguments given to the base constructor are fixed; only isStartMarkingDirty
        /// comes from the caller.
        /// </summary>
        public EditInvoiceDetailViewModel(EditInvoiceDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public EditInvoiceDetailViewModel(EditInvoiceDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        private void AddValidationRules ()
        {
            // Goods amount is required only for non-freight orders, and freight amount only for
            // freight orders. For example, with IsFreightOrder true and both amounts null, only
            // "Freight amount is mandatory." is produced.
            ValidationRules.Add(
                ObservableObject.GetPropertyName(() => GoodsAmount),
                () => !IsFreightOrder ? !GoodsAmount.HasValue ? "Goods amount is mandatory." : null : null);

            ValidationRules.Add(
                ObservableObject.GetPropertyName(() => FreightAmount),
                () => IsFreightOrder ? !FreightAmount.HasValue ? "Freight amount is mandatory." : null : null);

            ValidationRules.Add(
                ObservableObject.GetPropertyName(() => SupplierInvoiceDate),
                () => !SupplierInvoiceDate.HasValue ? $"Date is mandatory." : null);

            ValidationRules.Add(
                ObservableObject.GetPropertyName(() => InvoiceSupplierId),
                () => string.IsNullOrWhiteSpace(InvoiceSupplierId) ? $"Invoice supplier is mandatory." : null);

            // A blank reference takes precedence over the duplicate message, so "already exists"
            // appears only for a non-blank reference that the last check flagged.
            ValidationRules.Add(
                ObservableObject.GetPropertyName(() => ReferenceNumber),
                () => string.IsNullOrWhiteSpace(ReferenceNumber) ? $"Reference number is mandatory." : _isInvoiceAlreadyExists ? $"Reference number {ReferenceNumber} already exists." : null);
        }

        /// <summary>
        /// Returns true only when the service reports a match. Returns false when
        /// AccountingCompanyId, OrderNumber or ReferenceNumber is empty, or when the call is
        /// cancelled.
        /// </summary>
        public async Task<bool> CheckIfInvoiceAlreadyExists ()
        {

            // Reset first so a stale true from an earlier reference number never survives a new
            // check or a skipped one.
            _isInvoiceAlreadyExists = false;

            if (!string.IsNullOrEmpty(AccountingCompanyId) &&!string.IsNullOrEmpty(OrderNumber) && !string.IsNullOrEmpty(ReferenceNumber))
            {
                // Releases the previous token before creating a new one, so each check runs under
                // its own token.
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();
                AddIsBusy();

                try
                {
                    var accountsService = VMService.DataService.AccountsServiceCoreAPI;


                    var query = new DuplicateInvoiceSearchRequest()
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        OrderNumber = OrderNumber,
                        ReferenceNumber = ReferenceNumber,
                       
                    };
                    // InvoiceIdentifier goes to exactly one of the two ids, and the other gets an
                    // empty string. For example, with IsComparatorInvoice true and identifier "X",
                    // InvoiceHeaderId is "" and InvoiceComparatorId is "X".
                    query.InvoiceHeaderId = !IsComparatorInvoice ? InvoiceIdentifier : ""; 
                    query.InvoiceComparatorId = IsComparatorInvoice ? InvoiceIdentifier : ""; 
                    // The supplier sent is the invoice supplier, not SupplierId.
                    query.SupplierId = InvoiceSupplierId;

                    // Any exception other than cancellation propagates to the caller after the
                    // finally block runs, leaving the flag false.
                    _isInvoiceAlreadyExists = await accountsService.CheckInvoiceExistsForPO(query, cancellationToken);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Paired with AddIsBusy in finally so the busy state is removed on success,
                    // cancellation or error alike.
                    RemoveIsBusy();
                }

                // The alert is shown after busy is removed, and only when the service found a
                // match.
                if (_isInvoiceAlreadyExists)
                    VMService.DialogService.Alert($"Reference number {ReferenceNumber} already exists.");
            }

            // Raised even when no query ran, so bindings on ReferenceNumber are notified after the
            // flag may have changed.
            RaisePropertyChanged(() => ReferenceNumber);

            return _isInvoiceAlreadyExists;
        }

        partial void OnReferenceNumberChanged();
        partial void OnInvoiceSupplierIdChanged();

        /// <summary>
        /// View-only state not stored on Entity, so changing it calls no AddConditionalIsDirty. It
        /// notifies on every set, even when the value is the same.
        /// </summary>
        public bool IsFreightOrder
        {
            get { return _isFreightOrder; }
            set
            {
                _isFreightOrder = value;
                RaisePropertyChanged(() => IsFreightOrder);
            }
        }

        /// <summary>
        /// Set by the form independently of InvoiceDate and checked by the date validation rule.
        /// </summary>
        public DateTime? SupplierInvoiceDate
        {
            get { return _supplierInvoiceDate; }
            set
            {
                _supplierInvoiceDate = value;
                RaisePropertyChanged(() => SupplierInvoiceDate);
            }
        }

        /// <summary>
        /// Read by CheckIfInvoiceAlreadyExists to pick which request id carries InvoiceIdentifier.
        /// </summary>
        public bool IsComparatorInvoice
        {
            get { return _isComparatorInvoice; }
            set
            {
                _isComparatorInvoice = value;
                RaisePropertyChanged(() => IsComparatorInvoice);
            }
        }
    }
}
