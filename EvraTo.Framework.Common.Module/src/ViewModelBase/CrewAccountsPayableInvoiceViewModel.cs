/*
 * Wraps a CrewAccountsPayableInvoice entity for display and editing. It exposes the entity's
 * fields as change-notifying properties and derives read-only display values: the crew full name,
 * overdue and aged-day KPI colours, and an account-number summary. Each proxy setter writes
 * through to Entity only when the value differs, marks the wrapper dirty, and raises a
 * notification; all of this happens only while Entity is non-null. The four-argument constructor
 * sets up a selection callback, the posting errors, a callout that loads account lines by voucher,
 * and a permission flag. Two commands use those account lines to open a ledger transaction view,
 * or fetch beneficiary bank details; Cleanup releases these objects before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CrewAccountsPayableInvoiceViewModel : BaseEntityWrapper<CrewAccountsPayableInvoice>
	{
		#region # Define private properties
		/// <summary>
		/// Callback supplied by the four-argument constructor; OnSelectionChanged invokes it and
		/// Cleanup drops it, so it is null when the two-argument constructor was used.
		/// </summary>
		private Action _selectionChanged;
		/// <summary>
		/// Callout created in the four-argument constructor with GetAccountDetailsList as its
		/// loader; Cleanup cleans it up and nulls it.
		/// </summary>
		private CalloutViewModel<CrewAccountsPayableInvoiceViewModel, List<Lookup>> _accountDetails;
		/// <summary>
		/// Replaced each time GetBeneficiaryDetail receives a result; the previous instance is
		/// cleaned up when a new request starts.
		/// </summary>
		private CrewAllotmentBankDetailsViewModel _beneficaiaryDetails;
		private bool _isSelected;
		private bool _isError;
		private List<string> _postingValidationErrorsList;
		/// <summary>
		/// Holds the Permission of a security key read once in the four-argument constructor.
		/// </summary>
		private bool _isNavigateToVesselGeneralLedger;
		#endregion
		#region # Defined commands
		/// <summary>
		/// Both command fields are created lazily by their getters and nulled in Cleanup, so
		/// reading a command after Cleanup builds a fresh one.
		/// </summary>
		private RelayCommand<Lookup> _navigateToAccountTransactionCommand;
		private RelayCommand<string> _getBeneficiaryDetailCommand;
		#endregion

		#region # Proxy Properties

		public string BeneficiaryName
		{
			get { return (Entity != null) ? Entity.BeneficiaryName : null; }
			// Same pattern in every proxy setter: object.Equals decides whether to write, so null
			// and an empty string count as different and mark the wrapper dirty; the notification
			// is raised even when the value is unchanged, but only while Entity exists.
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.BeneficiaryName, value))
					{
						Entity.BeneficiaryName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BeneficiaryName);
				}
			}
		}
		public string CurrencyId
		{
			get { return (Entity != null) ? Entity.CurrencyId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CurrencyId, value))
					{
						Entity.CurrencyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurrencyId);
				}
			}
		}
		/// <summary>
		/// Reads as 0 when no entity is wrapped, the same as a real zero amount.
		/// </summary>
		public decimal Amount
		{
			get { return (Entity != null) ? Entity.Amount : 0; }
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
		public decimal FunctionalAmount
		{
			get { return (Entity != null) ? Entity.FunctionalAmount : 0; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FunctionalAmount, value))
					{
						Entity.FunctionalAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FunctionalAmount);
				}
			}
		}

		/// <summary>
		/// Read directly from Entity by AccountNumberLocal to choose between a single number,
		/// nothing or "&lt;Multiple&gt;".
		/// </summary>
		public int AccountNumberCount
		{
			get { return (Entity != null) ? Entity.AccountNumberCount : default; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountNumberCount, value))
					{
						Entity.AccountNumberCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountNumberCount);
				}
			}
		}

		public string AccountNumber
		{
			get { return (Entity != null) ? Entity.AccountNumber : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountNumber, value))
					{
						Entity.AccountNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountNumber);
				}
			}
		}
		public string VoucherNumber
		{
			get { return (Entity != null) ? Entity.VoucherNumber : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VoucherNumber, value))
					{
						Entity.VoucherNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VoucherNumber);
				}
			}
		}
		/// <summary>
		/// Drives InvoiceAgedDays and therefore AgedDaysStatus and AgedDaysDescription, none of
		/// which get a notification from this setter.
		/// </summary>
		public DateTime? SupplierDate
		{
			get { return Entity?.SupplierDate; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SupplierDate, value))
					{
						Entity.SupplierDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierDate);
				}
			}
		}
		/// <summary>
		/// Drives OverDueStatus and OverDueStatusDescription; this setter raises a notification for
		/// DueDate only, not for those derived properties.
		/// </summary>
		public DateTime? DueDate
		{
			get { return Entity?.DueDate; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DueDate, value))
					{
						Entity.DueDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DueDate);
				}
			}
		}
		public string JournalType
		{
			get { return (Entity != null) ? Entity.JournalType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.JournalType, value))
					{
						Entity.JournalType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JournalType);
				}
			}
		}
		public string JournalShortDescription
		{
			get { return (Entity != null) ? Entity.JournalShortDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.JournalShortDescription, value))
					{
						Entity.JournalShortDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JournalShortDescription);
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
		public string EnteredBy
		{
			get { return (Entity != null) ? Entity.EnteredBy : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EnteredBy, value))
					{
						Entity.EnteredBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EnteredBy);
				}
			}
		}
		public DateTime? PostedDate
		{
			get { return Entity?.PostedDate; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PostedDate, value))
					{
						Entity.PostedDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PostedDate);
				}
			}
		}
		public string AccountingCompanyID
		{
			get { return (Entity != null) ? Entity.AccountingCompanyID : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountingCompanyID, value))
					{
						Entity.AccountingCompanyID = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyID);
				}
			}
		}
		public string InvoiceHeaderId
		{
			get { return (Entity != null) ? Entity.InvoiceHeaderId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.InvoiceHeaderId, value))
					{
						Entity.InvoiceHeaderId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceHeaderId);
				}
			}
		}
		public string InvoiceNumber
		{
			get { return (Entity != null) ? Entity.InvoiceNumber : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.InvoiceNumber, value))
					{
						Entity.InvoiceNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceNumber);
				}
			}
		}
		public bool? IsRollbackDisabled
		{
			get { return Entity?.IsRollbackDisabled; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsRollbackDisabled, value))
					{
						Entity.IsRollbackDisabled = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsRollbackDisabled);
				}
			}
		}
		public string AstId
		{
			get { return (Entity != null) ? Entity.AstId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AstId, value))
					{
						Entity.AstId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AstId);
				}
			}
		}
		public string Origin
		{
			get { return (Entity != null) ? Entity.Origin : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Origin, value))
					{
						Entity.Origin = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Origin);
				}
			}
		}
		public string PtaId
		{
			get { return (Entity != null) ? Entity.PtaId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PtaId, value))
					{
						Entity.PtaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtaId);
				}
			}
		}
		public string DocumentId
		{
			get { return (Entity != null) ? Entity.DocumentId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DocumentId, value))
					{
						Entity.DocumentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DocumentId);
				}
			}
		}
		public string InhOrder
		{
			get { return (Entity != null) ? Entity.InhOrder : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.InhOrder, value))
					{
						Entity.InhOrder = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InhOrder);
				}
			}
		}
		public string InvoicePaymentMethod
		{
			get { return (Entity != null) ? Entity.InvoicePaymentMethod : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.InvoicePaymentMethod, value))
					{
						Entity.InvoicePaymentMethod = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoicePaymentMethod);
				}
			}
		}
		public string InvoicePaymentType
		{
			get { return (Entity != null) ? Entity.InvoicePaymentType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.InvoicePaymentType, value))
					{
						Entity.InvoicePaymentType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoicePaymentType);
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
					if (!Equals(Entity.InvoiceDate, value))
					{
						Entity.InvoiceDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceDate);
				}
			}
		}
		public string CrewForeName
		{
			get { return (Entity != null) ? Entity.CrewForeName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewForeName, value))
					{
						Entity.CrewForeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewForeName);
				}
			}
		}
		public string CrewMiddleName
		{
			get { return (Entity != null) ? Entity.CrewMiddleName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewMiddleName, value))
					{
						Entity.CrewMiddleName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewMiddleName);
				}
			}
		}
		public string CrewSurname
		{
			get { return (Entity != null) ? Entity.CrewSurname : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewSurname, value))
					{
						Entity.CrewSurname = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewSurname);
				}
			}
		}
		public string DeferReason
		{
			get { return (Entity != null) ? Entity.DeferReason : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DeferReason, value))
					{
						Entity.DeferReason = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DeferReason);
				}
			}
		}
		/// <summary>
		/// Builds "Surname, Forename Middle", skipping blank parts; for example surname "Smith",
		/// forename "Ann" and a null middle name give "Smith, Ann " with a trailing space, because
		/// concatenating null adds nothing.
		/// </summary>
		public string CrewFullName
		{
			get
			{
				return (!string.IsNullOrWhiteSpace(CrewSurname) ? CrewSurname + ", " : string.Empty)
					+ (!string.IsNullOrWhiteSpace(CrewForeName) ? CrewForeName + " " : string.Empty)
					+ CrewMiddleName;
			}
		}
		/// <summary>
		/// Joins the entity's posting errors with newlines; it returns null when there is no entity
		/// or no list, and an empty string for an empty list.
		/// </summary>
		public string ErrorMessages
		{
			get
			{
				if (Entity != null && Entity.PostingValidationErrors != null)
				{
					return string.Join("\n", Entity.PostingValidationErrors);
				}
				return null;
			}
		}
		/// <summary>
		/// Compares date parts only, as days = due date minus today: any negative value is red, 0
		/// up to the global threshold is amber, and anything later or a missing due date gives
		/// default(KPI). With a threshold of 5, a due date in 3 days gives 3 (amber), and yesterday
		/// gives -1 (red).
		/// </summary>
		public KPI OverDueStatus
		{
			get
			{
				if (Entity != null && Entity.DueDate.HasValue)
				{
					if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
					{
						return KPI.KPIAlertRed;
					}
					else if (Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold &&
						Entity.DueDate.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
					{
						return KPI.KPIAmber;
					}
				}
				return default(KPI);
			}
		}
		/// <summary>
		/// Bands InvoiceAgedDays as under 30 green, 30–60 yellow, 61–90 amber, and above 90 red;
		/// since the value is an integer, 60 and 61 leave no gap. For example, 75 days gives amber,
		/// and no entity gives 0, which is green.
		/// </summary>
		public KPI AgedDaysStatus
		{
			get
			{
				if (InvoiceAgedDays < 30)
				{
					return KPI.KPIGreen;
				}
				else if (InvoiceAgedDays >= 30 && InvoiceAgedDays <= 60)
				{
					return KPI.KPIYellow;
				}
				else if (InvoiceAgedDays >= 61 && InvoiceAgedDays <= 90)
				{
					return KPI.KPIAmber;
				}
				else
				{
					return KPI.KPIAlertRed;
				}
			}
		}
		/// <summary>
		/// Text for each AgedDaysStatus band, checked in the same order; any status other than the
		/// first three falls to the "&gt; 90 days" text.
		/// </summary>
		public string AgedDaysDescription
		{
			get
			{
				if (AgedDaysStatus == KPI.KPIGreen)
				{
					return "Aged days < 30 days.";
				}
				else if (AgedDaysStatus == KPI.KPIYellow)
				{
					return "Aged days is in range 30 - 60 days.";
				}
				else if (AgedDaysStatus == KPI.KPIAmber)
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
		/// Passes today minus the due date in days to the message helpers; for example, a due date
		/// two days ago gives 2, while in the amber case the value is zero or negative (a due date
		/// in 3 days gives -3). It dereferences Entity.DueDate only in the red or amber cases, and
		/// OverDueStatus returns those only when Entity and DueDate exist.
		/// </summary>
		public string OverDueStatusDescription
		{
			get
			{
				if (OverDueStatus == KPI.KPIAlertRed)
				{
					return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(Entity.DueDate.Value.Date).Days));
				}
				else if (OverDueStatus == KPI.KPIAmber)
				{
					return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(Entity.DueDate.Value.Date).Days));
				}
				else
					return null;
			}
		}
		/// <summary>
		/// Uppercases the stored code, maps it to an enum member name through EnumsHelper, parses
		/// that name into JournalType and returns its description; Enum.Parse throws if the mapped
		/// name is not a JournalType member.
		/// </summary>
		public string JournalTypeDescription
		{
			get
			{
				if (Entity != null && !string.IsNullOrEmpty(Entity.JournalType))
				{
					return ((JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), Entity.JournalType.ToUpper()))).GetDescription();
				}

				return null;
			}
		}
		/// <summary>
		/// Whole days from the supplier date to today, using date parts only; a supplier date of
		/// today, a future date or no date gives 0. For example, a supplier date ten days ago gives
		/// 10.
		/// </summary>
		public int InvoiceAgedDays
		{
			get
			{
				if ((Entity != null) && Entity.SupplierDate.HasValue && Entity.SupplierDate.Value.Date < DateTime.Now.Date)
				{
					return DateTime.Now.Date.Subtract(Entity.SupplierDate.Value.Date).Days;
				}
				else
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// A count of exactly 1 shows the stored number and 0 shows nothing; any other count,
		/// including a negative one, shows "&lt;Multiple&gt;".
		/// </summary>
		public string AccountNumberLocal
		{
			get
			{
				if (Entity.AccountNumberCount == 1)
				{
					return Entity.AccountNumber;
				}
				else if (Entity.AccountNumberCount == 0)
				{
					return null;
				}
				return "<Multiple>";
			}
		}
		/// <summary>
		/// "Y" when the entity has a non-empty DocumentId, otherwise an empty string;
		/// IsDocumentIdVisible applies the same test but returns "Yes" or "No".
		/// </summary>
		public string IsDocumentId
		{
			get
			{
				if (Entity != null && !(string.IsNullOrEmpty(Entity.DocumentId)))
				{
					return "Y";
				}
				else
				{
					return string.Empty;
				}
			}

		}
		public string IsDocumentIdVisible
		{
			get
			{
				if (Entity != null && !(string.IsNullOrEmpty(Entity.DocumentId)))
				{
					return "Yes";
				}
				else
				{
					return "No";
				}
			}
		}

		public RelayCommand<Lookup> NavigateToAccountTransactionCommand
		{
			get { return _navigateToAccountTransactionCommand ?? (_navigateToAccountTransactionCommand = new RelayCommand<Lookup>(NavigateToAccountsTransaction)); }
		}
		public RelayCommand<string> GetBeneficiaryDetailCommand
		{
			get
			{
				return _getBeneficiaryDetailCommand ?? (_getBeneficiaryDetailCommand = new RelayCommand<string>(GetBeneficiaryDetail));
			}
		}

		#endregion


		#region  # Constructor[s].

		/// <summary>
		/// Base constructor used by the four-argument overload; it sets up no callback, errors,
		/// callout or permission, so those members stay null or false.
		/// </summary>
		public CrewAccountsPayableInvoiceViewModel(CrewAccountsPayableInvoice entity, INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

		/// <summary>
		/// Runs the two-argument constructor first, so Entity is already wrapped before the steps
		/// below.
		/// </summary>
		public CrewAccountsPayableInvoiceViewModel(CrewAccountsPayableInvoice entity, INavigationContext context, Action selectionChangeAction, List<string> postingValidationErrorsList) : this(entity, context)
		{
			//Assigning the posting error names
			PostingValidationErrorsList = postingValidationErrorsList;
			_selectionChanged = selectionChangeAction;
			// OverDueStatus and its description are computed properties with no setters, so the
			// constructor raises their notifications explicitly.
			RaisePropertyChanged(() => OverDueStatus);
			RaisePropertyChanged(() => OverDueStatusDescription);
			// Trims the number on the entity directly, bypassing the InvoiceNumber setter, so this
			// change does not mark the wrapper dirty; the entity must have a non-null
			// InvoiceNumber here.
			Entity.InvoiceNumber = Entity.InvoiceNumber.Trim();
			// The callout calls GetAccountDetailsList with this view model when it loads its list.
			AccountDetails = new CalloutViewModel<CrewAccountsPayableInvoiceViewModel, List<Lookup>>(NavigationContext, GetAccountDetailsList);
			// Looks up the key under the "AccountsPayable" module and stores only its Permission
			// flag for bindings.
			IsNavigateToVesselGeneralLedger = VMService.ModuleService.GetSecurityKey("AccountsPayable", "C585D9C3-5ADE-42DE-B8CE-9672B4C03217").Permission;
		}
		#endregion
		#region  # Private methods.		

		/// <summary>
		/// Returns null unless the param view model has both an accounting company and a voucher
		/// number. Otherwise it fetches the account lookups for that voucher and stamps the voucher
		/// number into each LongDescription, which NavigateToAccountsTransaction later sends as
		/// "VoucherNumber".
		/// </summary>
		private async System.Threading.Tasks.Task<List<Lookup>> GetAccountDetailsList(CrewAccountsPayableInvoiceViewModel param, System.Threading.CancellationToken token)
		{
			List<Lookup> result = null;
			if (param != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyID) && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
			{
				result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyID, param.Entity.VoucherNumber, token);
				result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
			}
			return result;
		}

		/// <summary>
		/// Ignores blank ids. For a real id it marks the view busy and cleans up any previous
		/// beneficiary view model. It then releases the current cancellation token before creating
		/// one for this request.
		/// </summary>
		private async void GetBeneficiaryDetail(string ptaId)
		{
			if (!string.IsNullOrWhiteSpace(ptaId))
			{
				AddIsBusy();
				if (_beneficaiaryDetails != null)
				{
					_beneficaiaryDetails.Cleanup();
				}
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();
				CrewAllotmentBankDetails result = null;
				try
				{
					result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetail(ptaId, token);
				}
				catch (OperationCanceledException)
				{
				}
				RemoveIsBusy();
				if (result != null)
				{
					BeneficaiaryDetails = new CrewAllotmentBankDetailsViewModel(result, NavigationContext, false);
				}
			}
		}

		/// <summary>
		/// Requires a lookup with a non-empty Identifier, such as one produced by
		/// GetAccountDetailsList. The account number comes from Identifier and the voucher from
		/// LongDescription. The company and posted date come from this invoice, Description comes
		/// from the lookup, and IsFromAP is always true.
		/// </summary>
		private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
		{
			if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !String.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
			{
				Dictionary<string, object> parameters = new Dictionary<string, object>
				    {
				    { "AccountNumber", selectedInvoiceDetails.Identifier},
						{ "CoyId", Entity.AccountingCompanyID },
					    { "VoucherNumber", selectedInvoiceDetails.LongDescription },
				        { "IsFromAP", true },
				        { nameof(selectedInvoiceDetails.Description), selectedInvoiceDetails.Description },
						{ nameof(Entity.PostedDate), Entity.PostedDate }
				    };

				VMService.ModuleNavigationService.Ledger.TransactionVesselAccountLedgerNavigation(parameters);
			}
		}

		/// <summary>
		/// Does nothing when no callback was supplied, as with the two-argument constructor.
		/// </summary>
		private void OnSelectionChanged()
		{
			_selectionChanged?.Invoke();
		}
		#endregion

		#region  # Cleanup methods [s].
		/// <summary>
		/// The posting errors list is the same object handed to the constructor, so Clear empties
		/// it for any caller still holding it. After this, the command getters would rebuild
		/// commands, while the callout, details and callback stay null.
		/// </summary>
		public override void Cleanup()
		{
			if (_accountDetails != null)
			{
				_accountDetails.Cleanup();
				_accountDetails = null;
			}
			if (_beneficaiaryDetails != null)
			{
				_beneficaiaryDetails.Cleanup();
				_beneficaiaryDetails = null;
			}
			if (_postingValidationErrorsList != null)
			{
				_postingValidationErrorsList.Clear();
				_postingValidationErrorsList = null;
			}

			_navigateToAccountTransactionCommand = null;
			_getBeneficiaryDetailCommand = null;
			_selectionChanged = null;
			base.Cleanup();
		}
		#endregion

        /// <summary>
        /// Plain holder for the callout; the setter always notifies and does not mark the wrapper
        /// dirty.
        /// </summary>
        public CalloutViewModel<CrewAccountsPayableInvoiceViewModel, List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set
            {
                _accountDetails = value;
                RaisePropertyChanged(() => AccountDetails);
            }
        }

        public CrewAllotmentBankDetailsViewModel BeneficaiaryDetails
        {
            get { return _beneficaiaryDetails; }
            set
            {
                _beneficaiaryDetails = value;
                RaisePropertyChanged(() => BeneficaiaryDetails);
            }
        }

        /// <summary>
        /// Keeps the reference it is given rather than a copy; Cleanup clears and drops that same
        /// list.
        /// </summary>
        public List<string> PostingValidationErrorsList
        {
            get { return _postingValidationErrorsList; }
            set
            {
                _postingValidationErrorsList = value;
                RaisePropertyChanged(() => PostingValidationErrorsList);
            }
        }

        public bool IsNavigateToVesselGeneralLedger
        {
            get { return _isNavigateToVesselGeneralLedger; }
            set
            {
                _isNavigateToVesselGeneralLedger = value;
                RaisePropertyChanged(() => IsNavigateToVesselGeneralLedger);
            }
        }
	}
}
