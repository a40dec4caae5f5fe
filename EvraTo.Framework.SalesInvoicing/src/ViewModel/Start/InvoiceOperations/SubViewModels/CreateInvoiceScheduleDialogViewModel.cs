/*
 * Drives the invoice-schedule dialog. Refresh reads a parameter dictionary and builds the schedule
 * invoice. For master invoices it also builds a customer list, and both are given the same
 * SalesInvoiceScheduleCreateRequestViewModel instance. Refresh hooks the child invoice collection
 * so SaveCommand re-evaluates whenever rows change. Save runs a chain of checks: validation,
 * mandatory child fields, unique dates, at least one customer for masters and an optional
 * auxiliary confirmation. Only then does it call SaveAsync, which submits
 * ScheduleInvoice.ScheduleRequest.Entity to the accounts service, shows the outcome and closes the
 * dialog. Refresh must run before Save, because Save dereferences objects that only Refresh
 * creates.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CreateInvoiceScheduleDialogViewModel : BaseNavigationViewModel
    {
        private ScheduleInvoiceViewModel _scheduleInvoice;
        private CustomerListViewModel _customerList;
        /// <summary>
        /// Taken from the SearchActionMethod entry in Refresh and cleared in Cleanup.
        /// </summary>
        private Action _searchSalesInvoiceAction;
        /// <summary>
        /// Set from the AccountingCompanyId entry in Refresh and copied onto the schedule request
        /// there.
        /// </summary>
        private String _supplierAccountingCompanyid;

        public ScheduleInvoiceViewModel ScheduleInvoice
        {
            get { return _scheduleInvoice; }
            set { Set(() => ScheduleInvoice, ref _scheduleInvoice, value); }
        }

        public CustomerListViewModel CustomerList
        {
            get { return _customerList; }
            set { Set(() => CustomerList, ref _customerList, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily once. CanSave is re-queried only when RaiseCommandChanges runs, so
            // anything that changes CanSave must end up calling it.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public CreateInvoiceScheduleDialogViewModel()
         : base("Invoice Scheduler", "Invoice Scheduler", null)
        {
            // At design time the designer gets empty child view models; at run time both stay null
            // until Refresh.
            if (IsInDesignMode)
            {
                ScheduleInvoice = new ScheduleInvoiceViewModel();
                CustomerList = new CustomerListViewModel();
            }

        }


        private bool CanSave()
        {
            // Save stays disabled until Refresh has built the schedule invoice. After that it is
            // enabled when the context is dirty or any child row exists, so a clean form with two
            // rows can still be saved.
            if (NavigationContext != null && _scheduleInvoice != null)
            {
                return (NavigationContext.IsDirty || _scheduleInvoice.ScheduleRequest.ChildInvoices.Any());
            }
            return false;
        }

        public override void RaiseCommandChanges()
        {
            // The command only exists once the SaveCommand getter has been read, so there may be
            // nothing to notify yet.
            if (_saveCommand != null)
            {

                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type skips setup but still reaches base.Refresh. For a
            // dictionary, every key read below must exist or the indexer throws
            // KeyNotFoundException, and each value must match its cast.
            var inputParameter = parameter as Dictionary<string,object>;
            if (inputParameter != null)
            {
                var parentInvoiceId = (String)inputParameter["ParentInvoiceId"];
                _supplierAccountingCompanyid = (String)inputParameter["AccountingCompanyId"];
                var isMasterInvoice = (Boolean)inputParameter["IsMasterInvoice"];
                var isCreateAPEnabled = (Boolean)inputParameter["IsCreateAPEnabled"];
                // This one request object is handed to ScheduleInvoice and, for masters, to
                // CustomerList; RaiseCommandChanges is passed to it as a callback.
                var addtnlParam = new SalesInvoiceScheduleCreateRequestViewModel(NavigationContext, parentInvoiceId, RaiseCommandChanges, true);
                ScheduleInvoice = new ScheduleInvoiceViewModel(NavigationContext, parentInvoiceId, isMasterInvoice, addtnlParam);
                // Master invoices get a customer list and always allow grouping; otherwise no
                // customer list is created and grouping follows IsCreateAPEnabled.
                if (isMasterInvoice)
                {
                    CustomerList = new CustomerListViewModel(NavigationContext, (String)inputParameter["ParentInvoiceId"], addtnlParam, ScheduleInvoice.RaiseCustomerListCommands, false);
                    ScheduleInvoice.IsGroupingEnabled = true;
                }
                else
                {
                    ScheduleInvoice.IsGroupingEnabled = isCreateAPEnabled;
                }
                // Adding or removing a child row changes CanSave, so the collection event
                // re-raises command state; Cleanup removes this handler.
                ScheduleInvoice.ScheduleRequest.ChildInvoices.CollectionChanged += ChildInvoices_CollectionChanged;
                ScheduleInvoice.ScheduleRequest.SupplierAccountingCompanyId = _supplierAccountingCompanyid;
                _searchSalesInvoiceAction = (Action)inputParameter["SearchActionMethod"];
                // Called last, after the supplier company id has been set on the request.
                ScheduleInvoice.ScheduleRequest.SetStartMarkDirty();
            }
            base.Refresh(parameter);
        }

        void ChildInvoices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing while SaveAsync holds the busy state.
            return !IsBusy && base.CanClose();
        }


        public void Save()
        {
            if (Validate())
            {
                // Requires at least one child row and every row passing its own Validate; ToList
                // takes the rows as they are before checking.
                if ((_scheduleInvoice.ScheduleRequest.ChildInvoices.Any()) &&
                    (_scheduleInvoice.ScheduleRequest.ChildInvoices.ToList().All(x => x.Validate())))
                {
                    // Dates must be unique across rows. Rows dated 1 March, 1 March and 1 April
                    // form a group of two, so the warning shows and nothing is saved.
                    if (_scheduleInvoice.ScheduleRequest.ChildInvoices.ToList().Any() &&
                        _scheduleInvoice.ScheduleRequest.ChildInvoices.GroupBy(ci => ci.PreviewInvoiceDate)
                                .Any(g => g.Count() > 1))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Duplicate schedule dates entered.");
                    }
                    else
                    {
                        if (_scheduleInvoice.IsMasterInvoice)
                        {
                            // Master invoices need at least one selected company; a null or empty
                            // selection shows a warning instead of saving.
                            if (_customerList.ScheduleRequest.SelectedCompanyList != null && _customerList.ScheduleRequest.SelectedCompanyList.Any())
                            {
                                _customerList.ScheduleInvoiceForEachCustomers();
                                if(CustomerList.CompleteAuxCodeCollection!=null)
                                {
                                    // Copies the entities of all auxiliary codes onto the request
                                    // before the incompleteness check below.
                                    _customerList.ScheduleRequest.Entity.AuxiliaryParameters = CustomerList.CompleteAuxCodeCollection.ToList().Select(x => x.Entity).ToList();
                                }
                                if (_customerList.CompleteAuxCodeCollection != null && _customerList.CompleteAuxCodeCollection.Any(x => x.IsAuxIncomplete))
                                {
                                    DialogParameters confirmParameter = new DialogParameters()
                                    {
                                        OkButtonContent = "Yes",
                                        CancelButtonContent = "No",
                                        Content = "Auxiliary details are incomplete. Are you sure you want to save?",
                                        Closed = result =>
                                        {
                                            // Answering No (false) runs CompleteAuxCodeCommand
                                            // instead of saving; Yes, or a close with no result,
                                            // saves anyway.
                                            if (result.HasValue && !result.Value)
                                            {
                                                _customerList.CompleteAuxCodeCommand.Execute(true);
                                            }
                                            else
                                            {
                                                SaveAsync();
                                            }
                                        }
                                    };
                                    VMService.DialogService.Confirm(confirmParameter);
                                }
                                else
                                {
                                    SaveAsync();
                                }
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select atleast one customer.");
                            }
                        }
                        else
                        {
                            SaveAsync();
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter all mandatory fields for schedule invoice(s).");
                }
            }
        }

        async void SaveAsync()
        {
            // Cancels any earlier submission's token before creating a fresh one for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The service reports acceptance as a Boolean, and the result only decides which
                // alert is shown.
                Boolean result = await VMService.DataService.AccountsServiceCoreAPI.ScheduleSalesInvoice(ScheduleInvoice.ScheduleRequest.Entity, token);
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, String.Format("Invoice scheduling request submitted successfully."));
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Invoice scheduling request submission failed to sent for processing.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is released in finally, so CanClose allows closing again even when the call
                // throws or is cancelled.
                RemoveIsBusy();
            }
            // Runs after success, a false result or a cancellation alike.
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            if (_scheduleInvoice != null)
            {
                // Unhooks the collection handler before cleaning up, so the collection no longer
                // references this dialog.
                _scheduleInvoice.ScheduleRequest.ChildInvoices.CollectionChanged -= ChildInvoices_CollectionChanged;
                _scheduleInvoice.Cleanup();
                _scheduleInvoice = null;
            }
            _searchSalesInvoiceAction = null;
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
