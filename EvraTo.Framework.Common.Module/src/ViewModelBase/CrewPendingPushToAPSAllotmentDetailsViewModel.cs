/*
 * Wraps one CrewPendingPushToAPSAllotmentDetails entity so a view can bind to its fields. Each
 * property reads straight from the wrapped entity, or returns the type's default when none is
 * attached. Each write goes back to the entity. The base's AddConditionalIsDirty call runs only
 * when the stored value really changes, while a change notification is raised on every write that
 * reaches an entity. The view model keeps no copy of the data: the entity is the only storage.
 * CrewFullName is a read-only value built from the two name properties. The constructor hands the
 * entity, navigation context and isNew flag to the base, which supplies Entity.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
/// <summary>
/// The view model for entity CrewPendingPushToAPSAllotmentDetails. 
/// </summary>
public class CrewPendingPushToAPSAllotmentDetailsViewModel : BaseEntityWrapper<CrewPendingPushToAPSAllotmentDetails>
{
#region Entity members


    #region PtaId

        /// <summary>
        /// The entity property binding for PtaId.
        /// </summary>
        public string PtaId
        {
            get
            {
                // With no entity attached this returns null, so a row bound before its entity
                // arrives shows blank instead of throwing.
                return this.Entity is null ? default(string) : this.Entity.PtaId;
            }
            set
            {
                // Without an entity the incoming value is dropped: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (!(this.Entity is null))
                {
                    // object.Equals treats null and null as equal and compares strings ordinally
                    // and case-sensitively, so "A1" to "a1" counts as a change, while writing the
                    // same text again does not.
                    if (!object.Equals(this.Entity.PtaId, value))
                    {
                        this.Entity.PtaId = value;
                        // Reached only on a real change, so re-setting the current id leaves the
                        // dirty state exactly as it was.
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so every write with an entity present
                    // notifies bindings, even when the value was unchanged.
                    this.RaisePropertyChanged(() => this.PtaId);
                }
            }
        }

        #endregion

    #region CrewId

        /// <summary>
        /// The entity property binding for CrewId.
        /// </summary>
        public string CrewId
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CrewId;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // No trimming or normalising is done, so "X " replacing "X" is a change and
                    // marks the wrapper dirty.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        #endregion

    #region CrewFirstName

        /// <summary>
        /// The entity property binding for CrewFirstName.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CrewFirstName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        // The write lands on the shared entity object itself, so any other holder
                        // of the same entity reference sees the new name at once.
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        #endregion

    #region CrewLastName

        /// <summary>
        /// The entity property binding for CrewLastName.
        /// </summary>
        public string CrewLastName
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CrewLastName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        // The entity is updated and marked dirty before the notification below, so
                        // a handler reacting to CrewLastName already reads the new value.
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        #endregion

    #region CrewRank

        /// <summary>
        /// The entity property binding for CrewRank.
        /// </summary>
        public string CrewRank
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CrewRank;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.CrewRank, value))
                    {
                        // Rank and rank category are separate entity fields; setting one here
                        // never updates the other.
                        this.Entity.CrewRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewRank);
                }
            }
        }

        #endregion

    #region CrewRankCategory

        /// <summary>
        /// The entity property binding for CrewRankCategory.
        /// </summary>
        public string CrewRankCategory
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CrewRankCategory;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.CrewRankCategory, value))
                    {
                        this.Entity.CrewRankCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewRankCategory);
                }
            }
        }

        #endregion

    #region CrewNationality

        /// <summary>
        /// The entity property binding for CrewNationality.
        /// </summary>
        public string CrewNationality
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CrewNationality;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.CrewNationality, value))
                    {
                        this.Entity.CrewNationality = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewNationality);
                }
            }
        }

        #endregion

    #region BeneficiaryAccountName

        /// <summary>
        /// The entity property binding for BeneficiaryAccountName.
        /// </summary>
        public string BeneficiaryAccountName
        {
            get
            {
                // Returns null both when no entity is attached and when the entity holds no name;
                // callers cannot tell these apart from this value.
                return this.Entity is null ? default(string) : this.Entity.BeneficiaryAccountName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.BeneficiaryAccountName, value))
                    {
                        this.Entity.BeneficiaryAccountName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BeneficiaryAccountName);
                }
            }
        }

        #endregion

    #region BeneficiaryBankName

        /// <summary>
        /// The entity property binding for BeneficiaryBankName.
        /// </summary>
        public string BeneficiaryBankName
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.BeneficiaryBankName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.BeneficiaryBankName, value))
                    {
                        this.Entity.BeneficiaryBankName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BeneficiaryBankName);
                }
            }
        }

        #endregion

    #region BeneficiaryAccountNumber

        /// <summary>
        /// The entity property binding for BeneficiaryAccountNumber.
        /// </summary>
        public string BeneficiaryAccountNumber
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.BeneficiaryAccountNumber;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // The account number is kept as text, so leading zeros matter: "00123"
                    // replacing "123" differs and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.BeneficiaryAccountNumber, value))
                    {
                        this.Entity.BeneficiaryAccountNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BeneficiaryAccountNumber);
                }
            }
        }

        #endregion

    #region WageCurrencyId

        /// <summary>
        /// The entity property binding for WageCurrencyId.
        /// </summary>
        public string WageCurrencyId
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.WageCurrencyId;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // Plain string comparison of the currency id; no lookup or validation against
                    // known currencies happens here.
                    if (!object.Equals(this.Entity.WageCurrencyId, value))
                    {
                        this.Entity.WageCurrencyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WageCurrencyId);
                }
            }
        }

        #endregion

    #region AllotmenType

        /// <summary>
        /// The entity property binding for AllotmenType.
        /// </summary>
        public string AllotmenType
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.AllotmenType;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // The property keeps the entity's AllotmenType spelling, so bindings must use
                    // this exact name.
                    if (!object.Equals(this.Entity.AllotmenType, value))
                    {
                        this.Entity.AllotmenType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AllotmenType);
                }
            }
        }

        #endregion

    #region CenterName

        /// <summary>
        /// The entity property binding for CenterName.
        /// </summary>
        public string CenterName
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CenterName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.CenterName, value))
                    {
                        this.Entity.CenterName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CenterName);
                }
            }
        }

        #endregion

    #region AllotmentCreatedDate

        /// <summary>
        /// The entity property binding for AllotmentCreatedDate.
        /// </summary>
        public DateTime? AllotmentCreatedDate
        {
            get
            {
                // A null result means either no entity or an entity with no date; the two cases
                // look the same to a binding.
                return this.Entity is null ? default(DateTime?) : this.Entity.AllotmentCreatedDate;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // Both sides are boxed nullable DateTime values. Null equals null. DateTime
                    // equality compares ticks and ignores Kind, so the same ticks marked Utc or
                    // Local is no change, but any tick difference, such as another time on the
                    // same day, is.
                    if (!object.Equals(this.Entity.AllotmentCreatedDate, value))
                    {
                        this.Entity.AllotmentCreatedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AllotmentCreatedDate);
                }
            }
        }

        #endregion

    #region TransactionValue

        /// <summary>
        /// The entity property binding for TransactionValue.
        /// </summary>
        public decimal? TransactionValue
        {
            get
            {
                return this.Entity is null ? default(decimal?) : this.Entity.TransactionValue;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // Decimal equality ignores scale: 100.0 and 100.00 are equal and leave the
                    // dirty state alone. 100.00 to 100.01 marks dirty, and null to 0 does too,
                    // because null never equals a value.
                    if (!object.Equals(this.Entity.TransactionValue, value))
                    {
                        this.Entity.TransactionValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionValue);
                }
            }
        }

        #endregion

    #region FundRequestStatusId

        /// <summary>
        /// The entity property binding for FundRequestStatusId.
        /// </summary>
        public string FundRequestStatusId
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.FundRequestStatusId;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.FundRequestStatusId, value))
                    {
                        // Setting the status id does not touch the description, short code or
                        // colour properties; each must be written on its own.
                        this.Entity.FundRequestStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FundRequestStatusId);
                }
            }
        }

        #endregion

    #region FundRequestStatusDescription

        /// <summary>
        /// The entity property binding for FundRequestStatusDescription.
        /// </summary>
        public string FundRequestStatusDescription
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.FundRequestStatusDescription;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.FundRequestStatusDescription, value))
                    {
                        this.Entity.FundRequestStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FundRequestStatusDescription);
                }
            }
        }

        #endregion

    #region FundRequestStatusShortCode

        /// <summary>
        /// The entity property binding for FundRequestStatusShortCode.
        /// </summary>
        public string FundRequestStatusShortCode
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.FundRequestStatusShortCode;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.FundRequestStatusShortCode, value))
                    {
                        this.Entity.FundRequestStatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FundRequestStatusShortCode);
                }
            }
        }

        #endregion

    #region FundRequestStatusForeground

        /// <summary>
        /// The entity property binding for FundRequestStatusForeground.
        /// </summary>
        public string FundRequestStatusForeground
        {
            get
            {
                // The colour text is passed through as stored, with no parsing or checking in this
                // wrapper.
                return this.Entity is null ? default(string) : this.Entity.FundRequestStatusForeground;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.FundRequestStatusForeground, value))
                    {
                        this.Entity.FundRequestStatusForeground = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FundRequestStatusForeground);
                }
            }
        }

        #endregion

    #region FundRequestStatusBackground

        /// <summary>
        /// The entity property binding for FundRequestStatusBackground.
        /// </summary>
        public string FundRequestStatusBackground
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.FundRequestStatusBackground;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.FundRequestStatusBackground, value))
                    {
                        this.Entity.FundRequestStatusBackground = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FundRequestStatusBackground);
                }
            }
        }

        #endregion

    #region PayPeriodName

        /// <summary>
        /// The entity property binding for PayPeriodName.
        /// </summary>
        public string PayPeriodName
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.PayPeriodName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.PayPeriodName, value))
                    {
                        this.Entity.PayPeriodName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayPeriodName);
                }
            }
        }

        #endregion

    #region IsAPSVesselPeriodExists

        /// <summary>
        /// The entity property binding for IsAPSVesselPeriodExists.
        /// </summary>
        public bool IsAPSVesselPeriodExists
        {
            get
            {
                // Without an entity this reads false, which is indistinguishable from an entity
                // whose flag is false.
                return this.Entity is null ? default(bool) : this.Entity.IsAPSVesselPeriodExists;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // bool.Equals compares directly without boxing; only a true-to-false or
                    // false-to-true flip reaches the dirty call.
                    if (!this.Entity.IsAPSVesselPeriodExists.Equals(value))
                    {
                        this.Entity.IsAPSVesselPeriodExists = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAPSVesselPeriodExists);
                }
            }
        }

        #endregion

#endregion

#region Linq members

    #region CrewFullName

        /// <summary>
        /// The CrewFullName Linq Property.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // C# concatenation turns null into empty text. Last "L" and first "F" give "L, F",
                // and with no entity or no names the result is ", ". This class raises no
                // notification for CrewFullName when either name changes.
                return this.CrewLastName + ", " + this.CrewFirstName;
            }
        }

        #endregion
#endregion

    /// <summary>
    /// All set-up, including whether the entity counts as new, is left to the base constructor.
    /// </summary>
    public CrewPendingPushToAPSAllotmentDetailsViewModel(CrewPendingPushToAPSAllotmentDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
        : base(entity, context, isNew)
    {
    }
}
}
