/*
 * Backs a process-invoice page for one invoice from the entity invoice comparator. RefreshAsync
 * takes its inputs from a string-keyed dictionary: company, document and invoice ids, a callback,
 * and the selected invoice, which it wraps in a detail view model. It then adds an invoice-date
 * validation rule and starts a check on whether the Purchasing module is assigned. That check sets
 * IsProcurementAssigned, and NavigateOrderCommand uses the selected invoice's order number and
 * company to open the procurement item view. A ProgressIndicator is created on demand and detaches
 * itself when its ProgressComplete event fires.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.ProcessInvoice
{
    public class ProcessEntityComparatorInvoiceViewModel : BaseNavigationViewModel
    {
        private string _accountingCompanyId;
        private string _cloudDocumentId;
        private string _invoiceId;
        /// <summary>
        /// Callback supplied under the "SaveAction" key; Cleanup only drops the reference.
        /// </summary>
        private Action _refreshComparatorList;
        private DateTime? _invoiceDate;
        private ProgressIndicator _progress;
        private EntityInvoiceComparatorDetailViewModel _selectedInvoiceForComparator;
        private bool _isProcurementAssigned;
        private RelayCommand _navigateOrderCommand;

        public DateTime? InvoiceDate
        {
            get { return _invoiceDate; }
            set { Set(() => InvoiceDate, ref _invoiceDate, value); }
        }

        public ProgressIndicator ProgressIndicator
        {
            get
            {
                return _progress;
            }
            set { Set(() => ProgressIndicator, ref _progress, value); }
        }
        public EntityInvoiceComparatorDetailViewModel SelectedInvoiceForComparator
        {
            get { return _selectedInvoiceForComparator; }
            set { Set(() => SelectedInvoiceForComparator, ref _selectedInvoiceForComparator, value); }
        }

        public bool IsProcurementAssigned
        {
            get { return _isProcurementAssigned; }
            set { Set(() => IsProcurementAssigned, ref _isProcurementAssigned, value); }
        }

        public RelayCommand NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));
            }
        }

        public ProcessEntityComparatorInvoiceViewModel() : base("Process Invoice", "Process Invoice", null)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a Dictionary<string, object> leaves all state unchanged
            // and adds no validation rule.
            Dictionary<string, object> input = parameter as Dictionary<string, object>;

            if (input != null)
            {
                if (input.ContainsKey("AccountingCompanyId"))
                {
                    // Each key is optional, and a missing key keeps the field's previous value.
                    // Convert.ToString turns a null value into an empty string.
                    _accountingCompanyId = Convert.ToString(input["AccountingCompanyId"]);
                }
                if (input.ContainsKey("DocumentId"))
                {
                    _cloudDocumentId = Convert.ToString(input["DocumentId"]);
                }
                if (input.ContainsKey("InvoiceId"))
                {
                    _invoiceId = Convert.ToString(input["InvoiceId"]);
                }
                if (input.ContainsKey("SaveAction"))
                {
                    // This direct cast throws InvalidCastException if the value stored under
                    // "SaveAction" is not an Action.
                    _refreshComparatorList = (Action)input["SaveAction"];
                }
                if (input.ContainsKey("SelectedInvoice"))
                {
                    // Expects an EntityInvoiceComparatorDetail and wraps it together with this
                    // page's navigation context.
                    SelectedInvoiceForComparator = new EntityInvoiceComparatorDetailViewModel((EntityInvoiceComparatorDetail)input["SelectedInvoice"],NavigationContext);
                }

                AddValidationRules();
                CheckIfprocurementIsAssigned();
            }
        }
        private void CreateProgess()
        {
            // Only one indicator exists at a time. Its completion handler is attached here and
            // removed in CleanupProgess.
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                // Detaches the handler before clearing the property, so a completed indicator
                // holds no reference back to this view model.
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }

        private void NavigateOrder()
        {
            // Navigation needs both the company id and the order number, so an invoice without an
            // order does nothing.
            if (SelectedInvoiceForComparator != null && !string.IsNullOrEmpty(SelectedInvoiceForComparator.AccountingCompanyId) && !string.IsNullOrEmpty(SelectedInvoiceForComparator.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(SelectedInvoiceForComparator.OrderNumber, SelectedInvoiceForComparator.AccountingCompanyId);
            }
        }

        private async void CheckIfprocurementIsAssigned()
        {

            var token = GetCurrentCancellationToken();

            List<EvraTo.DataServices.Shared.Contracts.Common.Module> ModuleList = null;

            // The busy count is raised before the module request and lowered in the finally block.
            // Only cancellation is caught.
            AddIsBusy();

            try
            {
                ModuleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
            }

            finally
            {
                RemoveIsBusy();
            }

            // If the request was cancelled, ModuleList stays null and IsProcurementAssigned keeps
            // its previous value.
            if (ModuleList != null)
            {
                // True when at least one module's name exactly equals "Purchasing". The match is
                // case-sensitive.
                IsProcurementAssigned = ModuleList.Any(x => x.ModuleName == "Purchasing");
            }
        }
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => InvoiceDate), () =>
            {
                // A null date fails with the message shown. Any date passes because the rule
                // returns null.
                return !InvoiceDate.HasValue ? "Invoice date is mandatory." : null;
            });
        }

        public override void Cleanup()
        {
            if (_refreshComparatorList != null)
            {
                _refreshComparatorList = null;
            }

            if (_selectedInvoiceForComparator != null)
            {
                _selectedInvoiceForComparator.Cleanup();
                _selectedInvoiceForComparator = null;
            }

            _navigateOrderCommand = null;
            CleanupProgess();

            base.Cleanup();
        }
    }
}
