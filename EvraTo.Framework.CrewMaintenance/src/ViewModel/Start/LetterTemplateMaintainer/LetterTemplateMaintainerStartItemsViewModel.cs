/*
 * Loads letter (crew form) templates from the crewing API into a side list and filters them by
 * active or inactive status, by checked template types and by a text prefix. SetTemplateTypeList
 * builds the type menu. The base list's refresh then calls GetItems, which reads
 * FetchActiveTemplate and the checked type ids to build the search request. After an add or edit
 * save, RefreshSelectedItem re-queries one template by id and replaces or appends just that row.
 * Initialise hooks the text filter and the navigation context's dirty flag, which disables adding
 * and the type menu while changes are unsaved.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Side list of template summaries; FetchActiveTemplate and the checked entries of
    /// LetterTemplates decide both full loads and single-row refreshes.
    /// </summary>
    public class LetterTemplateMaintainerStartItemsViewModel : SideListViewModel<CrewFormTemplateSummaryViewModel>
    {
        #region Private Properties

        /// <summary>
        /// Text filter for the loaded rows; it is created in Initialise, so it is null before that
        /// and again after Cleanup.
        /// </summary>
        private LetterTemplateSideListFilterViewModel _sideListFilter;
        /// <summary>
        /// Starts true, so the first load asks for active templates only.
        /// </summary>
        private bool _fetchActiveTemplate = true;
        private MenuItem _typeMenuActions;
        private MenuItem _templateMenuActions;
        private List<Lookup> _templateTypeList;
        /// <summary>
        /// The type multi-selection menu; SetCellTypes replaces it with a new instance on every
        /// rebuild, and the checkbox callbacks read this field at click time.
        /// </summary>
        private MenuItemMultiSelection _letterTemplates;

        private RelayCommand _addTemplateCommand;
        private RelayCommand _activeStatusDetailsCommand;
        private RelayCommand _inactivectiveStatusDetailsCommand;

        #endregion Private Properties

        #region Public Properties

        public LetterTemplateSideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
        }

        /// <summary>
        /// Created empty on first access; InitialiseTemplateTypeList later fills it with the status
        /// dropdown and the type multi-selection.
        /// </summary>
        public MenuItem TypeMenuActions => _typeMenuActions ?? (_typeMenuActions = CreateTypeMenu());

        /// <summary>
        /// Built once on first access, so the permission check in CreateTemplateMenu is made only
        /// at that moment.
        /// </summary>
        public MenuItem TemplateMenuActions => _templateMenuActions ?? (_templateMenuActions = CreateTemplateMenu());

        public List<Lookup> TemplateTypeList
        {
            get => _templateTypeList;
            set => Set(() => TemplateTypeList, ref _templateTypeList, value);
        }

        public MenuItemMultiSelection LetterTemplates
        {
            get => _letterTemplates;
            set => Set(() => LetterTemplates, ref _letterTemplates, value);
        }

        public bool FetchActiveTemplate
        {
            get => _fetchActiveTemplate;
            set
            {
                // Set returns true only when the value actually changes, so choosing the status
                // already in force does not reload the list.
                if (Set(() => FetchActiveTemplate, ref _fetchActiveTemplate, value))
                {
                    Refresh();
                }
            }
        }

        #endregion Public Properties

        #region Initialising Commands

        public LetterTemplateMaintainerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Letter Template Maintainer")
        {
        }

        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context and an empty title.
        /// </summary>
        public LetterTemplateMaintainerStartItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
        }

        /// <summary>
        /// Its can-execute is CanAddTemplate; RaiseCommandChanges makes it re-evaluate whenever the
        /// dirty flag changes.
        /// </summary>
        public RelayCommand AddTemplateCommand => _addTemplateCommand ?? (_addTemplateCommand = new RelayCommand(AddTemplate, CanAddTemplate));

        public RelayCommand ActiveStatusDetailsCommand => _activeStatusDetailsCommand ?? (_activeStatusDetailsCommand = new RelayCommand(GetActiveStatus));

        public RelayCommand InactiveStatusDetailsCommand => _inactivectiveStatusDetailsCommand ?? (_inactivectiveStatusDetailsCommand = new RelayCommand(GetInactiveStatus));

        #endregion Initialising Commands

        #region Command Methods

        private MenuItem CreateTypeMenu()
        {
            MenuItem result = new MenuItem();

            return result;
        }

        private MenuItem CreateTemplateMenu()
        {
            MenuItem result = new MenuItem();

            // The Add entry is included only when the module's security key grants permission;
            // otherwise the menu stays empty.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "DAF493ED-16DD-4582-B197-5C7A1C102ABC").Permission)
            {
                MenuItem addMenu = new MenuItem("Add", "Add", "PlusGeometry", AddTemplateCommand) { DisplaySize = DisplaySize.SmallIconText };
                result.Items.Add(addMenu);
            }

            return result;
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            AddTemplateCommand?.RaiseCanExecuteChanged();
            // Reading TypeMenuActions here creates the menu if it does not exist yet, so only the
            // Items check can skip the loop.
            if (NavigationContext != null && TypeMenuActions != null && TypeMenuActions.Items != null)
            {
                // Every type-menu entry, including the status dropdown, is disabled while the
                // context is dirty and enabled again once it is clean.
                TypeMenuActions.Items.ToList().ForEach(x => x.IsEnabled = !NavigationContext.IsDirty);
            }
        }

        private bool CanAddTemplate()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void AddTemplate()
        {
            // Passes RefreshOnAddSaveExecuted as the callback that takes a template id, so a saved
            // new template is fetched and added to the list.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateLetterMaintainerAddTemplateView(NavigationContext, RefreshOnAddSaveExecuted);
        }
        #endregion Command Methods

        #region EventRaised

        private void RefreshOnAddSaveExecuted(string templateId)
        {
            // A null previous id makes RefreshSelectedTemplateList append the template as a new
            // row and select it; the task is not awaited.
            Task searchCompleted = RefreshSelectedItem(templateId, null);
        }

        private void RefreshOnEditSaveExecuted(string templateId)
        {
            // Records which row was selected when the edit was saved, so that this row is the one
            // replaced by the refreshed data.
            string prevSelectedItem = SelectedItem.CftId;
            Task searchCompleted = RefreshSelectedItem(templateId, prevSelectedItem);
        }

        /// <summary>
        /// Does nothing for a blank id. When the list already has rows, it searches for that one id
        /// under the current status and type filters; otherwise it starts a full RefreshAsync.
        /// </summary>
        private async Task RefreshSelectedItem(string templateId, string prevSelectedItem)
        {
            if (!string.IsNullOrWhiteSpace(templateId))
            {
                CrewFormTemplatesSearchRequest searchRequest = new CrewFormTemplatesSearchRequest
                {
                    IsActive = FetchActiveTemplate,
                    TypeIds = GetSelectedTypeIds(),
                    CftId = templateId
                };

                List<CrewFormTemplateSummary> updatedTemplateDetail = null;

                if (Items != null && Items.Any())
                {
                    AddIsBusy();
                    try
                    {
                        // A cancellation leaves updatedTemplateDetail null, so the list is left as
                        // it is; the finally block always releases the busy count.
                        updatedTemplateDetail = await VMService.DataService.SSCrewingAPI.SearchCrewFormTemplates(searchRequest, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    { RemoveIsBusy(); }

                    // Only the first match is used; if the template no longer fits the current
                    // filters, for example it was made inactive while Active is shown, nothing is
                    // returned and the row is left unchanged.
                    if (updatedTemplateDetail != null && updatedTemplateDetail.Any() && this.Any())
                    {
                        RefreshSelectedTemplateList(updatedTemplateDetail.First(), prevSelectedItem);
                    }
                }
                else
                {
                    Task searchComplete = RefreshAsync();
                }
            }
        }

        /// <summary>
        /// Replaces the previously selected row in place when it is still present; otherwise
        /// appends a new row. It then sets the selection.
        /// </summary>
        private void RefreshSelectedTemplateList(CrewFormTemplateSummary updatedTemplateDetail, string prevSelectedItem)
        {
            if (updatedTemplateDetail != null)
            {
                if (updatedTemplateDetail != null && prevSelectedItem != null && Items.Any(x => string.Equals(x.CftId, prevSelectedItem)))
                {
                    // The new view model takes the old row's collection position and its Index, so
                    // the list order stays the same.
                    int prevSelectItemIndex = IndexOf(Items.First(x => string.Equals(x.CftId, prevSelectedItem)));
                    var selectedIndex = prevSelectItemIndex;
                    this[selectedIndex] = new CrewFormTemplateSummaryViewModel(updatedTemplateDetail, NavigationContext) { Index = prevSelectItemIndex, OnSaveRefresh = RefreshOnEditSaveExecuted };
                }
                else
                {
                    // The appended row gets one more than the highest Index; with rows indexed 1,
                    // 2 and 5 it gets 6.
                    int maxIndex = Items.Any() ? Items.Max(c => c.Index) : 0;
                    Add(new CrewFormTemplateSummaryViewModel(updatedTemplateDetail, NavigationContext) { Index = maxIndex + 1, OnSaveRefresh = RefreshOnEditSaveExecuted });
                }

                // Checked again after the replacement, so the selection moves to the new view
                // model instance that now sits at that position.
                if (prevSelectedItem != null && Items.Any(x => string.Equals(x.CftId, prevSelectedItem)))
                {
                    SelectedItem = Items.Where(x => x.CftId == prevSelectedItem).FirstOrDefault();
                }
                else if (Items != null && Items.Any())
                {
                    // When there was no previous selection, the row matching the refreshed
                    // template's id is selected, which is normally the row just appended.
                    SelectedItem = Items.Where(x => x.CftId == updatedTemplateDetail.CftId).FirstOrDefault();
                }
            }
        }

        private void SideListFilter_FilterChanged(object sender, Framework.Common.Events.EventArgs<string> e)
        {
            ExecuteFilterChange();
        }

        /// <summary>
        /// A blank search text shows every row and selects the first. Otherwise rows are kept whose
        /// description starts with the text, ignoring case: "war" matches "Warning letter" but not
        /// "First warning". The first match is selected, or none if nothing matches.
        /// </summary>
        private void ExecuteFilterChange()
        {
            if (_sideListFilter != null)
            {
                if (string.IsNullOrWhiteSpace(_sideListFilter.SearchText))
                {
                    Filtered(Items.ToList());
                    SelectedItem = Items.FirstOrDefault();
                }
                else
                {
                    Filtered(Items.Where(item => item.Entity.Description.StartsWith(_sideListFilter.SearchText, System.StringComparison.InvariantCultureIgnoreCase)).ToList());
                    SelectedItem = FilteredList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// A null result leaves an empty type list, and the menu is still rebuilt with the status
        /// dropdown and a type selector that has no types.
        /// </summary>
        private void InitialiseTemplateTypeList(List<CrewFormTemplateTypeLookup> result)
        {
            TemplateTypeList = new List<Lookup>();

            if (result != null)
            {
                // Each type's FttId becomes a string Identifier, which GetSelectedTypeIds later
                // sends back as a type id.
                TemplateTypeList = result.Select(x => new Lookup()
                {
                    Identifier = x.FttId.ToString(),
                    Description = x.Description
                }).ToList();
            }

            // Clearing discards the previous LetterTemplates instance; SetCellTypes must run
            // before it is added back, because it creates a new one.
            TypeMenuActions.Items.Clear();
            TypeMenuActions.Items.Add(GetStatusFilter());
            SetCellTypes();
            TypeMenuActions.Items.Add(LetterTemplates);
        }

        private MenuItemDropDownButton GetStatusFilter()
        {
            // Each entry only sets FetchActiveTemplate, whose setter reloads the list when the
            // value changes.
            MenuItemDropDownButton statusFilterMenu = new MenuItemDropDownButton("Status", "FilterGeometry", new MenuItem("Active", "Active", "FilterGeometry", ActiveStatusDetailsCommand),
                                                                                    new MenuItem("InActive", "Inactive", "FilterGeometry", InactiveStatusDetailsCommand))
            { DisplaySize = DisplaySize.SmallIconText };
            statusFilterMenu.IsEnabled = true;
            return statusFilterMenu;
        }
        private void SetCellTypes()
        {
            if (TemplateTypeList != null)
            {
                // Any change to the selection refreshes the list; the "All" checkbox is the
                // multi-select item that checks or clears every type at once.
                LetterTemplates = new MenuItemMultiSelection("Type", (item) =>
                { RaiseFilterChange(); },
                    CreateAllCellType())
                {
                    DisplaySize = DisplaySize.SmallIconText,
                    Icon = "FilterGeometry",

                };

                foreach (Lookup item in TemplateTypeList)
                {
                    // Every type starts checked, so the first load covers all types.
                    LetterTemplates.Items.Add(new MenuItemCheckbox<Lookup>(item.Description, null, (menuItem, isChecked) =>
                    {
                        if (_letterTemplates != null)
                        {
                            //If this is a new 'specified check'...
                            if (isChecked)
                            {
                                // Checking the last unchecked type also ticks "All"; unchecking
                                // any type clears the "All" selection.
                                if (!_letterTemplates.Items.Any(x => !x.IsChecked))
                                {
                                    MenuItem allTemplateTypeSelector = _letterTemplates.MultiSelectItems.FirstOrDefault();
                                    allTemplateTypeSelector?.Check();
                                }
                            }
                            else
                            {
                                _letterTemplates.UnSelectMulti();
                            }
                        }
                    })
                    {
                        Entity = item,
                        IsChecked = true
                    });
                }

                LetterTemplates.IsEnabled = true;
            }
        }

        private void RaiseFilterChange()
        {
            Refresh();
        }

        /// <summary>
        /// Returns null while the type menu is not built, so the request then carries no type list.
        /// Otherwise it returns the ids of the checked types, which is empty when none are checked.
        /// Every item is cast to MenuItemCheckbox&lt;Lookup&gt;.
        /// </summary>
        private List<string> GetSelectedTypeIds()
        {
            if (LetterTemplates != null && LetterTemplates.Items != null)
            {
                List<string> result = new List<string>();

                foreach (MenuItemCheckbox<Lookup> item in LetterTemplates.Items.Cast<MenuItemCheckbox<Lookup>>().ToList())
                {
                    if (item.IsChecked && item.Entity != null && item.Entity.Identifier != null)
                    {
                        result.Add(item.Entity.Identifier);
                    }
                }
                return result;
            }

            return null;
        }
        /// <summary>
        /// The "All" checkbox covers every type and is checked when created, which matches the
        /// all-checked state of the type boxes.
        /// </summary>
        private MenuItemCheckbox CreateAllCellType()
        {
            MenuItemCheckbox allItems = CreateTemplateTypeMultiCheckBoxItem("All", TemplateTypeList);
            allItems.Check();
            return allItems;
        }

        private MenuItemCheckbox CreateTemplateTypeMultiCheckBoxItem(string name, List<Lookup> TemplateTypeList)
        {
            // Checking "All" unchecks the other multi-select items, checks each type in its list
            // and unchecks the rest; unchecking it unchecks every type. Contains compares the same
            // Lookup instances, because the entity list is a copy that holds the same references.
            MenuItemCheckbox<List<Lookup>> allItems = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                if (_letterTemplates == null)
                {
                    return;
                }
                List<MenuItemCheckbox<Lookup>> cellTypes = LetterTemplates.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                List<MenuItem> otherMenuItems =
                    LetterTemplates.MultiSelectItems.Where(x => !Equals(x, menuItem))
                        .ToList();
                List<Lookup> types = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;

                if (isChecked)
                {
                    //Switch off the other MultiSelect items...
                    foreach (MenuItem otherMenuItem in otherMenuItems)
                    {
                        otherMenuItem.UnCheck();
                    }

                    //Check the MenuItems always on for this selection...
                    foreach (MenuItemCheckbox<Lookup> cellType in cellTypes)
                    {
                        if (types.Contains(cellType.Entity))
                        {
                            cellType.Check();
                        }
                        //Uncheck the rest...
                        else
                        {
                            cellType.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (MenuItemCheckbox<Lookup> cellType in cellTypes)
                    {
                        cellType.UnCheck();
                    }
                }
            })
            { Entity = TemplateTypeList.ToList() };
            return allItems;
        }

        private void GetActiveStatus()
        {
            FetchActiveTemplate = true;
        }

        private void GetInactiveStatus()
        {
            FetchActiveTemplate = false;
        }
        #endregion EventRaised

        /// <summary>
        /// A null argument is ignored. The first call only builds the menus, because GetItems will
        /// load with them. Later calls rebuild them, with every type checked again, and reload the
        /// list so it matches.
        /// </summary>
        public void SetTemplateTypeList(List<CrewFormTemplateTypeLookup> templateTypeList)
        {
            if (templateTypeList != null && TemplateTypeList == null)
            {
                InitialiseTemplateTypeList(templateTypeList);
            }
            else if (templateTypeList != null && TemplateTypeList != null)
            {
                InitialiseTemplateTypeList(templateTypeList);
                Refresh();
            }
        }

        /// <summary>
        /// Hooks the text filter and the dirty-flag handler before base.Initialise, so they are in
        /// place before anything the base initialisation starts.
        /// </summary>
        public override void Initialise()
        {
            _sideListFilter = new LetterTemplateSideListFilterViewModel(NavigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;

            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }

            base.Initialise();
        }

        /// <summary>
        /// Returns the whole result as one page. A cancelled search leaves the empty list, so
        /// EmptyResult is returned. TotalPages and PageSize are fixed at 1, TotalRecords is the row
        /// count, and PageNumber keeps its default.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewFormTemplateSummaryViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            CrewFormTemplatesSearchRequest searchRequest = new CrewFormTemplatesSearchRequest();
            PagedResponse<List<CrewFormTemplateSummaryViewModel>> data = new PagedResponse<List<CrewFormTemplateSummaryViewModel>>();
            List<CrewFormTemplateSummary> result = new List<CrewFormTemplateSummary>();
            searchRequest.IsActive = FetchActiveTemplate;
            searchRequest.TypeIds = GetSelectedTypeIds();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSCrewingAPI.SearchCrewFormTemplates(searchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }

            data.TotalPages = 1;
            data.TotalRecords = result.Count();
            data.PageSize = 1;
            if (result != null && result.Any())
            {
                List<CrewFormTemplateSummaryViewModel> resultSet = result.Select(x => new CrewFormTemplateSummaryViewModel(x, NavigationContext)).ToList();
                // Every loaded row gets the edit-save callback, so a saved edit refreshes only
                // that row and not the whole list.
                resultSet.ForEach(x => x.OnSaveRefresh = RefreshOnEditSaveExecuted);

                // Each load selects its first row, so a reload replaces any earlier selection.
                SelectedItem = resultSet.FirstOrDefault();

                return new ScrollResult<List<CrewFormTemplateSummaryViewModel>>(resultSet, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<CrewFormTemplateSummaryViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Cleans up and drops the filter, clears and drops the type list and cleans up the
        /// template menu, then lets the base class clean up; the type menu is not cleaned here.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (TemplateTypeList != null)
            {
                TemplateTypeList.Clear();
                TemplateTypeList = null;
            }

            if (_templateMenuActions != null)
            {
                _templateMenuActions.Cleanup();
                _templateMenuActions = null;
            }

            base.Cleanup();
        }
    }
}
