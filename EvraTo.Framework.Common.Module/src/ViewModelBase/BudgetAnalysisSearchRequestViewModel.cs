/*
 * Wraps a budget analysis search request for a screen, exposing its filter fields (vessel type and
 * subgroup, budget years, built years, deadweight range, client, view, currency and chart of
 * account) as bindable properties that write straight through to the wrapped entity and mark it
 * dirty on real changes. Four nullable date properties and two selection holders live only on the
 * view model. Changing any of those six triggers a lazy one-time registration of the range rules,
 * then re-raises every property that has a rule. The rules are keyed by the date properties but
 * read the year and deadweight values from the entity. Cleanup releases the two selection holders
 * before the base cleanup.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This ViewModel holds the data and validations for BudgetAnalysisSearchRequestViewModel.
    /// </summary>
    public class BudgetAnalysisSearchRequestViewModel : BaseEntityWrapper<BudgetAnalysisSearchRequest>
    {
        #region ViewModel constructor

        /// <summary>
        /// <para> This method is the constructor of BudgetAnalysisSearchRequestViewModel class. </para>
        /// <para> The base constructor is called, along with new instance of BudgetAnalysisSearchRequest, so create a new entity to be used in the screen. </para>
        /// </summary>
        /// <param name="context"> This object will be passed from the parentview or parentviewmodel that posses the context of the view. INavigationContext is the most important item as it holds information as to who called the view, passes parameter that the caller view wants to send and so on. </param>
        /// <param name="isStartMarkingDirty"> True, if the default settings for this entity wrapper is to be made after the viewmodel instance creation else false. </param>
        public BudgetAnalysisSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetAnalysisSearchRequest(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the new, empty request.
            OnInitialised();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Cleans up the selected client and company items before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._tempSelectedClient != null)
            {
                // Each held selection item is cleaned up and the field cleared, so a repeated
                // Cleanup call finds null and skips it.
                this._tempSelectedClient.Cleanup();
                this._tempSelectedClient = null;
            }
            if (this._tempSelectedCompany != null)
            {
                this._tempSelectedCompany.Cleanup();
                this._tempSelectedCompany = null;
            }
            // The base cleanup runs last, after this class has let go of its own selection items.
            base.Cleanup();
        }

        #endregion

        #region Data Properties

        /// <summary>
        /// Every data property below follows one pattern: the getter yields null while no entity is
        /// wrapped; the setter does nothing at all without an entity; the entity is marked dirty
        /// only when the value really differs; and PropertyChanged is raised even when an equal
        /// value is assigned.
        /// </summary>
        public string VesTypeID
        {
            get
            {
                // Reads the entity directly, so a value the entity already holds shows without any
                // backing field here.
                return this.Entity is null ? null : this.Entity.VesTypeID;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VesTypeID, value))
                    {
                        this.Entity.VesTypeID = value;
                        // Only a real change reaches the dirty tracking, so rebinding the same
                        // text leaves the entity clean.
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesTypeID);
                }
            }
        }


        public string VesSubGrpID
        {
            get
            {
                return this.Entity is null ? null : this.Entity.VesSubGrpID;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VesSubGrpID, value))
                    {
                        this.Entity.VesSubGrpID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesSubGrpID);
                }
            }
        }


        /// <summary>
        /// Holds the lower end of the budget year range; its setter does not run the range rules,
        /// which re-run only when a date or selection property changes.
        /// </summary>
        public int? BudgetFromYear
        {
            get
            {
                return this.Entity is null ? null : this.Entity.BudgetFromYear;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.BudgetFromYear, value))
                    {
                        // Nullable Equals treats two nulls as equal, so clearing an already empty
                        // year does not mark the entity dirty.
                        this.Entity.BudgetFromYear = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BudgetFromYear);
                }
            }
        }


        public int? BudgetToYear
        {
            get
            {
                return this.Entity is null ? null : this.Entity.BudgetToYear;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.BudgetToYear, value))
                    {
                        this.Entity.BudgetToYear = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BudgetToYear);
                }
            }
        }


        /// <summary>
        /// Lower end of the built year range, checked by the rule keyed on BudgetFromBuiltDate.
        /// </summary>
        public int? FromVesBuiltYear
        {
            get
            {
                return this.Entity is null ? null : this.Entity.FromVesBuiltYear;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.FromVesBuiltYear, value))
                    {
                        this.Entity.FromVesBuiltYear = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromVesBuiltYear);
                }
            }
        }


        public int? ToVesBuiltYear
        {
            get
            {
                return this.Entity is null ? null : this.Entity.ToVesBuiltYear;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ToVesBuiltYear, value))
                    {
                        this.Entity.ToVesBuiltYear = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToVesBuiltYear);
                }
            }
        }


        /// <summary>
        /// Float range ends; equality is exact, so any different float, however close, counts as a
        /// change.
        /// </summary>
        public float? FromDeadWeight
        {
            get
            {
                return this.Entity is null ? null : this.Entity.FromDeadWeight;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.FromDeadWeight, value))
                    {
                        this.Entity.FromDeadWeight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromDeadWeight);
                }
            }
        }


        public float? ToDeadWeight
        {
            get
            {
                return this.Entity is null ? null : this.Entity.ToDeadWeight;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ToDeadWeight, value))
                    {
                        this.Entity.ToDeadWeight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToDeadWeight);
                }
            }
        }


        /// <summary>
        /// A plain id written to the request; no rule checks it.
        /// </summary>
        public string ClientId
        {
            get
            {
                return this.Entity is null ? null : this.Entity.ClientId;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ClientId);
                }
            }
        }


        public string ViewId
        {
            get
            {
                return this.Entity is null ? null : this.Entity.ViewId;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ViewId, value))
                    {
                        this.Entity.ViewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ViewId);
                }
            }
        }


        public string DefaultCurId
        {
            get
            {
                return this.Entity is null ? null : this.Entity.DefaultCurId;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.DefaultCurId, value))
                    {
                        this.Entity.DefaultCurId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DefaultCurId);
                }
            }
        }

        /// <summary>
        /// Last entity-backed property; like the others it stays silent when no entity is wrapped.
        /// </summary>
        public string ChartOfAccountId
        {
            get
            {
                return this.Entity is null ? null : this.Entity.ChartOfAccountId;
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ChartOfAccountId, value))
                    {
                        this.Entity.ChartOfAccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ChartOfAccountId);
                }
            }
        }
    

        #endregion

        #region Validation
        /// <summary>
        /// Registers six rules, each a lambda that returns an error text or an empty string for
        /// valid. The four year rules attach to the date properties, so their errors show against
        /// those bindings, while the values checked come from the entity. A comparison of two
        /// nullable values is false when either side is null, so a missing opposite bound never
        /// triggers the ordering message.
        /// </summary>
        private void AddPropertyValidation()
        {
            this.AddPropertyValidation(() => this.BudgetFromDate, () =>
            {
                // A null year or one below 1600 fails first; for example, 1599 fails here, while
                // 1600 moves on to the ordering check.
                if (!this.BudgetFromYear.HasValue || this.BudgetFromYear < 1600)
                {
                    return "Enter valid 'Budget From' year";
                }
                // With from 2030 and to 2025, 2030 > 2025 holds and this message is returned.
                if (this.BudgetFromYear > this.BudgetToYear)
                {
                    return "'Bid From' year cannot be more than 'Budget To' year";
                }
                return string.Empty;
            });

            this.AddPropertyValidation(() => this.BudgetToDate, () =>
            {
                // The upper bound moves with the clock: any year more than 200 past the current
                // year fails, as does null.
                if (!this.BudgetToYear.HasValue || this.BudgetToYear > DateTime.Now.Year + 200)
                {
                    return "Enter valid 'Budget To' year";
                }
                // Both year rules test the same ordering, so an inverted range is reported on both
                // date fields at once.
                if (this.BudgetFromYear > this.BudgetToYear)
                {
                    return "'Bid To' year cannot be less than 'Budget From' year";
                }
                return string.Empty;
            });

            this.AddPropertyValidation(() => this.BudgetFromBuiltDate, () =>
            {
                // Same shape as the budget year check, applied to the vessel built years.
                if (!this.FromVesBuiltYear.HasValue || this.FromVesBuiltYear < 1600)
                {
                    return "Enter valid 'Built From' year";
                }
                if (this.FromVesBuiltYear > this.ToVesBuiltYear)
                {
                    return "'Built From' year cannot be more than 'Built To' year";
                }
                return string.Empty;
            });

            this.AddPropertyValidation(() => this.BudgetToBuiltDate, () =>
            {
                // The built To year shares the current year plus 200 ceiling of the budget To
                // year.
                if (!this.ToVesBuiltYear.HasValue || this.ToVesBuiltYear > DateTime.Now.Year + 200)
                {
                    return "Enter valid 'Built To' year";
                }
                if (this.FromVesBuiltYear > this.ToVesBuiltYear)
                {
                    return "'Built To' year cannot be less than 'Built From' year";
                }
                return string.Empty;
            });

            // Unlike the year rules, a null deadweight is accepted, since each comparison with
            // null is false.
            this.AddPropertyValidation(() => this.FromDeadWeight, () =>
            {
                // The ordering check runs first, so an inverted range reports ordering even when
                // the value is also negative.
                if (this.FromDeadWeight > this.ToDeadWeight)
                {
                    return "'From Deadweight' cannot be more than 'To Deadweight'";
                }
                // Only values below zero reach this message.
                if (this.FromDeadWeight < 0f)
                {
                    return "'From Deadweight' cannot be less than or equal to 0";
                }
                return string.Empty;
            });

            this.AddPropertyValidation(() => this.ToDeadWeight, () =>
            {
                // With from 500 and to 300, 500 > 300 and this message wins over the sign check.
                if (this.FromDeadWeight > this.ToDeadWeight)
                {
                    return "'To Deadweight' cannot be less than 'From Deadweight'";
                }
                // Zero and negative values fail here; null passes.
                if (this.ToDeadWeight <= 0f)
                {
                    return "'To Deadweight' cannot be less than or equal to 0";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Stored only on the view model, not on the entity; its purpose here is to carry the
        /// budget From year rule.
        /// </summary>
        public System.Nullable<DateTime> BudgetFromDate
        {
            get
            {
                return _budgetFromDate;
            }
            set
            {
                // Assigning an equal value does nothing, so rules are neither registered nor
                // re-raised.
                if (!Equals(_budgetFromDate, value))
                {
                    _budgetFromDate = value;
                    RaisePropertyChanged(() => this.BudgetFromDate);
                    // The first change of any date or selection registers all rules, and every
                    // later change re-raises each ruled property so errors refresh together.
                    this.AddValidationAndRaiseAllPropertiesChanged(() => this.BudgetFromDate);
                }
            }
        }
        private System.Nullable<DateTime> _budgetFromDate;


        public System.Nullable<DateTime> BudgetToDate
        {
            get
            {
                return _budgetToDate;
            }
            set
            {
                if (!Equals(_budgetToDate, value))
                {
                    _budgetToDate = value;
                    RaisePropertyChanged(() => this.BudgetToDate);
                    this.AddValidationAndRaiseAllPropertiesChanged(() => this.BudgetToDate);
                }
            }
        }
        private System.Nullable<DateTime> _budgetToDate;


        public System.Nullable<DateTime> BudgetFromBuiltDate
        {
            get
            {
                return _budgetFromBuiltDate;
            }
            set
            {
                if (!Equals(_budgetFromBuiltDate, value))
                {
                    _budgetFromBuiltDate = value;
                    RaisePropertyChanged(() => this.BudgetFromBuiltDate);
                    this.AddValidationAndRaiseAllPropertiesChanged(() => this.BudgetFromBuiltDate);
                }
            }
        }
        private System.Nullable<DateTime> _budgetFromBuiltDate;


        public System.Nullable<DateTime> BudgetToBuiltDate
        {
            get
            {
                return _budgetToBuiltDate;
            }
            set
            {
                if (!Equals(_budgetToBuiltDate, value))
                {
                    _budgetToBuiltDate = value;
                    RaisePropertyChanged(() => this.BudgetToBuiltDate);
                    this.AddValidationAndRaiseAllPropertiesChanged(() => this.BudgetToBuiltDate);
                }
            }
        }
        private System.Nullable<DateTime> _budgetToBuiltDate;


        /// <summary>
        /// A selection holder kept on the view model; its change re-runs the rules though no rule
        /// reads it.
        /// </summary>
        public BaseScrollItem<Lookup> TempSelectedClient
        {
            get
            {
                return _tempSelectedClient;
            }
            set
            {
                // Only a different item is stored and announced; reassigning the same item is
                // ignored.
                if (value != _tempSelectedClient)
                {
                    _tempSelectedClient = value;

                    RaisePropertyChanged(() => this.TempSelectedClient);
                    // Selecting a client can be the first trigger that registers the rules.
                    this.AddValidationAndRaiseAllPropertiesChanged(() => this.TempSelectedClient);
                }
            }
        }
        private BaseScrollItem<Lookup> _tempSelectedClient;


        /// <summary>
        /// Released in Cleanup together with the client selection.
        /// </summary>
        public BaseScrollItem<CompanySearchResponse> TempSelectedCompany
        {
            get
            {
                return _tempSelectedCompany;
            }
            set
            {
                if (value != _tempSelectedCompany)
                {
                    _tempSelectedCompany = value;

                    RaisePropertyChanged(() => this.TempSelectedCompany);
                    this.AddValidationAndRaiseAllPropertiesChanged(() => this.TempSelectedCompany);
                }
            }
        }
        private BaseScrollItem<CompanySearchResponse> _tempSelectedCompany;

        #endregion

        /// <summary>
        /// The rules are registered on the first change; then every property with a rule is raised
        /// again, because each rule reads the year fields the others set.
        /// </summary>
        private void AddValidationAndRaiseAllPropertiesChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            // An empty rule set means no rules yet, so registration happens once, on the first
            // date or selection change.
            if (ValidationRules.Count == 0)
            {
                AddPropertyValidation();
            }

            // The keys are copied into a list first, so the loop walks a fixed snapshot even if
            // raising an event alters the rules.
            foreach (var propertyName in new System.Collections.Generic.List<string>(ValidationRules.Keys))
            {
                RaisePropertyChanged(propertyName);
            }
        }
    }
}
