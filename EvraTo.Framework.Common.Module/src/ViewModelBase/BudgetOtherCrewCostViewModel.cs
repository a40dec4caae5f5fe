/*
 * Wraps a BudgetOtherCrewCost entity for editing one crew cost line, pairing pass-through entity
 * properties with a crew item lookup and validation rules. The constructor always starts from a
 * fresh entity marked as new. OnInitialised then copies the stored crew item and scope ids into
 * the selection fields and builds the lookup, whose pick and cleared-text callbacks write the item
 * id and description back to the entity. Finally it registers the validations. Entity setters mark
 * the wrapper dirty only on a real change, and cost and quantity changes also call optional
 * delegates so a parent can react. The selection fields and the lookup live outside the entity and
 * are not dirty-tracked.
 */
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Operational.Vessel;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetOtherCrewCostViewModel : BaseEntityWrapper<BudgetOtherCrewCost>
    {
        #region Fields

        /// <summary>
        /// Lookup used to pick the crew item; it is created in OnInitialised and reports picks to
        /// OnCostSplitupItemSelected.
        /// </summary>
        BudgetCrewTrainingCostItemsLookupControlViewModel _crewItemsList;
        bool _isNewSplitup;
        System.Windows.Visibility _informationIconVisibility;
        decimal _otherCrewCostTotal;
        object _selectedCrewItem;
        object _selectedScope;

        /// <summary>
        /// These callbacks are invoked with this instance after OtherCrewCost or Quantity actually
        /// change; while they are null nothing happens.
        /// </summary>
        Action < BudgetOtherCrewCostViewModel> _costChangeAction;
        Action < BudgetOtherCrewCostViewModel> _quantityChangeAction;
        Action<BudgetOtherCrewCostViewModel> _selectedScopeChangeAction;
        Action<BudgetOtherCrewCostViewModel> _selectedCrewItemChangeAction;
        Action _parenRaiseCommandChanges;
        /// <summary>
        /// Passed to the lookup when it is constructed, so the lookup receives whatever value this
        /// field holds at that moment.
        /// </summary>
        string _accountId;
        #endregion
        #region Method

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
        /// Copies both identifier and description from the picked lookup; a null pick clears both,
        /// which the blank crew item rule then reports.
        /// </summary>
        void OnCostSplitupItemSelected(LookupViewModel lookup)
        {
            ChartTemplateSliptUpId = lookup?.Identifier;

            ChartTemplateSliptUpDesc = lookup?.Description;
        }
        /// <summary>
        /// Registers three rules, each returning an error message or null when valid. The crew item
        /// rule checks the description, not the id, so a stored id with a blank description still
        /// fails.
        /// </summary>
        void CreateValidations()
        {
            AddPropertyValidation(() => ChartTemplateSliptUpDesc, () =>
            {
                // Whitespace-only text counts as blank: "  " fails just like null.
                if (string.IsNullOrWhiteSpace(ChartTemplateSliptUpDesc))
                {
                    return "Crew Item cannot be blank.";
                        }
                return null;
            });

            AddPropertyValidation(() => SelectedScope, () =>
            {
                // Checks the SelectedScope selection field, not ScopeId on the entity; the
                // SelectedScope setter shown here does not write ScopeId, so the two can differ.
                if (SelectedScope == null)
                {
                    return "Scope cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => AccountId, () =>
            {
                // Only null fails: an empty string account id passes this rule, unlike the crew
                // item rule, which rejects whitespace.
                if (AccountId == null)
                {
                    return "Account code is mandatory.";
                }
                
                return null;
            });



        }


        #endregion
        #region Public Properties

        #region  BudgetYear

        /// <summary>
        /// Like every entity property here, it reads null when no entity is attached. The setter
        /// does nothing without an entity, marks dirty only on a real change, and notifies whenever
        /// an entity is present.
        /// </summary>
        public int? BudgetYear
        {
            get { return Entity?.BudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }

        #endregion

        #region OtherCrewCostId

        public string OtherCrewCostId
        {
            get { return Entity?.OtherCrewCostId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherCrewCostId, value))
                    {
                        Entity.OtherCrewCostId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherCrewCostId);
                }
            }
        }

        #endregion

        #region ScopeId

        public string ScopeId
        {
            get { return Entity?.ScopeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScopeId, value))
                    {
                        Entity.ScopeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScopeId);
                }
            }
        }

        #endregion

        #region BudgetOptionId

        public string BudgetOptionId
        {
            get { return Entity?.BudgetOptionId; }
            set
            {
                if(Entity != null)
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
        #endregion

        #region OtherCrewCost

        /// <summary>
        /// After the value is stored and marked dirty, OnOtherCrewCostChanged hands this instance
        /// to the cost callback, so a listener reading OtherCrewCost sees the new amount; the view
        /// notification follows afterward.
        /// </summary>
        public decimal? OtherCrewCost
        {
            get { return Entity?.OtherCrewCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherCrewCost, value))
                    {
                        Entity.OtherCrewCost = value;
                        AddConditionalIsDirty();

                        // Inside the change check, so reassigning the same amount never fires the
                        // callback.
                        OnOtherCrewCostChanged();
                    }
                    RaisePropertyChanged(() => OtherCrewCost);
                }
            }
        }

        #endregion

        #region BudgetAssumptionCost

        public decimal? BudgetAssumptionCost
        {
            get { return Entity?.BudgetAssumptionCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetAssumptionCost, value))
                    {
                        Entity.BudgetAssumptionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAssumptionCost);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Same ordering as OtherCrewCost: store, mark dirty, run the quantity callback, then
        /// notify; an unchanged quantity skips the callback.
        /// </summary>
        public int? Quantity
        {
            get { return Entity?.Quantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();

                        OnQuantityChanged();
                    }
                    RaisePropertyChanged(() => Quantity);
                }
            }
        }

        #endregion

        #region BudgetAmount

        /// <summary>
        /// Not computed from OtherCrewCost or Quantity in this class; it changes only when
        /// assigned.
        /// </summary>
        public decimal? BudgetAmount
        {
            get { return Entity?.BudgetAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetAmount, value))
                    {
                        Entity.BudgetAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAmount);
                }
            }
        }

        #endregion

        #region BudgetSummaryId

        public string BudgetSummaryId
        {
            get { return Entity?.BudgetSummaryId; }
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

        #endregion

        #region AccountId

        public string AccountId
        {
            get { return Entity?.AccountId; }
            set
            {
                if(Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> AccountId);
                }
            }
        }

        #endregion

        #region Remarks

        public string Remarks
        {
            get { return Entity?.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        #endregion

        #region CurrencyId

        public string CurrencyId
        {
            get { return Entity?.CurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        #endregion

        #region ChartTemplateSliptUpId

        /// <summary>
        /// Written by OnCostSplitupItemSelected together with ChartTemplateSliptUpDesc;
        /// SelectedCrewItem is not updated from here.
        /// </summary>
        public string ChartTemplateSliptUpId
        {
            get { return Entity?.ChartTemplateSliptUpId; }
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

        #endregion

        #region ChartTemplateSliptUpDesc

        /// <summary>
        /// The crew item validation rule reads this value, so clearing it makes that rule fail.
        /// </summary>
        public string ChartTemplateSliptUpDesc
        {
            get { return Entity?.ChartTemplateSliptUpDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartTemplateSliptUpDesc, value))
                    {
                        Entity.ChartTemplateSliptUpDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartTemplateSliptUpDesc);
                }
            }
        }

        #endregion

        #region CostBasis

        public string CostBasis
        {
            get { return Entity?.CostBasis; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostBasis, value))
                    {
                        Entity.CostBasis = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostBasis);
                }
            }
        }

        #endregion

        #region IsITF

        /// <summary>
        /// Bool and decimal getters such as this one return false or 0 when no entity is attached,
        /// rather than null.
        /// </summary>
        public bool IsITF
        {
            get { return Entity?.IsITF ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsITF, value))
                    {
                        Entity.IsITF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsITF);
                }
            }
        }

        #endregion

        #region MultiplierAmount

        /// <summary>
        /// The getter falls back to 0 when there is no entity; the setter stores the value
        /// unchanged.
        /// </summary>
        public decimal MultiplierAmount
        {
            get { return Entity?.MultiplierAmount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MultiplierAmount, value))
                    {
                        Entity.MultiplierAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MultiplierAmount);
                }
            }
        }

        #endregion

        #region IsMarkedForDelete

        /// <summary>
        /// Only a flag on the entity; nothing in this class removes the line when it is set.
        /// </summary>
        public bool IsMarkedForDelete
        {
            get { return Entity?.IsMarkedForDelete ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMarkedForDelete, value))
                    {
                        Entity.IsMarkedForDelete = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMarkedForDelete);
                }
            }
        }

        #endregion

       

        #region Information

        public string Information
        {
            get { return Entity?.Information; }
            set
            {
                if(Entity != null)
                {
                    if (!Equals(Entity.Information, value))
                    {
                        Entity.Information = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Information);
                }
            }
        }

        #endregion

        #region BidBudgetYear
        public int? BidBudgetYear
        {
            get { return Entity?.BidBudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidBudgetYear, value))
                    {
                        Entity.BidBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidBudgetYear);
                }
            }
        }
        #endregion
        #region BidBudgetMonths
        public decimal BidBudgetMonths
        {
            get { return Entity?.BidBudgetMonths ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidBudgetMonths, value))
                    {
                        Entity.BidBudgetMonths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidBudgetMonths);
                }
            }
        }
        #endregion

        #region IsTemplateIncluded

        public bool IsTemplateIncluded
        {
            get { return Entity?.IsTemplateIncluded ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTemplateIncluded, value))
                    {
                        Entity.IsTemplateIncluded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemplateIncluded);
                }
            }
        }

        #endregion

        #region IsCopyFromAssumption

        public bool IsCopyFromAssumption
        {
            get { return Entity?.IsCopyFromAssumption ?? false; }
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

        #endregion

        #region ChhId

        public string ChhId
        {
            get { return Entity?.ChhId; }
            set
            {
                if(Entity != null)
                {
                    if (!Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChhId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Nullable, so it reads null when unset or when no entity is attached; the setter follows
        /// the shared pattern.
        /// </summary>
        public decimal? SortOrder
        {
            get { return Entity?.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Always wraps a newly created BudgetOtherCrewCost, passing isNew true and
        /// validateOnPropertyChanged true; isStartMarkingDirty is forwarded unchanged to the base.
        /// </summary>
        public BudgetOtherCrewCostViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new BudgetOtherCrewCost(), context: context,isNew: true,
                  isStartMarkingDirty: isStartMarkingDirty,  validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Order matters here. The lookup must exist before OnCurrentSearchTextChanged is hooked
        /// and before SelectedItem is set, and the validations are registered last, once the
        /// selections and the lookup are in place.
        /// </summary>
        private void OnInitialised()
        {
            // Copies the raw id strings into the object-typed selection fields; these fields are
            // not linked to the entity afterward.
            SelectedCrewItem = Entity.ChartTemplateSliptUpId;
            SelectedScope = Entity.ScopeId;
            // Hands the lookup the account id and the item-picked callback, so picks flow back
            // into the entity through OnCostSplitupItemSelected.
            CrewItemsList = new BudgetCrewTrainingCostItemsLookupControlViewModel(NavigationContext,_accountId,OnCostSplitupItemSelected);
            CrewItemsList.OnCurrentSearchTextChanged = OnCostSplitupTextChanged;
            // Preselects the lookup only when an id is stored, building a lookup entry from the
            // entity's id and description.
            if (!string.IsNullOrWhiteSpace(ChartTemplateSliptUpId))
            {
                CrewItemsList.SelectedItem = new LookupViewModel(new Lookup() { Identifier = ChartTemplateSliptUpId, Description = ChartTemplateSliptUpDesc },NavigationContext);
            }
         
            CreateValidations();
        }
        #endregion 
        #region Events
        /// <summary>
        /// Fires the optional cost callback with this instance; it is called only from the
        /// OtherCrewCost setter after a real change.
        /// </summary>
        void OnOtherCrewCostChanged()
        {
            if (_costChangeAction != null)
            {
                this._costChangeAction(this);
            }
        }

        /// <summary>
        /// Fires the optional quantity callback with this instance; it is called only from the
        /// Quantity setter after a real change.
        /// </summary>
        void OnQuantityChanged()
        {
            if (_quantityChangeAction != null)
            {
                this._quantityChangeAction(this);
            }
        }

        #endregion

        /// <summary>
        /// A plain selection field with no entity write and no dirty marking; it notifies on every
        /// assignment, even an unchanged one. The scope validation rule reads it.
        /// </summary>
        public object SelectedScope
        {
            get { return _selectedScope; }
            set
            {
                _selectedScope = value;
                RaisePropertyChanged(() => SelectedScope);
            }
        }

        /// <summary>
        /// Set from the entity's crew item id at start; picking in the lookup updates the entity id
        /// and description but not this field.
        /// </summary>
        public object SelectedCrewItem
        {
            get { return _selectedCrewItem; }
            set
            {
                _selectedCrewItem = value;
                RaisePropertyChanged(() => SelectedCrewItem);
            }
        }

        /// <summary>
        /// The search-text hook and preselection from OnInitialised were applied to the instance
        /// created there; a replacement assigned here does not get them from this class.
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
