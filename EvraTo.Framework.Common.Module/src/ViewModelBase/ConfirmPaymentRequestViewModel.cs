/*
 * Exposes a ConfirmPaymentRequest to a bound view as change-notifying properties, one per payment
 * field. Each getter reads straight from Entity. Each setter compares the new value with the
 * stored one; only when they differ does it write the field and call AddConditionalIsDirty, and
 * then it raises PropertyChanged for that property. Entity, the dirty call and the notification
 * all come from BaseEntityWrapper, so edits take effect only once a request is attached. No
 * property reads or changes another, so fields can be set in any order.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.UserRole;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Every field passes through to the wrapped payment request; while Entity is null, reads give
	/// defaults (null, zero, false, DateTime.MinValue) and writes are ignored.
	/// </summary>
	public class ConfirmPaymentRequestViewModel : BaseEntityWrapper<ConfirmPaymentRequest>
	{
		public string PaymentReferenceNumber
		{
			get
			{
				// With no request attached this returns null, which looks the same as a request
				// whose reference number was never filled in.
				return this.Entity != null ? this.Entity.PaymentReferenceNumber : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// Strings compare by ordinal value, so "ab" and "AB" differ, and two separate
					// string instances with the same text count as equal and cause no write.
					if (!object.Equals(this.Entity.PaymentReferenceNumber, value))
					{
						this.Entity.PaymentReferenceNumber = value;
						// The field is written before the dirty call, so anything that call
						// inspects already sees the new value.
						this.AddConditionalIsDirty();
					}
					// The property name comes from a lambda rather than a string literal, so
					// renaming the property keeps this notification in step.
					this.RaisePropertyChanged(() => this.PaymentReferenceNumber);
				}
			}
		}
		public bool IsRemittanceAdviceEmailRequested
		{
			get
			{
				// A checkbox bound here shows unchecked both for a request with the flag off and
				// for no request at all.
				return this.Entity != null ? this.Entity.IsRemittanceAdviceEmailRequested : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsRemittanceAdviceEmailRequested, value))
					{
						this.Entity.IsRemittanceAdviceEmailRequested = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsRemittanceAdviceEmailRequested);
				}
			}
		}
		public System.DateTime PaymentDate
		{
			get
			{
				// With no request attached this returns DateTime.MinValue, which a date picker
				// would show as a real date.
				return this.Entity != null ? this.Entity.PaymentDate : default(System.DateTime);
			}
			set
			{
				if (this.Entity != null)
				{
					// The comparison includes the time of day, so moving only the time on the same
					// day still counts as a change and marks the request dirty.
					if (!object.Equals(this.Entity.PaymentDate, value))
					{
						this.Entity.PaymentDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PaymentDate);
				}
			}
		}
		public string ReportIdentifier
		{
			get
			{
				return this.Entity != null ? this.Entity.ReportIdentifier : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ReportIdentifier, value))
					{
						this.Entity.ReportIdentifier = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ReportIdentifier);
				}
			}
		}
		public string PaymentType
		{
			get
			{
				// The payment type is free text here; no list of allowed values is checked before
				// it is stored.
				return this.Entity != null ? this.Entity.PaymentType : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PaymentType, value))
					{
						this.Entity.PaymentType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PaymentType);
				}
			}
		}
		public string PayRunNumber
		{
			get
			{
				// The pay run number is held as a string, so "007" and "7" are different values
				// and a switch between them is a change.
				return this.Entity != null ? this.Entity.PayRunNumber : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PayRunNumber, value))
					{
						this.Entity.PayRunNumber = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PayRunNumber);
				}
			}
		}
		public decimal PaymentAmount
		{
			get
			{
				// Zero is returned with no request attached, the same as a genuine zero payment.
				return this.Entity != null ? this.Entity.PaymentAmount : default(decimal);
			}
			set
			{
				if (this.Entity != null)
				{
					// Decimal equality ignores scale, so 100.0 and 100.00 are equal; entering the
					// same amount with extra zeros neither writes it nor marks the request dirty.
					if (!object.Equals(this.Entity.PaymentAmount, value))
					{
						this.Entity.PaymentAmount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PaymentAmount);
				}
			}
		}
		/// <summary>
		/// The discounted amount is stored separately from the payment amount; nothing here
		/// calculates one from the other.
		/// </summary>
		public decimal DiscountedPaymentAmount
		{
			get
			{
				return this.Entity != null ? this.Entity.DiscountedPaymentAmount : default(decimal);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DiscountedPaymentAmount, value))
					{
						this.Entity.DiscountedPaymentAmount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DiscountedPaymentAmount);
				}
			}
		}
		/// <summary>
		/// The bank amount is kept apart from the payment amount and is not converted here, even
		/// though BankCurrency and InvoiceCurrency can differ.
		/// </summary>
		public decimal BankAmount
		{
			get
			{
				return this.Entity != null ? this.Entity.BankAmount : default(decimal);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.BankAmount, value))
					{
						this.Entity.BankAmount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.BankAmount);
				}
			}
		}
		public decimal DiscountedBankAmount
		{
			get
			{
				// This is a separate stored value; it is not derived from BankAmount or
				// DiscountedPaymentAmount.
				return this.Entity != null ? this.Entity.DiscountedBankAmount : default(decimal);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DiscountedBankAmount, value))
					{
						this.Entity.DiscountedBankAmount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DiscountedBankAmount);
				}
			}
		}
		public string DiscountAccountNo
		{
			get
			{
				return this.Entity != null ? this.Entity.DiscountAccountNo : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// Account numbers compare as exact strings, so added spaces or dashes make a
					// new value that is written and marks the request dirty.
					if (!object.Equals(this.Entity.DiscountAccountNo, value))
					{
						this.Entity.DiscountAccountNo = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DiscountAccountNo);
				}
			}
		}
		public string DiscountAccountCurrency
		{
			get
			{
				return this.Entity != null ? this.Entity.DiscountAccountCurrency : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// This currency is stored independently of BankCurrency and InvoiceCurrency;
					// nothing here keeps the three in agreement.
					if (!object.Equals(this.Entity.DiscountAccountCurrency, value))
					{
						this.Entity.DiscountAccountCurrency = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DiscountAccountCurrency);
				}
			}
		}
		public string BankCurrency
		{
			get
			{
				return this.Entity != null ? this.Entity.BankCurrency : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// Currency codes are compared as exact strings, so a change in letter case
					// counts as a change.
					if (!object.Equals(this.Entity.BankCurrency, value))
					{
						this.Entity.BankCurrency = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.BankCurrency);
				}
			}
		}
		public string BankAccountNo
		{
			get
			{
				return this.Entity != null ? this.Entity.BankAccountNo : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.BankAccountNo, value))
					{
						this.Entity.BankAccountNo = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.BankAccountNo);
				}
			}
		}
		/// <summary>
		/// Without a request attached, this reads as 0, the same as a real group reference of 0.
		/// </summary>
		public int GroupRefNo
		{
			get
			{
				return this.Entity != null ? this.Entity.GroupRefNo : default(int);
			}
			set
			{
				if (this.Entity != null)
				{
					// Boxed ints compare by value, so setting the current number again changes
					// nothing but still raises the notification below.
					if (!object.Equals(this.Entity.GroupRefNo, value))
					{
						this.Entity.GroupRefNo = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.GroupRefNo);
				}
			}
		}
		public string PayeeId
		{
			get
			{
				// A null or empty payee id is accepted as is; no format is checked.
				return this.Entity != null ? this.Entity.PayeeId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PayeeId, value))
					{
						this.Entity.PayeeId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PayeeId);
				}
			}
		}
		public string CoyId
		{
			get
			{
				// A null or empty company id is accepted as is; no format is checked.
				return this.Entity != null ? this.Entity.CoyId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CoyId);
				}
			}
		}
		public string InvoiceCurrency
		{
			get
			{
				// Nothing here requires the invoice currency to match BankCurrency; the two are
				// set and tracked on their own.
				return this.Entity != null ? this.Entity.InvoiceCurrency : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.InvoiceCurrency, value))
					{
						this.Entity.InvoiceCurrency = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InvoiceCurrency);
				}
			}
		}
		public System.Nullable<System.DateTime> DateStateChange
		{
			get
			{
				// With no request attached this also reads as null, so a view cannot tell a
				// missing request from one with no recorded state change.
				return this.Entity != null ? this.Entity.DateStateChange : default(System.Nullable<System.DateTime>);
			}
			set
			{
				if (this.Entity != null)
				{
					// A null date means no state change has been recorded; moving from null to a
					// date, or back to null, counts as a change.
					if (!object.Equals(this.Entity.DateStateChange, value))
					{
						this.Entity.DateStateChange = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DateStateChange);
				}
			}
		}
		/// <summary>
		/// This count is stored as given and is not checked against any invoice list.
		/// </summary>
		public int InvoiceCount
		{
			get
			{
				return this.Entity != null ? this.Entity.InvoiceCount : default(int);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.InvoiceCount, value))
					{
						this.Entity.InvoiceCount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InvoiceCount);
				}
			}
		}
		public string InhKidNumber
		{
			get
			{
				return this.Entity != null ? this.Entity.InhKidNumber : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// Compared as an exact string like the other text fields; no length or
					// check-digit rule is applied here.
					if (!object.Equals(this.Entity.InhKidNumber, value))
					{
						this.Entity.InhKidNumber = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InhKidNumber);
				}
			}
		}
		public string PaymentDesc
		{
			get
			{
				return this.Entity != null ? this.Entity.PaymentDesc : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// Free-text description; clearing it to null from a non-null value counts as a
					// change.
					if (!object.Equals(this.Entity.PaymentDesc, value))
					{
						this.Entity.PaymentDesc = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PaymentDesc);
				}
			}
		}
		/// <summary>
		/// This flag is tracked for changes like any other field; nothing here recalculates amounts
		/// when it is toggled.
		/// </summary>
		public bool IsAccountingCompanyRateApplicable
		{
			get
			{
				return this.Entity != null ? this.Entity.IsAccountingCompanyRateApplicable : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsAccountingCompanyRateApplicable, value))
					{
						this.Entity.IsAccountingCompanyRateApplicable = value;
						this.AddConditionalIsDirty();
					}
					// Notification fires even when the flag was already at this value, so bound
					// controls refresh on every set.
					this.RaisePropertyChanged(() => this.IsAccountingCompanyRateApplicable);
				}
			}
		}
	}
}
