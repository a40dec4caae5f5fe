/*
 * Lists combined-experience templates in the side list and offers Add and Edit actions that open
 * the add/edit dialog. The base class calls GetItems to load. The first call fetches every
 * template from the server and caches view models for them. Later calls filter that cache by a
 * case-insensitive prefix of the template name, without going back to the server. Changing the
 * filter triggers a refresh from the cache. An Add or Update entity message clears the cache flag
 * so the next refresh fetches again. Both commands are disabled while the navigation context is
 * dirty and are re-queried when the selection or the dirty state changes.
 */
#region Imports

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer;
using EvraTo.Contracts.Custom.Crew;
#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience
{
    public class CombinedExperienceMaintainerStartItemsViewModel : EvraTo.Framework.Common.Module.Patterns.ListDetailView.SideListViewModel<CrewMaintainerTemplateResponseViewModel>
    {
        /// <summary>
        /// False means the next GetItems call fetches from the server. True means it filters the
        /// cached _allItems.
        /// </summary>
        private bool _refreshFromLocalCache;
        /// <summary>
        /// Raw server results. _allItems wraps each one in a view model, and FilteredItems is
        /// either _allItems itself or a new subset of it.
        /// </summary>
        private List<CrewMaintainerTemplateResponse> _resultList;
        private List<CrewMaintainerTemplateResponseViewModel> _allItems;
        private SideListFilterViewModel _sideListFilter;
        public SideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
        }
        private List<CrewMaintainerTemplateResponseViewModel> _filteredItems;
        public List<CrewMaintainerTemplateResponseViewModel> FilteredItems
        {
            get { return _filteredItems; }
            set
            {
                Set(() => FilteredItems, ref _filteredItems, value);
            }
        }

        /// <summary>
        /// Starts open.
        /// </summary>
        private bool _isSlidePanelOpen = true;
        public bool IsSlidePanelOpen
        {
            get { return _isSlidePanelOpen; }
            set
            {
                Set(() => IsSlidePanelOpen, ref _isSlidePanelOpen, value);
            }
        }

        public CombinedExperienceMaintainerStartItemsViewModel(INavigationContext context)
            : base(context, "Combined Experience", true)
        {
            // Filter changes only re-filter the cache, because _refreshFromLocalCache is already
            // true once the first load has started.
            _sideListFilter = new SideListFilterViewModel(context);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;

            // Lets Add and Edit re-evaluate as soon as unsaved edits appear or are cleared.
            NavigationContext.IsDirtyChanged += OnNavigationContextChange;

            // Listens for template add, update and other changes sent elsewhere so the list can
            // reload. This is undone in Cleanup.
            Messenger.Default.Register<EntityChangedMessage<CrewCombineExpTemplateResponse>>(this, EntityChangedMessage);
        }

        /// <summary>
        /// Design-time constructor. It creates no filter and subscribes to nothing.
        /// </summary>
        public CombinedExperienceMaintainerStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                 "Combined Experience")
        {
        }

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
            Messenger.Default.Unregister<EntityChangedMessage<CrewCombineExpTemplateResponse>>(this, EntityChangedMessage);

            _addCombinedExperienceTemplateCommand = null;
            _editCombinedExperienceCommand = null;
            _addActions = null;

            base.Cleanup();
        }

        /// <summary>
        /// The paging request is ignored, and the whole filtered set is returned as a single
        /// result.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewMaintainerTemplateResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            if (!_refreshFromLocalCache)
            {
                // The list starts empty so the finally block can still build _allItems if the call
                // is cancelled. A cancelled load clears the flag again, so the next refresh fetches
                // anew.
                _resultList = new List<CrewMaintainerTemplateResponse>();
                // The flag is set before the await, so refreshes that arrive while the fetch runs
                // take the cache branch.
                _refreshFromLocalCache = true;
                AddIsBusy();
                try
                {
                    _resultList = await VMService.DataService.CrewingDataserviceAPI.GetCrwCombinedExpTemplates(false, null, token);
                }
                catch (System.OperationCanceledException)
                {
                    // Resetting the flag after a cancel makes the next refresh fetch from the
                    // server instead of showing the empty cache.
                    _refreshFromLocalCache = false;
                }
                finally
                {
                    // Runs even if the fetch failed or was cancelled. In those cases _resultList
                    // is still the empty list assigned above, so the view shows no items.
                    _allItems = _resultList.Select(x => new CrewMaintainerTemplateResponseViewModel(x, NavigationContext)).ToList();
                    FilteredItems = _allItems;
                    RemoveIsBusy();
                }
            }
            else
            {
                // A whitespace-only filter counts as no filter.
                if (string.IsNullOrWhiteSpace(_sideListFilter.ContractName))
                {
                    FilteredItems = _allItems;
                }
                else
                {
                    // Example: with templates "Cadet", "Captain Mix" and "Engine", the filter "ca"
                    // keeps "Cadet" and "Captain Mix". "Engine" is dropped because the match is on
                    // a prefix, not a substring.
                    FilteredItems = _allItems.Where(item => item.TemplateName.StartsWith(_sideListFilter.ContractName, System.StringComparison.InvariantCultureIgnoreCase)).ToList();
                    //use toList() to prevent crash when modify _filterItems
                }
            }

            // Copies into a new list so the returned result does not alias FilteredItems.
            var resultVm = new List<CrewMaintainerTemplateResponseViewModel>();
            if (FilteredItems != null && FilteredItems.Any())
            {
                resultVm.AddRange(FilteredItems);
            }

            return new ScrollResult<List<CrewMaintainerTemplateResponseViewModel>>(resultVm, 1, 1, 1, 1);
        }

        protected override void OnSelectedItemChanged()
        {
            // Commands are re-queried before the base handles the selection, because Edit depends
            // on SelectedItem.
            RaiseCommandChanges();

            base.OnSelectedItemChanged();
        }
        private void OnNavigationContextChange(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Commands not yet created have no bindings to notify, so they are skipped. Going
            // through the properties here does not create them.
            if (_editCombinedExperienceCommand != null)
            {
                EditCombinedExperienceCommand.RaiseCanExecuteChanged();
            }
            if (_addCombinedExperienceTemplateCommand != null)
            {
                AddCombinedExperienceTemplateCommand.RaiseCanExecuteChanged();
            }
        }

        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }

        private void EntityChangedMessage(EntityChangedMessage<CrewCombineExpTemplateResponse> message)
        {
            // Only Add and Update reload the list from the server. Any other change type leaves
            // the cached list as it is.
            if (message.ChangeType == ChangeTypes.Add || message.ChangeType == ChangeTypes.Update)
            {
                _refreshFromLocalCache = false;
                Refresh();
            }
        }

        #region Commands

        #region Getters(Auto Properties)
        private MenuItem _addActions;
        public MenuItem AddActions
        {
            // Built once on first access and then reused.
            get { return _addActions ?? (_addActions = GetAddActions()); }
        }

        private RelayCommand _addCombinedExperienceTemplateCommand;
        public RelayCommand AddCombinedExperienceTemplateCommand
        {
            get
            {
                return _addCombinedExperienceTemplateCommand ??
                    (_addCombinedExperienceTemplateCommand = new RelayCommand(AddCombinedExperience, CanAddCombinedExperience));
            }
        }
        private RelayCommand _editCombinedExperienceCommand;
        public RelayCommand EditCombinedExperienceCommand
        {
            get
            {
                return _editCombinedExperienceCommand ??
                    (_editCombinedExperienceCommand = new RelayCommand(EditCombinedExperience, CanEditCombinedExperience));
            }
        }
        #endregion

        #region Methods
        private void EditCombinedExperience()
        {
            // Edit opens the dialog for the selected template, while Add passes null to open it
            // for a new template.
            if (SelectedItem != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditCombinedExperienceDialogView(NavigationContext, SelectedItem);
            }
        }

        private bool CanEditCombinedExperience()
        {
            // Edit requires a selection and no unsaved changes in the navigation context.
            return SelectedItem != null && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private bool CanAddCombinedExperience()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void AddCombinedExperience()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditCombinedExperienceDialogView(NavigationContext, null);
        }

        private MenuItem GetAddActions()
        {
            var mainItem = new MenuItem();

            // Both entries are shown icon-only and reuse the lazily created command properties, so
            // their enabled state follows CanAddCombinedExperience and CanEditCombinedExperience.
            var childItems = new List<MenuItem>
            {
                new MenuItem("Add", "Add",
                    "PlusGeometry",AddCombinedExperienceTemplateCommand) { DisplaySize = DisplaySize.Iconic },
                new MenuItem("Edit", "Edit",
                    "EditGeometry",EditCombinedExperienceCommand) { DisplaySize = DisplaySize.Iconic },
            };

            mainItem.Items.AddRange(childItems);
            return mainItem;
        }

        #endregion

        #endregion //CommandMethods
    }
}
