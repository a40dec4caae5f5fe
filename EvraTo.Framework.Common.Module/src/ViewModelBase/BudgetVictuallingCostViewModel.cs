/*
 * Presents one budget victualling cost record for binding. Each property reads and writes the
 * wrapped BudgetVictuallingCost entity, marks it dirty on a real change and raises change
 * notification. Both constructors end in OnInitialised, which computes SummaryTotal from the crew,
 * rate, days and overlap values. It also builds a crew item lookup whose selection and cleared
 * search text are written back into CostSplitupId and CostSplitupName. The full constructor can
 * register validation rules for the crew item, the victualling rate and the account code first,
 * and partial hooks react to changes of rate, overlap, additional crew, account and remarks.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetVictuallingCostViewModel : BaseEntityWrapper<BudgetVictuallingCost>
    {
        /// <summary>
        /// Lookup used to pick the crew item; OnInitialised creates it and it is exposed through
        /// CrewItemsList.
        /// </summary>
        private BudgetCrewTrainingCostItemsLookupControlViewModel _crewItemsList;
        /// <summary>
        /// Account id handed to the lookup when OnInitialised creates it; only the full constructor
        /// assigns it, so the first constructor passes null.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// When true, AddValidations also registers the rule that requires a crew item name.
        /// </summary>
        private bool _isfromOther;
        /// <summary>
        /// Callback run by CrewItemSelectedItemChanged after a non-null item is copied; it is
        /// skipped while null.
        /// </summary>
        private Action _parenRaiseCommandChanges;
        /// <summary>
        /// Optional callback run by CallActionMethod; nothing happens while it is null.
        /// </summary>
        public Action ActionMethod;

        /// <summary>
        /// Starts from a blank entity flagged as new; _accountId and _isfromOther keep their
        /// defaults and no validation rules are registered.
        /// </summary>
        public BudgetVictuallingCostViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetVictuallingCost(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Must run after _accountId is assigned, because the lookup receives the account id only
        /// at creation; the total is computed first from whatever the entity already holds.
        /// </summary>
        private void OnInitialised()
        {
            // For a Steward item this overwrites SummaryTotal through its setter, so dirty marking
            // and notification apply as for any other assignment.
            GetTotalCost();
            // Items picked in the lookup go to OnCostSplitupItemSelected, which writes the id and
            // name back into the entity.
            CrewItemsList = new BudgetCrewTrainingCostItemsLookupControlViewModel(NavigationContext, _accountId, OnCostSplitupItemSelected);
            CrewItemsList.OnCurrentSearchTextChanged = OnCostSplitupTextChanged;
            // A stored crew item is shown as already selected by building a lookup entry from the
            // saved id and name.
            if (!string.IsNullOrWhiteSpace(CostSplitupId))
                CrewItemsList.SelectedItem = new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier = CostSplitupId, Description = CostSplitupName }, NavigationContext);
        }

        public event Action TotalCostChanged;

        /// <summary>
        /// Wraps an existing or new entity; dirty tracking starts as isStartMarkingDirty asks.
        /// </summary>
        public BudgetVictuallingCostViewModel(BudgetVictuallingCost entity, INavigationContext context, string accountId, Action parenRaiseCommandChanges, bool isNew, bool isValidationApplied, bool isStartMarkingDirty, bool isFromOther)
            : base(entity, context, isNew, isStartMarkingDirty, false)
        {
            // Both fields are assigned before AddValidations and OnInitialised, which read them.
            _isfromOther = isFromOther;
            _accountId = accountId;
            // Without this flag no rules are registered, so a blank account or crew item and a
            // rate above 60 are not reported.
            if (isValidationApplied)
            {
                AddValidations();
            }
            OnInitialised();
        }

        #region message Action

        /// <summary>
        /// Copies a chosen lookup item into the entity and then runs the parent callback; a null
        /// item clears both fields without running it.
        /// </summary>
        private void CrewItemSelectedItemChanged(LookupViewModel item)
        {
            if (item != null)
            {
                CostSplitupName = item.Description;
                CostSplitupId = item.Identifier;
                if (_parenRaiseCommandChanges != null)
                {
                    _parenRaiseCommandChanges.Invoke();
                }
            }
            else
            {
                CostSplitupName = null;
                CostSplitupId = null;
            }
        }

        #endregion      

        #region item events

        /// <summary>
        /// Clearing the lookup's search text clears the chosen item as well, so the blank-item
        /// check reports it; while text is typed the chosen item stays until another is picked.
        /// </summary>
        private void OnCostSplitupTextChanged(string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                OnCostSplitupItemSelected(null);
            }
        }

        /// <summary>
        /// Serves both as the lookup's selection callback and for a cleared search; a null lookup
        /// sets both the id and the name to null through the null-conditional reads.
        /// </summary>
        private void OnCostSplitupItemSelected(LookupViewModel lookup)
        {
            CostSplitupId = lookup?.Identifier;
            CostSplitupName = lookup?.Description;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only Steward items are recomputed; for any other type SummaryTotal keeps its value.
        /// Example: rate 10, 30 days, complement 20, 2 additional crew and 5 percent overlap give
        /// victual 300, base 22 × 300 = 6600, overlap 5 × 6600 / 100 = 330 and a total of 6930.
        /// </summary>
        public void GetTotalCost()
        {
            // Divisor that turns OverlapPercentage into a fraction of the base cost.
            var daysCount = 100;
            if (VicItemType == BudVictualingItemType.Steward)
            {
                // A null rate or day count is taken as 0, so the product and the whole total
                // become 0.
                var victual = IsNullInt(VictuallingRate) * IsNullInt(NumberOfDays);
                // Missing additional crew counts as 0, but a null CrewComplement makes the sum
                // null; Convert.ToDecimal then receives a boxed null and returns 0, so the total
                // is 0.
                var maxCount = Convert.ToDecimal(((AdditionalCrew ?? 0) + CrewComplement) * victual);
                // A null OverlapPercentage likewise makes the product null, which
                // Convert.ToDecimal turns into an overlap of 0.
                var overlapTotal = Convert.ToDecimal((OverlapPercentage * maxCount) / daysCount);
                SummaryTotal = Convert.ToDecimal(maxCount + overlapTotal);
            }
        }

        private void CallActionMethod()
        {
            if (ActionMethod != null)
            {
                ActionMethod();
            }
        }

        /// <summary>
        /// Turns a missing count into 0 so the arithmetic in GetTotalCost never works on null.
        /// </summary>
        private double IsNullInt(int? value)
        {
            return value == null ? 0 : value.Value;
        }

        /// <summary>
        /// Decimal overload used for the rate; the value is converted to double for the
        /// multiplication, and null becomes 0.
        /// </summary>
        private double IsNullInt(decimal? value)
        {
            return value == null ? 0 : (double)value.Value;
        }

        /// <summary>
        /// Rules are registered against property expressions; each returns a message text when its
        /// property is invalid.
        /// </summary>
        private void AddValidations()
        {
            // The crew item name is required only for records built with isFromOther set to true.
            if (_isfromOther)
            {
                AddPropertyValidation(() => CostSplitupName, () =>
                {
                    if (string.IsNullOrWhiteSpace(CostSplitupName))
                    {
                        return "Crew Item cannot be blank.";
                    }
                    return null;
                });
            }

            // A rate above 60 is rejected only for Steward items; a null rate compares false
            // against 60 and passes. This rule returns string.Empty when valid, the other two
            // return null.
            AddPropertyValidation(() => VictuallingRate, () =>
            {
                if (VictuallingRate > 60 && VicItemType == BudVictualingItemType.Steward)
                {
                    return "Victualing rate cannot be greater than 60.";
                }
                return string.Empty;
            });
            // The account code is required for every item type.
            AddPropertyValidation(() => AccountId, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountId))
                    return "Account code cannot be blank.";
                return null;
            });
        }
        #endregion

        #region Binding Properties
        /// <summary>
        /// Each binding property follows one pattern: without an entity the getter yields null or a
        /// default and the setter does nothing at all; otherwise the setter writes the entity and
        /// calls AddConditionalIsDirty only when Equals reports a change, while the change
        /// notification is raised even when the same value is assigned again.
        /// </summary>
        public string VictuallingCostId
        {
            get
            {
                return Entity?.VictuallingCostId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VictuallingCostId, value))
                    {
                        Entity.VictuallingCostId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VictuallingCostId);
                }
            }
        }
        /// <summary>
        /// A changed rate also runs the OnVictuallingRateChanged hook; the setter itself does not
        /// recompute SummaryTotal.
        /// </summary>
        public decimal? VictuallingRate
        {
            get
            {
                return Entity?.VictuallingRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VictuallingRate, value))
                    {
                        Entity.VictuallingRate = value;
                        AddConditionalIsDirty();
                        OnVictuallingRateChanged();
                    }
                    RaisePropertyChanged(() => VictuallingRate);
                }
            }
        }
        public string BudgetOptionId
        {
            get
            {
                return Entity?.BudgetOptionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }
        public int? NumberOfDays
        {
            get
            {
                return Entity?.NumberOfDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfDays, value))
                    {
                        Entity.NumberOfDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfDays);
                }
            }
        }
        /// <summary>
        /// A changed value runs OnOverlapPercentageChanged; GetTotalCost reads it as a percentage
        /// of the base cost.
        /// </summary>
        public decimal? OverlapPercentage
        {
            get
            {
                return Entity?.OverlapPercentage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverlapPercentage, value))
                    {
                        Entity.OverlapPercentage = value;
                        AddConditionalIsDirty();
                        OnOverlapPercentageChanged();
                    }
                    RaisePropertyChanged(() => OverlapPercentage);
                }
            }
        }
        /// <summary>
        /// A changed value runs OnAdditionalCrewChanged; GetTotalCost treats null here as 0.
        /// </summary>
        public int? AdditionalCrew
        {
            get
            {
                return Entity?.AdditionalCrew;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdditionalCrew, value))
                    {
                        Entity.AdditionalCrew = value;
                        AddConditionalIsDirty();
                        OnAdditionalCrewChanged();
                    }
                    RaisePropertyChanged(() => AdditionalCrew);
                }
            }
        }
        /// <summary>
        /// Unlike AdditionalCrew, a null complement zeroes the whole Steward total in GetTotalCost.
        /// </summary>
        public int? CrewComplement
        {
            get
            {
                return Entity?.CrewComplement;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewComplement, value))
                    {
                        Entity.CrewComplement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewComplement);
                }
            }
        }
        public string CrewComplementId
        {
            get
            {
                return Entity?.CrewComplementId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewComplementId, value))
                    {
                        Entity.CrewComplementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewComplementId);
                }
            }
        }
        /// <summary>
        /// Written by GetTotalCost for Steward items, and can also be assigned directly.
        /// </summary>
        public decimal? SummaryTotal
        {
            get
            {
                return Entity?.SummaryTotal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SummaryTotal, value))
                    {
                        Entity.SummaryTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SummaryTotal);
                }
            }
        }
        public string ChartTemplateSliptUpId
        {
            get
            {
                return Entity?.ChartTemplateSliptUpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartTemplateSliptUpId, value))
                    {
                        Entity.ChartTemplateSliptUpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartTemplateSliptUpId);
                }
            }
        }
        public string BudgetSummaryId
        {
            get
            {
                return Entity?.BudgetSummaryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetSummaryId, value))
                    {
                        Entity.BudgetSummaryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSummaryId);
                }
            }
        }
        /// <summary>
        /// Non-nullable view of the entity field; 0 is returned when no entity is wrapped.
        /// </summary>
        public int BudgetFromYear
        {
            get
            {
                return Entity?.BudgetFromYear ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetFromYear, value))
                    {
                        Entity.BudgetFromYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetFromYear);
                }
            }
        }
        /// <summary>
        /// A changed account runs OnAccountIdChanged; the validation rule requires a non-blank
        /// value.
        /// </summary>
        public string AccountId
        {
            get
            {
                return Entity?.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                        OnAccountIdChanged();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        /// <summary>
        /// A changed remark runs OnRemarksChanged.
        /// </summary>
        public string Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }


        public decimal? AssumptionVictuallingRate
        {
            get
            {
                return Entity?.AssumptionVictuallingRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssumptionVictuallingRate, value))
                    {
                        Entity.AssumptionVictuallingRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssumptionVictuallingRate);
                }
            }
        }
        public decimal? AssumptionSummaryTotal
        {
            get
            {
                return Entity?.AssumptionSummaryTotal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssumptionSummaryTotal, value))
                    {
                        Entity.AssumptionSummaryTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssumptionSummaryTotal);
                }
            }
        }
        /// <summary>
        /// Reads false when no entity is wrapped.
        /// </summary>
        public bool IsCopyFromAssumption
        {
            get
            {
                return Entity?.IsCopyFromAssumption ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCopyFromAssumption, value))
                    {
                        Entity.IsCopyFromAssumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCopyFromAssumption);
                }
            }
        }
        public decimal? VicTotal
        {
            get
            {
                return Entity?.VicTotal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VicTotal, value))
                    {
                        Entity.VicTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VicTotal);
                }
            }
        }
        /// <summary>
        /// Returns the enum's default value without an entity; Steward is the only type that drives
        /// the total and the rate limit.
        /// </summary>
        public BudVictualingItemType VicItemType
        {
            get
            {
                return Entity?.VicItemType ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VicItemType, value))
                    {
                        Entity.VicItemType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VicItemType);
                }
            }
        }
        /// <summary>
        /// Set together with CostSplitupName from the lookup; a non-blank id at start-up preselects
        /// the lookup item.
        /// </summary>
        public string CostSplitupId
        {
            get
            {
                return Entity?.CostSplitupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostSplitupId, value))
                    {
                        Entity.CostSplitupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitupId);
                }
            }
        }
        /// <summary>
        /// The value checked by the crew item rule when _isfromOther is set.
        /// </summary>
        public string CostSplitupName
        {
            get
            {
                return Entity?.CostSplitupName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostSplitupName, value))
                    {
                        Entity.CostSplitupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitupName);
                }
            }
        }
        /// <summary>
        /// Returns 0 when no entity is wrapped.
        /// </summary>
        public decimal CtsSortOrder
        {
            get
            {
                return (Entity?.CtsSortOrder) ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtsSortOrder, value))
                    {
                        Entity.CtsSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtsSortOrder);
                }
            }
        }
        #endregion
        /// <summary>
        /// Partial hooks called from the setters only on a real change; when no other part of the
        /// class implements one, its call has no effect.
        /// </summary>
        partial void OnVictuallingRateChanged();
        partial void OnOverlapPercentageChanged();
        partial void OnAdditionalCrewChanged();
        partial void OnAccountIdChanged();
        partial void OnRemarksChanged();

        /// <summary>
        /// Assigned in OnInitialised; the setter raises notification on every assignment without
        /// comparing values.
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
