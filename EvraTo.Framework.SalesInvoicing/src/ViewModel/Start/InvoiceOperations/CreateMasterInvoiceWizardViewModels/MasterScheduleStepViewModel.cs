/*
 * Builds one schedule request for the second step of a master-invoice wizard and passes it to a
 * schedule-option view model and a customer-list view model, then keeps the wizard's shared header
 * data in step with it. When the step is selected, it copies the supplier accounting company into
 * the request and reloads customer data from the header's invoice details, but only if the header
 * has no request yet or its detail lines have changed. Validate checks the child invoices first,
 * then that a customer is selected, and then asks whether to proceed with incomplete auxiliaries;
 * a Yes answer sets a flag and calls the skip delegate. GoNext copies auxiliary parameters and the
 * department into the shared header, and Cleanup tears down both sub view models.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels
{
    #region references
    using System;
    using System.Linq;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
    #endregion references

    /// <summary>
    ///Second step in creation of Master Schedule Invoice wizard
    /// </summary>
    public class MasterScheduleStepViewModel : WizardStepViewModel
    {
        /// <summary>
        /// Saving without completing aux code
        /// </summary>
        private bool isSaveWithoutCompleteAuxCode;

        /// <summary>
        /// Delegate to handle skipping of schedule step during creation of master invoice
        /// </summary>
        public delegate void SkipStep();

        /// <summary>
        /// Action to handle skipping this step
        /// </summary>
        public SkipStep SkipScheduleStep;

        #region Private members

        /// <summary>
        /// this schedule request is merged with the create schedule requests of each sub view model
        /// </summary>
        private SalesInvoiceScheduleCreateRequestViewModel _scheduleRequest;

        /// <summary>
        /// Schedule option schedule request
        /// </summary>
        private ScheduleInvoiceViewModel _scheduleInvoice;

        /// <summary>
        /// External parties schedule request
        /// </summary>
        private CustomerListViewModel _customerList;

        #endregion Private members

        #region Public properties

        /// <summary>
        /// Gets or Sets Schedule Request
        /// </summary>
        public ScheduleInvoiceViewModel ScheduleInvoice
        {
            get => _scheduleInvoice;

            set => Set(() => ScheduleInvoice, ref _scheduleInvoice, value);
        }

       
        /// <summary>
        /// Gets or Sets Customer List
        /// </summary>
        public CustomerListViewModel CustomerList
        {
            get => _customerList;

            set => Set(() => CustomerList, ref _customerList, value);
        }

        #endregion Public properties

        #region Constructors

        /// <summary>
        /// Master Schedule Option Step View Model Constructor
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="raiseCommandChangesAction">Method to be called when events are invoked</param>
        /// <param name="sharedData">Data to be used for the next step</param>
        public MasterScheduleStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Schedule", raiseCommandChangesAction, sharedData, 2)
        {
            // The request is built first because both sub view models below receive this same
            // instance in their constructors.
            _scheduleRequest = new SalesInvoiceScheduleCreateRequestViewModel(context, string.Empty, RaiseCommandChanges, true);

            ScheduleInvoice = new ScheduleInvoiceViewModel(NavigationContext, string.Empty, true, _scheduleRequest);
            // This must run after ScheduleInvoice is assigned, since it reads
            // ScheduleInvoice.RaiseCustomerListCommands; swapping the two lines would dereference
            // a null property.
            CustomerList = new CustomerListViewModel(NavigationContext, string.Empty, _scheduleRequest, ScheduleInvoice.RaiseCustomerListCommands, true);
        }

        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// On Selection of step
        /// </summary>
        protected override void OnSelected()
        {
            // To update the schedule request only when there is change in schedule request
            if (SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel && ScheduleInvoice != null && ScheduleInvoice.ScheduleRequest != null &&
                ((SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest == null || (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.HasInvoiceDetailLineChanged))
            {
                // The supplier company is set on the request before that request is stored in the
                // shared header, so the header holds a request that already carries the company.
                ScheduleInvoice.ScheduleRequest.SupplierAccountingCompanyId = (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierAccountingCompanyId;
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest = ScheduleInvoice.ScheduleRequest;
                // The flag is read from the request just stored in the header. The alert appears
                // only when detail lines changed, some auxiliary already had values, and a company
                // list exists; a first-time fill with no earlier request stays silent.
                if((SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.HasInvoiceDetailLineChanged && CustomerList.CompleteAuxCodeCollection != null
                    && CustomerList.CompleteAuxCodeCollection.Where(x => x.IsAnyAuxFilled).Any() && CustomerList.ScheduleRequest.SelectedCompanyList != null)
                {
                    this.VMService.DialogService.Alert("Auxiliaries are refreshed since invoice detail lines are updated.");
                }
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.HasInvoiceDetailLineChanged = false;
                // The changed flag was cleared just above, so selecting the step again reloads
                // customer data only if detail lines change once more or the header loses its
                // request.
                CustomerList.FillMasterInvoiceDataLocally((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails, (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierAccountingCompanyId, (SharedData as SalesInvoiceHeaderWrapperViewModel).CurrencyId, (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierCompanyId);
                CustomerList.CoyId = (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierAccountingCompanyId;

            }
            // Clearing the flag on every selection makes the incomplete-auxiliary prompt in
            // Validate appear again after the user returns to this step.
            isSaveWithoutCompleteAuxCode = false;
            base.OnSelected();
        }

        /// <summary>
        /// Can go to next step
        /// </summary>
        /// <returns>True or false</returns>
        public override bool CanGoNext()
        {
            // This always returns true; the checks in Validate are separate from this answer.
            return true;
        }

        /// <summary>
        /// Navigate to next step
        /// </summary>
        public override void GoNext()
        {
            // If the shared data is not a header wrapper or the customer list has no request,
            // nothing is copied, but base.GoNext still runs below.
            if ((SharedData != null) && SharedData is SalesInvoiceHeaderWrapperViewModel && CustomerList != null && CustomerList.ScheduleRequest != null)
            {
                // Per-customer schedules are rebuilt first so that the auxiliary collection read
                // next reflects the current customers.
                CustomerList.ScheduleInvoiceForEachCustomers();
                if (CustomerList.CompleteAuxCodeCollection != null)
                {
                    // The request's AuxiliaryParameters list is replaced with the entities of the
                    // whole collection, not merged with earlier values.
                    CustomerList.ScheduleRequest.Entity.AuxiliaryParameters = CustomerList.CompleteAuxCodeCollection.ToList().Select(x => x.Entity).ToList();
                }
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest = ScheduleInvoice.ScheduleRequest;
                (SharedData as SalesInvoiceHeaderWrapperViewModel).DepartmentId = CustomerList.DepartmentId;
            }
            // This is reached whether or not the guard above succeeded.
            base.GoNext();
        }

        /// <summary>
        /// Can navigate to previous step.
        /// </summary>
        /// <returns>True or false</returns>
        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Navigate to previous step
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns>True or false</returns>
        public override bool Validate()
        {
            // Both schedule checks are skipped when there are no child invoices, so an empty
            // schedule passes on to the customer check.
            if (_scheduleInvoice != null && _scheduleInvoice.ScheduleRequest != null && _scheduleInvoice.ScheduleRequest.ChildInvoices != null && _scheduleInvoice.ScheduleRequest.ChildInvoices.Any())
            {
                // The mandatory-field warning is raised when the schedule option itself or any
                // child invoice fails validation; the duplicate-date check runs only otherwise.
                if (!ScheduleInvoice.Validate() || !_scheduleInvoice.ScheduleRequest.ChildInvoices.ToList().All(x => x.Validate()))
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Enter all mandatory fields for schedule invoice(s).");
                    return false;
                }
                else if (_scheduleInvoice.ScheduleRequest.ChildInvoices.ToList().GroupBy(ci => ci.PreviewInvoiceDate).Any(g => g.Count() > 1))
                {
                    // Child invoices are grouped by PreviewInvoiceDate; two with the same date
                    // form one group with a count of 2, which triggers this warning.
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Duplicate schedule dates entered.");
                    return false;
                }
            }

            // This fails when the customer request has child invoices but SelectedCompanyList is
            // either null or empty.
            if (CustomerList != null && CustomerList.ScheduleRequest != null && CustomerList.ScheduleRequest.Entity != null && CustomerList.ScheduleRequest.Entity.ChildInvoices != null && CustomerList.ScheduleRequest.Entity.ChildInvoices.Any()
                && ((CustomerList.ScheduleRequest.SelectedCompanyList == null && CustomerList.ScheduleRequest.SelectedCompanyList == null) ||
                (CustomerList.ScheduleRequest.SelectedCompanyList != null && CustomerList.ScheduleRequest.SelectedCompanyList != null && CustomerList.ScheduleRequest.SelectedCompanyList.Any() == false)))
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Please select atleast one customer.");
                return false;
            }

            // After the user has chosen to proceed with incomplete auxiliaries, this block is
            // skipped until OnSelected clears the flag.
            if(!isSaveWithoutCompleteAuxCode && CustomerList != null)
            {
                CustomerList.ScheduleInvoiceForEachCustomers();
                if (CustomerList.CompleteAuxCodeCollection !=null && CustomerList.CompleteAuxCodeCollection.Any(x => x.IsAuxIncomplete))
                {
                    // Confirm does not wait for an answer, so the choice is handled later in the
                    // Closed callback rather than through this method's return value.
                    DialogParameters parameter = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Auxiliary details are incomplete. Do you want to proceed?",
                        Closed = (bool? result) =>
                        {
                            // Only an explicit No (false) reopens auxiliary completion. A null
                            // result, such as a dialog closed without a choice, goes to the else
                            // branch and counts as Yes.
                            if (result.HasValue && result.Value == false)
                            {
                                CustomerList.CompleteAuxCodeCommand.Execute(true);
                            }
                            else
                            {
                                // Setting the flag lets the next Validate call get past this
                                // prompt, and the delegate lets the owner of the step advance
                                // without another check.
                                isSaveWithoutCompleteAuxCode = true;
                                if(SkipScheduleStep != null)
                                {
                                    SkipScheduleStep();
                                }
                            }
                        }
                    };
                    this.VMService.DialogService.Confirm(parameter);
                    // While the dialog is open the step reports itself invalid; moving on depends
                    // on the callback above.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The fields are set to null after cleanup, so the ScheduleInvoice and CustomerList
            // properties return null afterwards, and the null checks in GoNext and Validate rely
            // on this.
            if (_scheduleInvoice != null)
            {
                _scheduleInvoice.Cleanup();
                _scheduleInvoice = null;
            }

            if (_customerList != null)
            {
                _customerList.Cleanup();
                _customerList = null;
            }
            // Clearing the delegate drops the reference to the owner's handler, so a late dialog
            // callback finds it null and skips the call.
            SkipScheduleStep = null;

            // The base cleanup runs last, after this step's own sub view models have been
            // released.
            base.Cleanup();
        }

        #endregion Overriden methods
    }
}
