/*
 * Wraps one consolidated sales invoice detail record for data binding, passing its amounts and
 * dates through to the entity and deriving display values from them. The derived values include an
 * account label, an order label, invoice age and an age band, an overdue band based on a global
 * threshold, and a customer type description. A command loads the customer's company details
 * asynchronously and shows them as a child view model only when some contact field is filled.
 * Cleanup releases that child, the account callout and the cached command before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class SalesInvoiceConsolidatedDetailViewModel : BaseEntityWrapper<SalesInvoiceConsolidatedDetail>
    {
        /// <summary>
        /// The pass-through setters here all follow the same pattern. With no entity the value is
        /// dropped and nothing is raised. With an entity, the record is marked dirty only when the
        /// value really changes.
        /// </summary>
        public int? DetailsCount
        {
            get
            {
                return this.Entity != null ? this.Entity.DetailsCount : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares the boxed values, so two nulls count as equal and
                    // leave the record clean.
                    if (!Object.Equals(this.Entity.DetailsCount, value))
                    {
                        this.Entity.DetailsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound controls always re-read
                    // after a set.
                    this.RaisePropertyChanged(() => this.DetailsCount);
                }
            }
        }
        public decimal? InvoiceAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so setting 1.00 over a stored 1.0 counts as
                    // unchanged and does not mark the record dirty.
                    if (!Object.Equals(this.Entity.InvoiceAmount, value))
                    {
                        this.Entity.InvoiceAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceAmount);
                }
            }
        }
        public decimal? FunctionalAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.FunctionalAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FunctionalAmount, value))
                    {
                        this.Entity.FunctionalAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FunctionalAmount);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }
        public DateTime? DueDate
        {
            get
            {
                return this.Entity != null ? this.Entity.DueDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
        public DateTime? PaidDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PaidDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PaidDate, value))
                    {
                        this.Entity.PaidDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaidDate);
                }
            }
        }
        public DateTime? PostDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PostDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PostDate, value))
                    {
                        this.Entity.PostDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PostDate);
                }
            }
        }
        public decimal? OutstandingAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.OutstandingAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OutstandingAmount, value))
                    {
                        this.Entity.OutstandingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OutstandingAmount);
                }
            }
        }
        public decimal? FuncOutstandingAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.FuncOutstandingAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FuncOutstandingAmount, value))
                    {
                        this.Entity.FuncOutstandingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FuncOutstandingAmount);
                }
            }
        }
        public decimal? PaidAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.PaidAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PaidAmount, value))
                    {
                        this.Entity.PaidAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaidAmount);
                }
            }
        }
        public decimal? FuncPaidAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.FuncPaidAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FuncPaidAmount, value))
                    {
                        this.Entity.FuncPaidAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FuncPaidAmount);
                }
            }
        }
        public decimal? VATAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.VATAmount : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VATAmount, value))
                    {
                        this.Entity.VATAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VATAmount);
                }
            }
        }

        /// <summary>
        /// True only when an entity is present and its DocumentId is neither null nor empty.
        /// </summary>
        public bool IsDocumentId
        {
            get
            {
                return (this.Entity != null && !string.IsNullOrEmpty(this.Entity.DocumentId));
            }
        }

        /// <summary>
        /// A count of 1 shows the single account held in MaxAccountNumber. A missing count or 0
        /// shows nothing. Any other count, such as 3, shows the literal "&lt;Multiple&gt;".
        /// </summary>
        public string AccountNumber
        {
            get
            {
                if (this.Entity.DetailsCount == 1)
                {
                    return this.Entity.MaxAccountNumber;
                }
                else if (!this.Entity.DetailsCount.HasValue || this.Entity.DetailsCount == 0)
                {
                    return null;
                }
                else
                {
                    return "<Multiple>";
                }
            }
        }

        /// <summary>
        /// Callout holding lookup rows for this detail; Cleanup releases it and clears the field.
        /// </summary>
        private CalloutViewModel<SalesInvoiceConsolidatedDetailViewModel, List<Lookup>> _accountDetails;

        public string AccountingCompanyOrderNumber
        {
            get
            {
                // Joins company and order, so CoyId "AB" with order "123" gives "AB - 123". With
                // no order number the result is null even if CoyId is set.
                return this.Entity != null && !string.IsNullOrEmpty(this.Entity.InvoiceOrderNumber) ? this.Entity.CoyId + " - " + this.Entity.InvoiceOrderNumber : null;
            }
        }

        public int? InvoiceAge
        {
            // Whole days from the invoice date to today. It compares dates only, so the time of
            // day is ignored. It is clamped at 0, so a future invoice date gives 0, and a missing
            // entity or date also gives 0, never null. An invoice dated ten days ago gives 10.
            get { return Math.Max(this.Entity != null && this.Entity.InvoiceDate.HasValue ? (DateTime.Now.Date - (this.Entity.InvoiceDate.Value).Date).Days : 0, 0); }
        }

        public KPI AgedDaysStatus
        {
            get
            {
                // Bands are below 30 Green, 30 to 60 Yellow, 61 to 90 Orange, and anything above
                // Red. For example, 45 is Yellow and 91 is Red. InvoiceAge is never null and is
                // re-read against the current clock on each comparison.
                if (InvoiceAge < 30)
                {
                    return KPI.Green;
                }
                else if (InvoiceAge >= 30 && InvoiceAge <= 60)
                {
                    return KPI.Yellow;
                }
                else if (InvoiceAge >= 61 && InvoiceAge <= 90)
                {
                    return KPI.Orange;
                }

                return KPI.Red;
            }
        }

        public string AgedDaysDescription
        {
            get
            {
                // The texts mirror the bands in AgedDaysStatus, so changing a boundary there means
                // changing the wording here too.
                if (this.AgedDaysStatus == KPI.Green)
                {
                    return "Aged days < 30 days.";
                }
                else if (this.AgedDaysStatus == KPI.Yellow)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (this.AgedDaysStatus == KPI.Orange)
                {
                    return "Aged days is in range 61 - 90 days.";
                    
                }

                return "Aged days > 90 days.";
            }
        }

        public KPI OverDueStatus
        {
            get
            {
                // No due date, or a paid date being set, gives None. A due date already past gives
                // Red.
                if (this.Entity != null && this.Entity.DueDate.HasValue)
                {
                    if (this.Entity.PaidDate.HasValue)
                    {
                        return KPI.None;
                    }
                    else if ((this.Entity.DueDate.Value.Date - DateTime.Now.Date).Days < 0)
                    {
                        return KPI.Red;
                    }
                    else if (this.VMService.ModuleService.GlobalSettings != null && (this.Entity.DueDate.Value.Date - DateTime.Now.Date).Days <= this.VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold &&
                             (this.Entity.DueDate.Value.Date - DateTime.Now.Date).Days >= 0)
                    {
                        return KPI.Orange;
                    }
                }
                return KPI.None;
            }
        }

        public string OverDueStatusDescription
        {
            get
            {
                // Both branches count days as today minus the due date. Red therefore passes a
                // positive count, for example 3 when due three days ago. Orange passes zero or a
                // negative count, for example -5 when due in five days.
                if (this.OverDueStatus == KPI.Red)
                {
                    DateTime date = DateTime.Now;
                    // DueDate is known to have a value here, because Red and Orange are only
                    // returned when it does.
                    return string.Format(Messages.AlreadyOverDueMessage((date.Date - this.Entity.DueDate.Value.Date).Days));
                }
                else if (this.OverDueStatus == KPI.Orange)
                {
                    DateTime date = DateTime.Now;
                    return string.Format(Messages.InOverDueRangeMessage((date.Date - this.Entity.DueDate.Value.Date).Days));
                }

                return null;
            }
        }

        public string CustomerTypeDescription
        {
            get
            {
                // The stored key is turned into a CustomerTypes member name by EnumsHelper,
                // parsed, and then described. If the helper returns a name that is not a member,
                // Enum.Parse throws. A blank key or a missing entity gives null.
                return (this.Entity != null && !String.IsNullOrWhiteSpace(this.Entity.CustomerType)) ?
                       EnumsHelper.GetDescription((CustomerTypes)Enum.Parse(typeof(CustomerTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(CustomerTypes), this.Entity.CustomerType))) : null;
            }
        }

        public string InvoiceDescription
        {
            get
            {
                // Whitespace-only text counts as no description and gives null; any other text is
                // returned trimmed at both ends.
                if (!string.IsNullOrWhiteSpace(this.Description))
                {
                    return this.Description.Trim();
                }
                return null;
            }
        }

        public string InvoiceDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.InvoiceDescription))
                {
                    string WrappedString = null;
                    // The text is already trimmed, so a line break can never be at position 0.
                    int endPos = this.InvoiceDescription.IndexOf('\n');

                    // The cut stops one character before the line break, which drops the carriage
                    // return of a "\r\n" pair. For example, "abc\r\ndef" has the break at 4 and
                    // gives "abc...". A break at position 1, as in "a\nb", is not cut, and the
                    // full text is returned.
                    if (endPos > 1)
                    {
                        WrappedString = this.InvoiceDescription.Substring(0, endPos - 1) + "...";
                    }

                    return WrappedString ?? this.InvoiceDescription;
                }
                return null;
            }
        }

        #region Navigation
        private RelayCommand<string> _getCustomerDetailCommand;
        public RelayCommand<string> GetCustomerDetailCommand
        {
            get
            {
                // Created on first use and cached. Cleanup clears the cache, so a later read
                // builds a new command.
                return this._getCustomerDetailCommand ?? (this._getCustomerDetailCommand = new RelayCommand<string>(this.GetCustomerDetail));
            }
        }

        private async Task<List<Lookup>> GetLineDetailsList(SalesInvoiceConsolidatedDetailViewModel param, CancellationToken token)
        {
            List<Lookup> lineDetailsList = null;
            // The service is only queried when both CoyId and VoucherNumber are present; otherwise
            // the result is null.
            if (param != null && param.Entity != null && !string.IsNullOrEmpty(param.Entity.CoyId) && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                lineDetailsList = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.CoyId, param.Entity.VoucherNumber, token);

                if (lineDetailsList != null && lineDetailsList.Any())
                {
                    // Stamps every returned lookup with the voucher number it was fetched for.
                    lineDetailsList.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
                }
            }
            return lineDetailsList;
        }

        private CompanyEntityDetailsViewModel _customerDetail;
        /// <summary>
        /// async void because it runs straight from a command. The previous call's token is
        /// released before a new one is made, so a fresh request cancels a pending one. The old
        /// detail is cleared first, so a cancelled or empty request shows no detail.
        /// </summary>
        private async void GetCustomerDetail(string selectedSupplierId)
        {
            // A null id does nothing at all: the current detail stays shown and no request starts.
            if (selectedSupplierId != null)
            {
                if (this._customerDetail != null)
                {
                    this._customerDetail.Cleanup();
                    this.CustomerDetail = null;
                }

                this.ReleaseCurrentCancelationToken();
                // Incremented before the request; the matching decrement runs after the try block
                // whatever its outcome.
                this.AddIsBusy();
                var token = this.CreateCurrentCancelationToken();

                CompanyEntityDetails _temp = null;

                try
                {
                    // If either catch block swallows an exception, _temp stays null and the detail
                    // remains cleared.
                    _temp = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {

                }

                // Runs on success, cancellation and any other error, so the busy count stays
                // balanced.
                this.RemoveIsBusy();

                if (_temp != null)
                {
                    // If all nine contact fields are empty, no detail is shown, rather than an
                    // empty contact card.
                    if (String.IsNullOrEmpty(_temp.CmpAddr) && String.IsNullOrEmpty(_temp.CmpTown) && String.IsNullOrEmpty(_temp.CmpState) && String.IsNullOrEmpty(_temp.CmpPostCode) && String.IsNullOrEmpty(_temp.CmpTelephone) && String.IsNullOrEmpty(_temp.CmpMobile) && String.IsNullOrEmpty(_temp.CmpFax) && String.IsNullOrEmpty(_temp.CmpEmail) && String.IsNullOrEmpty(_temp.CmpWww))
                    {
                        this.CustomerDetail = null;
                    }
                    else
                    {
                        // The child view model shares this row's navigation context.
                        this.CustomerDetail = new CompanyEntityDetailsViewModel(_temp, this.NavigationContext);
                    }
                }

            }
        }

        /// <summary>
        /// Child view models are cleaned up and dropped before base.Cleanup runs, so none is left
        /// holding state after the base teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (this._customerDetail != null)
            {
                this._customerDetail.Cleanup();
                this._customerDetail = null;
            }

            if (this._accountDetails != null)
            {
                this._accountDetails.Cleanup();
                this._accountDetails = null;
            }

            this._getCustomerDetailCommand = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter does not clean up the value it replaces, so callers such as GetCustomerDetail
        /// clean up the old detail before assigning a new one.
        /// </summary>
        public CompanyEntityDetailsViewModel CustomerDetail
        {
            get { return _customerDetail; }
            set
            {
                _customerDetail = value;
                RaisePropertyChanged(() => CustomerDetail);
            }
        }
    }
}
