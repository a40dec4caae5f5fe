/*
 * Exposes a crew allotment bank record to data binding as one read-write property per stored
 * field, covering the beneficiary's bank, account, currency and amount, the wage currency and
 * amount, the bank's address, and invoice and cancellation flags. The class holds no fields of its
 * own: every read and write goes straight to the Entity kept by BaseEntityWrapper, so that object
 * is the only store and edits reach it at once. No setter reads or changes any other property, so
 * assignments can be made in any order. Change tracking is left to the base through
 * AddConditionalIsDirty.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps CrewAllotmentBankDetails with the same setter pattern: no Entity means no change, only
	/// real differences mark the record changed, and a notification is always raised.
	/// </summary>
	public class CrewAllotmentBankDetailsViewModel : BaseEntityWrapper<CrewAllotmentBankDetails>
    {
		/// <summary>
		/// The third and fifth base arguments are fixed at false and true, and only
		/// isStartMarkingDirty comes from the caller. If Entity is null, every string and decimal
		/// reads as null, every bool as false and InvoiceStatus as 0, and all assignments are
		/// dropped.
		/// </summary>
		public CrewAllotmentBankDetailsViewModel(CrewAllotmentBankDetails entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

        public string Pta_ID
        {
            // With no Entity this returns null, the same as a stored null, so a binding cannot
            // tell an unloaded record from an empty field.
            get => Entity?.Pta_ID;
            set
            {
                if (Entity != null)
                {
                    // String Equals is ordinal and case-sensitive, so changing "ab" to "AB" counts
                    // as a change. Going from null to "" also counts, so clearing a text box that
                    // was never filled can mark the record dirty.
                    if (!Equals(Entity.Pta_ID, value))
                    {
                        // The value is written only when it differs, so assigning the current
                        // value again leaves the record's change state as it was.
                        Entity.Pta_ID = value;
                        AddConditionalIsDirty();
                    }
                    // This call is inside the Entity check, so a wrapper without an Entity never
                    // raises it, even for a new value.
                    RaisePropertyChanged(() => Pta_ID);
                }
            }
        }

        /// <summary>
        /// Without an Entity this reads as false, and a set is ignored without any notification.
        /// </summary>
        public bool PtaCancelled
        {
            get => Entity != null && Entity.PtaCancelled;
            set
            {
                if (Entity != null)
                {
                    // Equals(bool, bool) boxes both values but gives the same answer as a plain
                    // comparison, so true to true never marks the record dirty.
                    if (!Equals(Entity.PtaCancelled, value))
                    {
                        Entity.PtaCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtaCancelled);
                }
            }
        }

        public string SortCode
        {
            get => Entity?.SortCode;
            set
            {
                if (Entity != null)
                {

                    // The code is stored as given, with no trimming or reformatting, so " 12" and
                    // "12" are different values and swapping one for the other marks the record
                    // dirty.
                    if (!Equals(Entity.SortCode, value))
                    {
                        Entity.SortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortCode);
                }
            }
        }

        public string SwiftCode
        {
            get => Entity?.SwiftCode;
            set
            {
                if (Entity != null)
                {
                    // No format or length check is made here or anywhere in this class, so any
                    // string is accepted.
                    if (!Equals(Entity.SwiftCode, value))
                    {
                        Entity.SwiftCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SwiftCode);
                }
            }
        }

        public string BnfAccountNumber
        {
            get => Entity?.BnfAccountNumber;
            set
            {
                if (Entity != null)
                {
                    // Because the account number is a string, leading zeros survive and "007" and
                    // "7" count as different values.
                    if (!Equals(Entity.BnfAccountNumber, value))
                    {
                        Entity.BnfAccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BnfAccountNumber);
                }
            }
        }

        /// <summary>
        /// The beneficiary currency is stored apart from the wage currency, and nothing here
        /// converts BnfAmount into WageAmount or checks that they match.
        /// </summary>
        public string BnfCurId
        {
            get => Entity?.BnfCurId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BnfCurId, value))
                    {
                        Entity.BnfCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BnfCurId);
                }
            }
        }

        /// <summary>
        /// Decimal amounts are compared by value, so 1.0 and 1.00 count as equal and switching
        /// between them does not mark the record changed.
        /// </summary>
        public decimal? BnfAmount
        {
            get => Entity?.BnfAmount;
            set
            {
                if (Entity != null)
                {

                    // A null amount and 0 differ under Equals, so setting 0 on an empty amount
                    // marks the record dirty, while setting null again on a null amount does not.
                    if (!Equals(Entity.BnfAmount, value))
                    {
                        Entity.BnfAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BnfAmount);
                }
            }
        }

        public string WageCurId
        {

            get => Entity?.WageCurId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageCurId, value))
                    {
                        Entity.WageCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageCurId);
                }
            }
        }

        public decimal? WageAmount
        {
            get => Entity?.WageAmount;
            set
            {
                if (Entity != null)
                {
                    // No check ties this amount to WageCurId or BnfAmount, so a caller changing
                    // the currency must update the amount as well.
                    if (!Equals(Entity.WageAmount, value))
                    {
                        Entity.WageAmount = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the amount did not change, so bound controls re-read the
                    // value after every edit.
                    RaisePropertyChanged(() => WageAmount);


                }
            }
        }

        public string IBANCode
        {

            get => Entity?.IBANCode;
            set
            {
                if (Entity != null)
                {
                    // The IBAN is kept as typed, so a version with spaces and one without count as
                    // different values.
                    if (!Equals(Entity.IBANCode, value))
                    {
                        Entity.IBANCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IBANCode);
                }
            }
        }

        public string BnfAccountName
        {

            get => Entity?.BnfAccountName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BnfAccountName, value))
                    {
                        Entity.BnfAccountName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BnfAccountName);
                }
            }
        }

        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {

                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string BankName
        {
            get => Entity?.BankName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        public string BankBranch
        {
            get => Entity?.BankBranch;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankBranch, value))
                    {
                        Entity.BankBranch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankBranch);
                }
            }
        }

        /// <summary>
        /// Each of the four address lines is its own property, so clearing one line does not move
        /// the others up.
        /// </summary>
        public string BankAddressLine1
        {
            get => Entity?.BankAddressLine1;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankAddressLine1, value))
                    {
                        Entity.BankAddressLine1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAddressLine1);
                }
            }
        }

        public string BankAddressLine2
        {
            get => Entity?.BankAddressLine2;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankAddressLine2, value))
                    {
                        Entity.BankAddressLine2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAddressLine2);
                }
            }
        }

        public string BankAddressLine3
        {
            get => Entity?.BankAddressLine3;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankAddressLine3, value))
                    {
                        Entity.BankAddressLine3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAddressLine3);
                }
            }
        }

        public string BankAddressLine4
        {
            get => Entity?.BankAddressLine4;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankAddressLine4, value))
                    {
                        Entity.BankAddressLine4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAddressLine4);
                }
            }
        }

        public string City
        {
            get => Entity?.City;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.City, value))
                    {
                        Entity.City = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => City);
                }
            }
        }

        public string PostalCode
        {
            get => Entity?.PostalCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads as 0, which cannot be told apart from a stored status of 0.
        /// </summary>
        public int InvoiceStatus
        {
            get => Entity != null ? Entity.InvoiceStatus : 0;
            set
            {
                if (Entity != null)
                {
                    // The ints are boxed and compared by value, so setting 2 on a stored 2 leaves
                    // the record unchanged but still raises the notification.
                    if (!Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }

        /// <summary>
        /// Compares with != rather than Equals. For plain bools the result is the same, but boxing
        /// is avoided.
        /// </summary>
        public bool IsInvoiceCreated
        {
            get => Entity != null && Entity.IsInvoiceCreated;
            set
            {
                if (Entity != null)
                {
                    // Nothing here links this flag to InvoiceStatus, so setting one leaves the
                    // other as it was.
                    if (Entity.IsInvoiceCreated != value)
                    {
                        Entity.IsInvoiceCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInvoiceCreated);
                }
            }
        }

        /// <summary>
        /// Same direct comparison as IsInvoiceCreated. Without an Entity this reads as false and
        /// setting it has no effect.
        /// </summary>
        public bool PpoCancelled
        {
            get => Entity != null && Entity.PpoCancelled;
            set
            {
                if (Entity != null)
                {
                    // This flag is separate from PtaCancelled, and setting either one leaves the
                    // other as it was.
                    if (Entity.PpoCancelled != value)
                    {
                        Entity.PpoCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpoCancelled);
                }
            }
        }
    }
}
