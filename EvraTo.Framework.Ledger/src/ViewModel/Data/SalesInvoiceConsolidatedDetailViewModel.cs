/*
 * Wraps one consolidated sales invoice record for data binding. Its setters write to the wrapped
 * entity, mark it dirty only when the value really changes, and raise change notifications. On top
 * of the stored fields it derives display values: document flags, a single or multiple account
 * number, invoice age and overdue KPI levels with their text, a customer type description and a
 * shortened description. Two lookups hang off it: an account-details callout, built only by the
 * entity-and-context constructor, that fetches lookups by company and voucher, and a command that
 * loads a customer's contact details into CustomerDetail. Cleanup tears down both children and the
 * command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SalesInvoiceConsolidatedDetailViewModel : BaseEntityWrapper<SalesInvoiceConsolidatedDetail>
    {

        #region Private properties

        /// <summary>
        /// Callout that loads account lookups for this invoice on demand; it stays null unless the
        /// entity-and-context constructor built it.
        /// </summary>
        private CalloutViewModel<SalesInvoiceConsolidatedDetailViewModel, List<Lookup>> _accountDetails;
        /// <summary>
        /// Contact details of the customer last loaded by GetCustomerDetail; null until a load
        /// succeeds with at least one contact field filled.
        /// </summary>
        private CompanyEntityDetailsViewModel _customerDetail;

        #endregion

        #region Public properties

        public string CoyId
        {
            get { return Entity?.CoyId; }
            // Every wrapped setter below follows this pattern. With no entity the assignment is
            // dropped and nothing is raised. Otherwise the entity is written and
            // AddConditionalIsDirty is called only when Object.Equals reports a difference. The
            // change notification is raised even when the value was equal, so bindings refresh on
            // every set.
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares strings and boxed nullable values by value, so
                    // setting the same text or number again does not count as a change.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string CoyName
        {
            get { return Entity?.CoyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }

        public string MaxAccountNumber
        {
            get { return Entity?.MaxAccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MaxAccountNumber, value))
                    {
                        Entity.MaxAccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxAccountNumber);
                }
            }
        }

        /// <summary>
        /// Drives AccountNumber below: a count of 1 shows the single account, and larger counts
        /// show a multiple marker.
        /// </summary>
        public int? DetailsCount
        {
            get { return Entity?.DetailsCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DetailsCount, value))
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
            get { return Entity?.InvoiceHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        public string DocumentId
        {
            get { return Entity?.DocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string DestinationCompanyId
        {
            get { return Entity?.DestinationCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DestinationCompanyId, value))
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
            get { return Entity?.DestinationCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DestinationCompanyName, value))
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
            get { return Entity?.InvoiceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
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
            get { return Entity?.CurrencyID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrencyID, value))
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
            // Nullable, so an amount the entity does not carry reads as null rather than zero.
            get { return Entity?.InvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceAmount, value))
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
            get { return Entity?.FunctionalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            // Stays a nullable date here; the age and overdue KPIs below read PostDate and DueDate
            // straight from the entity, not through these properties.
            get { return Entity?.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? PaidDate
        {
            // Any PaidDate value makes OverDueStatus return None, whatever the due date.
            get { return Entity?.PaidDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PaidDate, value))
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
            get { return Entity?.PayRunNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayRunNo, value))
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
            // Source date for InvoiceAge; with no PostDate the age counts as 0 days.
            get { return Entity?.PostDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PostDate, value))
                    {
                        Entity.PostDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostDate);
                }
            }
        }

        public string VoucherNumber
        {
            // Together with CoyId, it is the key GetLineDetailsList needs before it will query
            // account lookups.
            get { return Entity?.VoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoucherNumber, value))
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
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public int StatusCode
        {
            // Unlike the other wrappers, this getter never returns null: a missing entity reads as
            // 0.
            get { return Entity?.StatusCode ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // StatusCode is a plain int here, so Object.Equals compares the boxed values,
                    // and 5 equals 5.
                    if (!Object.Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }

        public string CustomerType
        {
            get { return Entity?.CustomerType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustomerType, value))
                    {
                        Entity.CustomerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerType);
                }
            }
        }

        public string InvoiceOrderNumber
        {
            // A non-empty order number makes AccountingCompanyOrderNumber produce its combined
            // text.
            get { return Entity?.InvoiceOrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceOrderNumber, value))
                    {
                        Entity.InvoiceOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceOrderNumber);
                }
            }
        }

        public string JournalType
        {
            get { return Entity?.JournalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        public string DocumentEttId
        {
            get { return Entity?.DocumentEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }

        /// <summary>
        /// Returns the raw DocumentId, including whitespace-only text, and maps only null to an
        /// empty string. The two flags below treat whitespace as no document.
        /// </summary>
        public string DocId
        {
            // This getter reads Entity directly, with no null guard.
            get { return Entity.DocumentId != null ? (Entity.DocumentId) : ""; }
        }

        /// <summary>
        /// Gives "Y" when a non-blank document id exists, otherwise an empty string.
        /// </summary>
        public string IsDocumentAvailable
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Entity.DocumentId))
                {
                    return "";
                }
                return "Y";
            }
        }

        /// <summary>
        /// Same test as IsDocumentAvailable, but yields the words "Yes" or "No".
        /// </summary>
        public string DocumentVisibility
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Entity.DocumentId))
                {
                    return "No";
                }
                return "Yes";
            }
        }

        /// <summary>
        /// This property is flag to get GL account details in case of Account number multiple
        /// </summary>
        public String AccountNumber
        {
            // DetailsCount selects the result: exactly 1 gives the stored MaxAccountNumber, 0 or
            // null gives null, and any other value, such as 3, gives the literal "<Multiple>".
            get
            {
                if (Entity.DetailsCount == 1)
                {
                    return Entity.MaxAccountNumber;
                }
                else if (Entity.DetailsCount == 0 || Entity.DetailsCount == null)
                {
                    return null;
                }
                else
                {
                    return "<Multiple>";
                }
            }
        }

        public string AccountingCompanyOrderNumber
        {
            get
            {
                // Combines company id and order number with a spaced dash; for example CoyId "A1"
                // and order "77" give "A1 - 77". Without an entity or order number the result is
                // null, even when CoyId is set.
                return (Entity != null && !string.IsNullOrEmpty(Entity.InvoiceOrderNumber)) ? Entity.CoyId + " - " + Entity.InvoiceOrderNumber : null;
            }
        }

        public CalloutViewModel<SalesInvoiceConsolidatedDetailViewModel, List<Lookup>> AccountDetails
        {
            // Set is passed a lambda and the field by reference, so a replaced callout raises a
            // change notification for AccountDetails.
            get { return _accountDetails; }
            set
            {
                Set(() => AccountDetails, ref _accountDetails, value);
            }
        }

        /// <summary>
        /// Declared nullable, but the getter always returns a number.
        /// </summary>
        public int? InvoiceAge
        {
            get
            {
                // Counts whole calendar days from the post date to today, ignoring time of day. A
                // post date 45 days back gives 45. A missing entity or post date gives 0.
                int InvoiceAge = (Entity == null || !Entity.PostDate.HasValue) ? 0 : DateTime.Now.Date.Subtract(Entity.PostDate.Value.Date).Days;
                // A post date in the future gives a negative span, and that is clamped to 0.
                return (InvoiceAge >= 0 ? InvoiceAge : 0);
            }
        }

        /// <summary>
        /// Bands InvoiceAge into KPI levels: under 30 days is No_Alert, 30 to 60 is Alert, 61 to 90
        /// is Warning, and anything above is Error. For example an age of 75 gives Warning. Because
        /// InvoiceAge is never null, no comparison here falls through to Error by accident.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                if (InvoiceAge < 30)
                {
                    return KPI.No_Alert;
                }
                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                {
                    return KPI.Alert;
                }
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                {
                    return KPI.Warning;
                }
                else
                {
                    return KPI.Error;
                }
            }
        }

        /// <summary>
        /// Text chosen to match the same bands AgedDaysStatus returns, so both must change together
        /// if the thresholds move.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == KPI.No_Alert)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == KPI.Alert)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Warning)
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
        /// Measures days from today until the due date. A due date 3 days back gives -3, which is
        /// Error. With a threshold of 7, a due date 5 days ahead gives Warning, and 10 days ahead
        /// gives None. No entity, no due date, or a recorded PaidDate all give None.
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DueDate.HasValue)
                {
                    if (Entity.PaidDate.HasValue) //This is Paid Date - Supplier already paid the invoice.
                    {
                        return KPI.None;
                    }
                    // A negative day count means the due date has passed, and that wins before any
                    // threshold is looked at.
                    if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.Error;
                    }
                    //Get the info from Global setting
                    else if (VMService.ModuleService.GlobalSettings != null && Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold && Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        // Warning needs GlobalSettings to be present; when they are missing, an
                        // invoice that is not yet due always reports None.
                        return KPI.Warning;
                    }
                }
                return KPI.None;
            }
        }

        /// <summary>
        /// Reuses OverDueStatus, so it yields text only for Error or Warning and null otherwise.
        /// The day count passed to Messages runs from the due date to today: positive when overdue,
        /// for example 3, and zero or negative when due soon, for example -5.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                if (OverDueStatus == KPI.Error)
                {
                    // Entity.DueDate.Value is only reached here after OverDueStatus has confirmed
                    // an entity with a due date.
                    return String.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(Entity.DueDate.Value.Date).Days));
                }
                else if (OverDueStatus == KPI.Warning)
                {
                    return String.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(Entity.DueDate.Value.Date).Days));
                }
                return null;
            }
        }

        /// <summary>
        /// Converts the stored customer type key into a readable description. A null entity or a
        /// blank key gives null.
        /// </summary>
        public string CustomerTypeDescription
        {
            get
            {
                if (Entity != null && !String.IsNullOrWhiteSpace(Entity.CustomerType))
                {
                    // GetEnumItemFromKeyValue turns the stored key into a member name, Enum.Parse
                    // turns that name into a CustomerTypes value, and GetDescription reads that
                    // value's description. If the name returned matches no member, Enum.Parse
                    // throws ArgumentException.
                    return EnumsHelper.GetDescription((EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CustomerTypes)Enum.Parse(typeof(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CustomerTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CustomerTypes), Entity.CustomerType)));
                }
                return null;
            }
        }

        public CompanyEntityDetailsViewModel CustomerDetail
        {
            get { return _customerDetail; }
            // Assigning through this setter raises a change notification. GetCustomerDetail relies
            // on that when it clears or replaces the detail.
            set { Set(() => CustomerDetail, ref _customerDetail, value); }
        }

        public string InvoiceDescription
        {
            get
            {
                // A description of only whitespace is treated as absent and gives null. Otherwise
                // leading and trailing whitespace is removed.
                if (!string.IsNullOrWhiteSpace(Description))
                {
                    return Description.Trim();
                }
                return null;
            }
        }

        /// <summary>
        /// Shortens a multi-line description for display. When the first newline sits at index 2 or
        /// later, it keeps the first index - 1 characters and appends "..."; otherwise the full
        /// trimmed description is returned. Null or blank descriptions give null.
        /// </summary>
        public string InvoiceDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(InvoiceDescription))
                {
                    String descriptionToDisplay = null;
                    // InvoiceDescription is read again on each access here, so the text is trimmed
                    // anew every time.
                    int index = InvoiceDescription.IndexOf('\n');
                    if (index > 1)
                    {
                        descriptionToDisplay = InvoiceDescription.Substring(0, index - 1) + "...";
                    }
                    return descriptionToDisplay ?? InvoiceDescription;
                }
                return null;
            }
        }

        /// <summary>
        /// Read-only pass-throughs; they never mark the entity dirty or raise notifications.
        /// </summary>
        public decimal? PaidAmount { get { return Entity?.PaidAmount; } }
        public decimal? FuncPaidAmount { get { return Entity?.FuncPaidAmount; } }
        #endregion

        #region Commands
        /// <summary>
        /// Created on first access and reused afterwards; Cleanup nulls it, so a later access
        /// builds a fresh command.
        /// </summary>
        private RelayCommand<string> _getCustomerDetailCommand;
        /// <summary>
        /// Get comapny detail data
        /// </summary>
        public RelayCommand<string> GetCustomerDetailCommand
        {
            get
            {
                // The command's string parameter is forwarded as the company id that
                // GetCustomerDetail queries.
                return _getCustomerDetailCommand ?? (_getCustomerDetailCommand = new RelayCommand<string>(GetCustomerDetail));
            }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Default Constructor for Stub or design mode purpose
        /// </summary>
        public SalesInvoiceConsolidatedDetailViewModel() { }

        /// <summary>
        /// Public Constructor to create SalesInvoiceConsolidatedDetailViewModel Instance
        /// </summary>
        /// <param name="entity">Underlying Entity</param>
        /// <param name="context">Underlying NavigationContext</param>
        public SalesInvoiceConsolidatedDetailViewModel(SalesInvoiceConsolidatedDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
            // Runs after the chained constructor, so NavigationContext is already set. Only this
            // constructor creates the callout, so instances built by the other constructors have a
            // null AccountDetails.
            AccountDetails = new CalloutViewModel<SalesInvoiceConsolidatedDetailViewModel, List<Lookup>>(NavigationContext, GetLineDetailsList);
        }

        /// <summary>
        /// Public Constructor to create SalesInvoiceConsolidatedDetailViewModel Instance
        /// </summary>
        /// <param name="entity">Underlying Entity</param>
        /// <param name="context">Underlying NavigationContext</param>
        /// <param name="isStartMarkingDirty">Is start marking this entity as dirty when property change is triggered</param>
        public SalesInvoiceConsolidatedDetailViewModel(SalesInvoiceConsolidatedDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Public Constructor to create SalesInvoiceConsolidatedDetailViewModel Instance
        /// </summary>
        /// <param name="context">Underlying NavigationContext</param>
        public SalesInvoiceConsolidatedDetailViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Public Constructor to create SalesInvoiceConsolidatedDetailViewModel Instance
        /// </summary>
        /// <param name="context">Underlying NavigationContext</param>
        /// <param name="isStartMarkingDirty">Is start marking this entity as dirty when property change is triggered</param>
        public SalesInvoiceConsolidatedDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesInvoiceConsolidatedDetail(), context, true, isStartMarkingDirty, true) { }
        #endregion


        #region Method
        /// <summary>
        /// Loads account lookups for the given view model's company and voucher. If the view model
        /// is null, or either CoyId or VoucherNumber is empty, it returns null without calling the
        /// service. The token is passed on to the service call.
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(SalesInvoiceConsolidatedDetailViewModel param, CancellationToken token)
        {
            List<Lookup> result = null;
            if (param != null && !String.IsNullOrEmpty(param.Entity.CoyId) && !String.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.CoyId, param.Entity.VoucherNumber, token);
                // Each returned lookup gets the voucher number as its LongDescription, so every
                // row carries the voucher it belongs to.
                result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
            }
            return result;
        }
        /// <summary>
        /// Get Customer Details by Id
        /// </summary>
        /// <param name="selectedSupplierId"></param>
        private async void GetCustomerDetail(String selectedSupplierId)
        {
            // A null id does nothing: the current detail, the busy state and the cancellation
            // token are all left untouched.
            if (selectedSupplierId != null)
            {
                if (_customerDetail != null)
                {
                    // The previous detail is cleaned up and cleared before the request starts.
                    _customerDetail.Cleanup();
                    // Clearing through the property raises a notification, so the view drops the
                    // old customer at once while the new one loads.
                    CustomerDetail = null;
                }
                // The token of any earlier request is released before a new one is created for
                // this request.
                ReleaseCurrentCancelationToken();
                // AddIsBusy here pairs with RemoveIsBusy after the try block. Both catch blocks
                // swallow their exceptions, so the pairing holds on every path.
                AddIsBusy();
                CancellationToken token = CreateCurrentCancelationToken();
                EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails result = null;
                try
                {
                    // On cancellation or any error, result stays null, and the code below leaves
                    // CustomerDetail null.
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                { }
                catch (Exception)
                { }
                // The busy flag is released after success, cancellation and any other error.
                RemoveIsBusy();
                if (result != null)
                {
                    // A company with all nine contact fields empty is treated as having no details
                    // to show, so CustomerDetail stays null instead of holding an empty panel.
                    if (String.IsNullOrEmpty(result.CmpAddr) && String.IsNullOrEmpty(result.CmpTown) && String.IsNullOrEmpty(result.CmpState) && String.IsNullOrEmpty(result.CmpPostCode) && String.IsNullOrEmpty(result.CmpTelephone)
                        && String.IsNullOrEmpty(result.CmpMobile) && String.IsNullOrEmpty(result.CmpFax) && String.IsNullOrEmpty(result.CmpEmail) && String.IsNullOrEmpty(result.CmpWww))
                    {
                        CustomerDetail = null;
                    }
                    else
                    {
                        // The new child view model shares this view model's NavigationContext, and
                        // Cleanup disposes it later.
                        CustomerDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }
        #endregion


        #region Dispose

        /// <summary>
        /// Dispose this viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their fields are cleared. The fields are
            // nulled directly, so no change notifications are raised while tearing down.
            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }
            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }
            // The command is dropped here; a later access to GetCustomerDetailCommand would create
            // a new one.
            _getCustomerDetailCommand = null;
            // Base cleanup runs last, after the children and the command have been released.
            base.Cleanup();
        }

        #endregion
    }
}
