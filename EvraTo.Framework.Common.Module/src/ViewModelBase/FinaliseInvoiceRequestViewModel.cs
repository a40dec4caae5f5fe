using System;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class FinaliseInvoiceRequestViewModel : BaseEntityWrapper<FinaliseInvoiceRequest>
	{
		#region AccountingCompanyId

		/// <summary>
		/// Gets or sets the value of the field AccountingCompanyId.
		/// </summary>
		public string AccountingCompanyId
		{
			// With no entity, the getter returns null and the setter ignores the assignment
			// without raising any notification.
			get { return Entity == null ? null : Entity.AccountingCompanyId; }
			set
			{
				// Returning early keeps a detached view model from raising PropertyChanged or
				// touching dirty state.
				if (Entity == null) return;
				if (!Equals(Entity.AccountingCompanyId, value))
				{
					Entity.AccountingCompanyId = value;
					// Dirty marking happens only inside the inequality check, so assigning the
					// current value again never marks the screen as unsaved.
					AddConditionalIsDirty();
				}
				// Raised even when nothing changed, so bindings re-read the value. This matters
				// when a hook has rewritten the typed input.
				RaisePropertyChanged(() => AccountingCompanyId);
			}
		}

		#endregion

		#region PayRunNumber

		/// <summary>
		/// Gets or sets the value of the field PayRunNumber.
		/// </summary>
		public string PayRunNumber
		{
			get { return Entity == null ? null : Entity.PayRunNumber; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.PayRunNumber, value))
				{
					Entity.PayRunNumber = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PayRunNumber);
			}
		}

		#endregion

		#region InvoicePaidDate

		partial void OnInvoicePaidDateChanging(ref DateTime? value);
		partial void OnInvoicePaidDateChanged();
		
		/// <summary>
		/// Gets or sets the value of the field InvoicePaidDate.
		/// </summary>
		public DateTime? InvoicePaidDate
		{
			get { return Entity == null ? null : Entity.InvoicePaidDate; }
			set
			{
				if (Entity == null) return;
				// The partial hook may rewrite the value before the comparison. If no
				// implementation exists, the call is removed and the value is stored as given.
				OnInvoicePaidDateChanging(ref value);
				if (!Equals(Entity.InvoicePaidDate, value))
				{
					Entity.InvoicePaidDate = value;
					AddConditionalIsDirty();
					// Runs only on a real change, after AddConditionalIsDirty, so the entity
					// already holds the new date.
					OnInvoicePaidDateChanged();
				}
				RaisePropertyChanged(() => InvoicePaidDate);
			}
		}

		#endregion

		#region CustomerPaidDate

		/// <summary>
		/// Gets or sets the value of the field CustomerPaidDate.
		/// </summary>
		public DateTime? CustomerPaidDate
		{
			get { return Entity == null ? null : Entity.CustomerPaidDate; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.CustomerPaidDate, value))
				{
					Entity.CustomerPaidDate = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CustomerPaidDate);
			}
		}

		#endregion

		#region CompanyId

		/// <summary>
		/// Gets or sets the value of the field CompanyId.
		/// </summary>
		public string CompanyId
		{
			get { return Entity == null ? null : Entity.CompanyId; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.CompanyId, value))
				{
					Entity.CompanyId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CompanyId);
			}
		}

		#endregion

		#region InvoiceCurrencyId

		/// <summary>
		/// Gets or sets the value of the field InvoiceCurrencyId.
		/// </summary>
		public string InvoiceCurrencyId
		{
			get { return Entity == null ? null : Entity.InvoiceCurrencyId; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.InvoiceCurrencyId, value))
				{
					Entity.InvoiceCurrencyId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => InvoiceCurrencyId);
			}
		}

		#endregion

		#region BankAccountNumber

		partial void OnBankAccountNumberChanging(ref string value);
		partial void OnBankAccountNumberChanged();
		
		/// <summary>
		/// Gets or sets the value of the field BankAccountNumber.
		/// </summary>
		public string BankAccountNumber
		{
			get { return Entity == null ? null : Entity.BankAccountNumber; }
			set
			{
				if (Entity == null) return;
				// The hook may normalise the account number before it is compared, so a value that
				// normalises to the stored one counts as no change.
				OnBankAccountNumberChanging(ref value);
				if (!Equals(Entity.BankAccountNumber, value))
				{
					Entity.BankAccountNumber = value;
					AddConditionalIsDirty();
					OnBankAccountNumberChanged();
				}
				RaisePropertyChanged(() => BankAccountNumber);
			}
		}

		#endregion

		#region CustomerBankAccountNumber

		/// <summary>
		/// Gets or sets the value of the field CustomerBankAccountNumber.
		/// </summary>
		public string CustomerBankAccountNumber
		{
			get { return Entity == null ? null : Entity.CustomerBankAccountNumber; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.CustomerBankAccountNumber, value))
				{
					Entity.CustomerBankAccountNumber = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CustomerBankAccountNumber);
			}
		}

		#endregion

		#region ReceivedAmount

		partial void OnReceivedAmountChanged();
		partial void BeforeReceivedAmountChanging(ref decimal? value);
		
		/// <summary>
		/// Gets or sets the value of the field ReceivedAmount.
		/// </summary>
		public decimal? ReceivedAmount
		{
			// The nullable amount reads as null when there is no entity, unlike the Base amounts,
			// which read as zero.
			get { return Entity == null ? null : Entity.ReceivedAmount; }
			set
			{
				if (Entity == null) return;
				// Normalise before comparing. Typing 5.001 over a stored 5.00 then compares equal,
				// leaves the dirty state alone, and the screen is refreshed back to 5.00.
				OnReceivedAmountChanging(ref value);
				if (!Equals(Entity.ReceivedAmount, value))
				{
					Entity.ReceivedAmount = value;
					AddConditionalIsDirty();
					// Fires only when the stored value really changed. The property notification
					// below fires on every assignment, even an unchanged one.
					OnReceivedAmountChanged();
				}
				RaisePropertyChanged(() => ReceivedAmount);
			}
		}

		#endregion

		#region ReceivedAmountBase

		/// <summary>
		/// Gets or sets the value of the field ReceivedAmountBase.
		/// </summary>
		public decimal ReceivedAmountBase
		{
			// A Base amount reads as zero when there is no entity, so a zero shown here does not
			// prove an entity exists.
			get { return Entity == null ? 0 : Entity.ReceivedAmountBase; }
			set
			{
				if (Entity == null) return;
				OnReceivedAmountBaseChanging(ref value);
				if (!Equals(Entity.ReceivedAmountBase, value))
				{
					Entity.ReceivedAmountBase = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ReceivedAmountBase);
			}
		}
		
		/// <summary>
		/// Rounds only values above zero, so null, zero and negative amounts reach the entity
		/// exactly as typed. Math.Round with no mode rounds half to even: 10.125 becomes 10.12 and
		/// 10.135 becomes 10.14.
		/// </summary>
		private void OnReceivedAmountChanging(ref decimal? value)
		{
			if (value != null && value > 0)
			{
				value = Math.Round(value.Value, 2);
			}
			// This runs after rounding, so BeforeReceivedAmountChanging sees the two-decimal value
			// and may still replace it before the equality check in the setter.
			BeforeReceivedAmountChanging(ref value);
		}

		/// <summary>
		/// Non-nullable version of the same rule: positives are rounded to two places, while zero
		/// and negatives pass through unchanged.
		/// </summary>
		private void OnReceivedAmountBaseChanging(ref decimal value)
		{
			if (value > 0)
			{
				value = Math.Round(value, 2);
			}
		}

		#endregion

		#region BankCharges

		partial void OnBankChargesChanged();
		partial void BeforeBankChargesChanging(ref decimal? value);
		
		/// <summary>
		/// Gets or sets the value of the field BankCharges.
		/// </summary>
		public decimal? BankCharges
		{
			get { return Entity == null ? null : Entity.BankCharges; }
			set
			{
				if (Entity == null) return;
				OnBankChargesChanging(ref value);
				if (!Equals(Entity.BankCharges, value))
				{
					Entity.BankCharges = value;
					AddConditionalIsDirty();
					// Called after the entity holds the new value and dirty tracking has run, so a
					// handler reading BankCharges sees the new figure.
					OnBankChargesChanged();
				}
				RaisePropertyChanged(() => BankCharges);
			}
		}

		#endregion

		#region BankChargesBase

		/// <summary>
		/// Gets or sets the value of the field BankChargesBase.
		/// </summary>
		public decimal BankChargesBase
		{
			get { return Entity == null ? 0 : Entity.BankChargesBase; }
			set
			{
				if (Entity == null) return;
				OnBankChargesBaseChanging(ref value);
				if (!Equals(Entity.BankChargesBase, value))
				{
					Entity.BankChargesBase = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => BankChargesBase);
			}
		}
		
		/// <summary>
		/// Same order as the received amount: round positives first, then hand the value to
		/// BeforeBankChargesChanging.
		/// </summary>
		private void OnBankChargesChanging(ref decimal? value)
		{
			if (value != null && value > 0)
			{
				value = Math.Round(value.Value, 2);
			}
			BeforeBankChargesChanging(ref value);
		}

		private void OnBankChargesBaseChanging(ref decimal value)
		{
			if (value > 0)
			{
				value = Math.Round(value, 2);
			}
		}

		#endregion

		#region BankCurrencyID

		partial void OnBankCurrencyIDChanged();
		
		/// <summary>
		/// Gets or sets the value of the field BankCurrencyID.
		/// </summary>
		public string BankCurrencyID
		{
			get { return Entity == null ? null : Entity.BankCurrencyID; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.BankCurrencyID, value))
				{
					Entity.BankCurrencyID = value;
					AddConditionalIsDirty();
					// Only this field and the amount fields expose a Changed hook. Other string
					// fields change silently apart from the notification.
					OnBankCurrencyIDChanged();
				}
				RaisePropertyChanged(() => BankCurrencyID);
			}
		}

		#endregion

		#region ExchangeDifferenceBase

		/// <summary>
		/// Gets or sets the value of the field ExchangeDifferenceBase.
		/// </summary>
		public decimal ExchangeDifferenceBase
		{
			get { return Entity == null ? 0 : Entity.ExchangeDifferenceBase; }
			set
			{
				if (Entity == null) return;
				// The exchange difference may be negative, so it goes through the non-zero
				// rounding rule rather than the positive-only one.
				OnExchangeDifferenceBaseChanging(ref value);
				if (!Equals(Entity.ExchangeDifferenceBase, value))
				{
					Entity.ExchangeDifferenceBase = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ExchangeDifferenceBase);
			}
		}
		
		/// <summary>
		/// Unlike the other Base amounts, this rounds negatives as well, because any non-zero value
		/// is rounded. For example, -3.456 becomes -3.46.
		/// </summary>
		private void OnExchangeDifferenceBaseChanging(ref decimal value)
		{
			if (value != 0)
			{
				value = Math.Round(value, 2);
			}
		}

		#endregion

		#region Remarks

		/// <summary>
		/// Gets or sets the value of the field Remarks.
		/// </summary>
		public string Remarks
		{
			get { return Entity == null ? null : Entity.Remarks; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.Remarks, value))
				{
					Entity.Remarks = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => Remarks);
			}
		}

		#endregion

		#region PayType

		/// <summary>
		/// Gets or sets the value of the field PayType.
		/// </summary>
		public string PayType
		{
			get { return Entity == null ? null : Entity.PayType; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.PayType, value))
				{
					Entity.PayType = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PayType);
			}
		}

		#endregion

		#region PayMethod

		/// <summary>
		/// Gets or sets the value of the field PayMethod.
		/// </summary>
		public string PayMethod
		{
			get { return Entity == null ? null : Entity.PayMethod; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.PayMethod, value))
				{
					Entity.PayMethod = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PayMethod);
			}
		}

		#endregion

		#region PayNoteNumber

		/// <summary>
		/// Gets or sets the value of the field PayNoteNumber.
		/// </summary>
		public string PayNoteNumber
		{
			get { return Entity == null ? null : Entity.PayNoteNumber; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.PayNoteNumber, value))
				{
					Entity.PayNoteNumber = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PayNoteNumber);
			}
		}

		#endregion

		#region InvoiceAmount

		/// <summary>
		/// Gets or sets the value of the field InvoiceAmount.
		/// </summary>
		public decimal InvoiceAmount
		{
			// No rounding hook here, so InvoiceAmount keeps every decimal place it is given.
			get { return Entity == null ? 0 : Entity.InvoiceAmount; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.InvoiceAmount, value))
				{
					Entity.InvoiceAmount = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => InvoiceAmount);
			}
		}

		#endregion

		#region InvoiceAmountBase

		/// <summary>
		/// Gets or sets the value of the field InvoiceAmountBase.
		/// </summary>
		public decimal InvoiceAmountBase
		{
			get { return Entity == null ? 0 : Entity.InvoiceAmountBase; }
			set
			{
				if (Entity == null) return;
				OnInvoiceAmountBaseChanging(ref value);
				if (!Equals(Entity.InvoiceAmountBase, value))
				{
					Entity.InvoiceAmountBase = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => InvoiceAmountBase);
			}
		}
		
		/// <summary>
		/// Positive invoice base amounts are rounded to two places. InvoiceAmount itself has no
		/// changing hook and is stored exactly as given.
		/// </summary>
		private void OnInvoiceAmountBaseChanging(ref decimal value)
		{
			if (value > 0)
			{
				value = Math.Round(value, 2);
			}
		}

		#endregion

		#region IsFetchAccounts

		/// <summary>
		/// Gets or sets the value of the field IsFetchAccounts.
		/// </summary>
		public bool IsFetchAccounts
		{
			// With no entity this reads as false, which cannot be told apart from a stored false.
			get { return Entity == null ? false : Entity.IsFetchAccounts; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.IsFetchAccounts, value))
				{
					Entity.IsFetchAccounts = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => IsFetchAccounts);
			}
		}

		#endregion

		#region WithholdingTax

		partial void OnWithholdingTaxChanged();
		partial void BeforeWithholdingTaxChanging(ref decimal? value);
		
		/// <summary>
		/// Gets or sets the value of the field WithholdingTax.
		/// </summary>
		public decimal? WithholdingTax
		{
			get { return Entity == null ? null : Entity.WithholdingTax; }
			set
			{
				if (Entity == null) return;
				OnWithholdingTaxChanging(ref value);
				if (!Equals(Entity.WithholdingTax, value))
				{
					Entity.WithholdingTax = value;
					AddConditionalIsDirty();
					OnWithholdingTaxChanged();
				}
				RaisePropertyChanged(() => WithholdingTax);
			}
		}

		#endregion

		#region WithholdingTaxBase

		/// <summary>
		/// Gets or sets the value of the field WithholdingTaxBase.
		/// </summary>
		public decimal WithholdingTaxBase
		{
			get { return Entity == null ? 0 : Entity.WithholdingTaxBase; }
			set
			{
				if (Entity == null) return;
				OnWithholdingTaxBaseChanging(ref value);
				if (!Equals(Entity.WithholdingTaxBase, value))
				{
					Entity.WithholdingTaxBase = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => WithholdingTaxBase);
			}
		}
		
		/// <summary>
		/// Same pattern again: positives are rounded to two places before
		/// BeforeWithholdingTaxChanging sees the value, and null passes through untouched.
		/// </summary>
		private void OnWithholdingTaxChanging(ref decimal? value)
		{
			if (value != null && value > 0)
			{
				value = Math.Round(value.Value, 2);
			}
			BeforeWithholdingTaxChanging(ref value);
		}

		private void OnWithholdingTaxBaseChanging(ref decimal value)
		{
			if (value > 0)
			{
				value = Math.Round(value, 2);
			}
		}

		#endregion

		#region Reference

		/// <summary>
		/// Gets or sets the value of the field Reference.
		/// </summary>
		public string Reference
		{
			get { return Entity == null ? null : Entity.Reference; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.Reference, value))
				{
					Entity.Reference = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => Reference);
			}
		}

		#endregion

		#region CustomerId

		/// <summary>
		/// Gets or sets the value of the field CustomerId.
		/// </summary>
		public string CustomerId
		{
			get { return Entity == null ? null : Entity.CustomerId; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.CustomerId, value))
				{
					Entity.CustomerId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CustomerId);
			}
		}

		#endregion

		/// <summary>
		/// The wrapper always starts with a new, empty FinaliseInvoiceRequest. isStartMarkingDirty
		/// is passed straight to the base constructor.
		/// </summary>
		public FinaliseInvoiceRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new FinaliseInvoiceRequest(), context, true, isStartMarkingDirty, true)
		{
			// Called last, after the base constructor has set up the wrapped entity, so
			// initialisation logic can use the properties above.
			OnInitialised();
		}
	}
}
