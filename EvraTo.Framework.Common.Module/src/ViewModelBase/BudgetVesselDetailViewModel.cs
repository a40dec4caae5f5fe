/*
 * Wraps a BudgetVesselDetail entity so a budget wizard can bind to it and validate it. Vessel,
 * client, office, flag, chart-of-account, wage-group and engine fields read and write through to
 * the wrapped entity, and a real change marks the wrapper dirty. The budget year, start and end
 * dates, period and exchange rate live only in fields of this view model. AddValidation installs
 * rules for these five values at step index 2, and RemoveValidation drops them. Cleanup releases
 * the callback, the child view models and the cached navigation command before handing off to the
 * base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetVesselDetailViewModel : BaseEntityWrapper<BudgetVesselDetail>, IWizardSharedData
    {
        /// <summary>
        /// A public delegate field rather than an event, so any holder can overwrite it as well as
        /// read it. Cleanup sets it to null so this view model stops holding a reference to the
        /// delegate's target.
        /// </summary>
        public Action OnCurrencyExchangeRateChanged;


        private string _bidId;

        private string _budId;
        private string _previousBudId;
        /// <summary>
        /// The selected option and the approved detail are child view models that this object
        /// cleans up in Cleanup. Setting them through their properties does not clean up an
        /// instance being replaced.
        /// </summary>
        private BudgetOptionDetailViewModel _selectedBudgetOption;
        private BidRequestAdditionalDetailViewModel _approvedBudgetDetail;

        /// <summary>
        /// These budget values are kept here, not on Entity, so editing them neither touches the
        /// wrapped entity nor marks the wrapper dirty.
        /// </summary>
        private DateTime? _budgetYear;
        private DateTime? _budgetStartDate;
        private DateTime? _budgetEndDate;
        private decimal? _budgetPeriod;

        /// <summary>
        /// A non-nullable decimal, so it starts at zero. The step-2 rule treats zero as "blank",
        /// which means a new wrapper fails that rule until a nonzero rate is set.
        /// </summary>
        private decimal _currencyExchangeRate;

        private bool _allowRefresh = false;
        private DateTime? _selectedYear;
        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // The step index is not consulted: whatever rules are in place are reset, whichever
            // step is being left.
            ResetValidation();
        }

        public void AddValidation(int stepIndex)
        {
            // Resetting before adding means rules from another step do not carry over, and each
            // call starts the rule set afresh.
            base.ResetValidation();



            // Only step index 2 has rules. Any other index adds nothing after the reset, so that
            // step has no validation from this class.
            switch (stepIndex)
            {
                case 2:
                    // Each rule is keyed by the property's name, which GetPropertyName reads from
                    // the lambda (here "BudgetYear"). The rule returns an error message when
                    // invalid and null when valid. The lambdas read the properties when they run,
                    // not when they are added, so they always check current values.
                    base.ValidationRules.Add(ObservableObject.GetPropertyName(() => BudgetYear), () =>
                    {
                        if (BudgetYear == null)
                        {
                            return ("Budget year cannot be blank.");
                        }

                        return (null);
                    });

                    base.ValidationRules.Add(ObservableObject.GetPropertyName(() => BudgetStartDate), () =>
                    {
                        if (BudgetStartDate == null)
                        {
                            return ("Start date cannot be blank.");
                        }

                        return (null);
                    });

                    // The end-date rule depends on two fields. When the end date is missing, only
                    // the blank message is returned. When the start date is missing, the ordering
                    // check is skipped and only the start-date rule reports an error.
                    base.ValidationRules.Add(ObservableObject.GetPropertyName(() => BudgetEndDate), () =>
                    {
                        if (BudgetEndDate == null)
                        {
                            return ("End date cannot be blank.");
                        }
                        else if (BudgetStartDate != null && BudgetEndDate != null && BudgetStartDate.Value.Date >= BudgetEndDate.Value.Date)
                        {
                            return ("End date should be greater than start date.");
                        }

                        return (null);
                    });

                    base.ValidationRules.Add(ObservableObject.GetPropertyName(() => BudgetPeriod), () =>
                    {
                        // A zero or negative period gets the same "blank" message as null. For
                        // example, 0 fails and 0.5 passes.
                        if (BudgetPeriod == null || BudgetPeriod <= 0)
                        {
                            return ("Budget period cannot be blank.");
                        }

                        return (null);
                    });

                    base.ValidationRules.Add(ObservableObject.GetPropertyName(() => CurrencyExchangeRate), () =>
                    {
                        // Only an exact zero fails, and any nonzero value passes. Zero is also the
                        // field's default, so an untouched rate counts as blank.
                        if (CurrencyExchangeRate == decimal.Zero)
                        {
                            return ("Currency exchange rate cannot be blank.");
                        }

                        return (null);
                    });

                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Order matters here. The callback is dropped first, each child is cleaned up before its
        /// reference is cleared, and base.Cleanup runs last, after this class has let go of
        /// everything it owns.
        /// </summary>
        public override void Cleanup()
        {
            OnCurrencyExchangeRateChanged = null;

            if (SelectedBudgetOption != null)
            {
                SelectedBudgetOption.Cleanup();
                // Clearing the child through the property rather than the field also raises a
                // change notification for SelectedBudgetOption.
                SelectedBudgetOption = null;
            }

            if (ApprovedBudgetDetail != null)
            {
                ApprovedBudgetDetail.Cleanup();
                ApprovedBudgetDetail = null;
            }

            // Dropping the cached command means a later read of NavigateToVesselCommand builds a
            // fresh RelayCommand instead of returning this one.
            _navigateToVesselCommand = null;

            base.Cleanup();
        }
        private RelayCommand _navigateToVesselCommand;

        public RelayCommand NavigateToVesselCommand
        {
            get
            {
                // The command is created on the first read and cached in the field, so repeated
                // bindings share one instance until Cleanup clears it.
                return _navigateToVesselCommand ?? (_navigateToVesselCommand = new RelayCommand(NavigateToVessel));
            }
        }
        private void NavigateToVessel()
        {
            // A null, empty or whitespace-only VesselId makes the command do nothing. No
            // navigation is attempted and no message is shown.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // Navigation is handed to the shared module navigation service, keyed only by
                // VesselId, with both flags passed as false.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselId, false, false);
            }
        }

        #region "Public Properties"

        /// <summary>
        /// Every property in this region follows one pattern. With no Entity, the getter returns
        /// null, zero or an empty nullable, and the setter ignores the value without raising a
        /// notification. With an Entity, the value is written and the wrapper marked dirty only
        /// when it differs, but the notification is raised either way.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings by content.
                    // Assigning the same text again therefore leaves the entity and the dirty
                    // state alone.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bindings refresh after every
                    // assignment while an entity is present.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Follows the same read-through pattern as VesselId, going to the entity field of the same
        /// name.
        /// </summary>
        public string VesImonumber
        {
            get
            {
                return Entity != null ? Entity.VesImonumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesImonumber, value))
                    {
                        Entity.VesImonumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesImonumber);
                }
            }
        }

        public string VesShortName
        {
            get
            {
                return Entity != null ? Entity.VesShortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesShortName, value))
                    {
                        Entity.VesShortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesShortName);
                }
            }
        }

        public string VesselTypeId
        {
            get
            {
                return Entity != null ? Entity.VesselTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        public string VesselTypeDesc
        {
            get
            {
                return Entity != null ? Entity.VesselTypeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselTypeDesc, value))
                    {
                        Entity.VesselTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeDesc);
                }
            }
        }

        public string VesTypeGroupId
        {
            get
            {
                return Entity != null ? Entity.VesTypeGroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesTypeGroupId, value))
                    {
                        Entity.VesTypeGroupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesTypeGroupId);
                }
            }
        }

        public string VesTypeGroupDesc
        {
            get
            {
                return Entity != null ? Entity.VesTypeGroupDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesTypeGroupDesc, value))
                    {
                        Entity.VesTypeGroupDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesTypeGroupDesc);
                }
            }
        }

        /// <summary>
        /// Changing this identifier does not update ClientId, ClientName or any other related
        /// field. Each property is written independently.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string ClientId
        {
            get
            {
                return Entity != null ? Entity.ClientId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public string ClientName
        {
            get
            {
                return Entity != null ? Entity.ClientName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string VesManagementOfficeId
        {
            get
            {
                return Entity != null ? Entity.VesManagementOfficeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesManagementOfficeId, value))
                    {
                        Entity.VesManagementOfficeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesManagementOfficeId);
                }
            }
        }

        public string VesManagementOfficeDesc
        {
            get
            {
                return Entity != null ? Entity.VesManagementOfficeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesManagementOfficeDesc, value))
                    {
                        Entity.VesManagementOfficeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesManagementOfficeDesc);
                }
            }
        }

        public string VesselFlagId
        {
            get
            {
                return Entity != null ? Entity.VesselFlagId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlagId, value))
                    {
                        Entity.VesselFlagId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselFlagId);
                }
            }
        }

        public string VesselFlagCountry
        {
            get
            {
                return Entity != null ? Entity.VesselFlagCountry : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlagCountry, value))
                    {
                        Entity.VesselFlagCountry = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselFlagCountry);
                }
            }
        }

        /// <summary>
        /// Nullable decimals are compared by value, not by scale. Storing 1.0 and then assigning
        /// 1.00 counts as equal, so the entity keeps 1.0 and is not marked dirty.
        /// </summary>
        public decimal? VesSumDwt
        {
            get
            {
                // With no entity, the getter returns an empty decimal? rather than zero, so
                // bindings see no value.
                return (Entity != null) ? Entity.VesSumDwt : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesSumDwt, value))
                    {
                        Entity.VesSumDwt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesSumDwt);
                }
            }
        }

        public DateTime? VesDateBuilt
        {
            get
            {
                return (Entity != null) ? Entity.VesDateBuilt : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in its
                    // Kind counts as unchanged and does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.VesDateBuilt, value))
                    {
                        Entity.VesDateBuilt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesDateBuilt);
                }
            }
        }

        public DateTime? ManagementStartDate
        {
            get
            {
                return (Entity != null) ? Entity.ManagementStartDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        /// <summary>
        /// Nothing here checks that this date falls after ManagementStartDate. The two are stored
        /// independently.
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get
            {
                return (Entity != null) ? Entity.ManagementEndDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        public string ChartOfAccountId
        {
            get
            {
                return Entity != null ? Entity.ChartOfAccountId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartOfAccountId, value))
                    {
                        Entity.ChartOfAccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartOfAccountId);
                }
            }
        }

        public string ChartOfAccountDesc
        {
            get
            {
                return Entity != null ? Entity.ChartOfAccountDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartOfAccountDesc, value))
                    {
                        Entity.ChartOfAccountDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartOfAccountDesc);
                }
            }
        }

        public string Currency
        {
            get
            {
                return Entity != null ? Entity.Currency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public string VesselSize
        {
            get
            {
                return Entity != null ? Entity.VesselSize : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselSize, value))
                    {
                        Entity.VesselSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselSize);
                }
            }
        }

        /// <summary>
        /// The only non-nullable value in this region. Without an entity it reads as 0, and the int
        /// is boxed for Object.Equals, which still compares by value.
        /// </summary>
        public int LastBudgetYear
        {
            get
            {
                return Entity != null ? Entity.LastBudgetYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastBudgetYear, value))
                    {
                        Entity.LastBudgetYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastBudgetYear);
                }
            }
        }

        /// <summary>
        /// Kept on the entity, unlike BudgetStartDate and BudgetEndDate, which stay on this view
        /// model. Changing one set of dates does not change the other.
        /// </summary>
        public DateTime? FinancialYearStartDate
        {
            get
            {
                return (Entity != null) ? Entity.FinancialYearStartDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FinancialYearStartDate, value))
                    {
                        Entity.FinancialYearStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinancialYearStartDate);
                }
            }
        }

        public DateTime? FinancialYearEndDate
        {
            get
            {
                return (Entity != null) ? Entity.FinancialYearEndDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FinancialYearEndDate, value))
                    {
                        Entity.FinancialYearEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinancialYearEndDate);
                }
            }
        }

        public string WageGroupId
        {
            get
            {
                return Entity != null ? Entity.WageGroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WageGroupId, value))
                    {
                        Entity.WageGroupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageGroupId);
                }
            }
        }

        public string WageGroupDescription
        {
            get
            {
                return Entity != null ? Entity.WageGroupDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WageGroupDescription, value))
                    {
                        Entity.WageGroupDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageGroupDescription);
                }
            }
        }

        public string MEMakerDescription
        {
            get
            {
                return Entity != null ? Entity.MEMakerDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MEMakerDescription, value))
                    {
                        Entity.MEMakerDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MEMakerDescription);
                }
            }
        }

        public string MEModelDescription
        {
            get
            {
                return Entity != null ? Entity.MEModelDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MEModelDescription, value))
                    {
                        Entity.MEModelDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MEModelDescription);
                }
            }
        }

        /// <summary>
        /// A nullable decimal handled like VesSumDwt, so values that differ only in scale count as
        /// equal.
        /// </summary>
        public decimal? MEMCR
        {
            get
            {
                return (Entity != null) ? Entity.MEMCR : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MEMCR, value))
                    {
                        Entity.MEMCR = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MEMCR);
                }
            }
        }

        #endregion

        /// <summary>
        /// Unlike the entity-backed properties, this one has no equality check and no dirty
        /// marking. Every assignment replaces the field and raises a notification, even when the
        /// same instance is assigned again.
        /// </summary>
        public BudgetOptionDetailViewModel SelectedBudgetOption
        {
            get { return _selectedBudgetOption; }
            set
            {
                _selectedBudgetOption = value;
                RaisePropertyChanged(() => SelectedBudgetOption);
            }
        }

        /// <summary>
        /// Replacing this child does not call Cleanup on the old one. Only this class's Cleanup
        /// releases the instance held at that time.
        /// </summary>
        public BidRequestAdditionalDetailViewModel ApprovedBudgetDetail
        {
            get { return _approvedBudgetDetail; }
            set
            {
                _approvedBudgetDetail = value;
                RaisePropertyChanged(() => ApprovedBudgetDetail);
            }
        }

        /// <summary>
        /// Stored only in this view model and never copied to Entity here. The step-2 rule for this
        /// key reports a null value as blank.
        /// </summary>
        public DateTime? BudgetYear
        {
            get { return _budgetYear; }
            set
            {
                _budgetYear = value;
                RaisePropertyChanged(() => BudgetYear);
            }
        }

        /// <summary>
        /// Read by two step-2 rules, its own blank check and the end-date ordering check. Changing
        /// it alone can therefore make the end date valid or invalid.
        /// </summary>
        public DateTime? BudgetStartDate
        {
            get { return _budgetStartDate; }
            set
            {
                _budgetStartDate = value;
                RaisePropertyChanged(() => BudgetStartDate);
            }
        }

        public DateTime? BudgetEndDate
        {
            get { return _budgetEndDate; }
            set
            {
                _budgetEndDate = value;
                RaisePropertyChanged(() => BudgetEndDate);
            }
        }

        /// <summary>
        /// A nullable decimal, so the step-2 rule can tell "not entered" (null) apart from zero,
        /// although both produce the same message.
        /// </summary>
        public decimal? BudgetPeriod
        {
            get { return _budgetPeriod; }
            set
            {
                _budgetPeriod = value;
                RaisePropertyChanged(() => BudgetPeriod);
            }
        }

        /// <summary>
        /// Raises a notification on every assignment, including the same value. Like the other
        /// budget values it is held in a field and is not written to Entity here.
        /// </summary>
        public decimal CurrencyExchangeRate
        {
            get { return _currencyExchangeRate; }
            set
            {
                _currencyExchangeRate = value;
                RaisePropertyChanged(() => CurrencyExchangeRate);
            }
        }
    }
}
