/*
 * Wraps one generic budget cost line and pairs it with a crew-item lookup whose selection fills
 * CtsName and BgcCtsId. Both constructors finish in OnInitialised, which builds the lookup, seeds
 * its selection from the stored item and registers validation for the item name and account code.
 * Picking an item copies its description and identifier into the entity and calls the parent
 * callback given at construction; clearing the search text blanks both. CalculateTotalCost
 * prorates cost times quantity over the budget months and reports through TotalCostChanged and
 * that callback, which Cleanup later detaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// BudgetGenericNodeCostDetailsViewModel.
    /// </summary>

    public partial class BudgetGenericNodeCostDetailsViewModel : BaseEntityWrapper<BudgetGenericNodeCostDetails>
    {
        /// <summary>
        /// Parent callback, which may be null; every call site checks for that, and after Cleanup
        /// it is null, so later selections or totals no longer reach the parent.
        /// </summary>
        private Action _parenRaiseCommandChanges;
        /// <summary>
        /// Lookup control created in OnInitialised, which is also the only place its selection
        /// callback and search-text handler are wired.
        /// </summary>
        private BudgetCrewTrainingCostItemsLookupControlViewModel _crewItemsList;
        private string _accountId;
        /// <summary>
        /// CalculateTotalCost scales cost times quantity by this value over 12; the constructor
        /// that builds its own entity leaves it 0, which makes every computed total 0.
        /// </summary>
        private decimal _budgetMonths;
        /// <summary>
        ///Fires when totalCost is changed.
        /// </summary>
        public event Action TotalCostChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetGenericNodeCostDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">Entity being wrapped.</param>
        /// <param name="context">Context to navigate to once this view-model has performed the required action.</param>
        public BudgetGenericNodeCostDetailsViewModel(BudgetGenericNodeCostDetails entity, INavigationContext context, string accountId,decimal budgetMonths,Action parenRaiseCommandChanges, bool isNew)
            : base(entity, context, isNew, false, false)
        {
            _accountId = accountId;
            _budgetMonths = budgetMonths;
            _parenRaiseCommandChanges = parenRaiseCommandChanges;
            // Runs after the fields are set and after the base constructor has taken the entity,
            // because seeding the lookup reads BgcCtsId and CtsName from it.
            this.OnInitialised();
        }

        private void CalculateTotalCost()
        {
            // Overwrites the scope code with the key for BudgetOtherCrewScopeCode.NA on each
            // calculation, before the total is computed; this marks the row dirty if the stored
            // code differed.
            BgcScoId = EnumsHelper.GetKeyValue(BudgetOtherCrewScopeCode.NA);
            // The total and TotalCostChanged depend on that key being non-blank; if it were blank,
            // BgcTotalCost would keep its prior value.
            if (!string.IsNullOrWhiteSpace(BgcScoId))
            {
                // A missing cost or quantity counts as 0. For example, cost 1200, quantity 3 and 6
                // budget months give 1200 × 3 × (6 / 12) = 3600 × 0.5 = 1800. The result is not
                // rounded: with 7 months, 7 / 12 becomes a 28-place decimal and the total lands a
                // hair under 2100.
                BgcTotalCost = BgcCost.GetValueOrDefault() * BgcQuantity.GetValueOrDefault() * (_budgetMonths / 12); 
                if (TotalCostChanged != null)
                {
                    TotalCostChanged();
                }
            }
            // The parent callback runs whether or not the total was recomputed.
            if (_parenRaiseCommandChanges != null)
            {
                _parenRaiseCommandChanges();
            }
        }

        /// <summary>
        /// Clearing the lookup's search text clears the chosen item as well, so the blank-item
        /// check reports it; while text is typed the chosen item stays until another is picked.
        /// </summary>
        private void OnCostSplitupTextChanged(string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                // Takes the null branch, which blanks CtsName and BgcCtsId but does not call the
                // parent callback.
                CrewItemSelectedItemChanged(null);
            }
        }

        /// <summary>
        /// Receives the lookup's chosen item; only a real selection calls the parent callback, a
        /// cleared one does not.
        /// </summary>
        private void CrewItemSelectedItemChanged(LookupViewModel item)
        {
            if (item != null)
            {
                // Description and identifier are copied together, so when set this way CtsName and
                // BgcCtsId describe the same lookup entry.
                CtsName = item.Description;
                BgcCtsId = item.Identifier;
                if (_parenRaiseCommandChanges != null)
                {
                    _parenRaiseCommandChanges();
                }
            }
            else
            {
                CtsName = null;
                BgcCtsId = null;
            }
        }

        private void CreateValidations()
        {
            // The rule is keyed on CtsName, the field the lookup's selection writes, so the
            // message shows whenever no crew item is chosen.
            this.AddPropertyValidation(() => CtsName, () =>
            {
                if (string.IsNullOrWhiteSpace(CtsName))
                {
                    return "Crew Item cannot be blank.";
                }
                return null;
            });
            this.AddPropertyValidation(() => AccId, () =>
            {
                // A blank AccId fails only when BgcId is also blank; a row carrying a BgcId passes
                // without an account code.
                if (string.IsNullOrWhiteSpace(AccId) &&  string.IsNullOrWhiteSpace(BgcId))
                {
                    return "Account code cannot be blank.";
                }
                return null;
            });
        }

        /// <summary>
        /// Event handler for performing cleanup logic.
        /// </summary>
        public override void Cleanup()
        {
            // With the callback gone, CalculateTotalCost and CrewItemSelectedItemChanged skip the
            // parent call through their null checks.
            _parenRaiseCommandChanges = null;
            if (TotalCostChanged != null)
            {
                // Assigning null to the event's backing field inside the class removes every
                // subscriber at once.
                TotalCostChanged = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Gets or sets the value for AccId.
        /// </summary>
        public string AccId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.AccId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcBudId.
        /// </summary>
        public string BgcBudId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcBudId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcBudId, value))
                    {
                        this.Entity.BgcBudId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcBudId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcCost.
        /// </summary>
        public decimal? BgcCost
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcCost
                    : default(decimal?);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcCost, value))
                    {
                        this.Entity.BgcCost = value;
                        this.AddConditionalIsDirty();
                        // Reached only when the stored cost actually changes, after the entity
                        // already holds the new value.
                        this.OnBgcCostChanged();
                    }

                    this.RaisePropertyChanged(() => this.BgcCost);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcCtsId.
        /// </summary>
        public string BgcCtsId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcCtsId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcCtsId, value))
                    {
                        this.Entity.BgcCtsId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcCtsId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcId.
        /// </summary>
        public string BgcId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcId, value))
                    {
                        this.Entity.BgcId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcQuantity.
        /// </summary>
        public int? BgcQuantity
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcQuantity
                    : default(int?);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcQuantity, value))
                    {
                        this.Entity.BgcQuantity = value;
                        this.AddConditionalIsDirty();
                        // Nullable comparison: setting 0 over null counts as a change and reaches
                        // this hook, while reassigning the same number does not.
                        this.OnBgcQuantityChanged();
                    }

                    this.RaisePropertyChanged(() => this.BgcQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcRemarks.
        /// </summary>
        public string BgcRemarks
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcRemarks
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcRemarks, value))
                    {
                        this.Entity.BgcRemarks = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcRemarks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcScoId.
        /// </summary>
        public string BgcScoId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcScoId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcScoId, value))
                    {
                        this.Entity.BgcScoId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcScoId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcSortOrder.
        /// </summary>
        public decimal? BgcSortOrder
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcSortOrder
                    : default(decimal?);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BgcSortOrder, value))
                    {
                        this.Entity.BgcSortOrder = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcSortOrder);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BgcTotalCost.
        /// </summary>
        public decimal? BgcTotalCost
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.BgcTotalCost
                    : default(decimal?);
            }

            set
            {
                if (this.Entity != null)
                {
                    // CalculateTotalCost writes through this setter, so a recomputed total that
                    // differs marks the row dirty, while equal values such as 1800 and 1800.0 do
                    // not.
                    if (!object.Equals(this.Entity.BgcTotalCost, value))
                    {
                        this.Entity.BgcTotalCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BgcTotalCost);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ChhId.
        /// </summary>
        public string ChhId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.ChhId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChhId, value))
                    {
                        this.Entity.ChhId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChhId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for IsActive.
        /// </summary>
        public bool? IsActive
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.IsActive
                    : default(bool?);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PsnId.
        /// </summary>
        public string PsnId
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.PsnId
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsnId, value))
                    {
                        this.Entity.PsnId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PsnId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CtsName.
        /// </summary>
        public string CtsName
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.CtsName
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CtsName, value))
                    {
                        this.Entity.CtsName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CtsName);
                }
            }
        }

        /// <summary>
        /// Write-through like the other entity fields; unlike AccId, no validation rule is attached
        /// to it.
        /// </summary>
        public string AccName
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.AccName
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccName, value))
                    {
                        this.Entity.AccName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccName);
                }
            }
        }

        /// <summary>
        /// Creates a fresh entity and passes true where the other constructor passes isNew. It
        /// supplies no budget months or parent callback, so totals computed here are 0 and nothing
        /// reaches a parent.
        /// </summary>
        public BudgetGenericNodeCostDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetGenericNodeCostDetails(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        private void OnInitialised()
        {
            // CrewItemSelectedItemChanged is handed in as the lookup's selection callback.
            this.CrewItemsList = new BudgetCrewTrainingCostItemsLookupControlViewModel(NavigationContext, null, CrewItemSelectedItemChanged);
            // Search-text changes go to OnCostSplitupTextChanged, so emptying the text clears the
            // chosen item.
            CrewItemsList.OnCurrentSearchTextChanged = OnCostSplitupTextChanged;
            // A row with no stored item id leaves the lookup empty; otherwise a LookupViewModel is
            // rebuilt from the stored id and name so the control shows the current item.
            if (!string.IsNullOrWhiteSpace(BgcCtsId))
            {
                CrewItemsList.SelectedItem = new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup() {Identifier = BgcCtsId,Description = CtsName }, NavigationContext, false);
            }
            // Rules are added last, after the stored item has been placed in the lookup.
            CreateValidations();
        }
        /// <summary>
        /// Partial hooks run by the BgcCost and BgcQuantity setters after a real change; under C#
        /// rules a partial method with no body declared anywhere is removed together with its
        /// calls.
        /// </summary>
        partial void OnBgcCostChanged();
        partial void OnBgcQuantityChanged();

        /// <summary>
        /// Replacing the control raises PropertyChanged but does not rewire the selection and
        /// search-text handlers; only OnInitialised does that.
        /// </summary>
        public BudgetCrewTrainingCostItemsLookupControlViewModel CrewItemsList
        {
            get { return _crewItemsList; }
            set
            {
                _crewItemsList = value;
                RaisePropertyChanged(() => CrewItemsList);
            }
        }
    }
}
