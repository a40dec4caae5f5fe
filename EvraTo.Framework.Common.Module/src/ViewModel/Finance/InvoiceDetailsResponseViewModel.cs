/*
 * Wraps an InvoiceDetailsResponse entity for binding, exposing its fields as notifying properties
 * and adding a few view-only values and two navigation commands. Each entity-backed setter runs
 * the same sequence: a Changing hook that may rewrite the incoming value, an equality check
 * against the entity, then the write, AddConditionalIsDirty and a Changed hook, and finally a
 * PropertyChanged notification. The view-only properties in the second region live in private
 * fields and never touch the entity or the dirty tracking. The two commands are built lazily on
 * first read and released again in Cleanup, which then hands off to the base cleanup.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Finance
{
    public partial class InvoiceDetailsResponseViewModel : BaseEntityWrapper<InvoiceDetailsResponse>
    {
        #region Properties

        /// <summary>
        /// This is the pattern every entity-backed property below follows. With no Entity, the
        /// getter yields the type's empty value and the setter does nothing at all, not even a
        /// notification. With an Entity, the Changing hook sees the value by ref first, so whatever
        /// it leaves there is what gets compared and stored. PropertyChanged is raised even when
        /// the value is unchanged, while the write, the dirty mark and the Changed hook happen only
        /// on a real change.
        /// </summary>
        public string invoiceId { get => Entity != null ? Entity.invoiceId : null; set { if (Entity != null) { OninvoiceIdChanging(ref value); if (!Equals(Entity.invoiceId, value)) { Entity.invoiceId = value; AddConditionalIsDirty(); OninvoiceIdChanged(); } RaisePropertyChanged(() => this.invoiceId); } } }
        public string currencyId { get => Entity != null ? Entity.currencyId : null; set { if (Entity != null) { OncurrencyIdChanging(ref value); if (!Equals(Entity.currencyId, value)) { Entity.currencyId = value; AddConditionalIsDirty(); OncurrencyIdChanged(); } RaisePropertyChanged(() => this.currencyId); } } }
        public string voucherNo { get => Entity != null ? Entity.voucherNo : null; set { if (Entity != null) { OnvoucherNoChanging(ref value); if (!Equals(Entity.voucherNo, value)) { Entity.voucherNo = value; AddConditionalIsDirty(); OnvoucherNoChanged(); } RaisePropertyChanged(() => this.voucherNo); } } }
        /// <summary>
        /// Equals boxes both decimals and compares them by numeric value, so setting 100.00m over a
        /// stored 100m counts as no change: the entity keeps 100m and nothing is marked dirty, yet
        /// PropertyChanged still fires. Null against null is also equal.
        /// </summary>
        public decimal? invoiceAmount { get => Entity != null ? Entity.invoiceAmount : null; set { if (Entity != null) { OninvoiceAmountChanging(ref value); if (!Equals(Entity.invoiceAmount, value)) { Entity.invoiceAmount = value; AddConditionalIsDirty(); OninvoiceAmountChanged(); } RaisePropertyChanged(() => this.invoiceAmount); } } }
        public decimal? baseAmount { get => Entity != null ? Entity.baseAmount : null; set { if (Entity != null) { OnbaseAmountChanging(ref value); if (!Equals(Entity.baseAmount, value)) { Entity.baseAmount = value; AddConditionalIsDirty(); OnbaseAmountChanged(); } RaisePropertyChanged(() => this.baseAmount); } } }
        public DateTime? invSupplierDate { get => Entity != null ? Entity.invSupplierDate : null; set { if (Entity != null) { OninvSupplierDateChanging(ref value); if (!Equals(Entity.invSupplierDate, value)) { Entity.invSupplierDate = value; AddConditionalIsDirty(); OninvSupplierDateChanged(); } RaisePropertyChanged(() => this.invSupplierDate); } } }
        public string payRunNo { get => Entity != null ? Entity.payRunNo : null; set { if (Entity != null) { OnpayRunNoChanging(ref value); if (!Equals(Entity.payRunNo, value)) { Entity.payRunNo = value; AddConditionalIsDirty(); OnpayRunNoChanged(); } RaisePropertyChanged(() => this.payRunNo); } } }
        public string payNoteNo { get => Entity != null ? Entity.payNoteNo : null; set { if (Entity != null) { OnpayNoteNoChanging(ref value); if (!Equals(Entity.payNoteNo, value)) { Entity.payNoteNo = value; AddConditionalIsDirty(); OnpayNoteNoChanged(); } RaisePropertyChanged(() => this.payNoteNo); } } }
        public string invoiceNumber { get => Entity != null ? Entity.invoiceNumber : null; set { if (Entity != null) { OninvoiceNumberChanging(ref value); if (!Equals(Entity.invoiceNumber, value)) { Entity.invoiceNumber = value; AddConditionalIsDirty(); OninvoiceNumberChanged(); } RaisePropertyChanged(() => this.invoiceNumber); } } }
        public string accountingCompanyID { get => Entity != null ? Entity.accountingCompanyID : null; set { if (Entity != null) { OnaccountingCompanyIDChanging(ref value); if (!Equals(Entity.accountingCompanyID, value)) { Entity.accountingCompanyID = value; AddConditionalIsDirty(); OnaccountingCompanyIDChanged(); } RaisePropertyChanged(() => this.accountingCompanyID); } } }
        /// <summary>
        /// Unlike the other date getters, this one returns a DateTime? holding default(DateTime),
        /// which is 1 January 0001, rather than null when no Entity is set, so a binding sees
        /// HasValue as true.
        /// </summary>
        public DateTime? invoiceDueDate { get => Entity != null ? Entity.invoiceDueDate : new DateTime?(default(DateTime)); set { if (Entity != null) { OninvoiceDueDateChanging(ref value); if (!Equals(Entity.invoiceDueDate, value)) { Entity.invoiceDueDate = value; AddConditionalIsDirty(); OninvoiceDueDateChanged(); } RaisePropertyChanged(() => this.invoiceDueDate); } } }
        /// <summary>
        /// Because this is a value type, the getter reports 0 when no Entity is set, and a setter
        /// call of 5 in that state is discarded rather than stored anywhere.
        /// </summary>
        public int statusId { get => Entity != null ? Entity.statusId : 0; set { if (Entity != null) { OnstatusIdChanging(ref value); if (!Equals(Entity.statusId, value)) { Entity.statusId = value; AddConditionalIsDirty(); OnstatusIdChanged(); } RaisePropertyChanged(() => this.statusId); } } }
        public string status { get => Entity != null ? Entity.status : null; set { if (Entity != null) { OnstatusChanging(ref value); if (!Equals(Entity.status, value)) { Entity.status = value; AddConditionalIsDirty(); OnstatusChanged(); } RaisePropertyChanged(() => this.status); } } }
        public string purchaseOrderNumber { get => Entity != null ? Entity.purchaseOrderNumber : null; set { if (Entity != null) { OnpurchaseOrderNumberChanging(ref value); if (!Equals(Entity.purchaseOrderNumber, value)) { Entity.purchaseOrderNumber = value; AddConditionalIsDirty(); OnpurchaseOrderNumberChanged(); } RaisePropertyChanged(() => this.purchaseOrderNumber); } } }
        public string astId { get => Entity != null ? Entity.astId : null; set { if (Entity != null) { OnastIdChanging(ref value); if (!Equals(Entity.astId, value)) { Entity.astId = value; AddConditionalIsDirty(); OnastIdChanged(); } RaisePropertyChanged(() => this.astId); } } }
        public string voucherOrigin { get => Entity != null ? Entity.voucherOrigin : null; set { if (Entity != null) { OnvoucherOriginChanging(ref value); if (!Equals(Entity.voucherOrigin, value)) { Entity.voucherOrigin = value; AddConditionalIsDirty(); OnvoucherOriginChanged(); } RaisePropertyChanged(() => this.voucherOrigin); } } }
        public string voucherType { get => Entity != null ? Entity.voucherType : null; set { if (Entity != null) { OnvoucherTypeChanging(ref value); if (!Equals(Entity.voucherType, value)) { Entity.voucherType = value; AddConditionalIsDirty(); OnvoucherTypeChanged(); } RaisePropertyChanged(() => this.voucherType); } } }
        public string supplierId { get => Entity != null ? Entity.supplierId : null; set { if (Entity != null) { OnsupplierIdChanging(ref value); if (!Equals(Entity.supplierId, value)) { Entity.supplierId = value; AddConditionalIsDirty(); OnsupplierIdChanged(); } RaisePropertyChanged(() => this.supplierId); } } }
        public string createdByUserId { get => Entity != null ? Entity.createdByUserId : null; set { if (Entity != null) { OncreatedByUserIdChanging(ref value); if (!Equals(Entity.createdByUserId, value)) { Entity.createdByUserId = value; AddConditionalIsDirty(); OncreatedByUserIdChanged(); } RaisePropertyChanged(() => this.createdByUserId); } } }
        public DateTime? dateCreated { get => Entity != null ? Entity.dateCreated : null; set { if (Entity != null) { OndateCreatedChanging(ref value); if (!Equals(Entity.dateCreated, value)) { Entity.dateCreated = value; AddConditionalIsDirty(); OndateCreatedChanged(); } RaisePropertyChanged(() => this.dateCreated); } } }
        public DateTime? dateRecordedLedger { get => Entity != null ? Entity.dateRecordedLedger : null; set { if (Entity != null) { OndateRecordedLedgerChanging(ref value); if (!Equals(Entity.dateRecordedLedger, value)) { Entity.dateRecordedLedger = value; AddConditionalIsDirty(); OndateRecordedLedgerChanged(); } RaisePropertyChanged(() => this.dateRecordedLedger); } } }
        public DateTime? datePostedLedger { get => Entity != null ? Entity.datePostedLedger : null; set { if (Entity != null) { OndatePostedLedgerChanging(ref value); if (!Equals(Entity.datePostedLedger, value)) { Entity.datePostedLedger = value; AddConditionalIsDirty(); OndatePostedLedgerChanged(); } RaisePropertyChanged(() => this.datePostedLedger); } } }
        public DateTime? datePaidLedger { get => Entity != null ? Entity.datePaidLedger : null; set { if (Entity != null) { OndatePaidLedgerChanging(ref value); if (!Equals(Entity.datePaidLedger, value)) { Entity.datePaidLedger = value; AddConditionalIsDirty(); OndatePaidLedgerChanged(); } RaisePropertyChanged(() => this.datePaidLedger); } } }
        public string journalType { get => Entity != null ? Entity.journalType : null; set { if (Entity != null) { OnjournalTypeChanging(ref value); if (!Equals(Entity.journalType, value)) { Entity.journalType = value; AddConditionalIsDirty(); OnjournalTypeChanged(); } RaisePropertyChanged(() => this.journalType); } } }
        /// <summary>
        /// Returns false when no Entity is set, which a caller cannot tell apart from an entity
        /// whose flag is false.
        /// </summary>
        public bool isProforma { get => Entity != null ? Entity.isProforma : false; set { if (Entity != null) { OnisProformaChanging(ref value); if (!Equals(Entity.isProforma, value)) { Entity.isProforma = value; AddConditionalIsDirty(); OnisProformaChanged(); } RaisePropertyChanged(() => this.isProforma); } } }
        public int transactionLinesCount { get => Entity != null ? Entity.transactionLinesCount : 0; set { if (Entity != null) { OntransactionLinesCountChanging(ref value); if (!Equals(Entity.transactionLinesCount, value)) { Entity.transactionLinesCount = value; AddConditionalIsDirty(); OntransactionLinesCountChanged(); } RaisePropertyChanged(() => this.transactionLinesCount); } } }

        /// <summary>
        /// Reads and writes Entity.supplierName. The SupplierName property further down differs
        /// only in case and keeps its own separate field, so the two can hold different values.
        /// </summary>
        public string supplierName { get => Entity != null ? Entity.supplierName : null; set { if (Entity != null) { OnsupplierNameChanging(ref value); if (!Equals(Entity.supplierName, value)) { Entity.supplierName = value; AddConditionalIsDirty(); OnsupplierNameChanged(); } RaisePropertyChanged(() => this.supplierName); } } }
        
        #endregion

        #region ChildObjects & Others Observervable collection

        /// <summary>
        /// Backing field for VesId, the value that NavigateVessel checks and passes on. It is
        /// filled only through the setter and never from the entity.
        /// </summary>
        private string _vesId;
        public string VesId
        {
            get { return _vesId; }
            // Changes go through Set rather than the entity, so nothing here calls
            // AddConditionalIsDirty the way the entity-backed setters do.
            set { Set(() => VesId, ref _vesId, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private string _technicalOfficeId;
        public string TechnicalOfficeId
        {
            get { return _technicalOfficeId; }
            set { Set(() => TechnicalOfficeId, ref _technicalOfficeId, value); }
        }
        
        private string _technicalOffice;
        public string TechnicalOffice
        {
            get { return _technicalOffice; }
            set { Set(() => TechnicalOffice, ref _technicalOffice, value); }
        }

        /// <summary>
        /// Display currency held apart from the entity's currencyId; assigning one does not update
        /// the other.
        /// </summary>
        private string currency;
        public string Currency
        {
            get { return currency; }
            set { Set(() => Currency, ref currency, value); }
        }

        /// <summary>
        /// Separate from the entity-backed supplierName above. Values set here are not written to
        /// Entity.supplierName, and setting supplierName does not refresh this property.
        /// </summary>
        private string _supplierName;
        public string SupplierName
        {
            get { return _supplierName; }
            set { Set(() => SupplierName, ref _supplierName, value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Always starts from a fresh, empty InvoiceDetailsResponse flagged as new, with validation
        /// on property change; the caller only chooses whether dirty marking begins at once.
        /// OnCreated runs before OnInitialised, and both run after the base constructor has
        /// finished.
        /// </summary>
        public InvoiceDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceDetailsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Commands

        /// <summary>
        /// Cached instance, created on the first read of NavigateToInvoiceLinkCommand and reused
        /// afterwards so every binding shares one object.
        /// </summary>
        private RelayCommand _navigateToInvoiceLinkCommand;
        public RelayCommand NavigateToInvoiceLinkCommand
        {
            get
            {
                // The ?? assignment builds the command only when the field is null, which is also
                // the state Cleanup leaves it in, so a read after Cleanup yields a new command. No
                // CanExecute delegate is given, so the command always reports itself as executable
                // and the guard in NavigateToInvoiceLink does the filtering.
                return _navigateToInvoiceLinkCommand
                    ?? (_navigateToInvoiceLinkCommand = new RelayCommand(NavigateToInvoiceLink));
            }
        }

        /// <summary>
        /// Hands accountingCompanyID to the accounts-payable navigation's CreatePayableAccounts.
        /// </summary>
        private void NavigateToInvoiceLink()
        {
            // A blank or whitespace-only id, or the null returned when no Entity is set, turns the
            // command into a silent no-op instead of a call to the navigation service.
            if (!string.IsNullOrWhiteSpace(this.accountingCompanyID))
            {
                VMService.ModuleNavigationService.AccountsPayable.CreatePayableAccounts(this.accountingCompanyID);
            }
        }

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand
                    ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        /// <summary>
        /// Same shape as NavigateToInvoiceLink but keyed on VesId. Since VesId is never taken from
        /// the entity, the command does nothing until something has set VesId to a non-blank value.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(this.VesId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(this.VesId, false, false);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Drops both cached commands before the base cleanup, so a later read of either command
        /// property builds a fresh RelayCommand rather than reusing the old one.
        /// </summary>
        public override void Cleanup()
        {
            _navigateVesselCommand = null;
            _navigateToInvoiceLinkCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// These are the hook declarations for every entity-backed property. Each Changing hook
        /// gets the incoming value by ref and runs before the equality check, so it can replace the
        /// value. Each Changed hook runs only after a real change has been stored and marked dirty.
        /// A partial method with no implementing declaration in another part of the class is
        /// removed together with its calls, so an unimplemented pair adds no work to the setters.
        /// </summary>
        partial void OninvoiceIdChanging(ref string value);
        partial void OninvoiceIdChanged();
        partial void OncurrencyIdChanging(ref string value);
        partial void OncurrencyIdChanged();
        partial void OnvoucherNoChanging(ref string value);
        partial void OnvoucherNoChanged();
        partial void OninvoiceAmountChanging(ref decimal? value);
        partial void OninvoiceAmountChanged();
        partial void OnbaseAmountChanging(ref decimal? value);
        partial void OnbaseAmountChanged();
        partial void OninvSupplierDateChanging(ref DateTime? value);
        partial void OninvSupplierDateChanged();
        partial void OnpayRunNoChanging(ref string value);
        partial void OnpayRunNoChanged();
        partial void OnpayNoteNoChanging(ref string value);
        partial void OnpayNoteNoChanged();
        partial void OninvoiceNumberChanging(ref string value);
        partial void OninvoiceNumberChanged();
        partial void OnaccountingCompanyIDChanging(ref string value);
        partial void OnaccountingCompanyIDChanged();
        partial void OninvoiceDueDateChanging(ref DateTime? value);
        partial void OninvoiceDueDateChanged();
        partial void OnstatusIdChanging(ref int value);
        partial void OnstatusIdChanged();
        partial void OnstatusChanging(ref string value);
        partial void OnstatusChanged();
        partial void OnpurchaseOrderNumberChanging(ref string value);
        partial void OnpurchaseOrderNumberChanged();
        partial void OnastIdChanging(ref string value);
        partial void OnastIdChanged();
        partial void OnvoucherOriginChanging(ref string value);
        partial void OnvoucherOriginChanged();
        partial void OnvoucherTypeChanging(ref string value);
        partial void OnvoucherTypeChanged();
        partial void OnsupplierIdChanging(ref string value);
        partial void OnsupplierIdChanged();
        partial void OncreatedByUserIdChanging(ref string value);
        partial void OncreatedByUserIdChanged();
        partial void OndateCreatedChanging(ref DateTime? value);
        partial void OndateCreatedChanged();
        partial void OndateRecordedLedgerChanging(ref DateTime? value);
        partial void OndateRecordedLedgerChanged();
        partial void OndatePostedLedgerChanging(ref DateTime? value);
        partial void OndatePostedLedgerChanged();
        partial void OndatePaidLedgerChanging(ref DateTime? value);
        partial void OndatePaidLedgerChanged();
        partial void OnjournalTypeChanging(ref string value);
        partial void OnjournalTypeChanged();
        partial void OnisProformaChanging(ref bool value);
        partial void OnisProformaChanged();
        partial void OntransactionLinesCountChanging(ref int value);
        partial void OntransactionLinesCountChanged();
        partial void OnsupplierNameChanging(ref string value);
        partial void OnsupplierNameChanged();
    }
}
