/*
 * Drives the screen that posts one payroll's invoice lines to accounts for a vessel. Refresh reads
 * the caller's parameter dictionary into fields and properties, builds and loads InvoiceList, then
 * fetches the vessel master and signed-date details that replace StampDetails. PostAccountCommand
 * runs PostAccountDetails, which checks the lines and stamp details, requires the amounts to net
 * to zero, builds a PostToAccountRequest and asks for confirmation when ZP accounts are present.
 * SaveConfirmation sends the request, notifies the parent navigation context through the Messenger
 * and closes the screen on success. Toggling IsPortageBillSigned decides whether the stamp date
 * must pass validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class PostToAccountsNavigationViewModel_MV : BaseNavigationViewModel
    {

        #region Member 

        /// <summary>
        /// Set only in Refresh; NavigateVessel uses it and does nothing while it is null or blank.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Not bound to the view; Refresh fills it and PostAccountDetails copies it into the
        /// request.
        /// </summary>
        private DateTime _payPeriodEndDate;

        private DateTime? _periodEndDate;
        private DateTime? _postDate;
        private string _coyId;
        private string _voucher;
        private string _currency;
        private double _balance;
        private string _vesselHeader;
        private string _clientCurrency;
        //payroll name
        private string _payName;
        /// <summary>
        /// Built in Refresh with RaiseCommandChanges as its callback, and disposed in Cleanup.
        /// </summary>
        private SummaryOfAccountsResponseWrapperViewModel _invoiceList;

        private string _payId;
        private string _chartHeaderId;

        /// <summary>
        /// Derived from IsPortageBillSigned and StampDetails by SetSignedDateIsRequired; when true,
        /// posting needs StampDetails.Validate() to pass.
        /// </summary>
        private bool _isStampDateRequired;
        private bool _isPortageBillSigned;
        private PortageSignedStampDetailsViewModel _stampDetails;

        /// <summary>
        /// Lower and upper bounds for selectable dates; Refresh sets them from the payroll period
        /// start and the end of today.
        /// </summary>
        private DateTime _selectableStartDate;
        private DateTime _selectableEndDate;

        #endregion 

        #region Constructor 

        /// <summary>
        /// The design-mode block only fills sample values for the designer, while Voucher and an
        /// empty StampDetails are set in every instance, so validation and the signed toggle have
        /// an object before Refresh runs.
        /// </summary>
        public PostToAccountsNavigationViewModel_MV() : base("Post To Account", "Post To Account", null)
        {
            if (IsInDesignMode)
            {
                PeriodEndDate = new DateTime(2018, 11, 1);
                PostDate = new DateTime(2019, 8, 14);

                Balance = 1543543;
                Voucher = "To be generated";
                Currency = "USD";
                CoyId = "2421";
                VesselHeader = "Northern Star";
                ClientCurrency = "USD";
            }

            Voucher = "To be generated";

            // A placeholder; GetVesselMasterNameAndSignedDate swaps it for one built from service
            // data when the service returns details.
            StampDetails = new PortageSignedStampDetailsViewModel(NavigationContext, false);
        }

        #endregion

        #region Properties 

        public string VesselHeader
        {
            get { return _vesselHeader; }
            set { Set(() => VesselHeader, ref _vesselHeader, value); }
        }

        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }
        public DateTime? PeriodEndDate
        {
            get { return _periodEndDate; }
            set { Set(() => PeriodEndDate, ref _periodEndDate, value); }
        }

        public DateTime? PostDate
        {
            get { return _postDate; }
            set { Set(() => PostDate, ref _postDate, value); }
        }


        public string Voucher
        {
            get { return _voucher; }
            set { Set(() => Voucher, ref _voucher, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }


        public double Balance
        {
            get { return _balance; }
            set { Set(() => Balance, ref _balance, value); }
        }
               
        public string ClientCurrency
        {
            get { return _clientCurrency; }
            set { Set(() => ClientCurrency, ref _clientCurrency, value); }
        }

        public string PayName
        {
            get { return _payName; }
            set { Set(() => PayName, ref _payName, value); }
        }

        public SummaryOfAccountsResponseWrapperViewModel InvoiceList
        {
            get { return _invoiceList; }
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        public bool IsStampDateRequired
        {
            get { return _isStampDateRequired; }
            set { Set(() => IsStampDateRequired, ref _isStampDateRequired, value); }
        }

        public bool IsPortageBillSigned
        {
            get { return _isPortageBillSigned; }
            set
            {
                // Set returns true only when the value actually changes, so re-assigning the same
                // value does not recompute IsStampDateRequired; replacing StampDetails later also
                // leaves it unchanged until the next toggle.
                if (Set(() => IsPortageBillSigned, ref _isPortageBillSigned, value))
                {                
                    SetSignedDateIsRequired(value);                 
                }
            }
        }

        public PortageSignedStampDetailsViewModel StampDetails
        {
            get { return _stampDetails; }
            set { Set(() => StampDetails, ref _stampDetails, value); }
        }

        public DateTime SelectableStartDate
        {
            get { return _selectableStartDate; }
            set { Set(() => SelectableStartDate, ref _selectableStartDate, value); }
        }

        public DateTime SelectableEndDate
        {
            get { return _selectableEndDate; }
            set { Set(() => SelectableEndDate, ref _selectableEndDate, value); }
        }

        #endregion

        #region Commands 

        RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            // Created lazily on first access; RaiseCommandChanges and Cleanup rely on the backing
            // field being null until then.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        RelayCommand _postAccountCommand;
        public RelayCommand PostAccountCommand
        {
            get { return _postAccountCommand ?? (_postAccountCommand = new RelayCommand(PostAccountDetails)); }
        }

        #endregion

        #region Method

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; parameter is handled; any other value leaves the
        /// screen unchanged. A missing key makes the indexer throw, a non-string value becomes null
        /// through "as", and Convert.ToDateTime turns a null value into DateTime.MinValue.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var paras = parameter as Dictionary<string, object>;

                VesselHeader = paras["VesselName"] as string;
                _vesselId = paras["VesselId"] as string;
                _payId = paras["PayId"] as string;
                _chartHeaderId = paras["ChartHeaderId"] as string;
                Currency = paras["Currency"] as string;
                CoyId = paras["CoyId"] as string;
                PayName = paras["PayPeriodName"] as string;
                SelectableStartDate = Convert.ToDateTime(paras["PayRollPeriodStartDate"]);
                _payPeriodEndDate = Convert.ToDateTime(paras["PayRollPeriodEndDate"]);
                // One millisecond before tomorrow's midnight, so any time today still counts as
                // selectable, e.g. today at 23:59:59.999.
                SelectableEndDate = DateTime.Today.AddDays(1).AddMilliseconds(-1);

                // Passing RaiseCommandChanges lets the list re-query the post command whenever its
                // contents change.
                InvoiceList = new SummaryOfAccountsResponseWrapperViewModel(NavigationContext, _payId, _chartHeaderId, Currency, RaiseCommandChanges);
                InvoiceList.Refresh();


                //set selectableStartDate before the await is called so that processing can continue
                await GetVesselMasterNameAndSignedDate();
                // Runs after the await, so it applies to whichever StampDetails is current,
                // including one just replaced by the service result.
                StampDetails?.SetStartMarkDirty();
                RaisePropertyChanged(() => SelectableStartDate);
            }
        }

        public override void RaiseCommandChanges()
        {
            // The command may not exist yet, because it is only created when first read.
            if (_postAccountCommand != null)
            {
                _postAccountCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateVessel()
        {
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        private void PostAccountDetails()
        {
            // All three checks must pass or the command does nothing: a non-null, non-empty list
            // and, when a stamp date is required, valid stamp details.
            if (InvoiceList is not null && InvoiceList.Any() && CheckStampDetailsValidationIfRequired())
            {
                // Lines must net to zero, e.g. 500 and -500 sum to 0 and continue, while 500 and
                // -450 sum to 50 and show the alert.
                if (InvoiceList.Sum(x => x.Amount) != decimal.Zero)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Invoice cannot be created as total invoice amount is not equal to 0.");
                    return;
                }

                var request = new PostToAccountRequest();
                request.PayId = _payId;
                request.CoyId = CoyId;
                request.CmpId = VMService.ModuleService.GlobalSettings.PayrollCompanyId;
                request.InhCurrency = Currency;
                // The header text comes from the first line only.
                request.InhText = InvoiceList.Any() ? InvoiceList.First().PayReferenceText : string.Empty;
                // After the zero-sum check this total is always 0.
                request.InhTotal = InvoiceList.Any() ? InvoiceList.Sum(x => x.Amount) : 0.00m;

                request.InvoiceDetailLines = new List<InvoiceDetailLineRequest>();
                // Each invoice line becomes one detail line, and every detail line uses the
                // header's currency rather than a per-line one.
                request.InvoiceDetailLines.AddRange(InvoiceList.Select(x => new InvoiceDetailLineRequest()
                {
                    IndRecNumber = x.IndRecordNumber,
                    AccountId = x.AccountCode,
                    CurId = Currency,
                    IndAmountCurr = x.Amount,
                    IndDescription = x.PayScaleMonthYearText

                }));

                request.IsSignedStampRequired = IsPortageBillSigned;
                // Sent as null when StampDetails is null.
                request.PortageSignedOn = StampDetails?.PortageSignedDate;
                request.PayPeriodEndDate = _payPeriodEndDate;

                // Upper-casing makes the ZP match case-insensitive, e.g. "zp" and "Zp" both need
                // confirmation.
                if (InvoiceList.Any(x => x.AccountCode.ToUpper() == "ZP"))
                {
                    // The dialog opens only when every line validates; if any line fails, nothing
                    // is posted and no dialog appears.
                    if (!InvoiceList.ToList().Any(x => x.Validate() is not true))
                    {
                        var options = new DialogParameters()
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "Invoice will be posted with ZP accounts.\nAre you sure you want to continue ?",
                            Closed = async response =>
                            {
                                // Only an explicit Yes posts; No or a dismissal with no value does
                                // nothing.
                                if (response.HasValue && response.Value)
                                {
                                    SaveConfirmation(request);
                                }

                            }
                        };

                        VMService.DialogService.Confirm(options);
                    }
                }
                else
                {
                    SaveConfirmation(request);
                }

            }
        }

        private bool CheckStampDetailsValidationIfRequired()
        {
            // When no stamp date is required this returns true without looking at StampDetails.
            return IsStampDateRequired ? (StampDetails is not null && StampDetails.Validate()) : true;
        }

        /// <summary>
        /// Runs without being awaited by callers, so failures other than cancellation surface
        /// outside this method. The line validation is repeated here because the ZP path reaches
        /// this method later, from the dialog callback.
        /// </summary>
        private async void SaveConfirmation(PostToAccountRequest request)
        {
            if (!InvoiceList.ToList().Any(x => x.Validate() is not true))
            {
                UpdateResponse<EvraTo.DataServices.Shared.Contracts.Common.Lookup> result = null;
                AddIsBusy();
                // Any earlier token is released before a new one is taken, so a new post replaces
                // the token of the previous call.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.PostToAccount(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // The busy counter drops even when the call throws or is cancelled.
                    RemoveIsBusy();
                }


                // A cancelled or empty response shows nothing. Otherwise an Identifier with a
                // Description counts as full success, an Identifier alone as a post without the
                // document upload, and no Identifier as failure.
                if (result is not null && result.Result is not null)
                {
                    if (!String.IsNullOrEmpty(result.Result.Identifier) && !String.IsNullOrEmpty(result.Result.Description))
                    {
                        // Only PayId is filled; the message is sent with the parent navigation
                        // context's ID as token, so only listeners registered with that token
                        // receive it.
                        var paymentMessage = new PostToAccountRequest() { PayId = _payId };

                        Messenger.Default.Send(paymentMessage, NavigationContext?.ParentNavigationContext?.ID);

                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Done, "Posted to account sucessfully and payroll month end document upload started.");
                        // The screen closes only on the two success outcomes; after a failure it
                        // stays open so the user can retry.
                        CloseAfterSave();
                    }
                    else if (!String.IsNullOrEmpty(result.Result.Identifier))
                    {
                        var paymentMessage = new PostToAccountRequest() { PayId = _payId };

                        Messenger.Default.Send(paymentMessage, NavigationContext?.ParentNavigationContext?.ID);

                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Done, "Posted to account sucessfully but payroll month end document upload cannot be initiated.");
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Done, "Posted to account unsucessfull.");
                    }
                }
            }
        }

        private async Task GetVesselMasterNameAndSignedDate()
        {
            // Without a pay id no lookup is made and the placeholder StampDetails stays.
            if (!String.IsNullOrWhiteSpace(_payId))
            {
                PortageSignedStampDetails availableSignedStampDetails = null;
                AddIsBusy();
                try
                {
                    availableSignedStampDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetVesselMasterAndSignedDate(_payId);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null result or a cancelled call keeps the existing StampDetails.
                if (availableSignedStampDetails is not null)
                {                    
                    StampDetails = new PortageSignedStampDetailsViewModel(availableSignedStampDetails, NavigationContext, false);
                }
            }
        }


        private void SetSignedDateIsRequired(bool value)
        {
            // Required only when the bill is marked signed and the current stamp details report an
            // existing vessel master name; every other case clears the flag.
            if (value && _stampDetails is not null && _stampDetails.VesselMasterNameExists)
            {
                IsStampDateRequired = true;
            }
            else
            {
                IsStampDateRequired = false;
            }
        }
        #endregion


        #region Clean up 

        public override void Cleanup()
        {
            // Clearing the command fields means a later access builds new commands.
            _navigateVesselCommand = null;
            _postAccountCommand = null;
            // Child view models are cleaned before being dropped, and the base cleanup runs last.
            if (_invoiceList is not null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }
            if(_stampDetails is not null)
            {
                _stampDetails.Cleanup();
                _stampDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
