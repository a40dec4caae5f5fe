/*
 * Backs the header of an invoice or commitment editing popup. It keeps the header total, the sum
 * of the line amounts and the Balance between them in step, and converts header and line amounts
 * from the invoice currency into USD, euro, base, local and group currency. The constructors hand
 * the entity to the base class and then start InitDetails, which builds the line collection, loads
 * company-specific rates and computes the first Balance. Base-class hooks drive later work: a
 * currency change fetches rates through GetCurrencyRates and rewrites every line, a company change
 * rebuilds the rate helper before fetching rates, and date changes keep the due date and
 * CreditDays consistent. _currencyRates and _accCmpCurrRateHelper feed every conversion, so they
 * must be loaded before totals are recomputed, and Cleanup releases them with the lines and event
 * subscribers.
 */
using DevExpress.Data.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing;
using EvraTo.Framework.Invoicing.Model;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;
namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
	/// <summary>
	/// view model for edit invoice popup
	/// </summary>
	public class EditInvoiceHeaderViewModel : InvoiceHeaderEntityDetailViewModel
	{
		#region #Fields

		/// <summary>
		/// True when the source type is Commitment; it switches validation messages and relaxes the
		/// reference and description rules.
		/// </summary>
		private bool _isForCommitment;
		/// <summary>
		/// Sum of the line amounts in invoice currency, rounded to 2 places after line edits;
		/// Balance is InhTotalCurr minus this value, and OnInvoiceHeaderAmountChanged treats null
		/// as 0.
		/// </summary>
		private decimal? _newTotalDetailAfterChanges;
		private decimal? _balance;
		private decimal? _recharge;
		/// <summary>
		/// Backing field for CreditDays, written directly where the setter's due-date recalculation
		/// must not run.
		/// </summary>
		private int? _creditDays;
		/// <summary>
		/// Rates keyed by currency code, filled by GetCurrencyRates and null when the last request
		/// gave no complete set; each code read from it by the conversions is one of the codes
		/// requested there.
		/// </summary>
		private Dictionary<string, float?> _currencyRates;
		/// <summary>
		/// Shown by the InhSupInv rule in place of the standard missing-reference text; it is
		/// consulted only when InhSupInv is blank.
		/// </summary>
		private string _duplicateInvoiceMessage;
		private bool _isSaveAsDraft;
		/// <summary>
		/// Origin of the invoice; the Advance source gets special handling in AfterCurIdChanged.
		/// </summary>
		private AwaitingApprovalInvoiceTypeEnum _invoiceSourceType;
		/// <summary>
		/// Set through SetOnCurrencyChangedAction and run instead of the normal recalculation when
		/// an advance invoice with voucher-linked lines changes currency.
		/// </summary>
		private Action _onCurrencyChange;
		/// <summary>
		/// Set only by the constructor that takes isForVca; it changes the Balance validation
		/// message and is passed to the line collection.
		/// </summary>
		private bool _isForVca;
		/// <summary>
		/// Company-specific rate source; when it reports its rates as applicable and has a rate for
		/// the pair, conversions use it instead of the USD-based rates in _currencyRates.
		/// </summary>
		private AccCompanyCurrencyRateHelper _accCmpCurrRateHelper;

		#endregion #Fields

		#region #Input

		public int DefaultCreditDays = 15;
		/// <summary>
		/// Currency forced by AfterCoyIdChanged for a supplier group company of the
		/// transactional-manager company type; null turns that restriction off.
		/// </summary>
		private readonly string _eGroupINVCurrRestriction = null;

		#endregion #Input

		#region #Properties

		#region #Overidden

		/// <summary>
		/// Header total minus line total in invoice currency; zero means the lines add up to the
		/// header.
		/// </summary>
		public decimal? Balance
		{
			get
			{
				return _balance;
			}

			set
			{
				// Set returns true only when the value changed. InhTotalCurr is re-announced
				// because its validation rule reads Balance, so its error state can change when
				// only Balance changes.
				if (Set(() => Balance, ref _balance, value))
				{
					RaisePropertyChanged(() => InhTotalCurr);
				}
			}
		}

		#endregion #Overidden

		public decimal? Recharge
        {
			get
			{
				return _recharge;
			}

			set
			{
				Set(() => Recharge, ref _recharge, value);
			}
		}

		/// <summary>
		/// Created once by InitDetails and set to null by Cleanup; members such as
		/// BeforeCurIdChanging and AfterCurIdChanged read it directly and rely on InitDetails
		/// having run.
		/// </summary>
		public LineDetailsCollectionViewModel InvoiceDetails
		{
			get;
			private set;
		}

		/// <summary>
		/// It controls the Settlement Date value
		/// </summary>
		public int? CreditDays
		{
			get { return _creditDays; }
			// A non-null value acts only when it differs from the stored one and a supplier
			// invoice date exists: 30 days on invoice date D sets the due date to D plus 30 days,
			// while a negative value clears both CreditDays and the due date. A null value is
			// applied only to a new invoice (empty InhId) or a dirty context; otherwise it is
			// ignored and the old value stays.
			set
			{
				//if the credit days is not null
				if (value != null)
				{
					//invoice date supplier has changed
					if (Set(ref _creditDays, value, "CreditDays") && value.HasValue && InhDateSupInv != null)
					{
						//can't be negative. So if credit days are negative, remove the value.
						if (value.Value < 0)
						{
							// The field is written directly so the setter does not run again; the
							// notification makes the bound control drop the negative entry.
							_creditDays = null;
							RaisePropertyChanged(() => CreditDays);
							InhDateSupPay = null;
						}
						else
						{
							// The cast cannot fail because the enclosing condition checked
							// InhDateSupInv for null.
							InhDateSupPay = (DateTime)InhDateSupInv + TimeSpan.FromDays(value.Value);
						}
					}
				}

				//if the credit days is null and the amount is in create /dirty mode
				else
				{
					if (string.IsNullOrEmpty(InhId) || NavigationContext.IsDirty)
					{
						_creditDays = null;
						RaisePropertyChanged(() => CreditDays);
						InhDateSupPay = null;
					}
				}
			}
		}

		public DateTime? SelectableEndDueDate
		{
			get
			{
				// Latest due date the picker offers: 547 days after the supplier invoice date, or
				// null when that date is empty; AfterInhDateSupInvChanged re-announces it.
				if(this.InhDateSupInv != null)
					return InhDateSupInv.Value.AddDays(547);
				else
					return null;
			}
		}

		public bool IsInvoiceCreatedOutsideInvoiceApproval
		{
			get
			{
				// True for any Attribute other than SendForApprovalOT; AfterCreation sets
				// SendForApprovalOT on new headers, so those start as false.
				return Attribute != (int)InvHeaderAttribute.SendForApprovalOT;
			}
		}

		public bool IsCurrencyAvailable
		{
			get
			{
				// A currency can be picked only when Attribute is SendForApprovalOT and CmpId is
				// set. The exception is a supplier group company whose accounting company has the
				// transactional-manager type, where AfterCoyIdChanged picks the currency instead.
				// The CurId rule asks for a currency only while this returns true.
				if (!IsInvoiceCreatedOutsideInvoiceApproval && !string.IsNullOrWhiteSpace(CmpId))
				{
					if (Acccompany != null && Acccompany.CoyCoyType == AccountingCompanyType.EvraTo_TransactionalManager && IsSupplierEgroupCompany == true)
					{
						return false;
					}

					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool CanEditMatchingInvoice
		{
			get
			{
				// Depends only on an accounting company being loaded; it is re-announced after
				// initialisation and on every CoyId change.
				return Acccompany != null;
			}
		}

		public Dictionary<string, float?> CurrencyRates
		{
			get
			{
				return _currencyRates;
			}
		}

		public bool IsSupplierEgroupCompany { get; set; }

		/// <summary>
		/// AfterCoyIdChanged searches this list for the restricted currency, so it must be filled
		/// before a company is chosen in that case.
		/// </summary>
		public IEnumerable<string> AvailableCurrencies { get; set; }

		/// <summary>
		/// the duplicate invoice message
		/// </summary>
		public string DuplicateInvoiceMessage
		{
			get
			{
				return _duplicateInvoiceMessage;
			}

			set
			{
				Set(() => DuplicateInvoiceMessage, ref _duplicateInvoiceMessage, value);
			}
		}

		public bool IsSaveAsDraft
		{
			get
			{
				return _isSaveAsDraft;
			}

			set
			{
				Set(() => IsSaveAsDraft, ref _isSaveAsDraft, value);
			}
		}

		/// <summary>
		/// Currency in force before the last change, recorded by BeforeCurIdChanging only when
		/// lines carry advance vouchers, and null otherwise.
		/// </summary>
		public string PreviousCurrencySelection { get; set; }

		/// <summary>
		/// Raised at the start of every currency recalculation; Cleanup drops all subscribers.
		/// </summary>
		public event EventHandler OnCurrencySelection;

		/// <summary>
		/// Raised on every accounting company change, before rates are reloaded.
		/// </summary>
		public event EventHandler OnAccountingCompanySelection;

		#endregion #Properties

		#region #Constructor

		/// <summary>
		/// initialize view model
		/// </summary>
		/// <param name="entity">the invoice</param>
		/// <param name="context">the navigation context</param>
		/// <param name="isQuickAccountAllocation">whether the dialog is quick account allocaion</param>
		/// <param name="raiseDialogCommandChanges">the method which will be call when save and create buttons should be raised when value changes</param>
		/// <param name="coyType">invoicing company type</param>
		public EditInvoiceHeaderViewModel(
			InvoiceHeaderEntityDetail entity,
			INavigationContext context,
			bool isQuickAccountAllocation,
			Action raiseDialogCommandChanges,
			AccountingCompanyType coyType,
			bool isCopyCreditNote,
			string eGroupINVCurrRestriction,
            AwaitingApprovalInvoiceTypeEnum invoiceSourceType,
			bool isMultiInvoiceNonPo)
			: base(entity, context, false)
		{
			// Commitment sources get their own validation messages and looser reference and
			// description rules.
			_isForCommitment = invoiceSourceType == AwaitingApprovalInvoiceTypeEnum.Commitment;
			_invoiceSourceType = invoiceSourceType;

			_eGroupINVCurrRestriction = eGroupINVCurrRestriction;

			// A copy into a credit note flips every header total to negative, so InhTotalCurr
			// 250.00 becomes -250.00; null totals stay null because multiplying a null nullable
			// decimal yields null.
			if (isCopyCreditNote)
			{
				int baseValue = -1;
				_newTotalDetailAfterChanges = _newTotalDetailAfterChanges * baseValue;
				InhTotalBase = InhTotalBase * baseValue;
				InhTotalCurr = InhTotalCurr * baseValue;
				InhTotalEuro = InhTotalEuro * baseValue;
				if (InhTotalLocal != null)
				{
					InhTotalLocal = InhTotalLocal * baseValue;
				}
				InhTotalUsd = InhTotalUsd * baseValue;
				if (InhTotalGrpCurr != null)
				{
					InhTotalGrpCurr = InhTotalGrpCurr * baseValue;
				}
			}

			// Runs last so the line collection sees the totals after any sign change; InitDetails
			// is async void, so the constructor returns before rate loading finishes.
			InitDetails(isQuickAccountAllocation, raiseDialogCommandChanges, coyType, isCopyCreditNote, isMultiInvoiceNonPo);
		}

		public EditInvoiceHeaderViewModel(
			InvoiceHeaderEntityDetail entity,
			INavigationContext context,
			bool isQuickAccountAllocation,
			Action raiseDialogCommandChanges,
			AccountingCompanyType coyType,
			bool isCopyCreditNote,
			string eGroupINVCurrRestriction,
			AwaitingApprovalInvoiceTypeEnum invoiceSourceType,
			bool isForVca,
			bool isMultiInvoiceNonPo)
			: base(entity, context, false)
		{
			_isForCommitment = invoiceSourceType == AwaitingApprovalInvoiceTypeEnum.Commitment;
			_invoiceSourceType = invoiceSourceType;

			_eGroupINVCurrRestriction = eGroupINVCurrRestriction;

			// Stored before InitDetails, which hands _isForVca to the line collection.
			_isForVca = isForVca;

			if (isCopyCreditNote)
			{
				int baseValue = -1;
				_newTotalDetailAfterChanges = _newTotalDetailAfterChanges * baseValue;
				InhTotalBase = InhTotalBase * baseValue;
				InhTotalCurr = InhTotalCurr * baseValue;
				InhTotalEuro = InhTotalEuro * baseValue;
				if (InhTotalLocal != null)
				{
					InhTotalLocal = InhTotalLocal * baseValue;
				}
				InhTotalUsd = InhTotalUsd * baseValue;
				if (InhTotalGrpCurr != null)
				{
					InhTotalGrpCurr = InhTotalGrpCurr * baseValue;
				}
			}

			InitDetails(isQuickAccountAllocation, raiseDialogCommandChanges, coyType, isCopyCreditNote, isMultiInvoiceNonPo);
		}

		/// <summary>
		/// initalize data 
		/// </summary>
		/// <param name="context">navigation context</param>
		/// <param name="raiseDialogCommandChanges">the method which will be call when save and create buttons should be raised when value changes</param>
		/// <param name="coyType">accounting company type</param>
		public EditInvoiceHeaderViewModel(
			INavigationContext context,
			Action raiseDialogCommandChanges,
			AccountingCompanyType coyType,
			string eGroupINVCurrRestriction,
			AwaitingApprovalInvoiceTypeEnum invoiceSourceType,
			bool isMultiInvoiceNonPo)
			: base(context, false)
		{
			// Builds a blank header through the entity-less base constructor; InitDetails then
			// runs without quick allocation and without a credit-note copy.
			_isForCommitment = invoiceSourceType == AwaitingApprovalInvoiceTypeEnum.Commitment;
			_invoiceSourceType = invoiceSourceType;

			_eGroupINVCurrRestriction = eGroupINVCurrRestriction;

			InitDetails(false, raiseDialogCommandChanges, coyType, false, isMultiInvoiceNonPo);
		}

		#endregion #Constructor

		#region #Methods

		#region #Overidden

		protected override void AfterInitialised()
		{
			// Seeds the line total from the header total, so Balance starts at zero until
			// InitDetails sums the real lines.
			_newTotalDetailAfterChanges = this.InhTotalCurr;
			// Default credit days come from the company's first payment record, if it has one.
			CompanyPaymentEntityDetail creditDayByCompany = Company?.CompanyPayments.FirstOrDefault();

			int? creditDays = creditDayByCompany?.CopCreditDays;

			// With no due date yet, the invoice date defaults to today and the company credit days
			// derive the due date through the CreditDays setter.
			if (InhDateSupPay == null)
			{
				InhDateSupInv = DateTime.Today.Date;
				CreditDays = creditDays;
			}
			else if (InhDateSupInv != null)
			{
				// Existing dates give the credit days: invoice date D and due date D plus 45 days
				// give 45. Fractional days are dropped by the int cast, and the field is written
				// directly so the setter does not rewrite the due date.
				_creditDays = (int)(InhDateSupPay.Value - (InhDateSupInv.Value)).TotalDays;
				RaisePropertyChanged(() => CreditDays);
			}

			if (this.InhSupInv != null)
			{
				// Trimmed so the stored reference and description carry no surrounding spaces.
				this.InhSupInv = this.InhSupInv.Trim();
			}

			if (this.InhText != null)
			{
				this.InhText = this.InhText.Trim();
			}

			// Rules are registered only here; the DepId rule depends on Attribute at this moment.
			this.AddValidationRule();

			this.RaisePropertyChanged(() => this.IsNew);

			this.RaisePropertyChanged(() => this.CanEditMatchingInvoice);
		}

		/// <summary>
		/// the logic here will execute only once, when the InvoiceDetails are initalised
		/// </summary>
		private async void InitDetails(
			bool isQuickAccountAllocation,
			Action raiseDialogCommandChanges,
			AccountingCompanyType coyType,
			bool isCopyCreditNote,
			bool isMultiInvoiceNonPo)
		{
			// The ChhId handed to the lines comes from the accounting company when one is set,
			// else null.
			string chhId = null;

			if (Acccompany != null)
			{
				chhId = Acccompany.ChhId;
			}

			// Created before the lines so they share this helper instance;
			// setupAccCmpCurrRateHelper later reuses it instead of creating another.
			_accCmpCurrRateHelper = new AccCompanyCurrencyRateHelper(CoyId);

			InvoiceDetails = new LineDetailsCollectionViewModel(
				NavigationContext,
				Entity.InvoiceDetails,
				this,
				OnInvoiceDetailAmountChanged,
				raiseDialogCommandChanges,
				chhId,
				isQuickAccountAllocation,
				coyType,
				isCopyCreditNote,
				_isForVca,
				isMultiInvoiceNonPo,
				_accCmpCurrRateHelper);

			_newTotalDetailAfterChanges = InvoiceDetails.Select(x => x.IndAmountCurr).Sum();

			// Replaces the current cancellation token with a new one used by this rate load;
			// AfterCoyIdChanged later reads the current token through GetCurrentCancellationToken.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			await setupAccCmpCurrRateHelper(CoyId, token);

			// Summed again after the await, once the helper's rates are loaded.
			_newTotalDetailAfterChanges = InvoiceDetails.Select(x => x.IndAmountCurr).Sum();
			Balance = InhTotalCurr - _newTotalDetailAfterChanges;

			// RechargeTotal is rebuilt from zero by adding the invoice-currency amount of each
			// line that has a recharge code; the recovery total sums RecoveryTotal over all lines.
			InvoiceDetails.RechargeTotal = 0.00M;
			InvoiceDetails.RecoveryTotalAmount = InvoiceDetails.Select(x => x.RecoveryTotal).Sum();
			foreach (var detail in InvoiceDetails)
			{
				if (!String.IsNullOrEmpty(detail.IndRechargeCode))
				{
					InvoiceDetails.RechargeTotal = InvoiceDetails.RechargeTotal + detail.IndAmountCurr;
				}
			}

			// Fresh list collecting the lines removed during this edit session.
			Entity.InvoiceDetailsRemovedEntitiesTracker = new List<InvoiceDetailEntityDetail>();
		}

		#endregion #Overidden

		#region #Event Handling
		protected override void AfterInhTotalCurrChanged()
		{
			// Any change to the header amount reruns the balance and the currency conversion.
			OnInvoiceHeaderAmountChanged();
		}

		/// <summary>
		/// when invoice detail amount changes
		/// </summary>
		public void OnInvoiceDetailAmountChanged(CurrencyValues currencyChanges)
		{
			// The line total is updated from the old and new amount of the changed line rather
			// than by summing all lines. Header 100.00 with Balance 20.00 means the lines total
			// 80.00; a line going from 30.00 to 45.00 gives 80.00 - 30.00 + 45.00 = 95.00, so
			// Balance becomes 5.00. A null old amount counts as 0.
			if (currencyChanges != null && currencyChanges.NewOriginalAmount != null)
			{
				decimal differenceBetweenHAmtandCalcuDetlsAftrChange = (InhTotalCurr.GetValueOrDefault() - Balance.GetValueOrDefault())
					- (currencyChanges.OldOriginalAmount.GetValueOrDefault()) + (currencyChanges.NewOriginalAmount.GetValueOrDefault());
				_newTotalDetailAfterChanges = decimal.Round(differenceBetweenHAmtandCalcuDetlsAftrChange, 2);

				Balance = InhTotalCurr.GetValueOrDefault() - _newTotalDetailAfterChanges;
				// BalanceColor is computed, so its change is announced by hand.
				RaisePropertyChanged(() => BalanceColor);
			}

			// Recharge and recovery totals are rebuilt from all lines on every call, even when no
			// amount was passed.
			InvoiceDetails.RechargeTotal = 0.00M;
			foreach (var detail in InvoiceDetails)
			{
				if (!String.IsNullOrEmpty(detail.IndRechargeCode))
				{
					InvoiceDetails.RechargeTotal = InvoiceDetails.RechargeTotal + detail.IndAmountCurr;
				}
			}

			InvoiceDetails.RecoveryTotalAmount = InvoiceDetails.Select(x => x.RecoveryTotal).Sum();
		}

		/// <summary>
		/// called when total amout changes
		/// </summary>
		public void OnInvoiceHeaderAmountChanged()
		{
			// Balance is recomputed with nulls as 0 before any early exit below.
			Balance = InhTotalCurr.GetValueOrDefault() - _newTotalDetailAfterChanges.GetValueOrDefault();
			RaisePropertyChanged(() => BalanceColor);

			if (InhTotalCurr == null)
			{
				// An emptied header amount is reset to zero together with the base total; setting
				// InhTotalCurr here can run this method again through AfterInhTotalCurrChanged.
				InhTotalCurr = decimal.Zero;
				InhTotalBase = decimal.Zero;

				return;
			}

			//Forget about everything if there is no currency and the amount is decimal
			if (CurId == null || Acccompany == null)
			{
				return;
			}

			string usd = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
			string euro = EnumsHelper.GetKeyValue(CurrencyConstants.EURO);

			//get currency rates
			if (_currencyRates != null)
			{
				//get the rate of the selected currency
				float? rateCurrency = _currencyRates[CurId];

				// Rounded to 2 places so every converted total starts from the amount that is
				// stored.
				InhTotalCurr = decimal.Round(Convert.ToDecimal(InhTotalCurr), 2);

				if (rateCurrency != null)
				{
					// Group currency comes from global settings and falls back to USD when unset;
					// it picks one of the two conversion schemes below.
					string grpCurrency = (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)) ? VMService.ModuleService.GlobalSettings.GroupCurrency : usd;

					// total in usd
					if (grpCurrency.ToUpper() == usd.ToUpper())
					{
						// With a USD group currency the rate table holds units of each currency
						// per USD: 150.00 at rate 1.5 gives 100.00 USD. totalUsd keeps this
						// rate-table amount for the fallbacks below, even when the helper supplies
						// InhTotalUsd.
						decimal? totalUsd = InhTotalCurr / decimal.Parse(rateCurrency.ToString(), NumberStyles.Float);
						totalUsd = decimal.Round(totalUsd.Value, 2);

						// use new logic if applicable otherwise use old logic
						if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable && _accCmpCurrRateHelper.CheckIfRateAvailable(CurId, usd, System.DateTime.Now))
						{
							// The helper is used only when it applies to this company and has a
							// rate for the pair today; it rounds to 2 places itself.
							InhTotalUsd = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, usd, System.DateTime.Now, InhTotalCurr, 2);
						}
						else
						{
							InhTotalUsd = InhTotalCurr / decimal.Parse(rateCurrency.ToString(), System.Globalization.NumberStyles.Float);
							InhTotalUsd = decimal.Round(InhTotalUsd.Value, 2);
						}

						//total in euro
						if (rateCurrency != null)
						{
							// use new logic if applicable otherwise use old logic
							if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable)
							{
								if (_accCmpCurrRateHelper.CheckIfRateAvailable(CurId, euro, System.DateTime.Now))
								{
									InhTotalEuro = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, euro, System.DateTime.Now, InhTotalCurr, 2);
								}
								else
								{
									// When the helper applies but has no euro rate, euro comes
									// from the rate-table USD amount: 100.00 USD at a euro rate of
									// 0.9 gives 90.00.
									InhTotalEuro = totalUsd * decimal.Parse(_currencyRates[euro].ToString(), NumberStyles.Float);
									InhTotalEuro = decimal.Round(InhTotalEuro.Value, 2);
								}
							}
							else
							{
								// Without the helper, InhTotalUsd here is the rate-table amount,
								// so it serves as the source for euro.
								InhTotalEuro = InhTotalUsd * decimal.Parse(_currencyRates[euro].ToString(), NumberStyles.Float);
								InhTotalEuro = decimal.Round(InhTotalEuro.Value, 2);
							}

							//total in local currency
							if (Acccompany.CoyLocalCurr != null)
							{
								// Local reuses the amount already computed when the local currency
								// is USD, euro or the invoice currency, and converts otherwise; a
								// null local currency leaves InhTotalLocal unchanged.
								if (Acccompany.CoyLocalCurr == usd)
								{
									InhTotalLocal = InhTotalUsd;
								}
								else if (Acccompany.CoyLocalCurr == euro)
								{
									InhTotalLocal = InhTotalEuro;
								}
								else if (Acccompany.CoyLocalCurr == CurId)
								{
									InhTotalLocal = decimal.Round(InhTotalCurr.Value, 2);
								}
								else
								{
									// use new logic if applicable otherwise use old logic
									if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable)
									{
										if (_accCmpCurrRateHelper.CheckIfRateAvailable(CurId, Acccompany.CoyLocalCurr, System.DateTime.Now))
										{
											InhTotalLocal = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, Acccompany.CoyLocalCurr, System.DateTime.Now, InhTotalCurr, 2);
										}
										else
										{
											InhTotalLocal = totalUsd * decimal.Parse(_currencyRates[Acccompany.CoyLocalCurr].ToString(), NumberStyles.Float);
											InhTotalLocal = decimal.Round(InhTotalLocal.Value, 2);
										}
									}
									else
									{
										InhTotalLocal = InhTotalUsd * decimal.Parse(_currencyRates[Acccompany.CoyLocalCurr].ToString(), NumberStyles.Float);
										InhTotalLocal = decimal.Round(InhTotalLocal.Value, 2);
									}
								}
							}

							//total on base currency
							if (Acccompany.CoyCurr == usd)
							{
								// Base follows the same order: USD, euro, invoice currency, then a
								// conversion. This scheme does not write InhTotalGrpCurr, so it
								// keeps its previous value.
								InhTotalBase = InhTotalUsd;
							}
							else if (Acccompany.CoyCurr == euro)
							{
								InhTotalBase = InhTotalEuro;
							}
							else if (Acccompany.CoyCurr == CurId)
							{
								InhTotalBase = decimal.Round(InhTotalCurr.Value, 2);
							}
							else
							{   // use new logic if applicable otherwise use old logic
								if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable)
								{
									if (_accCmpCurrRateHelper.CheckIfRateAvailable(CurId, Acccompany.CoyCurr, System.DateTime.Now))
									{
										InhTotalBase = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, Acccompany.CoyCurr, System.DateTime.Now, InhTotalCurr, 2);
									}
									else
									{
										InhTotalBase = totalUsd * decimal.Parse(_currencyRates[Acccompany.CoyCurr].ToString(), NumberStyles.Float);
										InhTotalBase = decimal.Round(InhTotalBase.Value, 2);
									}
								}
								else
								{
									InhTotalBase = InhTotalUsd * decimal.Parse(_currencyRates[Acccompany.CoyCurr].ToString(), NumberStyles.Float);
									InhTotalBase = decimal.Round(InhTotalBase.Value, 2);
								}
							}
						}
					}
					else
					{
						//total in usd
						if (CurId != usd)
						{
							// With any other group currency each target uses the ratio of rates:
							// 200.00 at a source rate of 1.8 and a target rate of 0.9 gives 200.00
							// × 0.9 / 1.8 = 100.00. The company helper is not consulted in this
							// scheme.
							InhTotalUsd = InhTotalCurr * (decimal.Parse(_currencyRates[usd].ToString(), NumberStyles.Float) / decimal.Parse(rateCurrency.ToString(), NumberStyles.Float));
							InhTotalUsd = decimal.Round(InhTotalUsd.Value, 2);
						}
						else
						{
							// No rounding needed; the invoice amount was rounded above.
							InhTotalUsd = InhTotalCurr;
						}

						//total in euro
						if (CurId != euro)
						{
							InhTotalEuro = InhTotalCurr * (decimal.Parse(_currencyRates[euro].ToString(), NumberStyles.Float) / decimal.Parse(rateCurrency.ToString(), NumberStyles.Float));
							InhTotalEuro = decimal.Round(InhTotalEuro.Value, 2);
						}
						else
						{
							InhTotalEuro = InhTotalCurr;
						}

						//total on base currency
						if (Acccompany.CoyCurr == usd)
						{
							// Base reuses the USD, euro or invoice amount when the company
							// currency matches one of them, and converts by rate ratio otherwise.
							InhTotalBase = InhTotalUsd;
						}
						else if (Acccompany.CoyCurr == euro)
						{
							InhTotalBase = InhTotalEuro;
						}
						else if (Acccompany.CoyCurr == CurId)
						{
							InhTotalBase = InhTotalCurr;
						}
						else
						{
							InhTotalBase = InhTotalCurr * (decimal.Parse(_currencyRates[Acccompany.CoyCurr].ToString(), NumberStyles.Float) / decimal.Parse(rateCurrency.ToString(), NumberStyles.Float));
							InhTotalBase = decimal.Round(InhTotalBase.Value, 2);
						}

						//total on local currency
						if (!String.IsNullOrWhiteSpace(Acccompany.CoyLocalCurr))
						{
							// Local adds one more shortcut, copying InhTotalBase when it equals
							// the company currency; a blank local currency leaves InhTotalLocal as
							// it was.
							if (Acccompany.CoyLocalCurr == usd)
							{
								InhTotalLocal = InhTotalUsd;
							}
							else if (Acccompany.CoyLocalCurr == euro)
							{
								InhTotalLocal = InhTotalEuro;
							}
							else if (Acccompany.CoyLocalCurr == CurId)
							{
								InhTotalLocal = InhTotalCurr;
							}
							else if (Acccompany.CoyLocalCurr == Acccompany.CoyCurr)
							{
								InhTotalLocal = InhTotalBase;
							}
							else
							{
								InhTotalLocal = InhTotalCurr * (decimal.Parse(_currencyRates[Acccompany.CoyLocalCurr].ToString(), NumberStyles.Float) / decimal.Parse(rateCurrency.ToString(), NumberStyles.Float));
								InhTotalLocal = decimal.Round(InhTotalLocal.Value, 2);
							}
						}

						//total on group currency (VSAT-1838)
						if (grpCurrency.ToUpper() == CurId.ToUpper())
						{
							// Group-currency matches ignore case and are tried against the
							// invoice, euro, base and local currency before the rate-ratio
							// fallback.
							InhTotalGrpCurr = InhTotalCurr;
						}
						else if (grpCurrency.ToUpper() == euro.ToUpper())
						{
							InhTotalGrpCurr = InhTotalEuro;
						}
						else if (grpCurrency.ToUpper() == Acccompany.CoyCurr.ToUpper())
						{
							InhTotalGrpCurr = InhTotalBase;
						}
						else if (!string.IsNullOrWhiteSpace(Acccompany.CoyLocalCurr) && grpCurrency.ToUpper() == Acccompany.CoyLocalCurr.ToUpper())
						{
							InhTotalGrpCurr = InhTotalLocal;
						}
						else
						{
							InhTotalGrpCurr = InhTotalCurr * (decimal.Parse(_currencyRates[grpCurrency].ToString(), NumberStyles.Float) / decimal.Parse(rateCurrency.ToString(), NumberStyles.Float));
							InhTotalGrpCurr = decimal.Round(InhTotalGrpCurr.Value, 2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces any earlier callback; with null, AfterCurIdChanged neither calls back nor
		/// recalculates for an advance invoice with voucher lines.
		/// </summary>
		public void SetOnCurrencyChangedAction(Action onCurrencyChange)
		{
			_onCurrencyChange = onCurrencyChange;
		}

		/// <summary>
		/// when currency changes
		/// </summary>
		protected override void AfterCurIdChanged()
		{
			// Only advance invoices whose lines carry both an advance voucher number and an
			// advance line id go to the callback, and only on a real change from a non-blank
			// previous currency to a non-blank new one. Every other case recalculates at once.
			if (_invoiceSourceType == AwaitingApprovalInvoiceTypeEnum.Advance)
			{
				bool isWithAdvanceVoucher = InvoiceDetails.Any(x => !string.IsNullOrEmpty(x.AdvanceVoucherNo) && !string.IsNullOrEmpty(x.AdvanceIndId));

				if (isWithAdvanceVoucher && !string.IsNullOrWhiteSpace(PreviousCurrencySelection) && PreviousCurrencySelection != CurId && !string.IsNullOrWhiteSpace(CurId))
				{
					if (_onCurrencyChange != null)
					{
						_onCurrencyChange();
					}
				}
				else
				{
					AfterCurrencySelection();
				}
			}

			else
			{
				AfterCurrencySelection();
			}
		}

		/// <summary>
		/// Fetches rates for the new currency, reconverts the header, then rewrites each line's
		/// converted amounts and replaces the header totals with their sums; async void, so callers
		/// do not wait for it.
		/// </summary>
		private async void AfterCurrencySelection()
		{
			// Subscribers are notified before the early exit, even when no currency or company is
			// set.
			OnCurrencySelection(this, null);
			//Forget about everything if there is no currency or accounting company.
			if (CurId == null || Acccompany == null)
				return;

			//then get the currency rates of this new currency id
			await GetCurrencyRates();

			// Snapshot of the lines taken after the rates arrive; the conversion loop works on
			// this list.
			List<EditInvoiceDetailViewModel> details =InvoiceDetails.ToList();

			// Header conversion runs first; when lines exist, the totals it wrote are replaced
			// below by the line sums.
			OnInvoiceHeaderAmountChanged();
		
			if (!details.Any())
            {
				return;
            }

			string usd = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.CurrencyConstants.USD);
			string euro = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.CurrencyConstants.EURO);

			//get currency rates
			if (_currencyRates != null)
			{
				//get the rate of the selected currency
				float? rateHeaderCurrency = _currencyRates[CurId];

				// Running sums across lines; local and group totals stay null unless a line
				// contributes a value.
				decimal baseTotal = 0M;
				decimal usdTotal = 0M;
				decimal euroTotal = 0M;
				decimal? localTotal = null;
				decimal? grpCurrTotal = null;

				//get the currency of the accounting company
				if (rateHeaderCurrency != null)
				{
					details.ForEach(d =>
					{
						// Every line adopts the header currency.
						d.CurId = CurId;

						string grpCurrency = (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)) ? VMService.ModuleService.GlobalSettings.GroupCurrency : usd;

						//total in usd 
						if (grpCurrency.ToUpper() == usd.ToUpper())
						{
							// A line without an amount is not converted and adds nothing to the totals.
							if (d.IndAmountCurr == null)
							{
								return;
							}

							// use new logic if applicable otherwise use old logic
							if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable && _accCmpCurrRateHelper.CheckIfRateAvailable(CurId, usd, System.DateTime.Now))
							{
								d.IndAmountUsd = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, usd, System.DateTime.Now, d.IndAmountCurr, 2);
							}
							else
							{
								// Same rate-table formula as the header: line amount divided by
								// the header currency's rate gives USD.
								d.IndAmountUsd = d.IndAmountCurr / decimal.Parse(rateHeaderCurrency.ToString(), NumberStyles.Float);
								d.IndAmountUsd = decimal.Round(d.IndAmountUsd.Value, 2);

							}
							//total in euro
							if (rateHeaderCurrency != null)
							{
								// use new logic if applicable otherwise use old logic
								if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable && _accCmpCurrRateHelper.CheckIfRateAvailable(CurId, euro, System.DateTime.Now))
								{
									// Unlike the header, the line fallbacks for euro, local and
									// base multiply IndAmountUsd, which may have come from the
									// helper rather than the rate table.
									d.IndAmountEuro = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, euro, System.DateTime.Now, d.IndAmountCurr, 2);
								}
								else
								{
									d.IndAmountEuro = d.IndAmountUsd * decimal.Parse(_currencyRates[euro].ToString(), System.Globalization.NumberStyles.Float);
									d.IndAmountEuro = decimal.Round(d.IndAmountEuro.Value, 2);
								}

								//total in local
								if (Acccompany.CoyLocalCurr != null)
								{
									if (Acccompany.CoyLocalCurr == usd)
									{
										d.IndAmountLocal = d.IndAmountUsd;
									}
									else if (Acccompany.CoyLocalCurr == euro)
									{
										d.IndAmountLocal = d.IndAmountEuro;
									}
									else if (Acccompany.CoyLocalCurr == CurId)
									{
										d.IndAmountLocal = decimal.Round(d.IndAmountCurr.Value, 2);
									}
									else
									{
										// use new logic if applicable otherwise use old logic
										if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable && _accCmpCurrRateHelper.CheckIfRateAvailable(CurId, Acccompany.CoyLocalCurr, System.DateTime.Now))
										{
											d.IndAmountLocal = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, Acccompany.CoyLocalCurr, System.DateTime.Now, d.IndAmountCurr, 2);
										}
										else
                                        {
											d.IndAmountLocal = d.IndAmountUsd * decimal.Parse(_currencyRates[Acccompany.CoyLocalCurr].ToString(), NumberStyles.Float);
											d.IndAmountLocal = decimal.Round(d.IndAmountLocal.Value, 2);
										}
									}
								}

								//total in bae currency
								if (Acccompany.CoyCurr == usd)
								{
									d.IndAmountBase = d.IndAmountUsd;
								}
								else if (Acccompany.CoyCurr == euro)
								{
									d.IndAmountBase = d.IndAmountEuro;
								}
								else if (Acccompany.CoyCurr == CurId)
								{
									d.IndAmountBase = decimal.Round(d.IndAmountCurr.Value, 2);
								}
								else
                                {
									// use new logic if applicable otherwise use old logic
									if (_accCmpCurrRateHelper != null && _accCmpCurrRateHelper.IsAccCompanyRateApplicable && _accCmpCurrRateHelper.CheckIfRateAvailable(CurId, Acccompany.CoyCurr, System.DateTime.Now))
									{
										d.IndAmountBase = _accCmpCurrRateHelper.ConvertAmountInToCurrency(CurId, Acccompany.CoyCurr, System.DateTime.Now, d.IndAmountCurr, 2);
									}
									else
                                    {
										d.IndAmountBase = d.IndAmountUsd * decimal.Parse(_currencyRates[Acccompany.CoyCurr].ToString(), NumberStyles.Float);
										d.IndAmountBase = decimal.Round(d.IndAmountBase.Value, 2);
									}
								}

								//totals
								baseTotal += (decimal)d.IndAmountBase;
								// Every line that reaches here has base, USD and euro amounts
								// assigned above. This scheme never adds to grpCurrTotal, so
								// InhTotalGrpCurr ends up null after it.
								usdTotal += (decimal)d.IndAmountUsd;
								euroTotal += (decimal)d.IndAmountEuro;
								if (d.IndAmountLocal != null) localTotal = localTotal.GetValueOrDefault() + (decimal)d.IndAmountLocal;
							}
						}
						else
						{
							// A null line amount becomes 0.00 through Convert.ToDecimal, so in
							// this scheme such a line is kept and adds zeros, while the USD scheme
							// skips it.
							d.IndAmountCurr = decimal.Round(Convert.ToDecimal(d.IndAmountCurr), 2);

							//total in base
							if (rateHeaderCurrency != null)
							{
								if (CurId != usd)
								{
									// Rate-ratio conversion as for the header, applied per line.
									d.IndAmountUsd = d.IndAmountCurr * (decimal.Parse(_currencyRates[usd].ToString(), NumberStyles.Float) / decimal.Parse(rateHeaderCurrency.ToString(), NumberStyles.Float));
									d.IndAmountUsd = decimal.Round(d.IndAmountUsd.Value, 2);
								}
								else
								{
									d.IndAmountUsd = d.IndAmountCurr;
								}

								//total in euro
								if (CurId != euro)
								{
									d.IndAmountEuro = d.IndAmountCurr * (decimal.Parse(_currencyRates[euro].ToString(), NumberStyles.Float) / decimal.Parse(rateHeaderCurrency.ToString(), NumberStyles.Float));
									d.IndAmountEuro = decimal.Round(d.IndAmountEuro.Value, 2);
								}
								else
								{
									d.IndAmountEuro = d.IndAmountCurr;
								}

								//total in base currency
								if (Acccompany.CoyCurr == usd)
								{
									d.IndAmountBase = d.IndAmountUsd;
								}
								else if (Acccompany.CoyCurr == euro)
								{
									d.IndAmountBase = d.IndAmountEuro;
								}
								else if (Acccompany.CoyCurr == CurId)
								{
									d.IndAmountBase = d.IndAmountCurr;
								}
								else
								{
									d.IndAmountBase = d.IndAmountCurr * (decimal.Parse(_currencyRates[Acccompany.CoyCurr].ToString(), NumberStyles.Float) / decimal.Parse(rateHeaderCurrency.ToString(), NumberStyles.Float));
									d.IndAmountBase = decimal.Round(d.IndAmountBase.Value, 2);
								}

								//total in local currency
								if (!String.IsNullOrWhiteSpace(Acccompany.CoyLocalCurr))
								{
									if (Acccompany.CoyLocalCurr == usd)
									{
										d.IndAmountLocal = d.IndAmountUsd;
									}
									else if (Acccompany.CoyLocalCurr == euro)
									{
										d.IndAmountLocal = d.IndAmountEuro;
									}
									else if (Acccompany.CoyLocalCurr == CurId)
									{
										d.IndAmountLocal = d.IndAmountCurr;
									}
									else if (Acccompany.CoyLocalCurr == Acccompany.CoyCurr)
									{
										d.IndAmountLocal = d.IndAmountBase;
									}
									else
									{
										d.IndAmountLocal = d.IndAmountCurr * (decimal.Parse(_currencyRates[Acccompany.CoyLocalCurr].ToString(), NumberStyles.Float) / decimal.Parse(rateHeaderCurrency.ToString(), NumberStyles.Float));
										d.IndAmountLocal = decimal.Round(d.IndAmountLocal.Value, 2);
									}
								}

								//total on group currency (VSAT-1838)
								if (grpCurrency.ToUpper() == CurId.ToUpper())
								{
									d.IndAmountGrpCurr = d.IndAmountCurr;
								}
								else if (grpCurrency.ToUpper() == euro.ToUpper())
								{
									d.IndAmountGrpCurr = d.IndAmountEuro;
								}
								else if (grpCurrency.ToUpper() == Acccompany.CoyCurr.ToUpper())
								{
									d.IndAmountGrpCurr = d.IndAmountBase;
								}
								else if (!string.IsNullOrWhiteSpace(Acccompany.CoyLocalCurr) && grpCurrency.ToUpper() == Acccompany.CoyLocalCurr.ToUpper())
								{
									d.IndAmountGrpCurr = d.IndAmountLocal;
								}
								else
								{
									d.IndAmountGrpCurr = d.IndAmountCurr * (decimal.Parse(_currencyRates[grpCurrency].ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(rateHeaderCurrency.ToString(), System.Globalization.NumberStyles.Float));
									d.IndAmountGrpCurr = decimal.Round(d.IndAmountGrpCurr.Value, 2);
								}

								//totals
								baseTotal += (decimal)d.IndAmountBase;
								usdTotal += (decimal)d.IndAmountUsd;
								euroTotal += (decimal)d.IndAmountEuro;
								if (d.IndAmountLocal != null) localTotal = localTotal.GetValueOrDefault() + (decimal)d.IndAmountLocal;
								// Only this scheme accumulates group-currency amounts.
								if (d.IndAmountGrpCurr != null) grpCurrTotal = grpCurrTotal.GetValueOrDefault() + (decimal)d.IndAmountGrpCurr;
							}
						}
					});

					// Header totals become the line sums: lines whose base amounts are 30.00 and
					// 20.00 give InhTotalBase 50.00, whatever OnInvoiceHeaderAmountChanged
					// computed.
					InhTotalBase = baseTotal;
					InhTotalUsd = usdTotal;
					InhTotalEuro = euroTotal;
					InhTotalLocal = localTotal;
					InhTotalGrpCurr = grpCurrTotal;
				}
			}
		}

		/// <summary>
		/// when invoice dates change
		/// </summary>
		protected override void AfterInhDateSupInvChanged()
		{
			if (InhDateSupInv != null && _creditDays != null)
			{
				// Moving the invoice date keeps the credit days and shifts the due date, e.g. 30
				// days after the new date.
				InhDateSupPay = InhDateSupInv.Value.AddDays((int)_creditDays);
			}

			this.RaisePropertyChanged(() => SelectableEndDueDate);
		}

		/// <summary>
		/// when due date changes
		/// </summary>
		protected override void AfterInhDateSupPayChanged()
		{
			if (InhDateSupInv != null && InhDateSupPay != null)
			{
				// The due date feeds back into CreditDays; a due date before the invoice date
				// gives a negative count, which the setter turns into clearing both CreditDays and
				// the due date.
				CreditDays = (int)(InhDateSupPay.Value - (InhDateSupInv.Value)).TotalDays;
			}
		}

		#region #Methods

		/// <summary>
		/// when creating empty entity in constructor add logic here to populate the entity with initial values
		/// </summary>
		protected override void AfterCreation()
		{
			// New headers start with zero totals and Balance, the SendForApprovalOT attribute and
			// the supplier-invoice journal type.
			InhTotalCurr = InhTotalBase = Balance = decimal.Zero;
			Attribute = (int)InvHeaderAttribute.SendForApprovalOT;
			InhJournalType = EnumsHelper.GetKeyValue(JournalType.InvoiceSupplier);
		}

		/// <summary>
		/// when AccountingCompany changes
		/// </summary>
		protected override void AfterCmpIdChanged()
		{
			this.RaisePropertyChanged(() => this.IsCurrencyAvailable);
		}

		/// <summary>
		/// Redoes company-dependent setup on every accounting company change; async void, so the
		/// caller continues while rates load.
		/// </summary>
		protected override async void AfterCoyIdChanged()
		{
			this.RaisePropertyChanged(() => this.CanEditMatchingInvoice);

			OnAccountingCompanySelection(this, null);

			// Uses the current token rather than making a new one.
			await setupAccCmpCurrRateHelper(CoyId, GetCurrentCancellationToken());

			//note: the following order of call is important as converted rates depend on correctly setup _accCmpCurrRateHelper
			await GetCurrencyRates();

			//then refresh the details bindings
			OnInvoiceHeaderAmountChanged();

			this.RaisePropertyChanged(() => this.IsCurrencyAvailable);

			// For a supplier group company of the transactional-manager type the currency is
			// forced to the restricted one when AvailableCurrencies lists it, and becomes null
			// when it does not.
			if (IsSupplierEgroupCompany == true && Acccompany != null && Acccompany.CoyCoyType == AccountingCompanyType.EvraTo_TransactionalManager)
            {
				if (_eGroupINVCurrRestriction != null)
				{
					CurId = AvailableCurrencies.Where(x => x == _eGroupINVCurrRestriction).FirstOrDefault();
				}
            }
		}

		/// <summary>
		/// Runs before CurId takes a new value; value is passed by reference so this method can
		/// undo the change.
		/// </summary>
		protected override void BeforeCurIdChanging(ref string value)
		{
			// The outgoing currency is recorded only when advance-voucher lines exist and the
			// incoming value differs from the last recorded one; otherwise the record is cleared,
			// which makes AfterCurIdChanged skip the callback.
			if (InvoiceDetails.Any(x => !string.IsNullOrEmpty(x.AdvanceVoucherNo) && !string.IsNullOrEmpty(x.AdvanceIndId)) && value != PreviousCurrencySelection)
			{
				PreviousCurrencySelection = CurId;
			}
			else
            {
				PreviousCurrencySelection = null;
            }

			// While the line grid is in edit mode the change is cancelled by putting the current
			// currency back into value.
			if (InvoiceDetails.IsInEditMode && value != CurId)
            {
				value = CurId;
            }
		}

		/// <summary>
		/// it adds the validation rules
		/// </summary>
		private void AddValidationRule()
		{
			// Each rule returns an error text; an empty or null result means no error.
			this.AddPropertyValidation(() => this.CoyId, () =>
			{
				if (string.IsNullOrWhiteSpace(this.CoyId))
				{
					return "Accounting company id is missing";
				}

				return string.Empty;
			});

			this.AddPropertyValidation(() => InhSupInv, () =>
			{
				// Only a blank reference is checked. A duplicate message, if set, replaces the
				// normal text, which follows the journal type: supplier invoice and debit types
				// ask for a supplier reference, disbursement types for a disbursement number, any
				// other type for a credit note number.
				if (string.IsNullOrWhiteSpace(InhSupInv))
				{
					if (!this._isForCommitment)
					{
						if (!string.IsNullOrWhiteSpace(this._duplicateInvoiceMessage))
						{
							return this._duplicateInvoiceMessage;
						}
						else if (InhJournalType == EnumsHelper.GetKeyValue(JournalType.InvoiceSupplier) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.BoiDebit))
						{
							return "Supplier reference number is missing.";
						}
						else if (InhJournalType == EnumsHelper.GetKeyValue(JournalType.Disbursement) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.DisbursementNegative))
						{
							return "Disbursement number is missing.";
						}
						else
						{
							return "Credit note number is missing.";
						}
					}
					else
					{
						// For commitments the reference may stay blank while saving as draft.
						if (!string.IsNullOrWhiteSpace(this._duplicateInvoiceMessage))
						{
							return this._duplicateInvoiceMessage;
						}
						else if (!this.IsSaveAsDraft)
						{
							return "Reference number is missing.";
						}
					}
				}

				return null;

			});

			this.AddPropertyValidation(() => InhDateSupInv, () =>
			{
				if (InhDateSupInv == null)
				{
					// Disbursement types share the supplier-date text; any other type asks for a
					// credit note date.
					if (InhJournalType == EnumsHelper.GetKeyValue(JournalType.InvoiceSupplier) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.BoiDebit))
					{
						return "Supplier date is missing.";
					}
					else if (InhJournalType == EnumsHelper.GetKeyValue(JournalType.Disbursement) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.DisbursementNegative))
					{
						return "Supplier date is missing.";
					}
					else
					{
						return "Credit note date is missing.";
					}
				}
				else
				{
					return null;
				}
			});

			this.AddPropertyValidation(() => InhDateSupPay, () =>
			{
				if (InhDateSupPay == null)
				{
					if (InhJournalType == EnumsHelper.GetKeyValue(JournalType.InvoiceSupplier) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.BoiDebit))
					{
						return "Due date is missing.";
					}
					else
					{
						return "Due date is missing.";
					}
				}
				//if invoice date supplier changes validate settlementdate to ge sure that settlement date is grearter than invoice.
				else if (InhDateSupPay < InhDateSupInv)
				{
					// The text names the supplier date for supplier invoice and debit types and
					// the credit date for all others; with a null invoice date the comparison is
					// false and no error is returned.
					string journalType = (InhJournalType == EnumsHelper.GetKeyValue(JournalType.InvoiceSupplier) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.BoiDebit)) ? "Supplier" : "Credit";
					return string.Format("Due date cannot be less than {0} date.", journalType);
				}
				else
				{
					return null;
				}
			});

			this.AddPropertyValidation(() => CurId, () =>
			{
				if (IsCurrencyAvailable && string.IsNullOrWhiteSpace(CurId))
				{
					return "Invoice currency is missing.";
				}
				return null;
			});

			// Added only if Attribute is SendForApprovalOT when rules are registered; later
			// Attribute changes neither add nor remove it.
			if (!IsInvoiceCreatedOutsideInvoiceApproval)
			{
				this.AddPropertyValidation(() => DepId, () =>
				{
					if (string.IsNullOrWhiteSpace(DepId))
					{
						return "Invoice department is missing.";
					}

					return null;
				});
			}

			this.AddPropertyValidation(() => InhTotalCurr, () =>
			{
				// The header-versus-lines check runs before the sign rules, and the first failure
				// is returned.
				if (InhTotalCurr != null && Balance != null)
				{
					if (Math.Round(Balance.Value,2,MidpointRounding.AwayFromZero) != 0) // VSAT-1869  => Assuming Sum of all Line details Amount Roundup to 2 digits equals to Invoice Header Amount not Eqaul, should throw Alert/Error.
					{
						// The commitment text wins over the _isForVca text when both flags are
						// set.
						if (_isForCommitment)
						{
							return "Please verify that commitment header amount and sum of line details amount is equal.";
						}						
						if (_isForVca)
						{
							return "OBCA transaction will be of zero amount only.";
						}
						else
						{
							return "Please verify that invoice header amount and sum of line details amount is equal.";
						}
					}
					else if (!this._isForCommitment && (this.InhJournalType == EnumsHelper.GetKeyValue(JournalType.CreditNote) || this.InhJournalType == EnumsHelper.GetKeyValue(JournalType.BoiCredit)) && InhTotalCurr.Value >= 0)
					{
						// Credit notes must be strictly negative, so 0.00 also fails; supplier
						// invoices may be zero but not negative, and commitments may be negative
						// but not zero.
						return "Invoice header amount cannot be positive for credit note.";
					}
					else if (!this._isForCommitment && (this.InhJournalType == EnumsHelper.GetKeyValue(JournalType.InvoiceSupplier) || this.InhJournalType == EnumsHelper.GetKeyValue(JournalType.BoiDebit)) && InhTotalCurr.Value < 0)
					{
						return string.Format("{0} header amount cannot be negative.", "Invoice");
					}					
					else if (this._isForCommitment && (InhTotalCurr.HasValue && InhTotalCurr.Value == 0))
                    {
						return "Commitment header amount cannot be zero.";
                    }
				}
				else
				{

					// A missing amount is reported for commitments and invoices, while
					// disbursement types accept it.
					return _isForCommitment ? "Commitment amount is missing." : (InhJournalType == EnumsHelper.GetKeyValue(JournalType.Disbursement) || InhJournalType == EnumsHelper.GetKeyValue(JournalType.DisbursementNegative)) ? null : "Invoice amount is missing.";
				}

				return null;

			});

			this.AddPropertyValidation(() => InhText, () =>
			{
				if (!_isForCommitment && string.IsNullOrWhiteSpace(InhText))
				{
					return "Description is missing.";
				}

				return null;
			});

			this.AddPropertyValidation(() => CreditDays, () =>
			{
				int? days = CreditDays;

				// A null CreditDays does not compare as less than zero, so an empty value passes.
				if (days < 0)
				{
					return "Credit days cannot be negative.";
				}

				return null;

			});

			this.AddPropertyValidation(() => AstId, () =>
			{
				if (_isForCommitment && string.IsNullOrWhiteSpace(AstId))
				{
					return "Commitment type is missing.";
				}

				return null;

			});
		}

		/// <summary>
		/// Gets The currency rates of the currency Id chosen
		/// </summary>
		public async Task GetCurrencyRates()
		{
			//Exit if any of these are null.
			if (CurId == null || Acccompany == null)
			{
				return;
			}

			string usd = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
			string euro = EnumsHelper.GetKeyValue(CurrencyConstants.EURO);
			string localCurrency = Acccompany.CoyLocalCurr;
			string baseCurrency = Acccompany.CoyCurr;
			string grpCurrency = (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)) ? VMService.ModuleService.GlobalSettings.GroupCurrency : usd;

			// Requested codes are euro, USD, base, invoice, local (or base when local is null) and
			// group currency, deduplicated: base EUR, invoice GBP, no local currency and group USD
			// give EUR, USD, GBP.
			List<string> currenciesForRates = new List<string>() { euro, usd, baseCurrency, CurId, localCurrency == null ? baseCurrency : localCurrency, grpCurrency };

			// only get distinct values
			currenciesForRates = currenciesForRates.Distinct().ToList();

			//now obtain proper rates to use for calc - We need rates only on the date of creation and nt on the payment date.
			//for example if a supplier submits an invoice with CurId being SGD and INV date being 3- aug 2016 , we only need the SGD rate on the INV date.
			System.Threading.CancellationToken token = GetCurrentCancellationToken();
			List<CurrencyHistoryDetail> result = new List<CurrencyHistoryDetail>();

			// The busy indicator is cleared in finally, so it also clears when the call throws.
			AddIsBusy();

			try
			{
				// Rates are taken as effective now.
				result = await this.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currenciesForRates, DateTime.Now, token);
			}
			catch (OperationCanceledException)
			{
				//ignored
			}
			finally
			{
				RemoveIsBusy();
			}

			// A cancelled request leaves result as the empty list created above; other exceptions
			// propagate after the busy state is removed.
			if (result != null)
			{
				//if react not match with total currency then return
				if (currenciesForRates.Count != result.Count)
				{
					// Every requested code needs one rate; otherwise the rates are dropped, a
					// warning names the currency and CurId is cleared.
					_currencyRates = null;
					VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("No rates found for currency '{0}'", CurId));
					CurId = null;
					return;
				}

				Dictionary<string, float?> ratesDictionary = result.ToDictionary(c => c.CurId, r => r.CrhRate);

				//then set the new rates for the current invoice id
				if (InvoiceDetails != null && InvoiceDetails.Any())
				{
					// Lines receive the same dictionary before the header keeps it.
					InvoiceDetails.ToList().ForEach(id => id.SetCurrencyRates(ratesDictionary));
				}

				_currencyRates = ratesDictionary;
			}
			else
			{
				_currencyRates = null;
			}
		}

		/// <summary>
		/// used to create new copy of entity when a dis. is copied to a cn
		/// </summary>
		/// <returns></returns>
		public InvoiceHeaderEntityDetail CopyEntityForCreateCreditNote()
		{
			InvoiceHeaderEntityDetail newEntity = this.Entity;

			// The accounting company object is shared with the source, the voucher is cleared, and
			// each line goes through CopyToNewEntity and is added to the new header's
			// InvoiceDetails.
			newEntity = this.Entity.CopyToNewEntity();
			newEntity.Acccompany = this.Entity.Acccompany;
			newEntity.InhVoucher = string.Empty;

			this.Entity.InvoiceDetails.ToList().ForEach(e =>
			{
				InvoiceDetailEntityDetail copyEntity = e.CopyToNewEntity();
				newEntity.InvoiceDetails.Add(copyEntity);
			});

			return newEntity;
		}

		/// <summary>
		/// Sets up acc cmp currency rate helper
		/// </summary>
		/// <param name="coyId">company id</param>
		/// <param name="token">cancellation token</param>
		private async Task setupAccCmpCurrRateHelper(string coyId, System.Threading.CancellationToken token)
		{
			// set up rate helper first as it will required while getting rates
			if (_accCmpCurrRateHelper == null)
			{
				// A new helper is made only when none exists; otherwise the one created by
				// InitDetails is pointed at the new company.
				_accCmpCurrRateHelper = new AccCompanyCurrencyRateHelper(coyId);
			}
			else
			{
				_accCmpCurrRateHelper.setAccCompany(coyId);
			}

			//as acccompany currency rates may be required for other operations get the rates tho this function may never be called and rates may not be required
			if (Acccompany != null)
			{
				// Company-specific rates are loaded against the company currency, and only once
				// the accounting company is known.
				await _accCmpCurrRateHelper.GetAccCompanyRatesIfApplicable(Acccompany.CoyCurr, token);
			}
		}
		/// <summary>
		/// Releases owned objects in order: the lines, the rate dictionary, the helper, then the
		/// event subscribers, before the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			if (this.InvoiceDetails != null)
			{
				this.InvoiceDetails.Cleanup();
				this.InvoiceDetails = null;
			}

			if (_currencyRates != null)
			{
				this._currencyRates.Clear();
				this._currencyRates = null;
			}

			if (_accCmpCurrRateHelper != null)
			{
				_accCmpCurrRateHelper.Cleanup();
				_accCmpCurrRateHelper = null;
			}

			OnCurrencySelection = null;
			OnAccountingCompanySelection = null;

			base.Cleanup();
		}

		#endregion #Methods
		#endregion #Event Handling



		#region #KPI

		public KPI BalanceColor
		{
			get
			{
				// Red whenever Balance is not exactly zero, including null, because a null
				// nullable decimal is unequal to 0; a Balance of 0.001 is red even though the
				// amount rule rounds it to zero and passes.
				if (Balance != 0)
				{
					return KPI.Red;
				}
				else
				{
					return KPI.Green;
				}
			}
		}
		public KPI FunctionalAmountColor
		{
			get
			{
				// Red only for a negative base total; null or zero show green.
				if (this.InhTotalBase.HasValue && this.InhTotalBase.Value < 0)
				{
					return KPI.Red;
				}
				else
				{
					return KPI.Green;
				}
			}
		}
		#endregion
		#endregion #Methods
	}
}
