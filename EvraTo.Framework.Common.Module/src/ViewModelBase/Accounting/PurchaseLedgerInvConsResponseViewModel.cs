/*
 * Wraps a purchase ledger invoice entity so a view can bind to it. Each setter writes through to
 * the entity, marks the wrapper dirty only when the value really changes, and raises a change
 * notification whenever an entity is present. Read-only properties work out aged-day and overdue
 * KPI bands from the invoice and due dates against today's date, and build display strings for the
 * order number, account number and description. A command loads supplier company details
 * asynchronously, guarded by the busy counter and a fresh cancellation token, and publishes them
 * through SupplierDetail only if some contact field has a value. Cleanup releases the child view
 * models and the command before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class PurchaseLedgerInvConsResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.PurchaseLedgerInvConsResponse>
    {
        /// <summary>
        /// Supplier details view model set through SupplierDetail; GetSupplierDetail cleans it up
        /// before each new load, and Cleanup cleans it up and clears it.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail;
        /// <summary>
        /// Callout view model whose type arguments match GetLineDetailsList's parameter and result;
        /// Cleanup cleans it up and clears it when it is set.
        /// </summary>
        private CalloutViewModel<PurchaseLedgerInvConsResponseViewModel, List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> _accountDetails;
        /// <summary>
        /// Backing field for GetSupplierCommand, created on first access and set to null in
        /// Cleanup.
        /// </summary>
        private RelayCommand<string> _getSupplierDetailCommand;


        /// <summary>
        /// Every setter in this class works this way: with no entity nothing happens; Equals on the
        /// boxed nullables treats null and null as equal, so the dirty flag is added only on a real
        /// change, yet the notification is raised even when the value is the same.
        /// </summary>
        public decimal? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public decimal? AmountBase
        {
            get { return Entity?.AmountBase; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AmountBase, value))
                    {
                        Entity.AmountBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AmountBase);
                }
            }
        }

        public DateTime? DatePaidLedger
        {
            get { return Entity?.DatePaidLedger; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatePaidLedger, value))
                    {
                        Entity.DatePaidLedger = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DatePaidLedger);
                }
            }
        }

        /// <summary>
        /// The invoice date also drives InvoiceAge and, through it, AgedDaysStatus and
        /// AgedDaysDescription, but this setter raises a notification only for DateInvoice itself.
        /// </summary>
        public DateTime? DateInvoice
        {
            get { return Entity?.DateInvoice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateInvoice, value))
                    {
                        Entity.DateInvoice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateInvoice);
                }
            }
        }

        public DateTime? DatePostedLedger
        {
            get { return Entity?.DatePostedLedger; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatePostedLedger, value))
                    {
                        Entity.DatePostedLedger = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DatePostedLedger);
                }
            }
        }

        /// <summary>
        /// The due date and DatePaidLedger are what OverDueStatus and OverDueStatusDescription
        /// read.
        /// </summary>
        public DateTime? DateInvoiceDue
        {
            get { return Entity?.DateInvoiceDue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateInvoiceDue, value))
                    {
                        Entity.DateInvoiceDue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateInvoiceDue);
                }
            }
        }

        public DateTime? RecordedDate
        {
            get { return Entity?.RecordedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordedDate, value))
                    {
                        Entity.RecordedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecordedDate);
                }
            }
        }

        public int? StatusCode
        {
            get { return Entity?.StatusCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }

        public int? SupplierCreditDays
        {
            get { return Entity?.SupplierCreditDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierCreditDays, value))
                    {
                        Entity.SupplierCreditDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierCreditDays);
                }
            }
        }

        public DateTime? PromiseDate
        {
            get { return Entity?.PromiseDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromiseDate, value))
                    {
                        Entity.PromiseDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PromiseDate);
                }
            }
        }

        public decimal? VATAmount
        {
            get { return Entity?.VATAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VATAmount, value))
                    {
                        Entity.VATAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VATAmount);
                }
            }
        }

        /// <summary>
        /// True only when an entity exists and its DocumentId is non-empty; a whitespace-only ID
        /// still counts as present.
        /// </summary>
        public bool IsDocumentId
        {
            get
            {
                if (Entity != null && !string.IsNullOrEmpty(Entity.DocumentId))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same test as IsDocumentId, applied to the remittance advice document ID.
        /// </summary>
        public bool IsRemittanceDocumentAvailable
        {
            get
            {
                if (Entity != null && !string.IsNullOrEmpty(Entity.RemittanceAdviceDocumentId))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bands on InvoiceAge, which always has a value: 0–29 Green, 30–60 SalmonPink, 61–90
        /// Amber, 91 and up ReddishOrange. For example, an invoice dated 45 days ago gives 45 and
        /// falls in the SalmonPink band.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI AgedDaysStatus
        {
            get
            {
                if (InvoiceAge < 30)
                {
                    return EvraTo.Framework.Common.Model.KPI.Green;
                }
                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                {
                    return EvraTo.Framework.Common.Model.KPI.SalmonPink;
                }
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                {
                    return EvraTo.Framework.Common.Model.KPI.Amber;
                }
                else
                {
                    return EvraTo.Framework.Common.Model.KPI.ReddishOrange;
                }
            }
        }

        /// <summary>
        /// Each comparison reads AgedDaysStatus again, so the clock and the entity are read once
        /// per branch tested; the text follows the same day ranges as the bands.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == EvraTo.Framework.Common.Model.KPI.Green)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == EvraTo.Framework.Common.Model.KPI.SalmonPink)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == EvraTo.Framework.Common.Model.KPI.Amber)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                else
                {
                    return "Aged days > 90 days.";
                }
            }
        }

        /// <summary>
        /// Uses only the date parts, so time of day is ignored: today the 10th and an invoice dated
        /// the 1st give 9. With no entity or no invoice date the result is 0, and a future invoice
        /// date is clamped to 0.
        /// </summary>
        public int? InvoiceAge
        {
            get
            {
                var days = (Entity == null || !Entity.DateInvoice.HasValue) ? 0 : (DateTime.Now.Date).Subtract(Entity.DateInvoice.Value.Date).Days;

                return days >= 0 ? days : 0;
            }
        }

        /// <summary>
        /// Checks run in order: no entity or due date gives None; a paid date gives None; a due
        /// date in the past gives ReddishOrange; a due date within the configured threshold gives
        /// Amber; anything later gives None. With a threshold of 7, due yesterday is ReddishOrange,
        /// due in 5 days is Amber and due in 10 days is None.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DateInvoiceDue != null)
                {
                    if (Entity.DatePaidLedger != null)
                    {
                        return EvraTo.Framework.Common.Model.KPI.None; //Paid so same as before due date
                    }

                    // The difference is due date minus today, so a negative count means the due
                    // date has already passed.
                    if(Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return EvraTo.Framework.Common.Model.KPI.ReddishOrange; //Already overdue
                    }

                    // Both ends are inclusive, so a due date of today (0 days) falls in the Amber
                    // band.
                    if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold
                        && Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        return EvraTo.Framework.Common.Model.KPI.Amber; //Due within the overdue threshold
                    }


                }
                return EvraTo.Framework.Common.Model.KPI.None; // Same as before due
            }
        }

        /// <summary>
        /// Text exists only for the two flagged statuses, and in both OverDueStatus has already
        /// confirmed the entity and due date, so .Value has a value. The day count is today minus
        /// the due date: due 3 days ago passes 3, due in 5 days passes -5. The message result is
        /// used as the format string, with no arguments.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                if (OverDueStatus == EvraTo.Framework.Common.Model.KPI.ReddishOrange)
                {
                    return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(Entity.DateInvoiceDue.Value.Date).Days));
                }else if (OverDueStatus == EvraTo.Framework.Common.Model.KPI.Amber)
                {
                    return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(Entity.DateInvoiceDue.Value.Date).Days));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Joins the company ID and order number with " - "; the result is null whenever the order
        /// number is empty, even if the company ID is set.
        /// </summary>
        public string AccountingCompanyOrderNumber
        {
            get
            {
                return Entity != null && !string.IsNullOrEmpty(Entity.InvoiceOrderNumber)
           ? Entity.AccountingCompanyID + " - " + Entity.InvoiceOrderNumber
           : null;
            }
        }

        /// <summary>
        /// DetailsCount decides the text: exactly 1 shows MaxAccountNumber, 0 shows nothing, and
        /// any other count, negative included, shows "&lt;Multiple&gt;".
        /// </summary>
        public string AccountNumber
        {
            get
            {
                if (Entity != null)
                {
                    if (Entity.DetailsCount == 1)
                    {
                        return Entity.MaxAccountNumber;
                    }
                    else if (Entity.DetailsCount == 0)
                    {
                        return null;
                    }
                    else
                        return "<Multiple>";
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Whitespace-only invoice text gives null; any other text is returned trimmed.
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.InvoiceText))
                {
                    return Entity.InvoiceText.Trim();                   
                }
                else
                {
                    return null;
                }

            }
        }

        public bool IsProformaInv
        {
            get
            {
                if (Entity != null)
                {
                    // This returns true when the entity flag is true. It returns false
                    // when the flag is null or false or when there is no entity.
                    if (Entity.IsProformaInv == true)
                    {
                        return true;
                    }
                }

                return false;
            }
        }


        #region Commands

        /// <summary>
        /// Created once on first read and then reused, so bindings see the same instance until
        /// Cleanup clears the field.
        /// </summary>
        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        /// <summary>
        /// A null supplier ID does nothing. Being async void, it has no task for callers to await.
        /// Only OperationCanceledException is caught, so any other exception from the service call
        /// is not handled here.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                // Make sure we use new loaded Account and not the old one
                if (_supplierDetail != null)
                {
                    // The previous supplier view model is cleaned up before the request, but the
                    // field still refers to it until a result is assigned.
                    _supplierDetail.Cleanup();
                }

                // The current token is released and a new one created, so this request gets its
                // own cancellation token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails result = null;
                // AddIsBusy is matched by RemoveIsBusy in the finally block, so the busy count
                // goes back down on success, cancellation or failure.
                AddIsBusy();
                try
                {
                    // On cancellation result stays null, so SupplierDetail is left as it was.
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);


                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();

                }

                if (result != null)
                {
                    // If every address and contact field is empty, SupplierDetail is set to null
                    // so no empty details are shown; otherwise the result is wrapped along with
                    // the current NavigationContext.
                    if (string.IsNullOrEmpty(result.CmpAddr)
                        && string.IsNullOrEmpty(result.CmpTown)
                        && string.IsNullOrEmpty(result.CmpState)
                        && string.IsNullOrEmpty(result.CmpPostCode)
                        && string.IsNullOrEmpty(result.CmpTelephone)
                        && string.IsNullOrEmpty(result.CmpMobile)
                        && string.IsNullOrEmpty(result.CmpFax)
                        && string.IsNullOrEmpty(result.CmpEmail)
                        && string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }



            }
        }



        #endregion


        /// <summary>
        /// Returns null unless the view model, its entity, the accounting company ID and the
        /// voucher number are all present. Otherwise it fetches lookups by company and voucher and
        /// passes the service's list through, whether null, empty or filled.
        /// </summary>
        private async Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetLineDetailsList(PurchaseLedgerInvConsResponseViewModel param,
             System.Threading.CancellationToken token)
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> result = null;

            if (param != null && param.Entity != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyID) && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
            {

                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyID, param.Entity.VoucherNumber, token);

                // this field needed to be long description while callout displaying
                if (result != null && result.Any())
                {
                    // Every returned lookup gets the same voucher number, so all rows in the list
                    // share one LongDescription.
                    result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
                }
            }

            return result;
        }




        #region Destructor

        /// <summary>
        /// Child view models are cleaned up and their fields set to null before base cleanup, so a
        /// second call skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }

            // With the field cleared, a later read of GetSupplierCommand creates a new command.
            _getSupplierDetailCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter does no equality check and does not clean up the value it replaces;
        /// GetSupplierDetail cleans up the previous one before loading.
        /// </summary>
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set
            {
                _supplierDetail = value;
                RaisePropertyChanged(() => SupplierDetail);
            }
        }
    }
}
