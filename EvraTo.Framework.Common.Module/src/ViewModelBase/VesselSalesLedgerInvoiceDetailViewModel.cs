/*
 * Wraps a vessel sales ledger invoice detail entity for binding. Each editable property reads and
 * writes the entity, marks the wrapper dirty only when the value changes, and raises a change
 * notification. A group of read-only properties derives ageing and overdue KPIs, display strings
 * and document flags from those values. Three lazily created relay commands open account
 * transactions for a lookup row, open the invoice order, and fetch customer contact details under
 * a cancellation token and busy flag. Account lines come through a callout built in the
 * constructor with GetLineDetailsList as its loader, and Cleanup tears down the callout and
 * customer detail before the base cleanup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common.Models.Ledger;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Events;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselSalesLedgerInvoiceDetailViewModel : BaseEntityWrapper<VesselSalesLedgerInvoiceDetail>
    {
        /// <summary>
        /// Callout that loads the account lines for this invoice. It is created in the constructor,
        /// and cleaned up and set to null in Cleanup.
        /// </summary>
        private CalloutViewModel<VesselSalesLedgerInvoiceDetailViewModel, List<Lookup>> _accountDetails = null;
        /// <summary>
        /// Contact details of the selected customer, set by GetSupplierDetail. It is null when the
        /// fetched record has none of its address or contact fields filled.
        /// </summary>
        private CompanyEntityDetailsViewModel _customerDetail;

        #region Properties

        /// <summary>
        /// Every entity-backed property here follows one pattern. With no Entity, the getter
        /// returns the type default and the setter does nothing. Otherwise the setter writes the
        /// value and calls AddConditionalIsDirty only when object.Equals reports a change, but
        /// raises PropertyChanged even for an unchanged value. MaxAccountNumber is what
        /// AccountNumber shows when exactly one detail line exists.
        /// </summary>
        public string MaxAccountNumber
        {
            get { return Entity == null ? null : Entity.MaxAccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxAccountNumber, value))
                    {
                        Entity.MaxAccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxAccountNumber);
                }
            }
        }

        /// <summary>
        /// Number of detail lines. AccountNumber picks its output from this count, so 0, 1 and any
        /// other value give different text.
        /// </summary>
        public int DetailsCount
        {
            get { return Entity == null ? 0 : Entity.DetailsCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DetailsCount, value))
                    {
                        Entity.DetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailsCount);
                }
            }
        }

        public string InvoiceHeaderId
        {
            get { return Entity == null ? null : Entity.InvoiceHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// DocumentId drives DocId, IsDocumentAvailable and DocumentVisibility, but this setter
        /// raises a change only for DocumentId itself.
        /// </summary>
        public string DocumentId
        {
            get { return Entity == null ? null : Entity.DocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        public string ManagementOffice
        {
            get { return Entity == null ? null : Entity.ManagementOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementOffice, value))
                    {
                        Entity.ManagementOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementOffice);
                }
            }
        }

        public string Owner
        {
            get { return Entity == null ? null : Entity.Owner; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Owner, value))
                    {
                        Entity.Owner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Owner);
                }
            }
        }

        public string DestinationCompanyId
        {
            get { return Entity == null ? null : Entity.DestinationCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DestinationCompanyId, value))
                    {
                        Entity.DestinationCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationCompanyId);
                }
            }
        }

        public string DestinationCompanyName
        {
            get { return Entity == null ? null : Entity.DestinationCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DestinationCompanyName, value))
                    {
                        Entity.DestinationCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationCompanyName);
                }
            }
        }

        public string InvoiceNumber
        {
            get { return Entity == null ? null : Entity.InvoiceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

        /// <summary>
        /// Description is the source of InvoiceDescription and InvoiceDescriptionTrimWrapper, which
        /// trim it and cut it at the first line break.
        /// </summary>
        public string Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string CurrencyID
        {
            get { return Entity == null ? null : Entity.CurrencyID; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }

        public decimal? InvoiceAmount
        {
            // The amounts are nullable, so a missing entity or amount stays null rather than
            // reading as zero.
            get { return Entity == null ? default(decimal?) : Entity.InvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }

        public decimal? FunctionalAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.FunctionalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }

        /// <summary>
        /// InvoiceDate feeds InvoiceAge, and through it AgedDaysStatus and AgedDaysDescription.
        /// Changing it here notifies only InvoiceDate.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        /// <summary>
        /// DueDate, together with PaidDate, decides OverDueStatus. A null DueDate always yields
        /// KPI.None.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Any non-null PaidDate makes OverDueStatus return KPI.None, however far past DueDate is.
        /// </summary>
        public DateTime? PaidDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.PaidDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaidDate, value))
                    {
                        Entity.PaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidDate);
                }
            }
        }

        public string PayRunNo
        {
            get { return Entity == null ? null : Entity.PayRunNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRunNo, value))
                    {
                        Entity.PayRunNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunNo);
                }
            }
        }

        public DateTime? PostDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.PostDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostDate, value))
                    {
                        Entity.PostDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostDate);
                }
            }
        }

        /// <summary>
        /// GetLineDetailsList requires both VoucherNumber and AccountingCompanyId to be non-empty
        /// before it queries account lines.
        /// </summary>
        public string VoucherNumber
        {
            get { return Entity == null ? null : Entity.VoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        public string Status
        {
            get { return Entity == null ? null : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public int? StatusCode
        {
            get { return Entity == null ? default(int?) : Entity.StatusCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }

        public string DestinationCompanyVoucherNumber
        {
            get { return Entity == null ? null : Entity.DestinationCompanyVoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DestinationCompanyVoucherNumber, value))
                    {
                        Entity.DestinationCompanyVoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationCompanyVoucherNumber);
                }
            }
        }

        /// <summary>
        /// Stored as a key value. CustomerTypeDescription maps it back to a CustomerTypes item to
        /// show that item's description.
        /// </summary>
        public string CustomerType
        {
            get { return Entity == null ? null : Entity.CustomerType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerType, value))
                    {
                        Entity.CustomerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerType);
                }
            }
        }

        public int? DestinationCompanyStatusCode
        {
            get { return Entity == null ? default(int?) : Entity.DestinationCompanyStatusCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DestinationCompanyStatusCode, value))
                    {
                        Entity.DestinationCompanyStatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationCompanyStatusCode);
                }
            }
        }

        /// <summary>
        /// AccountingCompanyOrderNumber shows InvoiceOrderNumber. NavigateInvoiceOrder acts only
        /// when both this and CustomerAccountingCompanyId are non-empty.
        /// </summary>
        public string InvoiceOrderNumber
        {
            get { return Entity == null ? null : Entity.InvoiceOrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceOrderNumber, value))
                    {
                        Entity.InvoiceOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceOrderNumber);
                }
            }
        }

        /// <summary>
        /// AccountingCompanyId is the company used both for the account-line query and for the
        /// CoyId navigation parameter.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity == null ? null : Entity.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// IsNotPiPc compares JournalType against the key values of the PayableInvoice and
        /// PrePayment journal types.
        /// </summary>
        public string JournalType
        {
            get { return Entity == null ? null : Entity.JournalType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        /// <summary>
        /// CustomerAccountingCompanyId is the company passed with the order number when opening the
        /// invoice order.
        /// </summary>
        public string CustomerAccountingCompanyId
        {
            get { return Entity == null ? null : Entity.CustomerAccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerAccountingCompanyId, value))
                    {
                        Entity.CustomerAccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerAccountingCompanyId);
                }
            }
        }

        public string DocumentEttId
        {
            get { return Entity == null ? null : Entity.DocumentEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }
        /// <summary>
        /// Days between the invoice date and today. Only dates are compared, so the time of day is
        /// ignored. A missing entity or invoice date gives 0, and a future invoice date is clamped
        /// to 0; an invoice dated 45 days ago gives 45. The result is never null despite the
        /// nullable type.
        /// </summary>
        public int? InvoiceAge
        {

            get
            {
                int days = (Entity != null && Entity.InvoiceDate != null) ? DateTime.Now.Date.Subtract(Entity.InvoiceDate.Value.Date).Days : 0;
                return days < 0 ? 0 : days;
            }

        }

        /// <summary>
        /// Red when the due date is already past, and Amber when it falls from today up to
        /// AccountPayableOverdueThreshold days ahead. Otherwise it is None, as are paid or undated
        /// invoices. With a threshold of 7, a due date 5 days ahead gives Amber, 10 days ahead
        /// gives None, and yesterday gives Red.
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DueDate != null)
                {
                    if (Entity.PaidDate != null)
                        return KPI.None;

                    // A negative day difference means the due date is before today.
                    if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                        return KPI.Red;
                    else if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold && Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                        return KPI.Amber;
                }

                return KPI.None;
            }
        }

        /// <summary>
        /// Builds the text from OverDueStatus, passing today minus the due date in days. Red gets a
        /// positive count, so 3 days late gives 3. Amber gets zero or a negative count, so due in 4
        /// days gives -4. Entity and DueDate are read only after OverDueStatus has shown both are
        /// set.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                if (OverDueStatus == KPI.Red)
                    return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(Entity.DueDate.Value.Date).Days));

                if (OverDueStatus == KPI.Amber)
                    return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(Entity.DueDate.Value.Date).Days));

                return null;
            }
        }

        /// <summary>
        /// Buckets InvoiceAge: 0 to 29 days is Green, 30 to 60 Yellow, 61 to 90 Amber, and above 90
        /// Red. Because InvoiceAge is at least 0, a missing invoice date lands in Green.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                if (InvoiceAge < 30)
                    return KPI.Green;
                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                    return KPI.Yellow;
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                    return KPI.Amber;
                else
                    return KPI.Red;
            }
        }

        /// <summary>
        /// Text for each AgedDaysStatus bucket. The final return covers Red, the only bucket left.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == KPI.Green)
                    return "Aged days < 30 days.";

                if (AgedDaysStatus == KPI.Yellow)
                    return "Aged days is in range 30 - 60 days.";

                if (AgedDaysStatus == KPI.Amber)
                    return "Aged days is in range 61 - 90 days.";

                return "Aged days > 90 days.";
            }
        }

        /// <summary>
        /// Trimmed Description, or null when Description is null, empty or whitespace only.
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Description) ? Description.Trim() : default(string);
            }
        }

        /// <summary>
        /// Shortens a multi-line description to its first line plus an ellipsis. It drops the
        /// character just before the first newline, such as the carriage return of a CRLF break.
        /// For Fuel, CR, LF, extra, the newline is at 5, Substring(0, 4) gives Fuel, and the result
        /// is Fuel... A description without a newline is returned unchanged.
        /// </summary>
        public string InvoiceDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(InvoiceDescription))
                {
                    string description = null;
                    int lineBreak = InvoiceDescription.IndexOf('\n');
                    // Because InvoiceDescription is trimmed, a newline never sits at index 0. A
                    // newline at index 1, after a one-character first line, also leaves the text
                    // whole.
                    if (lineBreak > 1)
                    {
                        description = string.Concat(InvoiceDescription.Substring(0, lineBreak - 1), "...");
                    }
                    return description ?? InvoiceDescription;
                }
                return default(string);
            }
        }

        /// <summary>
        /// Translates the stored CustomerType key into the matching CustomerTypes member name
        /// through EnumsHelper, parses it with Enum.Parse and returns that member's description. A
        /// null or whitespace type, or no entity, gives null.
        /// </summary>
        public string CustomerTypeDescription
        {
            get { return Entity != null && !string.IsNullOrWhiteSpace(Entity.CustomerType) ? EnumsHelper.GetDescription((CustomerTypes)Enum.Parse(typeof(CustomerTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(CustomerTypes), Entity.CustomerType))) : default(string); }
        }

        /// <summary>
        /// The setter raises a change only when a different instance is assigned. It does not clean
        /// up the instance being replaced; GetSupplierDetail does that itself before fetching.
        /// </summary>
        public CompanyEntityDetailsViewModel CustomerDetail
        {
            get { return _customerDetail; }
            set
            {
                if (!object.Equals(_customerDetail, value))
                {
                    _customerDetail = value;
                    RaisePropertyChanged(() => CustomerDetail);
                }
            }
        }

        /// <summary>
        /// Reads Entity without a null check, so it expects an entity. One detail line shows
        /// MaxAccountNumber, zero shows nothing, and any other count, such as 3, shows the literal
        /// &lt;Multiple&gt;.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                if (Entity.DetailsCount == 1)
                {
                    return Entity.MaxAccountNumber;
                }
                else if (Entity.DetailsCount == 0)
                {
                    return default(string);
                }
                else
                    return "<Multiple>";
            }
        }

        /// <summary>
        /// Joins AccountingCompanyId and InvoiceOrderNumber with a spaced dash, so C1 and 42 give
        /// C1 - 42. An empty order number gives null even when the company is set.
        /// </summary>
        public string AccountingCompanyOrderNumber
        {
            get { return Entity != null && !string.IsNullOrEmpty(Entity.InvoiceOrderNumber) ? Entity.AccountingCompanyId + " - " + Entity.InvoiceOrderNumber : default(string); }
        }

        /// <summary>
        /// True only when an entity exists and its JournalType equals the key value of
        /// JournalType.PayableInvoice or JournalType.PrePayment.
        /// </summary>
        public bool IsNotPiPc
        {
            get { return Entity != null && (Entity.JournalType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.PayableInvoice) || Entity.JournalType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.PrePayment)); }
        }

        public CalloutViewModel<VesselSalesLedgerInvoiceDetailViewModel, List<Lookup>> AccountDetails { get => _accountDetails; set => _accountDetails = value; }

        /// <summary>
        /// A null DocumentId becomes an empty string, while whitespace passes through as is. The
        /// two flags below treat whitespace as no document.
        /// </summary>
        public string DocId { get => Entity.DocumentId ?? ""; }

        /// <summary>
        /// Returns an empty string or Y. A null, empty or whitespace DocumentId counts as absent.
        /// </summary>
        public string IsDocumentAvailable
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Entity.DocumentId))
                {
                    return "";
                }
                else
                {
                    return "Y";
                }
            }
        }

        /// <summary>
        /// Same test as IsDocumentAvailable, returned as No or Yes text.
        /// </summary>
        public string DocumentVisibility
        {

            get
            {
                if (string.IsNullOrWhiteSpace(Entity.DocumentId))
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }

        #endregion Properties
        #region RelayCommand

        /// <summary>
        /// Created on first access and cached in the backing field, so bindings get the same
        /// instance. Cleanup sets the field back to null.
        /// </summary>
        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;
        public RelayCommand<Lookup> NavigateToAccountTransactionCommand
        {
            get { return _navigateToAccountTransactionCommand ?? (_navigateToAccountTransactionCommand = new RelayCommand<Lookup>(NavigateToAccountsTransaction)); }
        }

        /// <summary>
        /// Created on first access and cached. Its parameter is the customer id handed to
        /// GetSupplierDetail, and a null parameter does nothing.
        /// </summary>
        private RelayCommand<string> _getCustomerDetailCommand;
        public RelayCommand<string> GetCustomerDetailCommand
        {
            get { return _getCustomerDetailCommand ?? (_getCustomerDetailCommand = new RelayCommand<string>(GetSupplierDetail)); }
        }

        /// <summary>
        /// Created on first access and cached. Its parameter is the view model whose order to open,
        /// not necessarily this one.
        /// </summary>
        private RelayCommand<VesselSalesLedgerInvoiceDetailViewModel> _navigateToInvoiceOrderCommand;
        public RelayCommand<VesselSalesLedgerInvoiceDetailViewModel> NavigateToInvoiceOrderCommand
        {
            get { return _navigateToInvoiceOrderCommand ?? (_navigateToInvoiceOrderCommand = new RelayCommand<VesselSalesLedgerInvoiceDetailViewModel>(NavigateInvoiceOrder)); }
        }
        #endregion RelayCommand
        /// <summary>
        /// The callout gets GetLineDetailsList as its loader. The loader takes a view model of this
        /// type and a cancellation token, and reads everything it needs from that argument rather
        /// than from this instance.
        /// </summary>
        public VesselSalesLedgerInvoiceDetailViewModel(INavigationContext navigationContext, VesselSalesLedgerInvoiceDetail entity) : base(entity, navigationContext)
        {
            AccountDetails = new CalloutViewModel<VesselSalesLedgerInvoiceDetailViewModel, List<Lookup>>(NavigationContext, GetLineDetailsList);
        }

        /// <summary>
        /// Returns null when no view model is passed, or when its AccountingCompanyId or
        /// VoucherNumber is empty. Otherwise it fetches the account lookups for that company and
        /// voucher.
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(VesselSalesLedgerInvoiceDetailViewModel param, System.Threading.CancellationToken token)
        {
            List<Lookup> result = null;
            if (param != null)
            {
                if (!string.IsNullOrEmpty(param.Entity.AccountingCompanyId) && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyId, param.Entity.VoucherNumber, token);
                    // Each lookup's LongDescription is overwritten with the voucher number,
                    // because NavigateToAccountsTransaction later reads LongDescription as the
                    // VoucherNumber navigation parameter.
                    result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the vessel account ledger transactions for a lookup row chosen in the callout.
        /// Rows with a null or empty Identifier are ignored.
        /// </summary>
        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                // The account number and description come from the lookup, and the company from
                // this entity's AccountingCompanyId. The voucher comes from the LongDescription
                // stamped in GetLineDetailsList, and IsFromAP is always true.
                var navigationParameter = new Dictionary<string, object>
                {
                    { "AccountNumber", selectedInvoiceDetails.Identifier },
                    { "CoyId", this.Entity.AccountingCompanyId},
                    { "VoucherNumber", selectedInvoiceDetails.LongDescription },
                    { "IsFromAP", true },
                    { "Description", selectedInvoiceDetails.Description }

                };
                VMService.ModuleNavigationService.Ledger.TransactionVesselAccountLedgerNavigation(navigationParameter);
            }
        }

        /// <summary>
        /// Acts only when the given view model, its entity, the order number and the customer
        /// accounting company are all present. The purchasing item is opened with
        /// CustomerAccountingCompanyId, not the AccountingCompanyId shown in
        /// AccountingCompanyOrderNumber.
        /// </summary>
        private void NavigateInvoiceOrder(VesselSalesLedgerInvoiceDetailViewModel selectedInvoiceOrderDetails)
        {
            if (selectedInvoiceOrderDetails != null && selectedInvoiceOrderDetails.Entity != null && !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber) && !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.CustomerAccountingCompanyId))
            {

                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber, selectedInvoiceOrderDetails.Entity.CustomerAccountingCompanyId);

            }
        }

        /// <summary>
        /// Fetches company details for the chosen customer id and turns them into CustomerDetail,
        /// cleaning up the previous detail first. A null id does nothing, while an empty id still
        /// goes to the service.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                if (_customerDetail != null)
                    _customerDetail.Cleanup();

                // The current token is released before a new one is created. The busy flag is
                // added before the call so the finally block below can always balance it.
                ReleaseCurrentCancelationToken();
                AddIsBusy();

                var token = CreateCurrentCancelationToken();

                CompanyEntityDetails result = null;
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException) { } // Ignore cancel operation
                catch (Exception) { } // A failed lookup leaves the result null
                finally
                {
                    // The busy flag is removed before the result is inspected, so it is released on
                    // cancellation and failure as well as on success.
                    RemoveIsBusy();
                }

                // A null result, whether from cancellation, failure or the service itself, leaves
                // CustomerDetail untouched.
                if (result != null)
                {
                    // When all nine Cmp fields checked here are null or empty, there is nothing to
                    // show, so CustomerDetail is cleared instead of wrapping an empty record.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState) && string.IsNullOrEmpty(result.CmpPostCode) && string.IsNullOrEmpty(result.CmpTelephone) && string.IsNullOrEmpty(result.CmpMobile) && string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
                    {
                        this.CustomerDetail = null;
                    }
                    else
                    {
                        this.CustomerDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up and drops the callout and customer detail children, and clears two cached
        /// commands so they are rebuilt on next access. It calls base.Cleanup last, so the base
        /// class tears down after the children.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }

            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }

            _getCustomerDetailCommand = null;
            _navigateToAccountTransactionCommand = null;

            base.Cleanup();
        }
    }

}
