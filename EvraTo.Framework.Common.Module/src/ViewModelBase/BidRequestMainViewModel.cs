/*
 * Wraps a BidRequestMain entity as a bindable view model whose properties mostly read and write
 * straight through to the entity, raising change notification and dirty marking when a value
 * really changes. At construction the selective-edit flag picks one of two rule sets: selective
 * mode checks only trading area and vessel flag, while full mode checks budget dates, budget
 * month, dead weight, crew complement, engine ratings and the two year pickers. In full mode
 * OnInitialised also turns the entity's integer years into 1 January dates for the pickers, makes
 * sure crew options A, B and C exist, and copies their nationality ids into six local fields.
 * Those fields stay on the view model until UpdateNationalitiesForCrewOptions writes them back, so
 * a caller must run it before relying on the entity's crew options. Setting BudgetFrom to a new
 * value also derives BudgetTo as one year later less a day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.BidRequestMainTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BidRequestMainViewModel : BaseEntityWrapper<BidRequestMain>
    {
        private bool _isAddBidRequest;
        private Lookup _selectedVesselFlag;
        /// <summary>
        /// Year picker dates kept apart from the entity's integer BudgetYear and BuiltYear;
        /// OnInitialised fills them from the entity, and the SelectedYear and SelectedBuiltYear
        /// setters below store only the date and never touch the entity.
        /// </summary>
        private DateTime? _selectedYear;
        private DateTime? _selectedBuiltYear;

        /// <summary>
        /// Local copies of the officers and ratings nationality ids for crew options A, B and C.
        /// They start null, are loaded by GetNationalitiesFromCrewOptions in full mode only, and
        /// stay null in selective mode because that load is skipped there.
        /// </summary>
        private string _optionAOfficersNationality;
        private string _optionARatingsNationality;
        private string _optionBOfficersNationality;
        private string _optionBRatingsNationality;
        private string _optionCOfficersNationality;
        private string _optionCRatingsNationality;

        private bool _isEditSelectiveFields;
        private Lookup _selectedTradingArea;

        #region Constructors

        /// <summary>
        /// Used for an existing entity, whereas the other constructor builds a fresh
        /// BidRequestMain; the two also pass different third arguments to the base constructor, and
        /// only this one lets the caller choose selective-edit mode.
        /// </summary>
        public BidRequestMainViewModel(BidRequestMain entity, INavigationContext context, bool isStartMarkingDirty, bool isEditSelectiveFields)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This must be set before OnInitialised runs, because AddValidations reads
            // IsEditSelectiveFields to choose which rules to register.
            _isEditSelectiveFields = isEditSelectiveFields;
            // Validations are registered once here, so the mode chosen at construction fixes which
            // rules apply for the life of this instance.
            OnInitialised();
        }

        /// <summary>
        /// Registers rules for one of two separate property sets, chosen by the flag. Each rule is
        /// a lambda that returns a message string when it fails and null when it passes, and
        /// AddClientValidation adds its rule the same way.
        /// </summary>
        private void AddValidations()
        {
            // Selective mode registers only the BtaId and CntId rules; none of the budget,
            // tonnage, crew, engine or year rules below are added in that mode, so those fields
            // can be blank without any message.
            if (IsEditSelectiveFields)
            {
                // Whitespace-only text counts as blank here, unlike the flag check below, which
                // rejects only null.
                this.AddPropertyValidation(() => BtaId, () =>
                 {
                     // Each rule reads the property when it runs, not when it is registered,
                     // because the lambda captures this instance; so it always checks the latest
                     // value in the entity.
                     if (string.IsNullOrWhiteSpace(BtaId) == true)
                         return "Trading Area is not valid.";
                     return null;
                 });

                this.AddPropertyValidation(() => CntId, () =>
                {
                    // An empty string passes this rule; only null is rejected.
                    if (CntId == null)
                        return "Vessel flag cannot be blank.";
                    return null;
                });
            }
            else
            {
                // Example: From 10 May and To 9 May fails here. From 10 May 08:00 with To 10 May
                // 17:00 passes this rule, because only dates are compared, but then fails the
                // same-date check in the BudgetTo rule.
                this.AddPropertyValidation(() => BudgetFrom, () =>
                {
                    // Only the date parts are compared, so times of day on the same date never
                    // trigger this message.
                    if (BudgetFrom.HasValue && BudgetTo.HasValue && BudgetTo.Value.Date < BudgetFrom.Value.Date)
                        return "From date cannot be greater than To Date.";
                    return null;
                });

                // Checks run in order and stop at the first failure: reversed dates, then equal
                // dates, then a span longer than 365 days. So a reversed pair reports only the
                // first message, even though the later checks would not apply anyway.
                this.AddPropertyValidation(() => BudgetTo, () =>
                {
                    // If either date is null, every check in this rule and in the BudgetFrom rule
                    // is skipped and both pass, so a missing budget date is never reported by
                    // these rules.
                    if (BudgetFrom.HasValue && BudgetTo.HasValue && BudgetFrom.Value.Date > BudgetTo.Value.Date)
                        return "To date cannot be less than From date.";

                    // A zero-length period is rejected separately from a reversed one, so each
                    // case gets its own message.
                    if (BudgetFrom.HasValue && BudgetTo.HasValue && BudgetFrom.Value.Date == BudgetTo.Value.Date)
                        return "Budget from and Budget to date cannot be same.";

                    // Unlike the checks above, this compares full DateTime values. From plus 365
                    // days is still accepted, so the default To set by OnBudgetFromChanged, one
                    // year less a day, always passes.
                    if (BudgetFrom.HasValue && BudgetTo.HasValue && BudgetTo.Value > BudgetFrom.Value.AddDays(365))
                        return "Budget From date should be in the range of 1 year from the Budget To date.";

                    // Reaching here with both dates set means To falls on a later date than From
                    // and at most 365 days after it. From 1 January in a non-leap year allows To
                    // up to 1 January of the next year, while 2 January fails. From 1 March in the
                    // year before a leap year to 1 March of the next year spans 366 days and also
                    // fails.
                    return null;
                });

                // Checks run zero, then negative, then null; any positive value passes, including
                // a fraction such as 0.5, and there is no upper limit.
                this.AddPropertyValidation(() => DeadWeight, () =>
                {
                    // With a null DeadWeight, both lifted comparisons here and below are false, so
                    // null falls through to the explicit null check.
                    if (DeadWeight == 0)
                    {
                        return "Dead Weight cannot be blank or zero.";
                    }

                    if (DeadWeight < 0)
                    {
                        return "Dead Weight cannot be negative.";
                    }

                    // Reached only for null, since null == 0 and null < 0 both evaluate to false
                    // for a nullable double.
                    if (DeadWeight == null)
                    {
                        return "Dead Weight cannot be blank.";
                    }

                    return null;
                });

                // Tests the picker date rather than the entity's BuiltYear, so the rule follows
                // what the year picker shows. It checks for null alone, so any date passes, not
                // only a 1 January value.
                this.AddPropertyValidation(() => SelectedBuiltYear, () =>
                {
                    if (SelectedBuiltYear == null)
                        return "Built year cannot be blank.";

                    return null;
                });

                // As with the built year, this tests SelectedYear rather than BudgetYear.
                // OnInitialised fills it only when BudgetYear has a value, so with no budget year
                // it starts null and fails this rule until a year is picked.
                this.AddPropertyValidation(() => SelectedYear, () =>
                {
                    if (SelectedYear == null)
                        return "Year cannot be blank";

                    return null;
                });

                // BudgetMonth is checked for null only; zero, negative and fractional month counts
                // all pass, since the property is a nullable decimal.
                this.AddPropertyValidation(() => BudgetMonth, () =>
                {
                    if (BudgetMonth == null)
                        return "Number of Month cannot be blank";

                    return null;
                });

                // The allowed range is 1 to 99 inclusive: 0 fails the first check, 100 fails the
                // second, and 1 and 99 pass both.
                this.AddPropertyValidation(() => CrewComplement, () =>
                {
                    // Null is not less than 1 and not greater than 99, so a blank value passes
                    // both range checks and is caught by the null check further down.
                    if (CrewComplement < 1)
                    {
                        return "Crew Complement cannot be less than 1.";
                    }

                    if (CrewComplement > 99)
                    {
                        return "Crew Complement cannot be greater than 99.";
                    }

                    // Reached only for null, because the lifted comparisons above are false for a
                    // null value.
                    if (CrewComplement == null)
                    {
                        return "Crew Complement cannot be blank.";
                    }

                    return null;
                });

                // Main and auxiliary engine MCR use the same message, so only the property each
                // rule is keyed on tells them apart. Both rules test for null alone, so zero and
                // negative ratings pass.
                this.AddPropertyValidation(() => MainEngineMcr, () =>
                {
                    if (MainEngineMcr == null)
                    {
                        return "MCR cannot be blank.";
                    }

                    return null;
                });

                this.AddPropertyValidation(() => AuxiliaryEngineMcr, () =>
                {
                    if (AuxiliaryEngineMcr == null)
                    {
                        return "MCR cannot be blank.";
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Leaves a list that already has items untouched, even when it lacks one of the letters A,
        /// B or C; the load and save methods then skip the missing letter. With a null Entity
        /// nothing is created.
        /// </summary>
        private void InitializeCrewOptionsIfRequired()
        {
            if (Entity != null)
            {
                // An empty list is treated like a missing one, so a request always ends up with
                // exactly the three options A, B and C when the list is created here.
                if (Entity.BidRequestsCrewOptions == null || (Entity.BidRequestsCrewOptions != null && !Entity.BidRequestsCrewOptions.Any()))
                {
                    // Each option is tied to the current BidRequestId. When the id is still null,
                    // the options carry null until it is set elsewhere.
                    var crewOptions = new List<BidRequestsCrewOption>() {
                        new BidRequestsCrewOption(){ BidRequestId = this.BidRequestId, OptionNumber = "A"},
                        new BidRequestsCrewOption(){ BidRequestId = this.BidRequestId, OptionNumber = "B"},
                        new BidRequestsCrewOption(){ BidRequestId = this.BidRequestId, OptionNumber = "C"}
                    };
                    // The new list replaces the property on the entity itself, so the three
                    // options become part of the entity this view model wraps rather than a
                    // view-model-only copy.
                    Entity.BidRequestsCrewOptions = crewOptions;
                }
            }
        }

        /// <summary>
        /// Copies the six nationality fields back onto the crew option entities. This must run
        /// before the entity is used, because the option properties only update view-model fields.
        /// </summary>
        public void UpdateNationalitiesForCrewOptions()
        {
            // Needs Entity and its option list to be non-null; in full mode OnInitialised makes
            // sure the list exists when the entity does. Matching is by exact, case-sensitive
            // OptionNumber, and FirstOrDefault takes the first match, so if a letter appears twice
            // only that first option is updated.
            var crewOptionOption = Entity.BidRequestsCrewOptions.FirstOrDefault(x => x.OptionNumber == "A");
            if (crewOptionOption != null)
            {
                // Null fields are copied as well, so a nationality cleared in the view also clears
                // the id on the option. The option setters are assigned directly, so nothing here
                // calls AddConditionalIsDirty.
                crewOptionOption.OfficersNationalityId = OptionAOfficersNationality;
                crewOptionOption.RatingsNationalityId = OptionARatingsNationality;
            }

            var crewOptionOption1 = Entity.BidRequestsCrewOptions.FirstOrDefault(x => x.OptionNumber == "B");
            if (crewOptionOption1 != null)
            {
                crewOptionOption1.OfficersNationalityId = OptionBOfficersNationality;
                crewOptionOption1.RatingsNationalityId = OptionBRatingsNationality;
            }

            var crewOptionOption2 = Entity.BidRequestsCrewOptions.FirstOrDefault(x => x.OptionNumber == "C");
            if (crewOptionOption2 != null)
            {
                crewOptionOption2.OfficersNationalityId = OptionCOfficersNationality;
                crewOptionOption2.RatingsNationalityId = OptionCRatingsNationality;
            }
        }

        /// <summary>
        /// This is the reverse of UpdateNationalitiesForCrewOptions. It loads option A, B and C
        /// nationalities into the view-model fields and leaves the fields unchanged for any missing
        /// letter.
        /// </summary>
        private void GetNationalitiesFromCrewOptions()
        {
            // Like the save method, only the first option for each letter is read, and options
            // whose OptionNumber is anything other than A, B or C are ignored.
            var crewOptionOption = Entity.BidRequestsCrewOptions.FirstOrDefault(x => x.OptionNumber == "A");
            if (crewOptionOption != null)
            {
                // Assigning through the properties rather than the fields raises change
                // notification, so bound nationality pickers refresh as the values load.
                OptionAOfficersNationality = crewOptionOption.OfficersNationalityId;
                OptionARatingsNationality = crewOptionOption.RatingsNationalityId;
            }

            var crewOptionOption1 = Entity.BidRequestsCrewOptions.FirstOrDefault(x => x.OptionNumber == "B");
            if (crewOptionOption1 != null)
            {
                OptionBOfficersNationality = crewOptionOption1.OfficersNationalityId;
                OptionBRatingsNationality = crewOptionOption1.RatingsNationalityId;
            }

            var crewOptionOption2 = Entity.BidRequestsCrewOptions.FirstOrDefault(x => x.OptionNumber == "C");
            if (crewOptionOption2 != null)
            {
                OptionCOfficersNationality = crewOptionOption2.OfficersNationalityId;
                OptionCRatingsNationality = crewOptionOption2.RatingsNationalityId;
            }
        }

        /// <summary>
        /// This is not part of AddValidations, so the client rule applies only when a caller opts
        /// in. Calling it twice registers the rule twice.
        /// </summary>
        public void AddClientValidation()
        {
            // The rule reads ClientName from the entity when it runs; with a null entity the
            // getter returns null, so the rule fails.
            this.AddPropertyValidation(() => ClientName, () =>
            {
                // Whitespace-only names count as missing.
                if (string.IsNullOrWhiteSpace(ClientName) == true)
                {
                    return "Client is mandatory.";
                }

                return null;
            });
        }

        #endregion Constructors

        #region IProposalView_Properties

        public string AuxiliaryEngineMaker
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AuxiliaryEngineMaker;
            }

            set
            {
                // With no entity, the set is ignored and no notification is raised. The same
                // pattern holds for every property in this region.
                if (this.Entity != null)
                {
                    // The entity is changed and marked dirty only when the value differs.
                    // PropertyChanged is raised either way, so bound controls and validation
                    // refresh even on a no-op set.
                    if (!object.Equals(this.Entity.AuxiliaryEngineMaker, value))
                    {
                        this.Entity.AuxiliaryEngineMaker = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => AuxiliaryEngineMaker);
                }
            }
        }

        /// <summary>
        /// Validated in full mode for null only. object.Equals compares the boxed doubles by value,
        /// so entering 1200 again when the entity already holds 1200 does not mark the entity
        /// dirty.
        /// </summary>
        public System.Nullable<double> AuxiliaryEngineMcr
        {
            get
            {
                // A missing entity reads as null for every nullable property, which the
                // blank-value rules then report.
                return this.Entity == null ? default(System.Nullable<double>) : this.Entity.AuxiliaryEngineMcr;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxiliaryEngineMcr, value))
                    {
                        this.Entity.AuxiliaryEngineMcr = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => AuxiliaryEngineMcr);
                }
            }
        }

        public string AuxiliaryEngineModel
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AuxiliaryEngineModel;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxiliaryEngineModel, value))
                    {
                        this.Entity.AuxiliaryEngineModel = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => AuxiliaryEngineModel);
                }
            }
        }

        /// <summary>
        /// Each wrapper property reads and writes the entity directly, so the view model keeps no
        /// copy that could drift from it.
        /// </summary>
        public System.Nullable<bool> BidCba
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<bool>) : this.Entity.BidCba;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BidCba, value))
                    {
                        this.Entity.BidCba = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BidCba);
                }
            }
        }

        /// <summary>
        /// Compared as full DateTime values, so changing only the time of day counts as a change
        /// and marks the entity dirty, unlike the budget date rules, which look at dates only.
        /// </summary>
        public System.Nullable<System.DateTime> BidDueDate
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<System.DateTime>) : this.Entity.BidDueDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BidDueDate, value))
                    {
                        this.Entity.BidDueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BidDueDate);
                }
            }
        }

        /// <summary>
        /// Read by InitializeCrewOptionsIfRequired when it stamps new options and by Equals.
        /// Changing it later does not update the ids already stamped on existing crew options,
        /// since nothing here copies it onto them again.
        /// </summary>
        public string BidRequestId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BidRequestId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BidRequestId, value))
                    {
                        this.Entity.BidRequestId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BidRequestId);
                }
            }
        }

        public string BidRequestNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BidRequestNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BidRequestNumber, value))
                    {
                        this.Entity.BidRequestNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BidRequestNumber);
                }
            }
        }

        public string BidSfownerName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BidSfownerName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BidSfownerName, value))
                    {
                        this.Entity.BidSfownerName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BidSfownerName);
                }
            }
        }

        public string BrtId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BrtId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BrtId, value))
                    {
                        this.Entity.BrtId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BrtId);
                }
            }
        }

        /// <summary>
        /// Target of the selective-mode trading area rule. An empty or whitespace string is still
        /// written to the entity as given, and then fails that rule.
        /// </summary>
        public string BtaId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BtaId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BtaId, value))
                    {
                        this.Entity.BtaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BtaId);
                }
            }
        }

        /// <summary>
        /// Setting a new From always overwrites BudgetTo, even when To was edited by hand, because
        /// OnBudgetFromChanged runs on every real change.
        /// </summary>
        public System.Nullable<System.DateTime> BudgetFrom
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<System.DateTime>) : this.Entity.BudgetFrom;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The comparison is stored first because the entity is overwritten inside the
                    // branch.
                    bool isNotEqual = !object.Equals(this.Entity.BudgetFrom, value);
                    if (isNotEqual)
                    {
                        this.Entity.BudgetFrom = value;
                        this.AddConditionalIsDirty();
                        // Called after the entity holds the new value, because OnBudgetFromChanged
                        // reads BudgetFrom back to derive BudgetTo.
                        OnBudgetFromChanged();
                    }

                    this.RaisePropertyChanged(() => BudgetFrom);
                }
            }
        }

        /// <summary>
        /// Not derived from the budget dates: moving BudgetFrom or BudgetTo leaves this count as it
        /// was.
        /// </summary>
        public System.Nullable<decimal> BudgetMonth
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.BudgetMonth;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetMonth, value))
                    {
                        this.Entity.BudgetMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BudgetMonth);
                }
            }
        }

        /// <summary>
        /// OnBudgetFromChanged also writes through this setter, so a derived To marks the entity
        /// dirty and raises change notification just like an edit in the view.
        /// </summary>
        public System.Nullable<System.DateTime> BudgetTo
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<System.DateTime>) : this.Entity.BudgetTo;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetTo, value))
                    {
                        this.Entity.BudgetTo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BudgetTo);
                }
            }
        }

        /// <summary>
        /// Copied into SelectedYear only during construction; later changes here do not move the
        /// year picker, and picker changes do not flow back here.
        /// </summary>
        public System.Nullable<int> BudgetYear
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<int>) : this.Entity.BudgetYear;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetYear, value))
                    {
                        this.Entity.BudgetYear = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BudgetYear);
                }
            }
        }

        /// <summary>
        /// Likewise read only during construction to set SelectedBuiltYear, so the picker and this
        /// value can differ afterwards.
        /// </summary>
        public System.Nullable<int> BuiltYear
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<int>) : this.Entity.BuiltYear;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BuiltYear, value))
                    {
                        this.Entity.BuiltYear = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => BuiltYear);
                }
            }
        }

        /// <summary>
        /// Checked only after a caller has called AddClientValidation; neither rule set in
        /// AddValidations includes it.
        /// </summary>
        public string ClientName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ClientName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string CmpId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CmpId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// An empty string and null differ under object.Equals, so switching between them marks the
        /// entity dirty, and only null fails the selective-mode flag rule.
        /// </summary>
        public string CntId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CntId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CntId);
                }
            }
        }

        /// <summary>
        /// Stored as entered even when it is out of range: a value such as 0 or 150 is written to
        /// the entity, and the 1 to 99 rule only reports it.
        /// </summary>
        public System.Nullable<int> CrewComplement
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<int>) : this.Entity.CrewComplement;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewComplement, value))
                    {
                        this.Entity.CrewComplement = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CrewComplement);
                }
            }
        }

        public string CurId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CurId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// Like other properties here, an invalid value such as -5 is still written to the entity;
        /// the DeadWeight rule only reports it and does not block the write.
        /// </summary>
        public System.Nullable<double> DeadWeight
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<double>) : this.Entity.DeadWeight;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeadWeight, value))
                    {
                        this.Entity.DeadWeight = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => DeadWeight);
                }
            }
        }

        /// <summary>
        /// No rule in AddValidations covers this value, so null, zero and negative values are all
        /// accepted.
        /// </summary>
        public System.Nullable<double> HullValue
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<double>) : this.Entity.HullValue;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HullValue, value))
                    {
                        this.Entity.HullValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => HullValue);
                }
            }
        }

        public string Imonumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Imonumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Imonumber, value))
                    {
                        this.Entity.Imonumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Imonumber);
                }
            }
        }

        public System.Nullable<bool> IsDirectEmployment
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<bool>) : this.Entity.IsDirectEmployment;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDirectEmployment, value))
                    {
                        this.Entity.IsDirectEmployment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsDirectEmployment);
                }
            }
        }

        public string MainEngineMaker
        {
            get
            {
                return this.Entity == null ? null : this.Entity.MainEngineMaker;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEngineMaker, value))
                    {
                        this.Entity.MainEngineMaker = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MainEngineMaker);
                }
            }
        }

        public System.Nullable<double> MainEngineMcr
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<double>) : this.Entity.MainEngineMcr;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEngineMcr, value))
                    {
                        this.Entity.MainEngineMcr = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MainEngineMcr);
                }
            }
        }

        public string MainEngineModel
        {
            get
            {
                return this.Entity == null ? null : this.Entity.MainEngineModel;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEngineModel, value))
                    {
                        this.Entity.MainEngineModel = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MainEngineModel);
                }
            }
        }

        /// <summary>
        /// Also covered by no rule, so any decimal, null included, is accepted and stored.
        /// </summary>
        public System.Nullable<decimal> ManagementFees
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.ManagementFees;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementFees, value))
                    {
                        this.Entity.ManagementFees = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ManagementFees);
                }
            }
        }

        public string ManagementTypeId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ManagementTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementTypeId, value))
                    {
                        this.Entity.ManagementTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ManagementTypeId);
                }
            }
        }

        public string MarineOperationsTechnicalOffice
        {
            get
            {
                return this.Entity == null ? null : this.Entity.MarineOperationsTechnicalOffice;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MarineOperationsTechnicalOffice, value))
                    {
                        this.Entity.MarineOperationsTechnicalOffice = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MarineOperationsTechnicalOffice);
                }
            }
        }

        public System.Nullable<int> NoOfVessels
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<int>) : this.Entity.NoOfVessels;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfVessels, value))
                    {
                        this.Entity.NoOfVessels = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => NoOfVessels);
                }
            }
        }

        public string VesselGroupTypeId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselGroupTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselGroupTypeId, value))
                    {
                        this.Entity.VesselGroupTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VesselGroupTypeId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselTypeId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselTypeId, value))
                    {
                        this.Entity.VesselTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        /// <summary>
        /// Set independently of WatId; nothing here keeps the description in step with the id, so a
        /// caller changing one must set the other itself.
        /// </summary>
        public string WatDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.WatDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WatDescription, value))
                    {
                        this.Entity.WatDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => WatDescription);
                }
            }
        }

        public string WatId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.WatId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WatId, value))
                    {
                        this.Entity.WatId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => WatId);
                }
            }
        }
        #endregion IProposalView_Properties

        /// <summary>
        /// This constructor never sets _isEditSelectiveFields, so it stays false and the full set
        /// of rules and crew-option setup always applies.
        /// </summary>
        public BidRequestMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BidRequestMain(), context, true, isStartMarkingDirty, true)
        {
            // In full mode this also creates crew options A, B and C if the new entity has none,
            // each stamped with the entity's current BidRequestId.
            OnInitialised();
        }

        //triggered from construcor
        private void OnInitialised()
        {
            // Validations come first so that the SelectedBuiltYear and SelectedYear assignments
            // below already run against their registered rules.
            AddValidations();

            // In selective-edit mode only trading area and flag are checked, so the year pickers
            // and crew options are left unset.
            if (!IsEditSelectiveFields)
            {
                // Only a year with a value is copied; a null BuiltYear leaves the picker null, so
                // its blank rule fails until a year is chosen.
                if (BuiltYear.HasValue)
                {
                    // The year is held as 1 January of that year so a date-based year picker can
                    // show it; BuiltYear 2010 becomes 1 January 2010.
                    SelectedBuiltYear = new DateTime(BuiltYear.Value, 1, 1);
                }

                if (BudgetYear.HasValue)
                {
                    SelectedYear = new DateTime(BudgetYear.Value, 1, 1);
                }

                // Options must exist before reading them, since GetNationalitiesFromCrewOptions
                // calls FirstOrDefault on the collection and a null collection would throw.
                InitializeCrewOptionsIfRequired();
                GetNationalitiesFromCrewOptions();
            }
        }

        /// <summary>
        /// This runs only when BudgetFrom actually changes, so re-setting the same date keeps any
        /// manually edited BudgetTo.
        /// </summary>
        private void OnBudgetFromChanged()
        {
            // When From is cleared to null the previous To is kept, so a stale To can remain next
            // to an empty From, and the date rules then pass because they need both values.
            if (this.BudgetFrom.HasValue)
            {
                // The period covers one year inclusive: From 15 March gives To 14 March of the
                // next year. From 29 February gives 28 February next year, minus one day, so 27
                // February.
                BudgetTo = BudgetFrom.Value.AddYears(1).AddDays(-1);
            }
        }

        /// <summary>
        /// Two view models are equal when their BidRequestIds match. Two new requests with null ids
        /// compare equal.
        /// </summary>
        public Boolean Equals(BidRequestMainViewModel vm)
        {
            // Object.Equals treats two nulls as equal and compares strings by value.
            var result = Object.Equals(vm.BidRequestId, this.BidRequestId);

            return result;
        }

        /// <summary>
        /// Plain field-backed property: the setter notifies on every set, even for the same value,
        /// and never writes BudgetYear.
        /// </summary>
        public DateTime? SelectedYear
        {
            get { return _selectedYear; }
            set
            {
                _selectedYear = value;
                RaisePropertyChanged(() => SelectedYear);
            }
        }

        /// <summary>
        /// Set from BuiltYear only in full mode, so in selective mode it stays null, which does not
        /// matter there because the built-year rule is not registered.
        /// </summary>
        public DateTime? SelectedBuiltYear
        {
            get { return _selectedBuiltYear; }
            set
            {
                _selectedBuiltYear = value;
                RaisePropertyChanged(() => SelectedBuiltYear);
            }
        }

        /// <summary>
        /// These six setters store the value and notify without an equality check and without
        /// calling AddConditionalIsDirty, so editing a nationality does not by itself go through
        /// the dirty marking used by the entity properties.
        /// </summary>
        public string OptionAOfficersNationality
        {
            get { return _optionAOfficersNationality; }
            set
            {
                _optionAOfficersNationality = value;
                RaisePropertyChanged(() => OptionAOfficersNationality);
            }
        }

        public string OptionARatingsNationality
        {
            get { return _optionARatingsNationality; }
            set
            {
                _optionARatingsNationality = value;
                RaisePropertyChanged(() => OptionARatingsNationality);
            }
        }

        public string OptionBOfficersNationality
        {
            get { return _optionBOfficersNationality; }
            set
            {
                _optionBOfficersNationality = value;
                RaisePropertyChanged(() => OptionBOfficersNationality);
            }
        }

        public string OptionBRatingsNationality
        {
            get { return _optionBRatingsNationality; }
            set
            {
                _optionBRatingsNationality = value;
                RaisePropertyChanged(() => OptionBRatingsNationality);
            }
        }

        public string OptionCOfficersNationality
        {
            get { return _optionCOfficersNationality; }
            set
            {
                _optionCOfficersNationality = value;
                RaisePropertyChanged(() => OptionCOfficersNationality);
            }
        }

        public string OptionCRatingsNationality
        {
            get { return _optionCRatingsNationality; }
            set
            {
                _optionCRatingsNationality = value;
                RaisePropertyChanged(() => OptionCRatingsNationality);
            }
        }

        /// <summary>
        /// Changing this after construction leaves crew options and year pickers as they were,
        /// because OnInitialised runs only from the constructors.
        /// </summary>
        public bool IsEditSelectiveFields
        {
            get { return _isEditSelectiveFields; }
            set
            {
                _isEditSelectiveFields = value;
                RaisePropertyChanged(() => IsEditSelectiveFields);
            }
        }
    }
}
