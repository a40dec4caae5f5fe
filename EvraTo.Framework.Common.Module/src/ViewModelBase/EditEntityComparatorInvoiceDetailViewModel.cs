/*
 * View model that wraps an EditEntityComparatorInvoiceDetail entity so a screen can edit an
 * invoice header against a purchase order. Each editable property reads from and writes to the
 * entity, and raises PropertyChanged whenever an entity is present. It marks the model dirty only
 * when the value actually differs. Validation rules require the key fields, a positive total that
 * matches the order-lines sum when one is given, and no duplicate invoice number. The duplicate
 * flag behind that last rule is filled by CheckIfInvoiceExists through the accounts service.
 * GetCompanyDetailCommand loads company details in the background into Company, which Cleanup
 * releases.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EditEntityComparatorInvoiceDetailViewModel : BaseEntityWrapper<EditEntityComparatorInvoiceDetail>
    {
        /// <summary>
        /// Duplicate-invoice flag; only CheckIfInvoiceExists writes it, and both the
        /// ReferenceNumber validation rule and CheckIfDuplicateInvoiceNumber read it.
        /// </summary>
        private bool _isInvoiceAlreadyExists;
        private decimal? _totalOrderLineAmount;
        /// <summary>
        /// Comparator id held on the view model rather than the entity, so changing it never marks
        /// the model dirty; it is sent as InvoiceComparatorId in the duplicate search.
        /// </summary>
        private string _eicId;

        #region Editable Properties

        /// <summary>
        /// All entity-backed setters follow this pattern: with no Entity the assignment is ignored,
        /// object.Equals decides whether the model becomes dirty, and PropertyChanged is raised
        /// even when the value is unchanged.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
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

        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string SupplierName
        {
            get { return Entity?.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public string Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public string ReferenceNumber
        {
            get { return Entity?.ReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity holds the new value and
                        // dirty marking is done, so any implementation of this hook sees the
                        // updated ReferenceNumber.
                        OnReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get { return Entity?.InvoiceDate; }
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

        public string InvoiceIdentifier
        {
            get { return Entity?.InvoiceIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceIdentifier, value))
                    {
                        Entity.InvoiceIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceIdentifier);
                }
            }
        }


        public string InvoiceSupplierName
        {
            get { return Entity?.InvoiceSupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceSupplierName, value))
                    {
                        Entity.InvoiceSupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplierName);
                }
            }
        }

        public string InvoiceSupplierId
        {
            get { return Entity?.InvoiceSupplierId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceSupplierId, value))
                    {
                        Entity.InvoiceSupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplierId);
                }
            }
        }

        public string EttId
        {
            get { return Entity?.EttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        private decimal? _totalOrderLinesAmount;

        /// <summary>
        /// The sum of the order line amounts, set by the screen; null when the lines are not
        /// compared with the header total.
        /// </summary>
        public decimal? TotalOrderLinesAmount
        {
            get { return _totalOrderLinesAmount; }
            // Set raises PropertyChanged only when the value differs, and because this value lives
            // on the view model it never marks the entity dirty.
            set { Set(() => TotalOrderLinesAmount, ref _totalOrderLinesAmount, value); }
        }

        public decimal? TotalAmount
        {
            get { return Entity?.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    // Rounding happens before the comparison, so typing 12.341 over a stored 12.34
                    // is treated as no change and does not mark the model dirty.
                    OnTotalAmountChanging(ref value);
                    if (!object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        public int? PaymentTerms
        {
            get { return Entity?.PaymentTerms; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentTerms, value))
                    {
                        Entity.PaymentTerms = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentTerms);
                }
            }
        }

        public string CoyCurrency
        {
            get { return Entity?.CoyCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyCurrency, value))
                    {
                        Entity.CoyCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyCurrency);
                }
            }
        }

        public string CustomerCmpId
        {
            get { return Entity?.CustomerCmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCmpId, value))
                    {
                        Entity.CustomerCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCmpId);
                }
            }
        }


        #endregion Editable Properties

        /// <summary>
        /// Starts from a fresh, empty entity flagged as new; the caller decides whether dirty
        /// tracking begins immediately.
        /// </summary>
        public EditEntityComparatorInvoiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EditEntityComparatorInvoiceDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an entity loaded elsewhere, flagged as not new.
        /// </summary>
        public EditEntityComparatorInvoiceDetailViewModel(EditEntityComparatorInvoiceDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Rounds to two decimal places with Math.Round's default midpoint-to-even rule: 12.345
        /// becomes 12.34 while 12.355 becomes 12.36. A null value is passed through unchanged.
        /// </summary>
        private void OnTotalAmountChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        #region Commands
        /// <summary>
        /// Created on first access and cached; Cleanup clears the cache, so a later access builds a
        /// new command.
        /// </summary>
        private RelayCommand<string> _getCompanyDetailCommand = null;
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                return _getCompanyDetailCommand ??
                    (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
            }
        }

        /// <summary>
        /// Queries the accounts service only when company, order number and invoice number are all
        /// non-blank. If the lookup is skipped or cancelled, _isInvoiceAlreadyExists keeps whatever
        /// value it had before, and the alert below is shown whenever that flag is true.
        /// </summary>
        private async Task CheckIfInvoiceExists()
        {
            if (!string.IsNullOrWhiteSpace(AccountingCompanyId) &&
                !string.IsNullOrWhiteSpace(OrderNumber) &&
                !string.IsNullOrWhiteSpace(ReferenceNumber))
            {
                // Reuses the view model's current token rather than creating one, so this call is
                // cancelled together with whatever else shares that token.
                var cancelToken = GetCurrentCancellationToken();
                // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count is
                // restored even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    IAccountsServiceCoreAPI accountsServiceCoreApi = VMService.DataService.AccountsServiceCoreAPI;
                    DuplicateEntityInvoiceSearchRequest duplicateSearchRequest = new DuplicateEntityInvoiceSearchRequest()
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        OrderNumber = OrderNumber,
                        ReferenceNumber = ReferenceNumber,
                        SupplierId = InvoiceSupplierId,
                        InvoiceComparatorId = EicId,
                        UnMatchedInvoiceId = InvoiceIdentifier
                    };
                    // The request also carries the supplier, comparator id and unmatched-invoice
                    // identifier, which the service receives alongside the three required keys.
                    _isInvoiceAlreadyExists = await accountsServiceCoreApi.CheckEntityInvoiceExistsForPO(duplicateSearchRequest,cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Evaluated outside the guarded block, so a true result from an earlier check still
            // triggers the alert even when this call made no query.
            if (_isInvoiceAlreadyExists)
            {
                VMService.DialogService.Alert($"Invoice number: {ReferenceNumber} already exists.");
            }
        }

        /// <summary>
        /// Awaits the check, including any alert it shows, and then reports the resulting flag to
        /// callers that must decide whether to continue.
        /// </summary>
        public async Task<bool> CheckIfDuplicateInvoiceNumber()
        {
            await CheckIfInvoiceExists();
            return _isInvoiceAlreadyExists;
        }
        #endregion Commands

        #region Validation
        /// <summary>
        /// Each rule returns an error message, or null when the property is valid.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                return (string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Coy id is missing." : null);
            });
            AddPropertyValidation(() => OrderNumber, () =>
            {
                return (string.IsNullOrWhiteSpace(OrderNumber) ? "Order number is missing." : null);
            });
            AddPropertyValidation(() => Currency, () =>
            {
                return (string.IsNullOrWhiteSpace(Currency) ? "Currency is missing." : null);
            });
            AddPropertyValidation(() => InvoiceSupplierId, () =>
            {
                return (string.IsNullOrWhiteSpace(InvoiceSupplierId) ? "Invoice supplier is missing." : null);
            });
            AddPropertyValidation(() => ReferenceNumber, () =>
            {
                if (string.IsNullOrWhiteSpace(ReferenceNumber))
                    return "Invoice number is missing.";
                // This rule does not query the service itself; it only reflects the flag from the
                // last CheckIfInvoiceExists.
                return (_isInvoiceAlreadyExists ? $"Invoice number: {ReferenceNumber} already exists." : null);
            });
            AddPropertyValidation(() => InvoiceDate, () =>
            {
                return (!InvoiceDate.HasValue ? "Date is missing." : null);
            });
            // Checks run in order: missing, then not positive, then mismatch. For example,
            // TotalAmount 100.00 with TotalOrderLinesAmount 99.99 gives the mismatch message. When
            // TotalOrderLinesAmount is null the comparison is skipped and 100.00 is valid.
            AddPropertyValidation(() => TotalAmount, () =>
            {
                if (TotalAmount == null)
                {
                    return "Total amount is missing.";
                }
                else if (TotalAmount <= 0)
                {
                    return "Total amount must be greater than zero.";
                }
                else if (TotalOrderLinesAmount.HasValue && TotalAmount != TotalOrderLinesAmount)
                {
                    return "Please Verify that invoice header amount and sum of line details amount is equal.";
                }
                return null;
            });
        }

        /// <summary>
        /// Starts the lookup without awaiting it and ignores blank ids; the returned task is
        /// discarded, so the command returns before Company is replaced.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                var task = GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Replaces the current cancellation token before calling the maintainer service.
        /// Afterwards Company is always reassigned: to a view model built from the loaded company,
        /// or to an empty one when the result is null or the call was cancelled.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            CompanyEntityDetails company = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (company != null)
            {
                Company = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }
            else
            {
                Company = new CompanyEntityDetailsViewModel(NavigationContext);
            }
        }
        #endregion Validation


        /// <summary>
        /// Company view model owned by this instance; Cleanup calls its Cleanup before dropping the
        /// reference.
        /// </summary>
        private CompanyEntityDetailsViewModel _company;

        /// <summary>
        /// Releases the company view model and the cached command first, then lets the base class
        /// clean up its own state.
        /// </summary>
        public override void Cleanup()
        {
            if (_company != null)
            {
                _company.Cleanup();
                _company = null;
            }

            _getCompanyDetailCommand = null;

            base.Cleanup();
        }
        partial void OnReferenceNumberChanged();

        /// <summary>
        /// Plain backing-field property that raises PropertyChanged on every assignment, equal or
        /// not, with no dirty marking.
        /// </summary>
        public string EicId
        {
            get { return _eicId; }
            set
            {
                _eicId = value;
                RaisePropertyChanged(() => EicId);
            }
        }

        /// <summary>
        /// Assigning a new value does not clean up the previous company view model; only Cleanup
        /// does that, and only for the instance held at that time.
        /// </summary>
        public CompanyEntityDetailsViewModel Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }
    }
}
