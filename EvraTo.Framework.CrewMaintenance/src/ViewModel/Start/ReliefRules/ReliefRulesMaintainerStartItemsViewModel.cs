/*
 * Supplies the side list of relief rule templates. GetItems fetches every template header once,
 * wraps each one in a view model, and answers later calls from that cache. Those later calls
 * filter by a case-insensitive prefix of the template name. Filter changes and Add or Update
 * template messages trigger Refresh, and the messages also force a new fetch. The Add and Edit
 * commands open the add/edit template dialog, with or without the selected item. Both are disabled
 * while the navigation context is dirty, and Edit also needs a selection. Changes in dirty state
 * and selection re-query both commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using NavigationContextDefault = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ReliefRules
{
    public class ReliefRulesMaintainerStartItemsViewModel : SideListViewModel<CrewMaintainerTemplateResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// False means the next GetItems call fetches from the service; it becomes true as soon as
        /// a fetch starts and is reset by an Add or Update entity message or a cancelled fetch.
        /// </summary>
        private bool _refreshFromLocalCache = false;
        /// <summary>
        /// The raw template headers from the last fetch.
        /// </summary>
        private List<CrewMaintainerTemplateResponse> _resultList;
        /// <summary>
        /// View models for every fetched template; the filter is applied to this cache.
        /// </summary>
        private List<CrewMaintainerTemplateResponseViewModel> _allItems;
        private SideListFilterViewModel _sideListFilter;
        private bool _isSlidePanelOpen = true;
        /// <summary>
        /// The subset currently shown; equals _allItems when the filter text is blank.
        /// </summary>
        private List<CrewMaintainerTemplateResponseViewModel> _filteredItems;
        private MenuItem _addActions;
        private RelayCommand _addReliefRuleCommand;
        private RelayCommand _editReliefRuleCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Its ContractName text is used as the prefix that template names are matched against.
        /// </summary>
        public SideListFilterViewModel SideListFilter => _sideListFilter;

        public List<CrewMaintainerTemplateResponseViewModel> FilteredItems
        {
            get => _filteredItems;
            set => Set(() => FilteredItems, ref _filteredItems, value);
        }

        public bool IsSlidePanelOpen
        {
            get => _isSlidePanelOpen;
            set => Set(() => IsSlidePanelOpen, ref _isSlidePanelOpen, value);
        }

        /// <summary>
        /// Built on first access and holds the Add and Edit entries.
        /// </summary>
        public MenuItem AddActions => _addActions ?? (_addActions = GetAddActions());

        #endregion

        #region Constructor

        public ReliefRulesMaintainerStartItemsViewModel(INavigationContext context)
            : base(context, "Relief Rules", true)
        {
            _sideListFilter = new SideListFilterViewModel(context);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
            NavigationContext.IsDirtyChanged += OnNavigationContextChange;
            // Listens on the default messenger for changes to relief rule templates, so that saves
            // made in the dialog refresh this list.
            Messenger.Default.Register<EntityChangedMessage<CrewReliefRuleTemplateResponse>>(this, EntityChangedMessage);
        }

        /// <summary>
        /// Design-time constructor; it subscribes to no events.
        /// </summary>
        public ReliefRulesMaintainerStartItemsViewModel() : base(NavigationContextDefault.DesignContext(), "Relief Rules")
        {
        }

        #endregion

        #region Commands

        public RelayCommand AddReliefRuleCommand => _addReliefRuleCommand ?? (_addReliefRuleCommand = new RelayCommand(AddReliefRuleTemplate, CanAddReliefRuleTemplate));

        public RelayCommand EditReliefRuleCommand => _editReliefRuleCommand ?? (_editReliefRuleCommand = new RelayCommand(EditReliefRuleTemplate, CanEditReliefRuleTemplate));

        #endregion

        #region Methods

        protected override async Task<ScrollResult<List<CrewMaintainerTemplateResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {

            // Fetch path, taken on the first call and after the cache has been invalidated.
            if (!_refreshFromLocalCache)
            {
                // Reset to an empty list so that the finally block has a list to wrap if the fetch
                // is cancelled.
                _resultList = new List<CrewMaintainerTemplateResponse>();
                // Set before awaiting, so a call that arrives during the fetch takes the cache
                // path.
                _refreshFromLocalCache = true;
                AddIsBusy();

                try
                {
                    _resultList = await VMService.DataService.CrewingDataserviceAPI.GetCrwReliefRulesHdrTemplates(false, null, token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled fetch makes the next call fetch again; for now, the finally
                    // block shows an empty list.
                    _refreshFromLocalCache = false;
                }
                finally
                {
                    // The fetch path shows every template whatever the filter text is; filtering
                    // applies on the later cache-path calls.
                    _allItems = _resultList.Select(x => new CrewMaintainerTemplateResponseViewModel(x, NavigationContext)).ToList();
                    FilteredItems = _allItems;
                    RemoveIsBusy();
                }
            }
            else
            {
                // A blank or whitespace filter shows every template.
                if (String.IsNullOrWhiteSpace(_sideListFilter.ContractName))
                {
                    FilteredItems = _allItems;
                }
                else
                {
                    // Prefix match that ignores case, for example filter "ab" matches "Abroad" but
                    // not "Tab". A null cache gives null here, which leads to an empty result.
                    FilteredItems = _allItems?.Where(item => item.TemplateName.StartsWith(_sideListFilter.ContractName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }
            }

            // The result is a separate list, so the caller never holds FilteredItems itself.
            var resultVm = new List<CrewMaintainerTemplateResponseViewModel>();
            if (FilteredItems != null && FilteredItems.Any())
            {
                resultVm.AddRange(FilteredItems);
            }

            return new ScrollResult<List<CrewMaintainerTemplateResponseViewModel>>(resultVm, 1, 1, 1, 1);
        }

        /// <summary>
        /// The selection decides whether Edit is allowed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Two icon-only entries, Add and Edit, bound to the template commands.
        /// </summary>
        private MenuItem GetAddActions()
        {
            MenuItem menuItem = new MenuItem();

            List<MenuItem> subMenu = new List<MenuItem>();
            subMenu.Add(new MenuItem("Add", "Add", "PlusGeometry", AddReliefRuleCommand)
            {
                DisplaySize = DisplaySize.Icon
            });
            subMenu.Add(new MenuItem("Edit", "Edit", "EditGeometry", EditReliefRuleCommand)
            {
                DisplaySize = DisplaySize.Icon
            });
            menuItem.Items.AddRange(subMenu);

            return menuItem;
        }

        private void EntityChangedMessage(EntityChangedMessage<CrewReliefRuleTemplateResponse> message)
        {
            // Other change types leave the list as it is.
            if (message.ChangeType == ChangeTypes.Add || message.ChangeType == ChangeTypes.Update)
            {
                // Clearing the flag makes the following GetItems fetch from the service again.
                _refreshFromLocalCache = false;
                Refresh();
            }
        }

        private void EditReliefRuleTemplate()
        {
            if (SelectedItem != null)
            {
                // Passes the selected template for editing; AddReliefRuleTemplate passes null to
                // create a new one.
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditReliefRuleTemplateDialogView(NavigationContext, SelectedItem);
            }
        }

        private void AddReliefRuleTemplate()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditReliefRuleTemplateDialogView(NavigationContext, null);
        }

        /// <summary>
        /// Because the cache flag is set, this refresh filters the cached items without fetching.
        /// </summary>
        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }

        private void OnNavigationContextChange(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanAddReliefRuleTemplate()
        {
            // Adding is blocked while the navigation context has unsaved changes.
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private bool CanEditReliefRuleTemplate()
        {
            return SelectedItem != null && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Checks the backing fields so that commands not yet created are not built just to notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editReliefRuleCommand != null)
            {
                EditReliefRuleCommand.RaiseCanExecuteChanged();
            }

            if (_addReliefRuleCommand != null)
            {
                AddReliefRuleCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Unsubscribes from the context and filter events and releases the cached lists and
        /// commands.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextChange;
            }

            if (_sideListFilter != null)
            {
                _sideListFilter.FilterChanged -= SideListFilter_FilterChanged;
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_filteredItems != null)
            {
                _filteredItems.Clear();
                _filteredItems = null;
            }

            _resultList = null;
            _allItems = null;

            _addActions = null;
            _addReliefRuleCommand = null;
            _editReliefRuleCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
