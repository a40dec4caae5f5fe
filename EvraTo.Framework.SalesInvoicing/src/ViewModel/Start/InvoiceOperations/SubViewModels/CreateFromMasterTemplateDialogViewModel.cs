/*
 * Lets the user pick a published master invoice and builds a new invoice header with detail lines
 * from it. Refresh stores the context values passed by the opener and loads published invoices for
 * that accounting company, but only while no list exists yet. A selection change broadcasts the
 * chosen row on this dialog's navigation context, turns on the side detail view and re-checks
 * SelectCommand. SelectMaster copies header fields from the selected row and each line from the
 * side view into a wrapper, sends it to the parent context and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CreateFromMasterTemplateDialogViewModel : BaseNavigationViewModel
    {

        #region Private Fields

        /// <summary>
        /// Null until the first Refresh that receives a parameter dictionary; Refresh uses that
        /// null to decide whether to load.
        /// </summary>
        private SalesInvoiceCollectionViewModel _masterInvoiceList;
        private MasterInvoiceSideDetailsViewModel _sideDetailView;

        /// <summary>
        /// The company id.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// The fields from here down are set once from the Refresh dictionary and copied into the
        /// header or each detail line in SelectMaster.
        /// </summary>
        private string _chartHeaderId;
        private String _supplierCompanyName;
        private String _baseCurrency;
        private String _customerId;
        private String _customerAccountingCompanyId;
        private String _clientCoyId;
        private String _clientCompanyId;
        /// <summary>
        /// When null, SelectMaster dates each copied line with today's date.
        /// </summary>
        private DateTime? _invoiceDate;
        private Boolean _isCustomerCompanyTypeVessel;
        private Boolean _isClientCompanyTypeVessel;
        private RelayCommand _selectCommand;
        #endregion // Private Fields

        #region Public Members


        /// <summary>
        /// The master invoice list.
        /// </summary>
        public SalesInvoiceCollectionViewModel MasterInvoiceList
        {
            get
            {
                return this._masterInvoiceList;
            }

            set
            {
                this.Set(() => this.MasterInvoiceList, ref this._masterInvoiceList, value);
            }
        }

        /// <summary>
        /// The side detail view.
        /// </summary>
        public MasterInvoiceSideDetailsViewModel SideDetailView
        {
            get
            {
                return this._sideDetailView;
            }

            set
            {
                this.Set(() => this.SideDetailView, ref this._sideDetailView, value);
            }
        }


        /// <summary>
        /// Determines the command for selecting the master invoice.
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                // Built on first access; it can execute only while CanSelectMaster returns true,
                // meaning a row is selected.
                return _selectCommand ?? (_selectCommand = new RelayCommand(SelectMaster, CanSelectMaster));
            }

        }


        #endregion //Public Members

        #region Constructor
        public CreateFromMasterTemplateDialogViewModel()
            : base("Create From Master", "Create From Master", new ResourceIcon("SalesInvoicingGeometry"))

        {
            // In the designer, a random sample list is shown, so Refresh's null check would skip
            // loading.
            if (IsInDesignMode)
            {
                this.MasterInvoiceList = Model.Randomizer.GetMasterInvoiceList();
            }

        }


        #endregion
        #region private Function

        protected override void Refresh(object parameter)
        {
            // A new side view is made on every Refresh and kept disabled until a row is selected.
            SideDetailView = new MasterInvoiceSideDetailsViewModel(this.NavigationContext, false);
            SideDetailView.IsEnabled = false;
            var param = parameter as Dictionary<string, object>;
            // Context values are read only on the first Refresh that gets a dictionary; later
            // refreshes keep the stored values and the loaded list.
            if (param != null && this.MasterInvoiceList == null)
            {
                // Every key must be present, or the indexer throws KeyNotFoundException; a wrong
                // value type throws InvalidCastException.
                _coyId = (string)param["AccountingCompanyId"];
                _chartHeaderId = (string)param["ChartHeaderId"];
                _supplierCompanyName = (string)param["AccountingCompanyName"];
                _baseCurrency = (string)param["BaseCurrency"];
                _customerId = (string)param["CustomerCompanyId"];
                _customerAccountingCompanyId = (string)param["CustomerAccountingCompanyId"];
                _invoiceDate = (DateTime?)param["InvoiceDate"];
                _clientCompanyId = (string)param["ClientCmpId"];
                _clientCoyId = (string)param["ClientCoyId"];
                // Both flags are unboxed to Boolean, so a null value under these keys throws,
                // unlike the nullable date above.
                _isCustomerCompanyTypeVessel = (Boolean)param["IsCustomerCompanyTypeVessel"];
                _isClientCompanyTypeVessel = (Boolean)param["IsClientCompanyTypeVessel"];
                GetMasterInvoice();
            }
            base.Refresh(parameter);
        }
        /// <summary>
        /// Loads the published master invoices.
        /// </summary>
        private void GetMasterInvoice()
        {

            // The callback runs when the list's selection changes and drives both the side view
            // and the command state.
            this.MasterInvoiceList = new SalesInvoiceCollectionViewModel(this.NavigationContext, OnMasterInvoiceSelectionChanged);
            // Only invoices of the supplier accounting company with PUBLISHED status are
            // requested, with their notes included.
            this.MasterInvoiceList.SearchRequest = new SalesInvoiceRequest
            {
                AccountingCompanyId = _coyId,
                Status = SalesInvoiceStatus.PUBLISHED,
                FetchNotes = true
            };
            this.MasterInvoiceList.Refresh();

        }

        private void OnMasterInvoiceSelectionChanged()
        {
            // Clearing the selection leaves the side view enabled and visible; only a new
            // selection changes them.
            if (this.MasterInvoiceList != null && this.MasterInvoiceList.SelectedItem != null)
            {
                // The message carries this dialog's own navigation context ID, so only receivers
                // listening on that ID get it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Framework.Common.Messaging.SelectionMessage<SalesInvoiceSearchDetailViewModel>(this.MasterInvoiceList.SelectedItem, this.NavigationContext.ID));
                SideDetailView.IsEnabled = true;
                SideDetailView.IsVisible = true;
            }

            if (this.SelectCommand != null)
            {
                // Makes bound controls query CanSelectMaster again, enabling Select once a row
                // exists.
                this.SelectCommand.RaiseCanExecuteChanged();
            }
        }


        private bool CanSelectMaster()
        {
            return this.MasterInvoiceList != null && this.MasterInvoiceList.SelectedItem != null;

        }


        private void SelectMaster()
        {

            // If the side view, its detail lines or the selection is missing, nothing is sent and
            // the dialog stays open.
            if (this.SideDetailView != null && this.SideDetailView.MasterInvoiceDetails != null && this.SideDetailView.MasterInvoiceDetails != null && this.MasterInvoiceList != null && this.MasterInvoiceList.SelectedItem != null)
            {
                // Copied lines are renumbered in order from 1, so three master lines become 1, 2
                // and 3.
                int lineNumber = 1;
                // A null payment term on the master becomes the default value 0.
                var entity = new SalesInvoiceHeaderWrapperViewModel(this.NavigationContext,
                    new Contracts.DtoClasses.InvoiceHeaderTemporaryMain
                    {
                        InvoiceNoteNote = this.MasterInvoiceList.SelectedItem.InvoiceNotes,
                        CurrencyId = this.MasterInvoiceList.SelectedItem.CurrencyId,
                        InvoiceId = this.MasterInvoiceList.SelectedItem.InvoiceId,
                        DepartmentId = this.MasterInvoiceList.SelectedItem.DepartmentId,
                        TemplateId = this.MasterInvoiceList.SelectedItem.TemplateId,
                        PaymentTerm = this.MasterInvoiceList.SelectedItem.PaymentTerm.GetValueOrDefault(),
                        TaxPointDate = this.MasterInvoiceList.SelectedItem.TaxPoint,
                        DefaultTaxCode = this.MasterInvoiceList.SelectedItem.TaxCode,
                        Attribute = this.MasterInvoiceList != null && this.MasterInvoiceList.SelectedItem != null ? this.MasterInvoiceList.SelectedItem.Attribute : 0
                    }, false, this.RaiseCommandChanges, false, true, false, false, false);
                // A template id that maps to a valid InvoiceTemplateTypes value is used as is; any
                // other id falls back to TYPE1.
                entity.SelectedInvoiceTemplateValue = (this.MasterInvoiceList.SelectedItem.TemplateId).HasValidEnumById<InvoiceTemplateTypes>() ? this.MasterInvoiceList.SelectedItem.TemplateId.GetEnumById<InvoiceTemplateTypes>() : InvoiceTemplateTypes.TYPE1;
                entity.ChartHeaderId = _chartHeaderId;
                entity.CoyId = _coyId;
                entity.SupplierCompanyName = _supplierCompanyName;

                // A new collection is made, so the built invoice shares no list instance with the
                // side view.
                entity.InvoiceDetails = new SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel>();
                foreach (var item in this.SideDetailView.MasterInvoiceDetails)
                {
                    // Each line uses the master's header currency and the base currency passed to
                    // Refresh.
                    var invDetails = new InvoiceDetailTemporaryMainWrapperViewModel(this.NavigationContext, _chartHeaderId, _coyId, this.MasterInvoiceList.SelectedItem.CurrencyId, _baseCurrency);
                    invDetails.SetCustomerDetails(_customerId, _customerAccountingCompanyId, _clientCoyId, _clientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
                    if (_invoiceDate != null)
                    {
                        // SpecifyKind keeps the clock value and only marks the Kind as
                        // Unspecified.
                        invDetails.Date = DateTime.SpecifyKind(_invoiceDate.Value, DateTimeKind.Unspecified);
                    }
                    else
                    {
                        invDetails.Date = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
                    }

                    invDetails.AccountId = item.AccountId;
                    invDetails.AmountInEuro = item.AmountInEuro;
                    invDetails.AmountInUsd = item.AmountInUsd;
                    invDetails.HeaderCurrencyAmount = item.HeaderCurrencyAmount;
                    invDetails.Amount = item.Amount;
                    invDetails.CurrencyId = item.CurrencyId;
                    invDetails.ItemDescription = item.ItemDescription;
                    invDetails.Quantity = item.Quantity;
                    invDetails.Rate = item.Rate;
                    invDetails.UnitOfMeasure = item.UnitOfMeasure;
                    invDetails.MultipliedBy = item.MultipliedBy;
                    invDetails.DiscountAmount = item.DiscountAmount;
                    invDetails.DiscountPercentage = item.DiscountPercentage;
                    invDetails.TaxAmount = item.TaxAmount;
                    invDetails.TaxCode = item.TaxCode;
                    invDetails.Attribute = item.Attribute;
                    invDetails.ChartCurrrencyId = item.ChartCurrrencyId;
                    invDetails.CurrType = item.CurrType;
                    invDetails.ApplicableAccountAuxiliaries = item.ApplicableAccountAuxiliaries;
                    invDetails.LineNumber = lineNumber++;
                    // Copied lines start with the rate warning turned off.
                    invDetails.IsShowRateApplyWarning = false;
                    entity.InvoiceDetails.Add(invDetails);
                }
                if (entity != null)
                {
                    // The finished header goes to the parent navigation context, not to this
                    // dialog's own context.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(entity, this.NavigationContext.ParentNavigationContext.ID);
                }
                // Closing happens only after the message is sent.
                this.CloseAfterSave();
            }

        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Override of cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The list's items are cleaned before the list itself, then the field is cleared so a
            // reused instance would load again.
            if (this._masterInvoiceList != null)
            {
                this._masterInvoiceList.CleanupItems();
                this._masterInvoiceList.Cleanup();
                this._masterInvoiceList = null;
            }

            if (this._sideDetailView != null)
            {
                this._sideDetailView.Cleanup();
                this._sideDetailView = null;
            }

            // Dropping the command means a later SelectCommand access builds a new one.
            this._selectCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
