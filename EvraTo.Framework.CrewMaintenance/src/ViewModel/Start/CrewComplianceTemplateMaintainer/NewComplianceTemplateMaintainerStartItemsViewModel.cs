/*
 * Drives a side list of compliance template summaries. The list is loaded from the compliance
 * service for the chosen status and narrowed in the view by a name search. The constructor raises
 * _isInitialLoad while it picks the default status, so GetItems skips the service search until
 * construction ends. Add and Copy menu entries are built only for granted permissions, and their
 * commands need a selection and no unsaved changes. After a dialog save, the one saved template is
 * fetched again and then replaces, adds or removes its entry in place.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer
{
    /// <summary>
    /// Holds ComplianceTemplateSummaryViewModel items and adds status filtering, text search and
    /// the Add/Copy commands on top of the base side list.
    /// </summary>
    public class NewComplianceTemplateMaintainerStartItemsViewModel : SideListViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields

        /// <summary>
        /// True only while the constructor runs, and GetItems performs no search while it is set.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Read by both CanAdd and CanCopy, so neither command can run until RaiseCommandChanges
        /// has been called; every call inside this class passes true.
        /// </summary>
        private bool _isSelected;
        #endregion

        #region Properties

        /// <summary>
        /// Get or sets the compliance template configurator side list filter
        /// </summary>
        private NewComplianceTemplateSideListFilterViewModel _sideListFilter;
        public NewComplianceTemplateSideListFilterViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
            // The setter is private, so only the constructor and Cleanup replace the filter.
            private set { Set(() => this.SideListFilter, ref _sideListFilter, value); }
        }

        /// <summary>
        /// Gets or sets the compliance template statuses
        /// </summary>
        private List<Lookup> _templateStatusList;
        public List<Lookup> TemplateStatusList
        {
            get { return _templateStatusList; }
            set { Set(() => this.TemplateStatusList, ref _templateStatusList, value); }
        }

        /// <summary>
        /// Gets or sets the selected client template status
        /// </summary>
        private Lookup _selectedTemplateStatus;
        public Lookup SelectedTemplateStatus
        {
            get { return _selectedTemplateStatus; }
            set
            {
                // Set returns true only when the value actually changes, so choosing the status
                // already selected does not reload the list.
                if (Set(() => this.SelectedTemplateStatus, ref _selectedTemplateStatus, value))
                {
                    Refresh();
                }
            }
        }

        MenuItem _complianceTemplateGroupConfigMenuActions;
        public MenuItem ComplianceTemplateGroupConfigMenuActions
        {
            get
            {
                // Built on first read, so the permission checks in
                // CreateComplianceTemplateGroupConfigMenuActions run once, and the menu keeps that
                // result.
                return _complianceTemplateGroupConfigMenuActions ?? (_complianceTemplateGroupConfigMenuActions = CreateComplianceTemplateGroupConfigMenuActions());
            }
        }

        RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // CanAdd is the can-execute predicate, and it is re-evaluated when
                // RaiseCommandChanges calls RaiseCanExecuteChanged. Cleanup nulls the field, so a
                // later read builds a new command.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        RelayCommand _copyCommand;
        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NewComplianceTemplateMaintainerStartItemsViewModel" /> class.
        /// </summary>
        /// <param name="context"></param>
        public NewComplianceTemplateMaintainerStartItemsViewModel(INavigationContext context)
            : base(context, "Compliance Template Maintainer")
        {
            // Must be set before SetTemplateStatusList, whose status selection calls Refresh, so
            // that no search runs mid-construction.
            _isInitialLoad = true;
            // Both commands require a clean context, so every dirty-state change must re-query
            // their can-execute state; Cleanup removes this handler.
            context.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            // OnFilterItemRequested decides per item whether the view shows it.
            this.View.Filter += OnFilterItemRequested;
            SideListFilter = new NewComplianceTemplateSideListFilterViewModel(context);
            SideListFilter.FilterChanged += OnSideListFilterFilterChanged;

            // Fills the status choices and selects the Active entry, which through the
            // SelectedTemplateStatus setter calls Refresh.
            this.SetTemplateStatusList();

            _isInitialLoad = false;
        }

        // Following constructor is only used in design time.
        public NewComplianceTemplateMaintainerStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
        }

        #endregion

        #region Event Handlers

        void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            // Passes true, so a dirty-state change also sets the selection flag.
            this.RaiseCommandChanges(true);
        }

        void OnSideListFilterFilterChanged(object sender, EventArgs<string> e)
        {
            if (this.Items != null && this.Items.Any())
            {
                // Selection moves to the first item of the whole collection, not necessarily to
                // the first item that passes the new search.
                this.Filtered(this.Items.ToList());
                this.SelectedItem = this.Items.FirstOrDefault();
            }

            if (this.View != null)
            {
                // Re-runs OnFilterItemRequested for every item with the new search text.
                this.View.Refresh();
            }
        }

        bool OnFilterItemRequested(object item)
        {
            ComplianceTemplateSummaryViewModel wrappedItem = item as ComplianceTemplateSummaryViewModel;

            // Matching is a case-insensitive substring test: the search "crew" shows a template
            // named "Annual Crew Check". A blank search or a null name lets the item through.
            if (this.SideListFilter != null && !string.IsNullOrWhiteSpace(this.SideListFilter.SearchText) && wrappedItem.TemplateName != null)
            {
                return wrappedItem.TemplateName.ToLower().Contains(this.SideListFilter.SearchText.ToLower());
            }

            return true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the list only when it is null or empty, so repeated calls keep the existing list
        /// and selection.
        /// </summary>
        private void SetTemplateStatusList()
        {
            if (this.TemplateStatusList == null || !this.TemplateStatusList.Any())
            {
                // Makes one Lookup per enum value, using the cached key for both Identifier and
                // Description.
                this.TemplateStatusList = EnumsHelper.GetValues<ComplianceTemplateMaintainerStatusFilter>()
                   .Select(templateStatus => new Lookup
                   {
                       Identifier = templateStatus.GetCachedKey(),
                       Description = templateStatus.GetCachedKey()
                   })
                   .ToList();

                // The default entry is the one whose Identifier equals the name of Active. If no
                // entry matches, the selection stays null and GetItems searches nothing.
                this.SelectedTemplateStatus = this.TemplateStatusList.FirstOrDefault(templateStatus => Equals(templateStatus.Identifier, ComplianceTemplateMaintainerStatusFilter.Active.ToString()));
            }
        }

        private MenuItem CreateComplianceTemplateGroupConfigMenuActions()
        {
            MenuItem returnItem = new MenuItem();

            ControlPermission globalComplianceAdd = this.VMService.ModuleService.GetSecurityKey("CrewMaintenance", "10505CD2-C94B-4E52-A62A-52373733A438");
            // An entry is added only when its permission is granted, so a user with neither
            // permission gets a menu with no items.
            if (globalComplianceAdd.Permission)
            {
                MenuItem addCommnand = new MenuItem("Add", "Add", "PlusGeometry", this.AddCommand);
                addCommnand.DisplaySize = DisplaySize.Large;
                returnItem.Items.Add(addCommnand);
            }

            ControlPermission globalComplianceCopy = this.VMService.ModuleService.GetSecurityKey("CrewMaintenance", "192FDB56-DA75-4D44-BDDE-E69C20F01917");
            if (globalComplianceCopy.Permission)
            {
                MenuItem copyCommand = new MenuItem("Copy", "Copy", "CopyGeometry", this.CopyCommand);
                copyCommand.DisplaySize = DisplaySize.Large;
                returnItem.Items.Add(copyCommand);
            }

            return returnItem;
        }

        private bool CanAdd()
        {
            // Add needs the selection flag, a navigation context and no pending unsaved changes.
            return _isSelected && this.NavigationContext != null && !this.NavigationContext.IsDirty;
        }

        void Add()
        {
            if (CanAdd())
            {
                // Opens the add dialog with no template; on save the dialog reports the new
                // template id to OnSaveExecuted.
                this.VMService.ModuleNavigationService.CrewMaintenance.NavigateNewAddEditComplianceTemplateDailogView(this.NavigationContext, null, false, this.OnSaveExecuted);
            }
        }

        private bool CanCopy()
        {
            // Copy adds a selected item with a loaded entity to Add's requirements.
            return _isSelected && this.SelectedItem != null && this.SelectedItem.Entity != null && this.NavigationContext != null && !this.NavigationContext.IsDirty;
        }

        void Copy()
        {
            if (CanCopy())
            {
                // Passes the selected template and the names of all templates currently in this
                // list.
                this.VMService.ModuleNavigationService.CrewMaintenance.NavigateNewCopyComplianceTemplateDialogView(this.NavigationContext, this.SelectedItem, this == null ? null : this.Select(x => x.TemplateName).ToList(), this.OnSaveExecuted);
            }
        }

        /// <summary>
        /// On Sava successful refresh the current template list 
        /// </summary>
        void OnSaveExecuted(string templateId)
        {
            // Unsaved changes are cleared before the saved template is reloaded.
            if (this.NavigationContext.IsDirty)
            {
                this.NavigationContext.ClearIsDirty();
            }

            // The refresh is started but not awaited, so OnSaveExecuted returns before the list is
            // updated.
            var refreshTask = RefreshSelectedItem(templateId);
        }

        /// <summary>
        /// Given to each summary item, so a save made from an item reloads just that template
        /// without touching the dirty state.
        /// </summary>
        void RefreshOnEditSaveExecuted(string templateId)
        {
            var refreshTask = RefreshSelectedItem(templateId);
        }

        private async Task RefreshSelectedItem(string templateId)
        {
            // A blank id leaves the list unchanged.
            if (!string.IsNullOrWhiteSpace(templateId))
            {
                ComplianceTemplateSummaryRequest searchRequest = new ComplianceTemplateSummaryRequest();
                // The lookup is limited to the current status. For example, a template saved as
                // inactive while Active is shown comes back empty, and the branch below removes it
                // from the list.
                searchRequest.TemplateActiveStatus = Equals(this.SelectedTemplateStatus.Identifier, ComplianceTemplateMaintainerStatusFilter.Active.ToString());
                searchRequest.TemplateId = templateId;

                List<ComplianceTemplateSummary> updatedTemplateDetail = null;

                // Busy state is raised before the call and lowered in finally, so it is released
                // even when the search throws.
                this.AddIsBusy();
                try
                {
                    updatedTemplateDetail = await this.VMService.DataService.ComplianceAPI.SearchTemplates(searchRequest, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {

                    this.RemoveIsBusy();
                }

                if (updatedTemplateDetail != null && updatedTemplateDetail.Any())
                {
                    // Only the first returned summary is used.
                    RefreshSelectedTemplateList(updatedTemplateDetail.First());
                }
                else
                {
                    RefreshSelectedTemplateList(null, templateId);
                }
            }
        }

        private void RefreshSelectedTemplateList(ComplianceTemplateSummary updatedTemplateDetail, string templateIdToRemove = null)
        {
            if (updatedTemplateDetail != null)
            {
                // Finds the existing entry by ordinal comparison of TemplateId.
                ComplianceTemplateSummaryViewModel existingItem = this.FirstOrDefault(x => string.Equals(x.TemplateId, updatedTemplateDetail.TemplateId));

                if (existingItem != null)
                {
                    // The position is read before cleanup, so the new wrapper takes exactly the
                    // old one's slot.
                    int index = this.IndexOf(existingItem);
                    existingItem.Cleanup();
                    
                    var newItem = new ComplianceTemplateSummaryViewModel(updatedTemplateDetail, this.NavigationContext, false);
                    newItem.OnSaveRefresh = this.RefreshOnEditSaveExecuted;

                    // Replaces the entry at that index and selects it in one statement.
                    this.SelectedItem = this[index] = newItem;
                }
                else
                {
                    var newItem = new ComplianceTemplateSummaryViewModel(updatedTemplateDetail, this.NavigationContext, false);
                    newItem.OnSaveRefresh = this.RefreshOnEditSaveExecuted;

                    // A template not yet in the list, such as a new or copied one, is appended at
                    // the end and selected.
                    this.Add(newItem);
                    this.SelectedItem = newItem;
                }
            }
            else if(!string.IsNullOrWhiteSpace(templateIdToRemove))
            {
                ComplianceTemplateSummaryViewModel item = this.FirstOrDefault(x => x.TemplateId == templateIdToRemove);

                if (item != null)
                {
                    // Removes the entry before cleaning it up, then selects the first remaining
                    // item, which is null when the list is now empty.
                    this.Remove(item);
                    item.Cleanup();
                    this.SelectedItem = this.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Records the selection flag and makes both commands re-check whether they can run.
        /// </summary>
        public void RaiseCommandChanges(bool isSelected)
        {
            _isSelected = isSelected;

            if (this.AddCommand != null)
            {
                this.AddCommand.RaiseCanExecuteChanged();
            }

            if (this.CopyCommand != null)
            {
                this.CopyCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        protected override async Task<ScrollResult<List<ComplianceTemplateSummaryViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            List<ComplianceTemplateSummary> response = null;
            string templateId = null;

            // A summary passed as the parameter names the template to reselect after loading.
            if (parameter != null && parameter is ComplianceTemplateSummaryViewModel)
            {
                templateId = (parameter as ComplianceTemplateSummaryViewModel).TemplateId;
            }

            // During construction, or with no status chosen, no search is made and the empty
            // result below is returned.
            if (!_isInitialLoad && this.SelectedTemplateStatus != null)
            {
                ComplianceTemplateSummaryRequest searchRequest = new ComplianceTemplateSummaryRequest();
                searchRequest.TemplateActiveStatus = Equals(this.SelectedTemplateStatus.Identifier, ComplianceTemplateMaintainerStatusFilter.Active.ToString());

                response = await this.VMService.DataService.ComplianceAPI.SearchTemplates(searchRequest, token);
            }

            if (response != null && response.Any())
            {
                // Wraps each summary and attaches the per-item save callback.
                List<ComplianceTemplateSummaryViewModel> result = response.Select(x => new ComplianceTemplateSummaryViewModel(x, this.NavigationContext)).ToList();
                result.ForEach(x => x.OnSaveRefresh = this.RefreshOnEditSaveExecuted);
                // With a template id, the matching item is selected, or null if it is absent from
                // the result; without one, the first item is selected.
                this.SelectedItem = !string.IsNullOrWhiteSpace(templateId) ? result.FirstOrDefault(x => x.TemplateId == templateId) : result.First();
                // Returns the whole search result at once; for 12 templates this is built as
                // (result, 1, 12, 12, 1).
                return new ScrollResult<List<ComplianceTemplateSummaryViewModel>>(result, 1, result.Count, result.Count, 1);
            }

            // Reached when no search ran or the search returned no templates.
            return ScrollResult<List<ComplianceTemplateSummaryViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Any selection change sets the selection flag and refreshes the command states before
            // the base handling runs.
            this.RaiseCommandChanges(true);
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            // Drops the cached commands; the getters would build fresh ones if read again.
            _addCommand = null;
            _copyCommand = null;

            if (this.NavigationContext != null)
            {
                // Detaches the handler added in the constructor, so the context no longer calls
                // back into this instance.
                this.NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }

            if (this.SideListFilter != null)
            {
                // The filter is cleaned up before the reference is dropped.
                this.SideListFilter.Cleanup();
                this.SideListFilter = null;
            }

            if (this.TemplateStatusList != null)
            {
                this.TemplateStatusList.Clear();
                this.TemplateStatusList = null;
            }

            if (this.SelectedTemplateStatus != null)
            {
                this.SelectedTemplateStatus = null;
            }

            if (_complianceTemplateGroupConfigMenuActions != null)
            {
                // Only a menu that was actually built is cleaned up.
                _complianceTemplateGroupConfigMenuActions.Cleanup();
                _complianceTemplateGroupConfigMenuActions = null;
            }

            // The base cleanup runs last, after this class has released its own resources.
            base.Cleanup();
        }
    }
}
