/*
 * Lets the user post one payroll period's summary of accounts as an invoice. Refresh reads the
 * navigation parameters, then loads the client header and the portage stamp details at the same
 * time, and only after both finish does it build InvoiceList from the header's chart and currency.
 * PostAccountCommand checks the stamp details, a zero invoice total and the previous-period
 * posting rule. When any line uses a ZP account it asks the user to confirm, then hands the built
 * request to SaveConfirmation. On success SaveConfirmation calls the service, notifies the parent
 * navigation context and closes the screen.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

#endregion Namespaces

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
	public class PostToAccountsNavigationViewModel : BaseNavigationViewModel
	{
		#region Private Member

		/// <summary>
		/// Both period dates come only from the navigation parameters: the start becomes the
		/// earliest selectable date and the end is sent as PayPeriodEndDate.
		/// </summary>
		private DateTime _payPeriodStartDate;
		private DateTime _payPeriodEndDate;
		/// <summary>
		/// The pay id keys both server loads and the posting request; without it the stamp details
		/// are never fetched.
		/// </summary>
		private string _payId;
		private string _cliId;
		private string _voucher;
		private double _balance;
		private string _payName;
		private SummaryOfAccountsResponseWrapperViewModel _invoiceList;
		/// <summary>
		/// Derived value, written only by SetSignedDateIsRequired and checked by
		/// CheckStampDetailsValidationIfRequired.
		/// </summary>
		private bool _isStampDateRequired;
		private bool _isPortageBillSigned;
		private PortageSignedStampDetailsViewModel _stampDetails;
		private DateTime _selectableStartDate;
		private DateTime _selectableEndDate;
		private ClientSetUpResponse _clientHeaderDetails;
		private GalaSoft.MvvmLight.Command.RelayCommand _navigateVesselCommand;
		private GalaSoft.MvvmLight.Command.RelayCommand _postAccountCommand;

		#endregion Private Member

		#region Public Member

		#region Properties

		/// <summary>
		/// Get and set Voucher.
		/// </summary>
		public string Voucher
		{
			get
			{
				return _voucher;
			}
			set
			{
				Set(() => Voucher, ref _voucher, value);
			}
		}

		/// <summary>
		/// Get and set Balance.
		/// </summary>
		public double Balance
		{
			get
			{
				return _balance;
			}
			set
			{
				Set(() => Balance, ref _balance, value);
			}
		}

		/// <summary>
		/// Get and set PayName.
		/// </summary>
		public string PayName
		{
			get
			{
				return _payName;
			}
			set
			{
				Set(() => PayName, ref _payName, value);
			}
		}

		/// <summary>
		/// Get and set InvoiceList.
		/// </summary>
		public SummaryOfAccountsResponseWrapperViewModel InvoiceList
		{
			get
			{
				return _invoiceList;
			}
			set
			{
				Set(() => InvoiceList, ref _invoiceList, value);
			}
		}

		/// <summary>
		/// Get and set IsStampDateRequired.
		/// </summary>
		public bool IsStampDateRequired
		{
			get
			{
				return _isStampDateRequired;
			}
			set
			{
				Set(() => IsStampDateRequired, ref _isStampDateRequired, value);
			}
		}

		/// <summary>
		/// Get and set IsPortageBillSigned.
		/// </summary>
		public bool IsPortageBillSigned
		{
			get
			{
				return _isPortageBillSigned;
			}
			set
			{
				// Set returns true only on a real change, so the stamp requirement is recomputed
				// only when the flag flips, using whatever StampDetails holds at that moment.
				if (Set(() => IsPortageBillSigned, ref _isPortageBillSigned, value))
				{
					SetSignedDateIsRequired(value);
				}
			}
		}

		/// <summary>
		/// Get and set StampDetails.
		/// </summary>
		public PortageSignedStampDetailsViewModel StampDetails
		{
			get
			{
				return _stampDetails;
			}
			set
			{
				Set(() => StampDetails, ref _stampDetails, value);
			}
		}

		/// <summary>
		/// Get and set SelectableStartDate.
		/// </summary>
		public DateTime SelectableStartDate
		{
			get
			{
				return _selectableStartDate;
			}
			set
			{
				Set(() => SelectableStartDate, ref _selectableStartDate, value);
			}
		}

		/// <summary>
		/// Get and set SelectableEndDate.
		/// </summary>
		public DateTime SelectableEndDate
		{
			get
			{
				return _selectableEndDate;
			}
			set
			{
				Set(() => SelectableEndDate, ref _selectableEndDate, value);
			}
		}

		/// <summary>
		/// Get and set ClientHeaderDetails.
		/// </summary>
		public ClientSetUpResponse ClientHeaderDetails
		{
			get
			{
				return _clientHeaderDetails;
			}
			set
			{
				Set(() => ClientHeaderDetails, ref _clientHeaderDetails, value);
			}
		}

		#endregion Properties

		#region Command Properties

		public GalaSoft.MvvmLight.Command.RelayCommand NavigateVesselCommand
		{
			get
			{
				// Commands are created lazily on first access; Cleanup nulls them so a later
				// access builds fresh ones.
				return _navigateVesselCommand ?? (_navigateVesselCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateVessel));
			}
		}

		public GalaSoft.MvvmLight.Command.RelayCommand PostAccountCommand
		{
			get
			{
				// Created without a can-execute predicate, so PostAccountDetails does all its own
				// checks before posting.
				return _postAccountCommand ?? (_postAccountCommand = new GalaSoft.MvvmLight.Command.RelayCommand(PostAccountDetails));
			}
		}

		#endregion Command Properties

		#endregion Public Member

		#region Constructor

		public PostToAccountsNavigationViewModel()
			: base("Post To Account", "Post To Account")
		{
			// Sample values shown only in the designer.
			if (IsInDesignMode)
			{
				Balance = 1543543.00;
				ClientHeaderDetails = new ClientSetUpResponse()
				{
					VesselCurrencyId = "USD",
					AccountingCompanyId = "2421",
					VesselName = "Sample Vessel"
				};
			}

			// Placeholder voucher text. StampDetails starts as an empty instance so bindings and
			// CheckStampDetailsValidationIfRequired see a non-null object before any load.
			Voucher = "To be generated";
			StampDetails = new PortageSignedStampDetailsViewModel(NavigationContext);
		}

		#endregion Constructor

		#region Protected Overridden Method

		protected async override void Refresh(object parameter)
		{
			// Parameters that are not a string-keyed dictionary are ignored, and the screen stays
			// unloaded.
			if ((parameter != null) && (parameter is Dictionary<string, object>))
			{
				ExtractParameters(parameter as Dictionary<string, object>);

				// The two loads run concurrently. Each one swallows cancellation, so
				// ClientHeaderDetails can still be null afterwards, which the check below handles.
				await Task.WhenAll(GetPayrollClientHeaderDetail(), GetVesselMasterNameAndSignedDate());

				SelectableStartDate = _payPeriodStartDate;
				// The upper bound is one millisecond before tomorrow's midnight, so any time on
				// the current day can still be selected.
				SelectableEndDate = DateTime.Today.AddDays(1).AddMilliseconds(-1);

				// Called after the loads because GetVesselMasterNameAndSignedDate may have
				// replaced StampDetails; calling it earlier would mark the discarded instance.
				StampDetails.SetStartMarkDirty();

				if (ClientHeaderDetails != null)
				{
					// RaiseCommandChanges is passed in so changes inside the invoice list can
					// re-query the post command.
					InvoiceList = new SummaryOfAccountsResponseWrapperViewModel(NavigationContext, _payId, ClientHeaderDetails.ChartHeaderIdentifier, ClientHeaderDetails.VesselCurrencyId, RaiseCommandChanges);
					InvoiceList.Refresh();
				}

				RaisePropertyChanged(() => SelectableStartDate);
			}
		}

		#endregion Protected Overridden Method

		#region Methods

		public override void RaiseCommandChanges()
		{
			// The field is null until the command is first read, so there is nothing to notify
			// yet.
			if (_postAccountCommand != null)
			{
				_postAccountCommand.RaiseCanExecuteChanged();
			}
		}

		private void ExtractParameters(Dictionary<string, object> parameters)
		{
			// Each key is optional and a missing key leaves the earlier value. The string casts
			// give null for non-string values, while Convert.ToDateTime throws on values it cannot
			// convert.
			if (parameters.ContainsKey("ClientId"))
			{
				_cliId = parameters["ClientId"] as string;
			}

			if (parameters.ContainsKey("PayId"))
			{
				_payId = parameters["PayId"] as string;
			}

			if (parameters.ContainsKey("PayPeriodName"))
			{
				PayName = parameters["PayPeriodName"] as string;
			}

			if (parameters.ContainsKey("PayRollPeriodStartDate"))
			{
				_payPeriodStartDate = Convert.ToDateTime(parameters["PayRollPeriodStartDate"]);
			}

			if (parameters.ContainsKey("PayRollPeriodEndDate"))
			{
				_payPeriodEndDate = Convert.ToDateTime(parameters["PayRollPeriodEndDate"]);
			}
		}

		private void NavigateVessel()
		{
			// Does nothing without loaded header details or a non-blank vessel identifier.
			if (ClientHeaderDetails != null && !string.IsNullOrWhiteSpace(ClientHeaderDetails.VesselIdentifier))
			{
				VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(ClientHeaderDetails.VesselIdentifier);
			}
		}

		private void PostAccountDetails()
		{
			// With no header or an empty invoice list the command silently does nothing.
			if (ClientHeaderDetails != null && InvoiceList != null && InvoiceList.Any())
			{
				// The stamp check runs first; AreDetailsValid then shows its own alert for the
				// first failing rule.
				if (CheckStampDetailsValidationIfRequired() && AreDetailsValid())
				{
					PostToAccountRequest request = new PostToAccountRequest();
					request.PayId = _payId;
					request.CoyId = ClientHeaderDetails.AccountingCompanyId;
					request.CmpId = VMService.ModuleService.GlobalSettings.PayrollCompanyId;
					request.InhCurrency = ClientHeaderDetails.VesselCurrencyId;
					// The header text is taken from the first line. The total is the line sum,
					// which AreDetailsValid has already required to be zero.
					request.InhText = InvoiceList.Any() ? InvoiceList.First().PayReferenceText : string.Empty;
					request.InhTotal = InvoiceList.Any() ? InvoiceList.Sum(x => x.Amount) : 0.00M;
					request.InvoiceDetailLines = new List<InvoiceDetailLineRequest>();
					request.InvoiceDetailLines.AddRange(InvoiceList.Select(x => new InvoiceDetailLineRequest
					{
						IndRecNumber = x.IndRecordNumber,
						AccountId = x.AccountCode,
						CurId = ClientHeaderDetails.VesselCurrencyId,
						IndAmountCurr = x.Amount,
						IndDescription = x.PayScaleMonthYearText
					}));

					request.IsSignedStampRequired = IsPortageBillSigned;
					request.PortageSignedOn = StampDetails?.PortageSignedDate;
					request.PayPeriodEndDate = _payPeriodEndDate;

					// The ZP match ignores case through ToUpper. The confirmation appears only
					// when every line validates; otherwise nothing is posted.
					if (InvoiceList.Any(x => x.AccountCode.ToUpper() == "ZP"))
					{
						if (!InvoiceList.ToList().Any(x => !x.Validate()))
						{
							DialogParameters parameters = new DialogParameters()
							{
								OkButtonContent = "Yes",
								CancelButtonContent = "No",
								Content = "Invoice will be posted with ZP accounts.\nAre you sure you want to continue ?",
								Closed = delegate (bool? response)
								{
									if (response.HasValue && response.Value)
									{
										SaveConfirmation(request);
									}
								}
							};

							VMService.DialogService.Confirm(parameters);
						}
					}
					else
					{
						// Without ZP lines no confirmation is asked, and SaveConfirmation repeats
						// the line validation itself.
						SaveConfirmation(request);
					}
				}
			}
		}

		private bool CheckStampDetailsValidationIfRequired()
		{
			// A stamp is required only when the portage bill is signed and the stamp details
			// report a vessel master name.
			if (IsStampDateRequired)
			{
				return StampDetails != null && StampDetails.Validate();
			}

			return true;
		}

		private bool AreDetailsValid()
		{
			// Lines of 100 and -100 sum to 0 and pass; lines of 100 and -90 sum to 10 and are
			// rejected.
			if (InvoiceList.Sum(x => x.Amount) != decimal.Zero)
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice cannot be created as total invoice amount is not equal to 0.");
			}
			else if (ClientHeaderDetails.CheckPreviousMonthPosted && !ClientHeaderDetails.IsPreviousMonthPosted)
			{
				VMService.DialogService.Alert("Cannot Post to account as previous period is not posted.");
			}
			else
			{
				return true;
			}

			return false;
		}

		private async void SaveConfirmation(PostToAccountRequest request)
		{
			// Runs again because the confirmation dialog is asynchronous and the lines may change
			// before the user answers.
			if (InvoiceList.ToList().Any(x => !x.Validate()))
			{
				return;
			}

			UpdateResponse<Lookup> result = null;
			AddIsBusy();
			// Releases any earlier token before taking a new one, so only this post can be
			// cancelled. If it is cancelled, result stays null and no message appears.
			ReleaseCurrentCancelationToken();
			var token = GetCurrentCancellationToken();
			try
			{
				result = await VMService.DataService.GrossPayrollServiceCoreAPI.PostToAccount(request, token);
			}
			catch (OperationCanceledException)
			{ /* do nothing as here user can navigate back anytime */
			}
			finally
			{
				RemoveIsBusy();
			}

			if (result != null && result.Result != null)
			{
				// A non-empty Identifier means the post succeeded; a non-empty Description picks
				// the message saying the document upload started.
				if (!string.IsNullOrEmpty(result.Result.Identifier))
				{
					string finalMessage = !string.IsNullOrEmpty(result.Result.Description) ? "Posted to account sucessfully and payroll month end document upload started." : "Posted to account sucessfully but payroll month end document upload cannot be initiated.";
					// Sends a request carrying only the PayId to recipients registered under the
					// parent navigation context's ID token, which is null when there is no parent.
					GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new PostToAccountRequest()
					{
						PayId = _payId
					}, NavigationContext?.ParentNavigationContext?.ID);

					VMService.DialogService.AlertOnUI(MessageType.Information, finalMessage);
					CloseAfterSave();
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Information, "Posted to account unsucessfull.");
				}
			}
		}

		private async Task GetPayrollClientHeaderDetail()
		{
			// Without a client id no header is loaded, and invoice building in Refresh is skipped.
			if (!string.IsNullOrWhiteSpace(_cliId))
			{
				PayrollClientHeaderRequest request = new PayrollClientHeaderRequest()
				{
					ClientId = _cliId,
					PayId = _payId,
					IsForPostToAccount = true
				};

				AddIsBusy();
				try
				{
					// Both loads take the current cancellation token without releasing it, so a
					// single cancellation stops both.
					ClientHeaderDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{ /* do nothing as here user can navigate back anytime */
				}
				finally
				{
					RemoveIsBusy();
				}
			}
		}

		private async Task GetVesselMasterNameAndSignedDate()
		{
			if (!string.IsNullOrWhiteSpace(_payId))
			{
				PortageSignedStampDetails signedStampDetails = null;
				AddIsBusy();
				try
				{
					signedStampDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetVesselMasterAndSignedDate(_payId, GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{ /* do nothing as here user can navigate back anytime */
				}
				finally
				{
					RemoveIsBusy();
				}

				// StampDetails is replaced only when data comes back; otherwise the empty instance
				// from the constructor stays.
				if (signedStampDetails != null)
				{
					StampDetails = new PortageSignedStampDetailsViewModel(signedStampDetails, NavigationContext);
				}
			}
		}

		private void SetSignedDateIsRequired(bool value)
		{
			// For example, signing a bill whose stamp details lack a vessel master name leaves the
			// stamp date optional.
			IsStampDateRequired = value && _stampDetails != null && _stampDetails.VesselMasterNameExists;
		}

		#endregion Methods

		#region Commands Generated

		public override void Cleanup()
		{
			// Drops the commands, cleans up the child view models it owns, and clears the header
			// before the base cleanup runs.
			_navigateVesselCommand = null;
			_postAccountCommand = null;

			if (_invoiceList != null)
			{
				_invoiceList.Cleanup();
				_invoiceList = null;
			}

			if (_stampDetails != null)
			{
				_stampDetails.Cleanup();
				_stampDetails = null;
			}

			if (_clientHeaderDetails != null)
			{
				_clientHeaderDetails = null;
			}

			base.Cleanup();
		}

		#endregion Commands Generated
	}
}
