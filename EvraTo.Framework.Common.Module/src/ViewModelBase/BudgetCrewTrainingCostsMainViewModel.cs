/*
 * Wraps one crew-training cost row in a change-notifying, validating view model and keeps its
 * total cost in line with cost, quantity, scope and the budget length in months. Property setters
 * write through to the wrapped entity, mark it dirty only on a real change, and call partial hooks
 * for cost, quantity and scope. A crew-item lookup, built in OnInitialised, feeds the chosen
 * item's name and id back through CrewItemSelectedItemChanged. CalculateTotalCost raises
 * TotalCostChanged and calls the owner's callback so the owner can react. Cleanup drops both
 * links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetCrewTrainingCostsMainViewModel: BaseEntityWrapper<BudgetCrewTrainingCostsMain>
    {
        #region Constructor
        /// <summary>
        /// Lookup the user picks the crew item from; it is created in OnInitialised by both
        /// constructors.
        /// </summary>
        private BudgetCrewTrainingCostItemsLookupControlViewModel _crewItemsList;
        /// <summary>
        /// Owner-supplied callback, run after a total is recalculated or a crew item is picked; it
        /// may be null, so each call is guarded.
        /// </summary>
        private Action _parenRaiseCommandChanges;
        private string _accountId;
        /// <summary>
        /// Length of the budget in months; CalculateTotalCost uses it as the multiplier base, and
        /// it stays 0 when the context-only constructor is used.
        /// </summary>
        private decimal _budgetMonths;
        /// <summary>
        /// Stores the budget context and the owner callback, then builds the lookup and validation
        /// rules for the given entity.
        /// </summary>
        public BudgetCrewTrainingCostsMainViewModel(BudgetCrewTrainingCostsMain entity, INavigationContext context,string accountId, decimal budgetMonths,Action parenRaiseCommandChanges, bool isNew) : base(entity, context, isNew, false, false)
        {
            _accountId = accountId;
            _budgetMonths = budgetMonths;
            _parenRaiseCommandChanges=parenRaiseCommandChanges;
            OnInitialised();
           
        }
        #endregion
        #region Event
        /// <summary>
        /// Raised by CalculateTotalCost only when a scope is set; Cleanup removes all handlers.
        /// </summary>
        public event Action TotalCostChanged;
        #endregion
        #region Methods
        /// <summary>
        /// Multiplies cost by quantity and by how many times the scope recurs within _budgetMonths,
        /// using 0 for a missing cost or quantity. For example, cost 100, quantity 2, 6 months:
        /// Monthly gives 1200, Quarterly 100*2*2 = 400, Semiannually 200, OnceYear 100*2*0.5 = 100,
        /// since decimal division keeps the fraction.
        /// </summary>
        private void CalculateTotalCost()
        {
            // With a blank scope the total is left alone and no event fires, but the owner
            // callback below still runs.
            if (!String.IsNullOrWhiteSpace(BtcScoId))
            {
                // A scope code matching none of the four branches leaves BtcTotalCost unchanged,
                // yet TotalCostChanged is still raised.
                if (BtcScoId == EnumsHelper.GetKeyValue(BudgetOtherCrewScopeCode.OnceYear))
                    BtcTotalCost = BtcCost.GetValueOrDefault() * BtcQuantity.GetValueOrDefault() * (_budgetMonths / 12);
                else if (BtcScoId == EnumsHelper.GetKeyValue(BudgetOtherCrewScopeCode.Monthly))
                    BtcTotalCost = BtcCost.GetValueOrDefault() * BtcQuantity.GetValueOrDefault() * _budgetMonths;
                else if (BtcScoId == EnumsHelper.GetKeyValue(BudgetOtherCrewScopeCode.Quarterly))
                    BtcTotalCost = BtcCost.GetValueOrDefault() * BtcQuantity.GetValueOrDefault() * (_budgetMonths / 3);
                else if (BtcScoId == EnumsHelper.GetKeyValue(BudgetOtherCrewScopeCode.Semiannually))
                    BtcTotalCost = BtcCost.GetValueOrDefault() * BtcQuantity.GetValueOrDefault() * (_budgetMonths / 6);
                if(TotalCostChanged!=null)
                    TotalCostChanged();

            }
            if (_parenRaiseCommandChanges != null)
                _parenRaiseCommandChanges();
        }
        /// <summary>
        /// Clearing the lookup's search text clears the chosen item as well, so the blank-item
        /// check reports it; while text is typed the chosen item stays until another is picked.
        /// </summary>
        private void OnCostSplitupTextChanged(string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                CrewItemSelectedItemChanged(null);
            }
        }

        /// <summary>
        /// Copies the picked item's description and identifier into CtsName and BtcCtsId and
        /// notifies the owner. A null item clears both, which makes the CtsName rule report a blank
        /// crew item; the owner callback is not run in that case.
        /// </summary>
        private void CrewItemSelectedItemChanged(LookupViewModel item)
        {

            if (item != null)
            {
                CtsName = item.Description;
                BtcCtsId = item.Identifier;
                if (_parenRaiseCommandChanges != null)
                    _parenRaiseCommandChanges();
            }
            else
            {
                CtsName = null;
                BtcCtsId = null;
            }
        }
        /// <summary>
        /// Registers the three field rules. Each returns an error text or null when the value is
        /// acceptable.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => CtsName, () =>
            {
                if (String.IsNullOrWhiteSpace(CtsName))
                    return "Crew Item cannot be blank.";
                return null;
            }
           );
            AddPropertyValidation(() => BtcScoId, () =>
            {
                if (String.IsNullOrWhiteSpace(BtcScoId))
                    return "Scope cannot be blank.";
                return null;
            }
           );
            // The account is only required when BtcId is blank, so a row that already has an id
            // passes without an account code.
            AddPropertyValidation(() => AccId, () =>
            {
                if (String.IsNullOrWhiteSpace(AccId) && String.IsNullOrWhiteSpace(BtcId))
                    return "Account code cannot be blank.";
                return null;
            }
          );
        }
        /// <summary>
        /// Detaches the owner callback and every TotalCostChanged handler so this row can no longer
        /// call back into its owner.
        /// </summary>
        public override void Cleanup()
        {
            _parenRaiseCommandChanges = null;
            base.Cleanup();
            if (TotalCostChanged != null)
                TotalCostChanged = null;
            base.Cleanup();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Setters in this class follow one pattern: with no entity they do nothing, the entity is
        /// written and marked dirty only when object.Equals reports a different value, and
        /// property-changed is raised even when the value is the same.
        /// </summary>
        public string AccId
        {
            get { return Entity != null ? Entity.AccId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);
                }
               
            }
        }
        public string BtcBudId
        {
            get { return Entity != null ? Entity.BtcBudId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcBudId, value))
                    {
                        Entity.BtcBudId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BtcBudId);
                }

            }
        }
        /// <summary>
        /// A real change calls OnBtcCostChanged; if no other part of the class implements that
        /// hook, the call does nothing.
        /// </summary>
        public decimal? BtcCost
        {
            get { return Entity != null ? Entity.BtcCost : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcCost, value))
                    {
                        Entity.BtcCost = value;
                        AddConditionalIsDirty();
                        OnBtcCostChanged();
                    }

                    RaisePropertyChanged(() => BtcCost);
                }

            }
        }
        /// <summary>
        /// Identifier of the chosen crew item, set from the lookup; OnInitialised reads it to
        /// restore the lookup's selection.
        /// </summary>
        public string BtcCtsId
        {
            get { return Entity != null ? Entity.BtcCtsId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcCtsId, value))
                    {
                        Entity.BtcCtsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BtcCtsId);
                }

            }
        }
        public string BtcId
        {
            get { return Entity != null ? Entity.BtcId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcId, value))
                    {
                        Entity.BtcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BtcId);
                }

            }
        }
        /// <summary>
        /// A real change calls OnBtcQuantityChanged, one of the inputs to the total.
        /// </summary>
        public int? BtcQuantity
        {
            get { return Entity != null ? Entity.BtcQuantity : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcQuantity, value))
                    {
                        Entity.BtcQuantity = value;
                        AddConditionalIsDirty();
                        OnBtcQuantityChanged();
                    }

                    RaisePropertyChanged(() => BtcQuantity);
                }

            }
        }
        public string BtcRemarks
        {
            get { return Entity != null ? Entity.BtcRemarks : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcRemarks, value))
                    {
                        Entity.BtcRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BtcRemarks);
                }

            }
        }
        /// <summary>
        /// Scope code that CalculateTotalCost compares with the BudgetOtherCrewScopeCode keys; a
        /// real change calls OnBtcScoIdChanged.
        /// </summary>
        public string BtcScoId
        {
            get { return Entity != null ? Entity.BtcScoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcScoId, value))
                    {
                        Entity.BtcScoId = value;
                        AddConditionalIsDirty();
                        OnBtcScoIdChanged();
                    }

                    RaisePropertyChanged(() => BtcScoId);
                }

            }
        }
        public decimal? BtcSortOrder
        {
            get { return Entity != null ? Entity.BtcSortOrder : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcSortOrder, value))
                    {
                        Entity.BtcSortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BtcSortOrder);
                }

            }
        }
        /// <summary>
        /// Written by CalculateTotalCost from cost, quantity and scope.
        /// </summary>
        public decimal? BtcTotalCost
        {
            get { return Entity != null ? Entity.BtcTotalCost : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BtcTotalCost, value))
                    {
                        Entity.BtcTotalCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BtcTotalCost);
                }

            }
        }
        public string ChhId
        {
            get { return Entity != null ? Entity.ChhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChhId);
                }

            }
        }
        public bool? Isactive
        {
            get { return Entity != null ? Entity.Isactive: default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Isactive, value))
                    {
                        Entity.Isactive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Isactive);
                }

            }
        }
        public string PsnId
        {
            get { return Entity != null ? Entity.PsnId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsnId);
                }

            }
        }
        /// <summary>
        /// Display name of the chosen crew item; it is kept in step with BtcCtsId by
        /// CrewItemSelectedItemChanged, and it is the field the crew-item rule checks.
        /// </summary>
        public string CtsName
        {
            get { return Entity != null ? Entity.CtsName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CtsName, value))
                    {
                        Entity.CtsName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CtsName);
                }

            }
        }
        public string AccName
        {
            get { return Entity != null ? Entity.AccName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccName, value))
                    {
                        Entity.AccName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccName);
                }

            }
        }
        #endregion
        #region Extra Constructors
        /// <summary>
        /// Starts from a fresh entity with no budget months and no owner callback, so any matched
        /// scope totals to 0 and no owner is notified.
        /// </summary>
        public BudgetCrewTrainingCostsMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetCrewTrainingCostsMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region override Events
        /// <summary>
        /// Builds the crew-item lookup with CrewItemSelectedItemChanged as its selection callback
        /// and hooks its search-text changes. If the entity already names a crew item, a lookup
        /// entry is made from the stored id and name so the saved choice shows as selected. The
        /// validation rules are added last.
        /// </summary>
        void OnInitialised()
        {
            CrewItemsList = new BudgetCrewTrainingCostItemsLookupControlViewModel(NavigationContext, null, CrewItemSelectedItemChanged);
            CrewItemsList.OnCurrentSearchTextChanged = OnCostSplitupTextChanged;
            if (!string.IsNullOrWhiteSpace(BtcCtsId))
            {
                CrewItemsList.SelectedItem = new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = BtcCtsId, Description = CtsName }, NavigationContext, false);
            }
            CreateValidations();
        }

        /// <summary>
        /// Rows match on BtcId alone, so two rows that both have a null BtcId compare equal; vm
        /// must not be null.
        /// </summary>
        public bool Equals(BudgetCrewTrainingCostsMainViewModel vm)
        {
            return object.Equals(vm.BtcId, BtcId);
        }
        #endregion
        /// <summary>
        /// Hooks called by the cost, quantity and scope setters on a real change.
        /// </summary>
        partial void OnBtcCostChanged();
        partial void OnBtcQuantityChanged();
        partial void OnBtcScoIdChanged();

        /// <summary>
        /// Raises property-changed on every assignment, even when the same instance is set again.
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
