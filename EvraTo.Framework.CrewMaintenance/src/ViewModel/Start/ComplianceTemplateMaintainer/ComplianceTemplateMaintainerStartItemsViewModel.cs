/*
 * Drives the compliance template side list. Items are loaded from the crewing data service,
 * filtered by an Active/other status choice and, in the view, by search text. Add and Copy toolbar
 * buttons appear only when their security keys grant permission. The constructor subscribes to the
 * navigation context's dirty events, adds the search predicate to the view filter and seeds the
 * status list; a changed status selection calls Refresh, which reloads the list through GetItems.
 * A save in the Add, Copy or item edit dialogs re-queries that single template by id, then
 * replaces, appends or removes its entry and selects the result. Cleanup detaches the context
 * event and releases the filter, lookups and menu.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel;
using System.Threading;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// Defines the <see cref="ComplianceTemplateMaintainerStartItemsViewModel" />.
    /// </summary>
    public class ComplianceTemplateMaintainerStartItemsViewModel : SideListViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields
        /// <summary>
        /// Defines the _isInitialLoad.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Written only by RaiseCommandChanges; both CanAdd and CanCopy return false while it is
        /// false.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Owns the search text read by OnFilterItemRequested; its FilterChanged event re-filters
        /// the list.
        /// </summary>
        private ComplianceTemplateSideListFilterViewModel _sideListFilter;
        /// <summary>
        /// Status lookups whose Identifier and Description are both the cached key of a
        /// ComplianceTemplateMaintainerStatusFilter value.
        /// </summary>
        private List<Lookup> _templateStatusList;
        /// <summary>
        /// Defines the _selectedTemplateStatus.
        /// </summary>
        private Lookup _selectedTemplateStatus;
        /// <summary>
        /// Toolbar menu cached on first read of ComplianceTemplateGroupConfigMenuActions and
        /// released in Cleanup.
        /// </summary>
        private MenuItem _complianceTemplateGroupConfigMenuActions;
        #endregion


        #region Properties

        /// <summary>
        /// Gets the SideListFilter.
        /// </summary>
        public ComplianceTemplateSideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            private set
            {
                // Set raises the property change only when the reference actually differs.
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        /// <summary>
        /// Gets the TemplateStatusList.
        /// </summary>
        public List<Lookup> TemplateStatusList
        {
            get { return _templateStatusList; }
            set
            {
                Set(() => TemplateStatusList, ref _templateStatusList, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedTemplateStatus.
        /// </summary>
        public Lookup SelectedTemplateStatus
        {
            get { return _selectedTemplateStatus; }
            set
            {
                // Set returns true only when the value changed, so re-assigning the same lookup
                // does not reload; Refresh reloads items, and GetItems reads this status to build
                // the query.
                if (Set(() => SelectedTemplateStatus, ref _selectedTemplateStatus, value))
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Gets the ComplianceTemplateGroupConfigMenuActions.
        /// </summary>
        public MenuItem ComplianceTemplateGroupConfigMenuActions
        {
            get
            {
                // Built once, so the permission checks in
                // CreateComplianceTemplateGroupConfigMenuActions run on first access only.
                return _complianceTemplateGroupConfigMenuActions ?? (_complianceTemplateGroupConfigMenuActions = CreateComplianceTemplateGroupConfigMenuActions());
            }
        }

        #region Buttons

        /// <summary>
        /// Optional callback invoked by RefreshSelectedItem before every single-template reload
        /// with a non-blank id.
        /// </summary>
        public Action RefreshSubstitutionTab;

        private RelayCommand _addCommand;
        /// <summary>
        /// Gets the AddCommand.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                // RelayCommand calls CanAdd again whenever RaiseCommandChanges raises
                // CanExecuteChanged.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        private RelayCommand _copyCommand;
        /// <summary>
        /// Gets the CopyCommand.
        /// </summary>
        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy));
            }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComplianceTemplateMaintainerStartItemsViewModel"/> class.
        /// </summary>
        public ComplianceTemplateMaintainerStartItemsViewModel(INavigationContext context):
            base(context, "Compliance Template Maintainer")
        {
            // While true, GetItems skips the service query; it is reset at the end of the
            // constructor.
            _isInitialLoad = true;
            // Both commands require a clean context, so each dirty-state change re-evaluates them.
            context.IsDirtyChanged += OnNavigationContextIsDirtyChanged;            
            // Adds the search-text predicate to whatever delegate the view already has.
            View.Filter = (View.Filter + OnFilterItemRequested);
            SideListFilter = new ComplianceTemplateSideListFilterViewModel(context);
            SideListFilter.FilterChanged += OnSideListFilterFilterChanged;
            // Assigns the default status, which goes through the SelectedTemplateStatus setter and
            // calls Refresh while _isInitialLoad is still true.
            SetTemplateStatusList();
            _isInitialLoad = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComplianceTemplateMaintainerStartItemsViewModel"/> class.
        /// </summary>
        public ComplianceTemplateMaintainerStartItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
        }

        #endregion

        #region One non-refreshable information from navigation context was changed
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            // Passes true, so the selection flag is set as well as command availability being
            // re-raised.
            RaiseCommandChanges(true);
        }
        #endregion

        #region Handle Automatic Filter Event
        private void OnSideListFilterFilterChanged(object sender, Common.Events.EventArgs<string> e)
        {
            // Initial side list filtering
            if (Items != null && Items.Any())
            {
                // Passes the current items to Filtered and then selects the first item in source
                // order, not the first visible one.
                Filtered(Items.ToList());                
                SelectedItem = Items.FirstOrDefault();                
            }

            if (View != null)
            {
                // View.Refresh re-runs OnFilterItemRequested against each item.
                View.Refresh();
            }
        }

        private bool OnFilterItemRequested(object item)
        {
            ComplianceTemplateSummaryViewModel summaryModel = item as ComplianceTemplateSummaryViewModel;
            if (SideListFilter != null
                && !string.IsNullOrWhiteSpace(SideListFilter.SearchText)
                && summaryModel.TemplateName != null)
            {
                // Case-insensitive substring match via ToLower on both sides, e.g. search text
                // "safe" keeps a template named "Basic Safety".
                return summaryModel.TemplateName.ToLower().Contains(SideListFilter.SearchText.ToLower());
            }

            // A missing filter, blank search text or null template name keeps the item visible.
            return true;
        }

        #endregion

        #region Initial Setup
        private void SetTemplateStatusList()
        {
            // Builds the lookups only when the list is null or empty, so a second call changes
            // nothing.
            if (TemplateStatusList == null || !TemplateStatusList.Any())
            {
                
                // Binding Items
                TemplateStatusList = new List<Lookup>(EnumsHelper.GetValues<ComplianceTemplateMaintainerStatusFilter>().Select(templateStatus => new Lookup
                {
                    Identifier = templateStatus.GetCachedKey(),
                    Description = templateStatus.GetCachedKey()
                }).ToList());

                // Setup the Default Item
                SelectedTemplateStatus = TemplateStatusList.FirstOrDefault(templateStatus => 
                    Equals(templateStatus.Identifier, ComplianceTemplateMaintainerStatusFilter.Active.ToString()));
            }
        }
        #endregion

        #region MenuItem Action
        private MenuItem CreateComplianceTemplateGroupConfigMenuActions()
        {
            var menu = new MenuItem();

            // Each button is added only when its key grants Permission; with neither permission
            // the menu has no items.
            var permission_1 = VMService
                                .ModuleService
                                .GetSecurityKey("CrewMaintenance", "10505CD2-C94B-4E52-A62A-52373733A438");

            if (permission_1.Permission)
            {
                var menuItemAdd = new MenuItem(
                       "Add",
                       "Add",
                       "PlusGeometry",
                        AddCommand) { DisplaySize = DisplaySize.ToolbarLarge };

                menu.Items.Add(menuItemAdd);
            }


            var permission_2 = VMService
                    .ModuleService
                    .GetSecurityKey("CrewMaintenance", "192FDB56-DA75-4D44-BDDE-E69C20F01917");

            if (permission_2.Permission)
            {
                var menuItemCopy = new MenuItem(
                       "Copy",
                       "Copy",
                       "CopyGeometry",
                        CopyCommand) { DisplaySize = DisplaySize.ToolbarLarge };

                menu.Items.Add(menuItemCopy);
            }
            

            return menu;
        }

        #region Can Add/Copy
        private bool CanAdd()
        {
            // Add needs the selection flag, a navigation context and no unsaved changes in that
            // context.
            return _isSelected && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private bool CanCopy()
        {
            // Copy adds to the Add conditions a selected item that wraps a non-null Entity.
            return _isSelected && SelectedItem != null && SelectedItem.Entity != null && NavigationContext != null && !NavigationContext.IsDirty;
        }
        #endregion

        #region Execute
        private void Add()
        {
            // Re-checks the guard because Add can also be invoked directly rather than through the
            // command.
            if (CanAdd())
            {
                // Opens the add/edit dialog with no existing template and false; OnSaveExecuted
                // receives the saved template id.
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditComplianceTemplateDailogView(NavigationContext, null, false, OnSaveExecuted);
            }
        }

        private void Copy()
        {
            if (CanCopy())
            {
                // Passes the selected summary as the copy source; the new copy's id comes back
                // through OnSaveExecuted.
                VMService.ModuleNavigationService.CrewMaintenance.NavigateCopyComplianceTemplateDialogView(NavigationContext, SelectedItem, OnSaveExecuted);
            }
        }
        #endregion


        private void OnSaveExecuted(string templateId)
        {
            // Clears the dirty state left by the dialog before reloading, so CanAdd and CanCopy
            // can pass again.
            if (NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }
            
            // The reload task is discarded, so this callback returns before the search completes.
            _ = RefreshSelectedItem(templateId);
        }
        /// <summary>
        /// Assigned to every summary's OnSaveRefresh; unlike OnSaveExecuted it leaves the context's
        /// dirty state untouched.
        /// </summary>
        private void RefreshOnEditSaveExecuted(string templateId)
        {
            _ = RefreshSelectedItem(templateId);
        }

        private async Task RefreshSelectedItem(string templateId)
        {
            // A blank id skips everything, including the substitution tab callback.
            if(!string.IsNullOrWhiteSpace(templateId))
            {
                if (RefreshSubstitutionTab != null)
                {
                    RefreshSubstitutionTab.Invoke();                   
                }

                var searchRequest = new ComplianceTemplateSummaryRequest();
                // Scopes the search to the selected status plus this id; a template that no longer
                // matches, e.g. one just deactivated while Active is shown, returns nothing and is
                // removed from the list below.
                searchRequest.TemplateActiveStatus = Equals(SelectedTemplateStatus.Identifier, ComplianceTemplateMaintainerStatusFilter.Active.ToString());
                searchRequest.TemplateId = templateId;

                List<ComplianceTemplateSummary> updatedTemplateDetail = null;

                // The busy marker is paired with RemoveIsBusy in finally, so it is released even
                // when the search throws.
                AddIsBusy();
                try
                {
                    // Uses the base class's current cancellation token rather than a token owned
                    // by this method.
                    updatedTemplateDetail = await VMService.DataService.SSCrewingAPI.SearchTrainingMatrixTemplates(searchRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled search leaves updatedTemplateDetail null and falls through to the
                // removal branch, the same as an empty response.
                if (updatedTemplateDetail != null && updatedTemplateDetail.Any())
                {
                    RefreshSelectedTemplateList(updatedTemplateDetail.First());
                }
                else
                {
                    RefreshSelectedTemplateList(null, templateId);
                }
            }
        }
        /// <summary>
        /// Either upserts the given summary or, when it is null, removes the entry with
        /// templateIdToRemove; a null summary with a blank id does nothing.
        /// </summary>
        private void RefreshSelectedTemplateList(ComplianceTemplateSummary updatedTemplateDetail, string templateIdToRemove = null)
        {
            if (updatedTemplateDetail != null)
            {
                // Matches on TemplateId with ordinal string equality.
                var oldItem = this.FirstOrDefault(x => String.Equals(x.TemplateId, updatedTemplateDetail.TemplateId) );
                if (oldItem != null)
                {
                    // The index is taken before the old item is cleaned up, so the replacement
                    // keeps the same position.
                    var index = IndexOf(oldItem);
                    oldItem.Cleanup();
                    var newDocStatus = new ComplianceTemplateSummaryViewModel(
                        updatedTemplateDetail,
                        NavigationContext,
                        false);
                    newDocStatus.OnSaveRefresh = RefreshOnEditSaveExecuted;
                    // Replaces in place and selects the new wrapper, keeping list order intact.
                    SelectedItem = this[index] = newDocStatus;
                    
                }
                else
                {
                    var newDocStatus = new ComplianceTemplateSummaryViewModel(
                        updatedTemplateDetail,
                        NavigationContext,
                        false);
                    newDocStatus.OnSaveRefresh = RefreshOnEditSaveExecuted;
                    // An id not yet in the list, such as a newly added or copied template, is
                    // appended at the end.
                    Add(newDocStatus);
                    SelectedItem = newDocStatus;
                }
            }
            else if (!string.IsNullOrWhiteSpace(templateIdToRemove))
            {
                var itemToremove = this.FirstOrDefault(x => x.TemplateId == templateIdToRemove);
                if(itemToremove != null)
                {
                    // Removed before cleanup; selection then falls to the first remaining item, or
                    // null when the list becomes empty.
                    Remove(itemToremove);
                    itemToremove.Cleanup();
                    SelectedItem = this.FirstOrDefault();
                }
            }
        }
        #endregion

        #region Update Commands Enable/Disable state
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges(bool isSelected)
        {
            // Stores the flag before raising, because CanAdd and CanCopy read it during
            // CanExecuteChanged; the null checks pass on every call since the getters create the
            // commands.
            _isSelected = isSelected;
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            
            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Get Data
        /// <summary>
        /// Runs the full status query and wraps every summary in a view model, reselecting the
        /// template passed as parameter.
        /// </summary>
        protected override async Task<ScrollResult<List<ComplianceTemplateSummaryViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            List<ComplianceTemplateSummary> response = null;
            var templateId = default(string);
            // Only a summary view model parameter supplies an id to reselect; any other parameter
            // selects the first result.
            if (parameter != null && parameter is ComplianceTemplateSummaryViewModel)
            {
                templateId = (parameter as ComplianceTemplateSummaryViewModel).TemplateId;
            }

            // No query runs during construction or without a status, so response stays null and
            // the empty result is returned.
            if (!_isInitialLoad && SelectedTemplateStatus != null)
            {
                var searchRequest = new ComplianceTemplateSummaryRequest();
                searchRequest.TemplateActiveStatus = Equals(SelectedTemplateStatus.Identifier, ComplianceTemplateMaintainerStatusFilter.Active.ToString());
                response = await VMService.DataService.SSCrewingAPI.SearchTrainingMatrixTemplates(searchRequest, token);
            }

            if (response != null && response.Any())
            {
                // Every wrapper gets RefreshOnEditSaveExecuted so edits saved from an item reload
                // only that template.
                var result = response.Select(x => new ComplianceTemplateSummaryViewModel(x, NavigationContext)).ToList();

                // Assign Save Refresh
                result.ForEach(x => x.OnSaveRefresh = RefreshOnEditSaveExecuted);

                
                // If the requested id is absent from the results, SelectedItem becomes null; First
                // is safe here because the response is non-empty.
                SelectedItem = !string.IsNullOrWhiteSpace(templateId) ? result.FirstOrDefault(x => x.TemplateId == templateId) : result.First();

                // Returns the whole converted list in a single result.
                return new ScrollResult<List<ComplianceTemplateSummaryViewModel>>(
                    result,
                    1,
                    result.Count,
                    result.Count,
                    1);
            }

            // Reached for initial load, no selected status, or a null or empty response.
            return ScrollResult<List<ComplianceTemplateSummaryViewModel>>.EmptyResult();
        }
        #endregion

        #region Override OnSelectedItemChanged PropertyChange 
        protected override void OnSelectedItemChanged()
        {
            // Every selection change sets the selection flag and re-raises command availability
            // before the base handling runs.
            RaiseCommandChanges(true);
            base.OnSelectedItemChanged();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            #region Button


            // Drops the cached commands; a later read of AddCommand or CopyCommand would create
            // fresh ones.
            _addCommand = null;
            _copyCommand = null;
            #endregion 
            #region Event
            // NavigationContext
            if (NavigationContext != null)
            {
                // Detaches from the context so its IsDirtyChanged event no longer holds a
                // reference to this view model.
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }
            #endregion

            #region Models and ViewModels

            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
                // Goes through the private setter, so bindings are notified that the filter is
                // gone.
                SideListFilter = null;
            }
            
            if (TemplateStatusList != null)
            {
                TemplateStatusList.Clear();
                TemplateStatusList = null;
            }
            
            if (SelectedTemplateStatus != null)
            {
                // Assigning null goes through the setter, which calls Refresh; GetItems then
                // returns an empty result because no status is selected.
                SelectedTemplateStatus = null;
            }

            if (_complianceTemplateGroupConfigMenuActions != null)
            {
                // Releases the lazily built menu; the next read of
                // ComplianceTemplateGroupConfigMenuActions would rebuild it and re-check
                // permissions.
                _complianceTemplateGroupConfigMenuActions.Cleanup();
                _complianceTemplateGroupConfigMenuActions = null;
            }
            #endregion

            // Base cleanup runs last, after this class has released its own subscriptions and
            // children.
            base.Cleanup();
        }
        #endregion
    }
}
