/*
 * Builds the side filter panel for the entity sales order start view, made of a single-choice
 * stage group, a status multi-selection, a company filter, an accounting company lookup and a
 * quick search on company id and order number. Every selection writes into the
 * EntitySalesOrdersStartParameter held in _filter. RaiseFilterChange swaps that parameter for a
 * fresh one carrying a cloned filter, sets it on the current view and passes it to the apply
 * callback. Initialise must create the status menu before the stages, because UpdateStatuses only
 * fills _statuses once it exists. Refresh re-syncs the stage and status checks with an incoming
 * parameter, and Cleanup releases everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    public class EntitySalesOrdersSideListFilter : BaseFilterViewModel
    {
        /// <summary>
        /// Called at the end of every UpdateStatuses run, even when _statuses is null, so the owner
        /// can rebuild its sort and group definitions after the status items change.
        /// </summary>
        public delegate void UpdateSortAndGroupDefinition();

        /// <summary>
        /// Receives the new parameter on each RaiseFilterChange. Once Cleanup nulls it,
        /// RaiseFilterChange no longer replaces, publishes or applies the filter.
        /// </summary>
        private Action<EntitySalesOrdersStartParameter> _applyFilterAction;

        public UpdateSortAndGroupDefinition UpdateSortAndGroupDefinitions;
        /// <summary>
        /// Map rows that link a stage PatId to its status PatIds. CreateStages uses them to pick
        /// each stage's statuses.
        /// </summary>
        private List<SalesOrderStageStausMapResponse> _orderStageStatusMapDetails;
        /// <summary>
        /// A single flat list that holds both stage rows (PURSTAG) and status rows (PURSTS), told
        /// apart only by LookupCode.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _purchAttributeLookupDetails;

        /// <summary>
        /// Items holds one checkbox per status of the current stage, and MultiSelectItems holds the
        /// "All" entry. UpdateStatuses rebuilds both.
        /// </summary>
        private MenuItemMultiSelection _statuses;

        private MenuItemGroup _stages;

        public MenuItemGroup Stages => _stages;

        private MenuItemGroup _additionalFilters;

        public MenuItemGroup AdditionalFilters => _additionalFilters;

        /// <summary>
        /// RaiseFilterChange, Refresh and the stage callback replace this reference instead of
        /// changing it in place. Code still holding the old parameter will not see later edits,
        /// because the new one carries a clone of the filter.
        /// </summary>
        private EntitySalesOrdersStartParameter _filter;

        public EntitySalesOrdersStartParameter Filter => _filter;

        private bool _isQuickSearch;

        public bool IsQuickSearch
        {
            get => _isQuickSearch;
            set
            {
                Set(() => IsQuickSearch, ref _isQuickSearch, value);
            }
        }

        /// <summary>
        /// Set to true by a quick search and back to false by ClearSearch. While it is true,
        /// RaiseFilterChange copies CoyId back into the filter before publishing.
        /// </summary>
        private bool _isClearVisible;

        public bool IsClearVisible
        {
            get => _isClearVisible;
            set
            {
                Set(() => IsClearVisible, ref _isClearVisible, value);
            }
        }

        private string _orderNumber;

        public string OrderNumber
        {
            get => _orderNumber;
            set
            {
                // Set returns true only when the value really changes, so the search command
                // checks CanSearch again only on real edits.
                if (Set(() => OrderNumber, ref _orderNumber, value))
                {
                    SearchCommand?.RaiseCanExecuteChanged();
                }

            }
        }

        private string _coyId;

        public string CoyId
        {
            get => _coyId;
            set
            {
                if (Set(() => CoyId, ref _coyId, value))
                {
                    SearchCommand?.RaiseCanExecuteChanged();
                }

            }
        }

        private EntityCompanyFilters _entityCompany;

        public EntityCompanyFilters EntityCompany => _entityCompany;
        /// <summary>
        /// This public field backs the property below. Cleanup works on the field directly.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get => _accountingCompanyLookup;
            set
            {
                Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
            }
        }
        private bool _isEntityCompanyOpen;

        public bool IsEntityCompanyOpen
        {
            get => _isEntityCompanyOpen;
            set
            {
                // The company list is loaded the first time the panel opens, not in the
                // constructor.
                if (Set(() => IsEntityCompanyOpen, ref _isEntityCompanyOpen, value))
                {
                    OnIsEntityCompanyOpenChanged();
                }
            }
        }

        /// <summary>
        /// The arguments are stored before Initialise runs, so CreateStages can read the lookup
        /// lists and preselect the stage whose PatId matches Filter.Filter.StageId.
        /// </summary>
        public EntitySalesOrdersSideListFilter(EntitySalesOrdersStartParameter filter, Action<EntitySalesOrdersStartParameter> applyFilterAction, List<SalesOrderStageStausMapResponse> orderStageStatusMapDetails, List<PurchasingAttributeLookupCodeDetail> purchAttributeLookupDetails, INavigationContext context) : base(context)
        {
            _filter = filter;
            _applyFilterAction = applyFilterAction;
            _orderStageStatusMapDetails = orderStageStatusMapDetails;
            _purchAttributeLookupDetails = purchAttributeLookupDetails;
            Initialise();
        }

        protected override void RaiseFilterChange()
        {
            // Keeps the quick-search company in the filter when a stage or status change triggers
            // the publish.
            if (IsClearVisible)
            {
                Filter.Filter.AccountingCompanyId = CoyId;
            }
            if (_applyFilterAction != null)
            {
                if (Filter != null)
                {
                    // Cloning the filter into a new parameter means the view and the callback get
                    // an object that later edits to the old parameter cannot reach. When Filter is
                    // null, the callback receives null.
                    var oldFilter = Filter.CloneFilter();
                    _filter = new EntitySalesOrdersStartParameter();
                    Filter.Filter = oldFilter;
                }

                if (NavigationContext != null && NavigationContext.CurrentView != null)
                {
                    NavigationContext.CurrentView.SetParameter(Filter);
                }

                _applyFilterAction(Filter);
            }
        }

        /// <summary>
        /// Only copies the quick-search values into the filter and shows the clear button. The code
        /// here does not call RaiseFilterChange.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            IsClearVisible = true;
            IsQuickSearch = true;
            if (Filter != null && Filter.Filter != null)
            {
                Filter.Filter.AccountingCompanyId = CoyId;
                Filter.Filter.OrderNumber = OrderNumber;
            }
        }

        protected override bool CanSearch()
        {
            // Search is allowed when at least one field is non-blank. For example, CoyId "  " with
            // OrderNumber null gives false, while CoyId "  " with OrderNumber "SO1" gives true.
            return !(string.IsNullOrWhiteSpace(CoyId) && string.IsNullOrWhiteSpace(OrderNumber));
        }

        protected override bool CanClearSearch()
        {
            return true;
        }

        protected override void OnClearSearch()
        {
            ClearSearch();
        }

        /// <summary>
        /// The text properties are set to empty strings, which refreshes the search command through
        /// their setters, while the filter fields are set to null. The code here does not call
        /// RaiseFilterChange.
        /// </summary>
        public void ClearSearch()
        {
            IsQuickSearch = false;
            IsClearVisible = false;
            OrderNumber = "";
            CoyId = "";
            if (Filter != null && Filter.Filter != null)
            {
                Filter.Filter.AccountingCompanyId = null;
                Filter.Filter.OrderNumber = null;
            }
        }

        private void Initialise()
        {
            // Both company controls report changes back here: the company filter through its
            // ValueChanged event and the lookup through the callback passed to its constructor.
            _entityCompany = new EntityCompanyFilters(NavigationContext);
            _entityCompany.ValueChanged += CompanyOnValueChanged;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);

            // This order is required. CreateStages calls UpdateStatuses, which leaves the status
            // menu empty when _statuses has not been created yet.
            CreateAdditionalFilters();
            CreateStages();
        }

        /// <summary>
        /// Copies the chosen company identifier into both the filter and CoyId, then clears the
        /// lookup so only one company source stays active. RaiseFilterChange runs even when no
        /// company item is selected.
        /// </summary>
        private void CompanyOnValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (Filter != null && Filter.Filter != null && EntityCompany != null && EntityCompany.SelectedItem != null)
            {
                Filter.Filter.AccountingCompanyId = EntityCompany.SelectedItem.Entity.Identifier;
                CoyId = EntityCompany.SelectedItem.Entity.Identifier;
            }
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.SelectedItem = null;
            }
            RaiseFilterChange();
        }

        /// <summary>
        /// When the lookup holds an entity, deselects the company filter item, copies the
        /// accounting company id and publishes. When the lookup is cleared, the filter is reset
        /// only if the company filter still has a SelectedItem that is no longer IsSelected, as the
        /// first branch leaves it. In that case the company filter goes back to All, CoyId becomes
        /// null and the change is published.
        /// </summary>
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null)
            {
                if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    if (EntityCompany != null && EntityCompany.SelectedItem != null)
                        EntityCompany.SelectedItem.IsSelected = false;
                    Filter.Filter.AccountingCompanyId = accountingCompany.AccountingCompanyId;
                    CoyId = accountingCompany.AccountingCompanyId;
                }
                RaiseFilterChange();
            }
            else
            {
                if (AccountingCompanyLookup != null && EntityCompany != null)
                {
                    if (EntityCompany.SelectedItem != null && !EntityCompany.SelectedItem.IsSelected)
                    {
                        Filter.Filter.AccountingCompanyId = null;
                        EntityCompany.SelectFilterByMenuItem(new UserMenuItem { UserMenuItemType = UserMenuItemType.All });

                        CoyId = null;
                        RaiseFilterChange();
                    }
                }
            }
        }

        /// <summary>
        /// A null parameter is stored as null and nothing else happens. Otherwise the stage and
        /// status checks are re-synced, and no filter change is raised.
        /// </summary>
        public void Refresh(EntitySalesOrdersStartParameter filter)
        {
            _filter = filter;
            if (_filter != null)
            {
                RefreshStages();
                UpdateFilterFromStatuses();
            }
        }

        /// <summary>
        /// For each stage row, its statuses come from the map rows with the same StageId, kept only
        /// when they are PURSTS rows, and sorted by SortOrder. For example, stage "A" with map rows
        /// (A,X) and (A,Y), where Y has a lower SortOrder, gets the statuses Y, X. The label is
        /// PatName, falling back to PatDescription.
        /// </summary>
        private void CreateStages()
        {
            _stages = new MenuItemGroup("STAGE");

            if (_purchAttributeLookupDetails != null && _purchAttributeLookupDetails.Any())
            {
                foreach (var orderStage in _purchAttributeLookupDetails.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(PurchAttributeLookupCode.PURSTAG)))
                {
                    List<PurchasingAttributeLookupCodeDetail> statuses = new List<PurchasingAttributeLookupCodeDetail>();
                    if (_orderStageStatusMapDetails != null && _orderStageStatusMapDetails.Any(x=>x.StageId == orderStage.PatId))
                    {
                       var statusIds = _orderStageStatusMapDetails.Where(x=>x.StageId == orderStage.PatId).Select(x=>x.StatusId).ToList();
                       statuses.AddRange(_purchAttributeLookupDetails.Where(x=>statusIds.Contains(x.PatId) && x.LookupCode == EnumsHelper.GetKeyValue(PurchAttributeLookupCode.PURSTS)).ToList().OrderBy(y=> y.SortOrder));
                    }

                    // The callback runs only when a stage is checked. It unchecks the other stages
                    // so one stage stays selected, swaps in a fresh parameter with a cloned
                    // filter, sets StageId, rebuilds the statuses, writes the checked status ids
                    // and publishes. The parameter is also set on the view again after
                    // RaiseFilterChange.
                    var stage = new EntityStageFilter(orderStage.PatName ?? orderStage.PatDescription, orderStage, statuses, (o, isChecked) =>
                    {
                        if (isChecked)
                        {
                            foreach (var stageItem in _stages.Items.Where(x => !Equals(x, o)))
                            {
                                stageItem.UnCheck();
                            }

                            EntitySalesOrderFilter tmpFilter = null;
                            if (Filter != null)
                                tmpFilter = Filter.CloneFilter();
                            _filter = new EntitySalesOrdersStartParameter();
                            if (tmpFilter != null)
                                Filter.Filter = tmpFilter;
                            RaisePropertyChanged(() => Filter);
                            if (_filter.Filter != null)
                                Filter.Filter.StageId = orderStage.PatId;
                            UpdateStatuses((EntityStageFilter)o);
                            UpdateFilterFromStatuses();
                            RaiseFilterChange();
                            if (NavigationContext != null && NavigationContext.CurrentView != null)
                            {
                                NavigationContext.CurrentView.SetParameter(Filter);
                            }
                        }

                    })
                    { DisplaySize = DisplaySize.Small };
                    _stages.Items.Add(stage);
                }

                // Prefers the stage matching the incoming StageId and falls back to the first
                // stage. The statuses are then built explicitly for whichever stage was chosen.
                var selectedStage = _stages.Items.OfType<EntityStageFilter>().FirstOrDefault(x => x.OrderStageDetail != null && Filter != null && Filter.Filter != null && x.OrderStageDetail.PatId == Filter.Filter.StageId);

                if (selectedStage == null)
                    selectedStage = _stages.Items.OfType<EntityStageFilter>().FirstOrDefault();

                if (selectedStage != null)
                {
                    selectedStage.IsChecked = true;
                    UpdateStatuses(selectedStage);
                }

                RaisePropertyChanged(() => Stages);

            }
        }

        /// <summary>
        /// Clears both status collections, then adds an "All" entry covering every PURSTS row.
        /// Next, it adds one checkbox per status of the selected stage, checked unless its PatId is
        /// one of the two listed ids. With a null stage, both collections are left empty.
        /// </summary>
        private void UpdateStatuses(EntityStageFilter selectedStage)
        {
            if (_statuses != null)
            {
                _statuses.Items.Clear();
                _statuses.MultiSelectItems.Clear();

                if (selectedStage != null)
                {
                    if (_purchAttributeLookupDetails != null && _purchAttributeLookupDetails.Any())
                    {
                        _statuses.MultiSelectItems.Add(CreateAllStatus(_purchAttributeLookupDetails.Where(x=>x.LookupCode == EnumsHelper.GetKeyValue<PurchAttributeLookupCode>(PurchAttributeLookupCode.PURSTS)).ToList()));
                    }



                    if (selectedStage.Statuses != null && selectedStage.Statuses.Any())
                    {
                        foreach (PurchasingAttributeLookupCodeDetail status in selectedStage.Statuses)
                        {
                            // Rebuilt for each status with the same contents, and it holds at most
                            // the two PatIds that exist in the lookup list.
                            List<string> nonSelectionStatus = new List<string>();
                            // Draft & cancelled should only be included in all
                            nonSelectionStatus.AddRange(_purchAttributeLookupDetails.Where(x => x.PatId == "GLAS00000056").Select(y => y.PatId).Distinct().ToList());
                            nonSelectionStatus.AddRange(_purchAttributeLookupDetails.Where(x => x.PatId == "GLAS00000079").Select(y => y.PatId).Distinct().ToList());

                            // Ticking an individual status clears the "All" selection and rewrites
                            // StatusIds. The code here does not publish the change.
                            _statuses.Items.Add(new MenuItemCheckbox<PurchasingAttributeLookupCodeDetail>(status.PatDescription, null, (item, b) =>
                            {
                                if (_statuses != null)
                                    _statuses.UnSelectMulti();
                                UpdateFilterFromStatuses();
                            })
                            {
                                Entity = status,
                                IsChecked = !nonSelectionStatus.Contains(status.PatId)
                            });
                        }
                    }

                }
            }
            if (UpdateSortAndGroupDefinitions != null)
            {
                UpdateSortAndGroupDefinitions();
            }
        }

        private void CreateAdditionalFilters()
        {
            _additionalFilters = new MenuItemGroup("FILTERS");
            // Any change in the multi-selection rewrites StatusIds and publishes it. The starting
            // "All" entry comes from CreateAllStatus(null), which uses every lookup row except the
            // two listed PatIds.
            _statuses = new MenuItemMultiSelection("Statuses", (item) => { UpdateFilterFromStatuses(); RaiseFilterChange(); }, CreateAllStatus(null))
            {
                DisplaySize = DisplaySize.Small,
                Icon = "FilterGeometry",
                EllipseSize = 17
            };
            _additionalFilters.Items.Add(_statuses);

        }

        private void UpdateFilterFromStatuses()
        {
            if (Filter != null && _statuses != null)
            {
                // For example, with X and Y checked, StatusIds becomes ["X","Y"]. When nothing is
                // checked, StatusIds keeps its previous value.
                List<PurchasingAttributeLookupCodeDetail> statuses = _statuses.Items.OfType<MenuItemCheckbox<PurchasingAttributeLookupCodeDetail>>().Where(x => x.IsChecked).Select(x => x.Entity).ToList();

                if (statuses != null && statuses.Any())
                    if (Filter != null && Filter.Filter != null)
                    {
                        Filter.Filter.StatusIds = statuses.Select(x => x.PatId).ToList();
                    }
            }
        }

        /// <summary>
        /// A null list means every lookup row except the two listed PatIds is used, or an empty
        /// list when there are no lookup details. A supplied list is used as it is. The entry is
        /// returned already checked.
        /// </summary>
        private MenuItemCheckbox CreateAllStatus(List<PurchasingAttributeLookupCodeDetail> statusList)
        {
            if (statusList == null && _purchAttributeLookupDetails != null && _purchAttributeLookupDetails.Any())
            {
                List<string> nonSelectionStatus = new List<string>();
                // Draft & cancelled should only be included in all
                nonSelectionStatus.AddRange(_purchAttributeLookupDetails.Where(x => x.PatId == "GLAS00000056").Select(y => y.PatId).Distinct().ToList());
                nonSelectionStatus.AddRange(_purchAttributeLookupDetails.Where(x => x.PatId == "GLAS00000079").Select(y => y.PatId).Distinct().ToList());
                statusList = _purchAttributeLookupDetails.Where(x => !nonSelectionStatus.Contains(x.PatId)).ToList();

            }
            else if (statusList == null)
            {
                statusList = new List<PurchasingAttributeLookupCodeDetail>();
            }

            MenuItemCheckbox all = CreateMultiCheckBoxItem("All", statusList.ToArray());
            all.Check();
            return all;

        }

        /// <summary>
        /// Checking this entry unchecks the other multi-select entries, then checks each status
        /// checkbox whose Entity is in this entry's list and unchecks the rest. For example, with a
        /// list of X, Y and Z and stage statuses X and W, X ends up checked and W unchecked.
        /// Unchecking the entry unchecks every status.
        /// </summary>
        private MenuItemCheckbox CreateMultiCheckBoxItem(string name, params PurchasingAttributeLookupCodeDetail[] statuses)
        {
            var item = new MenuItemCheckbox<List<PurchasingAttributeLookupCodeDetail>>(name, null, (menuItem, isChecked) =>
            {
                if (_statuses != null)
                {
                    var statusList = _statuses.Items.OfType<MenuItemCheckbox<PurchasingAttributeLookupCodeDetail>>().ToList();

                    List<MenuItem> uncheckStatuses = _statuses.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    List<PurchasingAttributeLookupCodeDetail> checkedStatuses = ((MenuItemCheckbox<List<PurchasingAttributeLookupCodeDetail>>)menuItem).Entity;


                    if (isChecked)
                    {
                        foreach (var uncheckStatus in uncheckStatuses)
                        {
                            uncheckStatus.UnCheck();
                        }

                        foreach (var status in statusList)
                        {
                            if (checkedStatuses.Contains(status.Entity))
                            {
                                status.Check();
                            }
                            else
                            {
                                status.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var status in statusList)
                        {
                            status.UnCheck();
                        }
                    }

                }

            })
            {
                Entity = statuses.ToList()
            };

            return item;
        }

        /// <summary>
        /// Acts only when the filter has a non-blank StageId. The matching stage is checked and its
        /// statuses rebuilt, and all other stages are unchecked. If no stage matches, every stage
        /// is unchecked and the status menu stays as it was.
        /// </summary>
        private void RefreshStages()
        {
            if (Stages != null)
            {
                var stageItems = Stages.Items.OfType<EntityStageFilter>().ToList();

                foreach (var item in stageItems)
                {
                    // A blank PatId becomes null, so it can never equal the non-blank StageId
                    // checked below.
                    var itemPatId = (item.OrderStageDetail != null && !string.IsNullOrWhiteSpace(item.OrderStageDetail.PatId)) ? item.OrderStageDetail.PatId : null;
                    if (Filter != null && Filter.Filter != null && !string.IsNullOrWhiteSpace(Filter.Filter.StageId))
                    {
                        // ensure the wound item is select, incase user came back from editing order
                        if (Equals(itemPatId, Filter.Filter.StageId))
                        {
                            item.Check();
                            UpdateStatuses(item);
                        }
                        else
                        {
                            item.UnCheck();
                        }

                    }
                }
            }
        }


        private void OnIsEntityCompanyOpenChanged()
        {

            // Guarded so the company list is initialised only once, however often the panel is
            // toggled.
            if (_entityCompany != null && !_entityCompany.IsInitialised) EntityCompany.Initialise();
        }


        /// <summary>
        /// Clears the lists passed to the constructor, so the caller's own list objects are emptied
        /// too. After this, most fields are null, and the handlers in this class that read
        /// Filter.Filter without a null check must not run.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderStageStatusMapDetails != null)
            {
                _orderStageStatusMapDetails.Clear();
                _orderStageStatusMapDetails = null;
            }
            if (_purchAttributeLookupDetails != null)
            {
                _purchAttributeLookupDetails.Clear();
                _purchAttributeLookupDetails = null;
            }
            if (_applyFilterAction != null)
            {
                _applyFilterAction = null;
            }

            if (_statuses != null)
            {
                _statuses.Cleanup();
                _statuses = null;
            }
            if (_filter != null)
            {
                _filter.Cleanup();
                _filter = null;
            }
            if (_stages != null)
            {
                _stages.Cleanup();
                _stages = null;
            }

            if (_additionalFilters != null)
            {
                _additionalFilters.Cleanup();
                _additionalFilters = null;
            }
            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }
            if (_entityCompany != null)
            {
                _entityCompany.Cleanup();
                _entityCompany = null;
            }
            // The base class is cleaned up last, after all the child view models have been
            // released.
            base.Cleanup();
        }

    }
}
