/*
 * Wraps a TransactionTypeExtraDetail entity as a bindable view model. Each property reads from and
 * writes to the wrapped entity, returning the type's default and ignoring writes while the entity
 * is null. A write that changes the stored value calls AddConditionalIsDirty and then raises a
 * change notification; a write of an equal value only raises the notification. Both constructors
 * let the base class take the entity and navigation context first and then call OnInitialised,
 * which joins the crew name parts into CrewFullName. That display name lives in its own field, so
 * later edits to the surname, first or middle name do not rebuild it.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region TransactionTypeExtraDetailViewModel
    public partial class TransactionTypeExtraDetailViewModel : BaseEntityWrapper<Contracts.Custom.CrewOnBoard.TransactionTypeExtraDetail>
    {
        /// <summary>
        /// Wraps an existing entity; the base constructor runs first, so by the time OnInitialised
        /// reads the name properties they already read through to this entity.
        /// </summary>
        public TransactionTypeExtraDetailViewModel(Contracts.Custom.CrewOnBoard.TransactionTypeExtraDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // CrewFullName is fixed here from the entity's name values at construction and is not
            // touched again by this class except through its own setter.
            OnInitialised();
        }

        /// <summary>
        /// An empty detail, shown when a record has no extra information.
        /// </summary>
        public TransactionTypeExtraDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.CrewOnBoard.TransactionTypeExtraDetail(), context, true, isStartMarkingDirty, true)
        {
            // isStartMarkingDirty is passed on to the base class unchanged; the display name is
            // built from whatever name values the freshly created entity holds.
            OnInitialised();
        }

        #region Local Declaration
        /// <summary>
        /// Backing field for the display name that is built once in OnInitialised.
        /// </summary>
        private string _crewFullName;

        #endregion

        /// <summary>
        /// Every data property below follows this same pattern, so a change to it here should be
        /// made to all of them.
        /// </summary>
        public string PortName
        {
            // Reads straight through to the entity each time with no caching, so edits made
            // directly on the entity show up here, but no change notification is raised for them.
            get { return base.Entity != null ? base.Entity.PortName : default(string); }
            set
            {
                // With no entity the write is dropped silently and no notification is raised, so
                // bound controls keep showing the default.
                if (base.Entity != null)
                {
                    // object.Equals on two strings compares ordinally and case-sensitively, so
                    // "Oslo" to "OSLO" counts as a change, while null to null does not.
                    if (!object.Equals(base.Entity.PortName, value))
                    {
                        base.Entity.PortName = value;
                        // Dirty marking happens only for a real change, so typing the same value
                        // again leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so bound controls refresh on every
                    // write that reaches an existing entity.
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string InputCurrency
        {
            get { return base.Entity != null ? base.Entity.InputCurrency : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    // Null and an empty string are unequal here, so clearing a field that was null
                    // to "" still stores "" and marks the entity dirty.
                    if (!object.Equals(base.Entity.InputCurrency, value))
                    {
                        base.Entity.InputCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InputCurrency);
                }
            }
        }

        /// <summary>
        /// This is a nullable rate, so null means no rate was given, which is different from zero.
        /// The value is only stored here and is never used in any calculation in this class.
        /// </summary>
        public decimal? ExchangeRateInputToAccount
        {
            // Null passes through unchanged; no rate is substituted when the entity has none.
            get { return base.Entity != null ? base.Entity.ExchangeRateInputToAccount : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    // The nullable decimal is boxed and decimal equality compares numeric value,
                    // so writing 1.50 over 1.5 is not a change: nothing is stored, the old scale
                    // 1.5 stays and no dirty mark is added.
                    if (!object.Equals(base.Entity.ExchangeRateInputToAccount, value))
                    {
                        base.Entity.ExchangeRateInputToAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExchangeRateInputToAccount);
                }
            }
        }

        public string SupplierName
        {
            get { return base.Entity != null ? base.Entity.SupplierName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SupplierName, value))
                    {
                        // Stored as given; no trimming or length check happens in this class.
                        base.Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        public string CrewFirstName
        {
            get { return base.Entity != null ? base.Entity.CrewFirstName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CrewFirstName, value))
                    {
                        // Updates only the entity; CrewFullName keeps the name built during
                        // construction.
                        base.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return base.Entity != null ? base.Entity.CrewMiddleName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CrewMiddleName, value))
                    {
                        // A null middle name is accepted; the name building in OnInitialised adds
                        // nothing for it when concatenating.
                        base.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        public string CrewSurname
        {
            get { return base.Entity != null ? base.Entity.CrewSurname : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CrewSurname, value))
                    {
                        // Setting a surname here after construction does not add the "Surname, "
                        // prefix to CrewFullName, because that prefix is only decided in
                        // OnInitialised.
                        base.Entity.CrewSurname = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewSurname);
                }
            }
        }

        public string RankShortCode
        {
            get { return base.Entity != null ? base.Entity.RankShortCode : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RankShortCode, value))
                    {
                        // The short code and its description below are independent properties;
                        // changing one never updates the other.
                        base.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return base.Entity != null ? base.Entity.RankDescription : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RankDescription, value))
                    {
                        base.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return base.Entity != null ? base.Entity.DepartmentShortCode : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentShortCode, value))
                    {
                        // Like the rank pair, the department code and description are stored
                        // separately with no check that they match.
                        base.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        public string DepartmentDescription
        {
            get { return base.Entity != null ? base.Entity.DepartmentDescription : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentDescription, value))
                    {
                        base.Entity.DepartmentDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentDescription);
                }
            }
        }

        public string GratuitiesFor
        {
            get { return base.Entity != null ? base.Entity.GratuitiesFor : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.GratuitiesFor, value))
                    {
                        // Gratuity fields are plain strings with no validation; any value,
                        // including null, is stored as written.
                        base.Entity.GratuitiesFor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GratuitiesFor);
                }
            }
        }

        /// <summary>
        /// This count is nullable; null means the number of officials was not provided.
        /// </summary>
        public int? NoOfOfficials
        {
            get { return base.Entity != null ? base.Entity.NoOfOfficials : default(int?); }
            set
            {
                if (base.Entity != null)
                {
                    // Null and 0 are unequal, so going from not provided to zero marks the entity
                    // dirty; there is no range check, so a negative count is stored as given.
                    if (!object.Equals(base.Entity.NoOfOfficials, value))
                    {
                        base.Entity.NoOfOfficials = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NoOfOfficials);
                }
            }
        }

        public string GratuitiesReason
        {
            get { return base.Entity != null ? base.Entity.GratuitiesReason : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.GratuitiesReason, value))
                    {
                        // Ordinal comparison means a change that only adds trailing spaces still
                        // counts as a change.
                        base.Entity.GratuitiesReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GratuitiesReason);
                }
            }
        }

        public string GratuitiesItemDescription
        {
            get { return base.Entity != null ? base.Entity.GratuitiesItemDescription : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.GratuitiesItemDescription, value))
                    {
                        base.Entity.GratuitiesItemDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GratuitiesItemDescription);
                }
            }
        }

        public string GratuitiesType
        {
            get { return base.Entity != null ? base.Entity.GratuitiesType : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.GratuitiesType, value))
                    {
                        // No list of allowed types is checked here; the string is stored as
                        // written.
                        base.Entity.GratuitiesType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GratuitiesType);
                }
            }
        }

        /// <summary>
        /// This flag has three states; null means it is unknown, which is different from false.
        /// </summary>
        public bool? PaidInCash
        {
            get { return base.Entity != null ? base.Entity.PaidInCash : default(bool?); }
            set
            {
                if (base.Entity != null)
                {
                    // Boxed bool? values compare by state, so null to false and false to null each
                    // count as a change and mark the entity dirty.
                    if (!object.Equals(base.Entity.PaidInCash, value))
                    {
                        base.Entity.PaidInCash = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaidInCash);
                }
            }
        }

        public string TransactionTypeId
        {
            get { return base.Entity != null ? base.Entity.TransactionTypeId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.TransactionTypeId, value))
                    {
                        // The identifier is compared and stored as text only; this class does not
                        // look up or validate it.
                        base.Entity.TransactionTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionTypeId);
                }
            }
        }

        public string PsnId
        {
            get { return base.Entity != null ? base.Entity.PsnId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PsnId, value))
                    {
                        // Same rules as TransactionTypeId: stored as written, dirty only when the
                        // text differs.
                        base.Entity.PsnId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PsnId);
                }
            }
        }

        /* Method Calling On Initialization */
        private void OnInitialised()
        {
            #region Auto Prepare Properties
            //Check If CrewSurname Exist or not
            if (string.IsNullOrWhiteSpace(this.CrewSurname))
            {
                // When there is no surname the comma is left out entirely. "John" and "Paul" give
                // "John Paul". With no first name only the middle name remains, and that can be
                // null.
                CrewFullName = (!string.IsNullOrWhiteSpace(this.CrewFirstName) ? this.CrewFirstName + " " + CrewMiddleName : CrewMiddleName);
            }
            else
            {
                // With a surname the comma is always written, even if no other name parts follow.
                // "Smith", "John" and a null middle name give "Smith, John " with a trailing
                // space, because concatenating a null string adds nothing. A surname alone gives
                // "Smith, ".
                this.CrewFullName = this.CrewSurname + ", " + (!string.IsNullOrWhiteSpace(this.CrewFirstName) ? this.CrewFirstName + " " + CrewMiddleName : CrewMiddleName);
            }
            #endregion
        }

        /// <summary>
        /// Unlike every other property this one has no entity behind it, so it is never saved with
        /// the record and survives only as long as this view model.
        /// </summary>
        public string CrewFullName
        {
            // Returns null until OnInitialised has run, and can stay null when the entity has no
            // first, middle or surname.
            get { return _crewFullName; }
            set
            {
                // Writing the field alone never calls AddConditionalIsDirty, so changing the
                // display name does not make the record dirty.
                _crewFullName = value;
                // Raised on every write with no equality check, so setting the same name again
                // still notifies bound controls.
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
    #endregion
}
