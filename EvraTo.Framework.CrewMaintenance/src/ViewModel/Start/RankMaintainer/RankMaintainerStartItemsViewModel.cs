/*
 * Shows departments as a selectable side list for the rank maintainer and offers Add and Edit
 * actions for them. The first load asks the shared data service for the department list and keeps
 * it in memory. After that, every refresh filters that cached list by the side-list filter's
 * department-name prefix instead of calling the server again. Filter changes trigger a refresh.
 * Add or Update messages for departments clear the cache flag so that the next refresh reloads
 * from the server. Selection changes update the Edit command's enabled state, and Cleanup releases
 * the filter, menu, commands and lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer
{
    public class RankMaintainerStartItemsViewModel : SideListViewModel
            <RankMaintainerGroupWrapper>
    {
        #region Private fields
        /// <summary>
        /// Owns the filter view model; its FilterChanged event is what drives local re-filtering.
        /// </summary>
        private SideListFilterViewModel _sideListFilter;
        /// <summary>
        /// The list currently shown; it is either the same list instance as _allItems or a filtered
        /// copy of it.
        /// </summary>
        private List<RankMaintainerGroupWrapper> _filteredItems;
        /// <summary>
        /// When false, the next GetItems call loads from the server; when true, GetItems only
        /// filters _allItems.
        /// </summary>
        private bool _refreshFromLocalCache;
        /// <summary>
        /// Full, unfiltered result of the last server load that returned at least one department.
        /// </summary>
        private List<RankMaintainerGroupWrapper> _allItems;
        private RelayCommand _selectAllCommand;
        private RelayCommand _addDepartmentCommand;
        private RelayCommand _editDepartmentCommand;
        #endregion Private fields

        #region Public properties
        public SideListFilterViewModel SideListFilter => _sideListFilter;

        public List<RankMaintainerGroupWrapper> FilteredItems
        {
            get { return _filteredItems; }
            set { Set(() => FilteredItems, ref _filteredItems, value); }
        }

        #endregion Public properties

        #region Menu Commands
        private MenuItem _departmentMenuActions;

        /// <summary>
        /// The menu is built on first access and then reused, so the permission check inside runs
        /// only once per instance.
        /// </summary>
        public MenuItem DepartmentMenuActions => _departmentMenuActions ?? (_departmentMenuActions = CreateDepartmentGroupMenu());

        private MenuItem CreateDepartmentGroupMenu()
        {
            var departmentGroupMenu = new MenuItem();

            // Without the module permission the menu stays empty, so neither Add nor Edit is
            // offered.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "3272BFA5-9D69-4B26-AF87-58403427A144").Permission == false)
                return departmentGroupMenu;


            var itemAdd =
                new MenuItem(
                    CrewMaintainerFunctions.Add
                        .GetDescription(), CrewMaintainerFunctions.Add.GetDescription(), "PlusGeometry",
                    AddDepartmentCommand)
                {
                    DisplaySize = DisplaySize.All
                };
            var itemEdit =
                new MenuItem(
                    CrewMaintainerFunctions.Edit
                        .GetDescription(), CrewMaintainerFunctions.Edit.GetDescription(), "EditGeometry",
                    EditDepartmentCommand)
                {
                    DisplaySize = DisplaySize.All
                };

            // Add comes before Edit, and the menu shows them in that order.
            departmentGroupMenu.Items.Add(itemAdd);
            departmentGroupMenu.Items.Add(itemEdit);
            return departmentGroupMenu;

        }

        #endregion

        #region Constructors
        public RankMaintainerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Rank Maintainer")
        {
            _sideListFilter = new SideListFilterViewModel(navigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
            // Department add and update messages from anywhere in the application reach
            // EntityChangedMessage through this registration.
            Messenger.Default.Register<EntityChangedMessage<DepartmentLight>>(this, EntityChangedMessage);
        }

        /// <summary>
        /// Design-time constructor; at run time it returns with no data, and in the designer it
        /// fills FilteredItems with sample departments.
        /// </summary>
        public RankMaintainerStartItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode == false)
                return;

            DepartmentList();
        }
        #endregion Constructors

        #region ListDetail Commands
        public RelayCommand SelectAllCommand => _selectAllCommand
                                                    ?? (_selectAllCommand = new RelayCommand(SelectAllRanks));

        public RelayCommand AddDepartmentCommand => _addDepartmentCommand
                                                        ?? (_addDepartmentCommand = new RelayCommand(AddDepartment));


        public RelayCommand EditDepartmentCommand => _editDepartmentCommand
                                                        ?? (_editDepartmentCommand = new RelayCommand(EditDepartment,
                                                               CanEditDepartment));
        #endregion

        #region Overrides
        /// <summary>
        /// Returns everything as a single page in both branches, because filtering is done in
        /// memory rather than by paging on the server.
        /// </summary>
        protected override async Task<ScrollResult<List<RankMaintainerGroupWrapper>>> GetItems(
            PagedRequest request,
            object parameter, CancellationToken token)
        {
            if (_refreshFromLocalCache == false)
            {

                // The flag is set only once a load has filled _allItems, so a second refresh during
                // the load also goes to the server.
                var departmentList = new List<Lookup>();
                var filter = new DepartmentFilter();

                base.AddIsBusy();
                try
                {
                    // A cancelled request is swallowed and leaves departmentList empty, so the
                    // method falls through to EmptyResult.
                    departmentList = await (VMService.DataService.SSSharedAPI
                       .GetDepartmentList(filter, false, token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy count is released whatever the outcome of the call.
                    base.RemoveIsBusy();
                }

                // An empty or null server result leaves the cache flag false, so the next refresh
                // queries the server again.
                if (departmentList != null && departmentList.Any())
                {

                    // The selection is cleared before the list is replaced so that it doesn't
                    // point at a wrapper from the old list.
                    SelectAllRanks();
                    var pr = new PagedResponse<List<Lookup>>()
                    {
                        Result = departmentList,
                        TotalPages = 1,
                        TotalRecords = departmentList.Count(),
                        PageSize = 1
                    };
                    // Each Lookup is wrapped once here; later filters reuse these same wrapper
                    // instances.
                    _allItems = pr.Result.Select(x => new RankMaintainerGroupWrapper(x)).ToList();
                    _refreshFromLocalCache = true;

                    // Both references point to the same list until a filter produces a new one.
                    FilteredItems = _allItems;

                    // PageNumber is never set on pr, so it keeps its default value.
                    return
                        new ScrollResult<List<RankMaintainerGroupWrapper>>(
                                                                           _allItems,
                                                                           pr.TotalPages,
                                                                           pr.TotalRecords,
                                                                           pr.PageSize, pr.PageNumber);
                }
            }
            else
            {
                // A blank or whitespace filter shows the whole cached list and clears the
                // selection, like the select-all action.
                if (string.IsNullOrWhiteSpace(_sideListFilter.DepartmentName))
                {
                    FilteredItems = _allItems;
                    SelectAllRanks();
                }
                else
                {
                    // Matches by prefix, ignoring case under the invariant culture. For example,
                    // "de" keeps "Deck / Navigation" but drops "Medical", whose description
                    // contains "de" but doesn't start with it.
                    FilteredItems = _allItems.Where(item => item.Entity.Description.StartsWith(_sideListFilter.DepartmentName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                    // Selects the first match, or null when nothing matches, which also disables
                    // Edit.
                    SelectedItem = FilteredItems.FirstOrDefault();
                }

                // TotalRecords is the filtered count; for example, two matches give 2 records on 1
                // page.
                var pr = new PagedResponse<List<RankMaintainerGroupWrapper>>()
                {
                    Result = FilteredItems,
                    TotalPages = 1,
                    TotalRecords = FilteredItems.Count(),
                    PageSize = 1
                };
                return new ScrollResult<List<RankMaintainerGroupWrapper>>(FilteredItems, pr.TotalPages, pr.TotalRecords, pr.PageSize, pr.PageNumber);
            }

            return
                ScrollResult<List<RankMaintainerGroupWrapper>>
                    .EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The command may not have been created yet, hence the null-conditional; when it
            // exists, Edit's enabled state follows the new selection.
            _editDepartmentCommand?.RaiseCanExecuteChanged();

            base.OnSelectedItemChanged();
        }

        #endregion Overrides

        #region Private methods - Design data
        private void DepartmentList()
        {
            FilteredItems = new List<RankMaintainerGroupWrapper>
            {
                new RankMaintainerGroupWrapper()
                {
                    Entity = new Lookup(){Description = "Master",Identifier = "DEPT0001"}
                },
                new RankMaintainerGroupWrapper()
                {
                    Entity = new Lookup(){Description = "Deck / Navigation",Identifier = "DEPT0002"}
                },
                new RankMaintainerGroupWrapper()
                {
                    Entity = new Lookup(){Description = "Medical",Identifier = "DEPT0003"}
                },
                new RankMaintainerGroupWrapper()
                {
                    Entity = new Lookup(){Description = "Hotel Admin",Identifier = "DEPT0004"}
                },
                new RankMaintainerGroupWrapper()
                {
                    Entity = new Lookup(){Description = "Restaurant",Identifier = "DEPT0005"}
                },
            };
        } 
        #endregion

        #region Private methods - Actions
        /// <summary>
        /// A null selection stands for all ranks; the message carries this view's navigation
        /// context ID alongside it.
        /// </summary>
        private void SelectAllRanks()
        {
            SelectedItem = null;
            Messenger.Default.Send(new SelectionMessage<RankMaintainerGroupWrapper>(SelectedItem, NavigationContext.ID));
        }

        private void AddDepartment()
        {
            // No identifier and edit mode off open the department screen for creating a new
            // department.
            VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddEditDepartment(NavigationContext, null, false);
        }

        private void EditDepartment()
        {
            // This guard matches CanEditDepartment, because the command can still be executed
            // directly while nothing is selected.
            if (SelectedItem != null)
            {
                // Passes the selected department's identifier with edit mode on.
                VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddEditDepartment(NavigationContext, SelectedItem.Entity.Identifier, editMode: true);
            }
        }

        private bool CanEditDepartment()
        {
            return SelectedItem != null;
        }


        #endregion Private methods - Actions

        #region Private methods - Events
        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            // With the cache flag still set, the resulting GetItems call only re-filters
            // _allItems.
            this.Refresh();
        }

        private void EntityChangedMessage(EntityChangedMessage<DepartmentLight> message)
        {
            // Only Add and Update changes reload the list; other change types are ignored.
            if (message.ChangeType != ChangeTypes.Add && message.ChangeType != ChangeTypes.Update)
                return;

            // Messages that arrive before the view and its group descriptions exist are dropped,
            // not queued.
            if (View == null || View.GroupDescriptions == null)
                return;

            // The flag must be cleared before the refresh; otherwise the refresh would only
            // re-filter the stale cached list.
            _refreshFromLocalCache = false;
            this.Refresh();
        }
        #endregion Private methods - Events
        #region Cleanup
        public override void Cleanup()
        {
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            // When FilteredItems is the same instance as _allItems, clearing it also empties
            // _allItems.
            if (FilteredItems != null)
            {
                FilteredItems.Clear();
                FilteredItems = null;
            }
            if (_selectAllCommand != null)
            {
                _selectAllCommand = null;
            }
            if (_addDepartmentCommand != null)
            {
                _addDepartmentCommand = null;
            }
            if (_editDepartmentCommand != null)
            {
                _editDepartmentCommand = null;
            }
            if (_departmentMenuActions != null)
            {
                // The menu exists only if DepartmentMenuActions was ever read, so it is cleaned up
                // only in that case.
                _departmentMenuActions.Cleanup();
                _departmentMenuActions = null;
            }
            if (_allItems != null)
            {
                _allItems.Clear();
                _allItems = null;
            }
            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
