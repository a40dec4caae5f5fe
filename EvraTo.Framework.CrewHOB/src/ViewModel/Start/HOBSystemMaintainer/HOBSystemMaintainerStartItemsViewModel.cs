/*
 * Backs a side list of HOB groups (crew pools) that can be filtered by free text, active or
 * inactive status and office, and exposes ribbon menus for filtering, adding, editing and managing
 * rules. Text filter changes, status and office changes, and saved-group messages all call
 * Refresh; GetItems, the override that supplies the list's items, loads the offices once, fills
 * the shared search request, queries the crewing data service and wraps each result in a
 * CrewPoolSummaryViewModel. Commands and menus are created lazily, and the add, edit and rules
 * commands are disabled while the navigation context is dirty. Cleanup undoes the messenger
 * registration and drops the held references.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class HOBSystemMaintainerStartItemsViewModel : SideListViewModel<CrewPoolSummaryViewModel>
    {
        #region Fields
        /// <summary>
        /// One request object is reused for every search: SiteId is written only by the
        /// SelectedOffice setter, so it carries over between refreshes, while the description and
        /// status fields are rewritten on each GetItems call.
        /// </summary>
        private SearchCrewPoolRequest searchCrewPoolRequest;
        /// <summary>
        /// Id of the group to reselect after a reload; it starts null and is set only by
        /// EntityUpdatedMessage.
        /// </summary>
        string _crewPoolId;
        CrewPoolSideListFilterViewModel _sideListFilter;
        private List<CompanySearchResponse> _offices;
        /// <summary>
        /// Starts at the enum's default value until one of the filter commands sets it; GetItems
        /// copies it into FetchActive.
        /// </summary>
        private StatusFilter _selectedCrewCellStatus;
        private CompanySearchResponse _selectedOffice;
        private MenuItem _hobGroupsFilterMenuActions;
        private MenuItem _hobGroupConfigMenuActions;
        private RelayCommand _activeStatusDetailsCommand;
        private RelayCommand _inactivectiveStatusDetailsCommand;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private MenuItem _manageRulesMenuActions;
        private RelayCommand _manageRulesCommand;
        #endregion  

        #region Constructor

        public HOBSystemMaintainerStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "HOB System")
        {
            // The request must exist before anything can trigger Refresh, because GetItems writes
            // into it without a null check.
            searchCrewPoolRequest = new SearchCrewPoolRequest();

            _sideListFilter = new CrewPoolSideListFilterViewModel(NavigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
            // Only messages sent with this same token reach the handler; Cleanup must unregister
            // with the identical token and handler.
            Messenger.Default.Register<EntityChangedMessage<CrewPoolDetail>>(this, "HOBGroupSaveDetailsToken", new Action<EntityChangedMessage<CrewPoolDetail>>(EntityUpdatedMessage));
            var _lookupParameters = new CompanyLookupParameters();
            _lookupParameters.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.HOB, CompanyTypeEnum.WELFARE };
                
            // A null context is tolerated here, and every can-execute predicate treats a null
            // context as disabled.
            if (navigationContext != null)
            {
                navigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged; 
            }
        }
        /// <summary>
        /// Only commands that already exist are notified; a command created later evaluates its
        /// predicate when it is first bound, so nothing is missed.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_addCommand != null)
            {
               _addCommand.RaiseCanExecuteChanged();
            }

            if (_activeStatusDetailsCommand != null)
            {
                _activeStatusDetailsCommand.RaiseCanExecuteChanged();
            }

            if (_inactivectiveStatusDetailsCommand != null)
            {
                _inactivectiveStatusDetailsCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_manageRulesCommand != null)
            {
                _manageRulesCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// CanAdd, CanEdit and CanAddEditManageRule all read IsDirty, so each dirty-state change
        /// must re-query them.
        /// </summary>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChange();
        }
        #endregion

        #region Properties
        public CrewPoolSideListFilterViewModel SideListFilter => _sideListFilter;
        public List<CompanySearchResponse> Offices
        {
            get { return _offices; }
            set
            {
                Set(() => Offices, ref _offices, value);
            }
        }

        public StatusFilter SelectedCrewCellStatus
        {
            get { return _selectedCrewCellStatus; }
            set
            {
                // Set returns true only when the value actually changes, so choosing the status
                // already in effect does not reload the list.
                if (Set(() => SelectedCrewCellStatus, ref _selectedCrewCellStatus, value))
                    Refresh();
            }
        }
        public CompanySearchResponse SelectedOffice
        {
            get { return _selectedOffice; }
            set
            {
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    // Clearing the office sets SiteId to null; the setter writes the request
                    // before Refresh so the next search uses the new site.
                    searchCrewPoolRequest.SiteId = SelectedOffice?.CompanyId;
                    Refresh();
                }
            }
        }
        public MenuItem HOBGroupsFilterMenuActions
        {
            // Built on first access and cached; the menu items bind to the status commands, which
            // are created on demand through their getters.
            get { return _hobGroupsFilterMenuActions ?? (_hobGroupsFilterMenuActions = CreateHOBGroupsFilterMenu()); }
        }
        public MenuItem HOBGroupsConfigMenuActions
        {
            get { return _hobGroupConfigMenuActions ?? (_hobGroupConfigMenuActions = CreateHOBGroupsConfigutarionGroupMenu()); }
        }
        public MenuItem ManageRulesMenuActions
        {
            get { return _manageRulesMenuActions ?? (_manageRulesMenuActions = CreateManageRulesMenuActions()); }
        }
        public RelayCommand ActiveStatusDetailsCommand
        {
            get { return _activeStatusDetailsCommand ?? (_activeStatusDetailsCommand = new RelayCommand(GetActiveStatusCrewDetails)); }
        }
        public RelayCommand InactiveStatusDetailsCommand
        {
            get { return _inactivectiveStatusDetailsCommand ?? (_inactivectiveStatusDetailsCommand = new RelayCommand(GetInactivectiveStatusCrewDetails)); }
        }
        /// <summary>
        /// Add and manage rules need only a clean context; edit also needs a selected item with an
        /// entity.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddHOBGroup, CanAdd));
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditHOBGroup, CanEdit));
        public RelayCommand ManageRulesCommand => _manageRulesCommand ?? (_manageRulesCommand = new RelayCommand(ManageRules, CanAddEditManageRule));

        #endregion

        #region Methods
        private void SideListFilter_FilterChanged(object sender, Framework.Common.Events.EventArgs<string> e)
        {
            Refresh();
        }
        private void EntityUpdatedMessage(EntityChangedMessage<CrewPoolDetail> message)
        {            
            // Only update-type changes with an entity reset the remembered id; a whitespace or
            // missing CrewPoolId leaves it as an empty string, other change types keep the
            // previous id, and every message, even null, still triggers Refresh.
            if (message != null && message.Entity != null && (message.ChangeType == ChangeTypes.Update || message.ChangeType == ChangeTypes.Updated))
            { 
                _crewPoolId = string.Empty;
                if (!string.IsNullOrWhiteSpace(message.Entity.CrewPoolId))
                {
                    _crewPoolId = message.Entity.CrewPoolId;
                }
            } 
            Refresh();
        }
        MenuItem CreateHOBGroupsFilterMenu()
        {
            var filtersGroup = new MenuItem();

            var filtersDropDown = new MenuItemDropDownButton("Filter", "FilterGeometry", new[]
            {
				new MenuItem("Active HOB Groups", "Active HOB Groups", "FilterGeometry",ActiveStatusDetailsCommand),
                new MenuItem("InActive HOB Groups", "InActive HOB Groups", "FilterGeometry",InactiveStatusDetailsCommand)
            }) { DisplaySize = DisplaySize.Small };

            filtersGroup.Items.Add(filtersDropDown);
            return filtersGroup;
        }
        /// <summary>
        /// Setting the property, not the field, is what triggers the reload through its setter.
        /// </summary>
        private void GetActiveStatusCrewDetails()
        {
            SelectedCrewCellStatus = StatusFilter.Active;
        }
        private void GetInactivectiveStatusCrewDetails()
        {
            SelectedCrewCellStatus = StatusFilter.INACTIVE;
        }

        /// <summary>
        /// The busy counter is always released in finally; on cancellation Offices stays null, so
        /// the next GetItems tries again.
        /// </summary>
        private async Task GetOffices(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                Offices = await VMService.DataService.CrewingDataserviceAPI.GetGlobalSiteOffices(GetOfficeRequest(), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private CrewOfficeSearchRequest GetOfficeRequest()
        {
            // Asks for HOB, USERS and WELFARE global-site company types, with company data
            // included in the lookup.
            var request = new CrewOfficeSearchRequest()
            {
                GlobalSiteCompanyTypes = new List<string>()
                                         {
                                             EnumsHelper.GetKeyValue(GlobalSiteCompanyType.HOB),
                                             EnumsHelper.GetKeyValue(GlobalSiteCompanyType.USERS),
                                             EnumsHelper.GetKeyValue(GlobalSiteCompanyType.WELFARE)
                                         },
                IsGlobalSiteNotRequired = true,
                IsCompanyRequiredInLookup = true
            };

            return request;
        }
        MenuItem CreateHOBGroupsConfigutarionGroupMenu()
        {
            var configutarionGroup = new MenuItem();
            // Add and Edit are shown only when the module security key grants permission;
            // otherwise the group is returned empty.
            if (VMService.ModuleService.GetSecurityKey("CrewHOB", 
                    "7398DB47-B124-4683-9000-5CFA4FFCA241").Permission)
            {
                var add = new MenuItem("Add", "Add HOB Group", "PlusGeometry", AddCommand) { DisplaySize = DisplaySize.Small };
                configutarionGroup.Items.Add(add);


                var edit = new MenuItem("Edit", "Edit HOB Group", "EditGeometry", EditCommand) { DisplaySize = DisplaySize.Small };
                configutarionGroup.Items.Add(edit);
            }
            return configutarionGroup;
        }

        MenuItem CreateManageRulesMenuActions()
        {
            var manageRulesGroup = new MenuItem();
            var manageRulesCommand = new MenuItem("Manage Rules", "Manage Rules", "PlusGeometry", ManageRulesCommand)
            { DisplaySize = DisplaySize.Small };
            manageRulesGroup.Items.Add(manageRulesCommand);
            return manageRulesGroup;
        }
        /// <summary>
        /// Adding is blocked while the current context holds unsaved changes.
        /// </summary>
        private bool CanAdd()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }
        private void AddHOBGroup()
        {
            VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBGroupDialogView(NavigationContext, null);
        }

        /// <summary>
        /// The check is repeated here because the method can be reached without going through the
        /// command's CanExecute.
        /// </summary>
        void EditHOBGroup()
        {
            if (CanEdit())
            {
                // Editing passes the selected entity to the shared add/edit dialog, whereas
                // AddHOBGroup passes null for a new group.
                VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBGroupDialogView(NavigationContext, SelectedItem.Entity);
            }
        }

        bool CanEdit()
        {
            return SelectedItem != null && SelectedItem.Entity != null && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private bool CanAddEditManageRule()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void ManageRules()
        {
            VMService.ModuleNavigationService.CrewHOBNavigation.NavigateHOBManageRulesView(NavigationContext);
        }

        #endregion

        #region Overrides

        protected override void OnSelectedItemChanged()
        {
            // Reading EditCommand creates the command if needed; the selection feeds CanEdit, so
            // its state is refreshed before the base handling runs.
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        protected override async Task<ScrollResult<List<CrewPoolSummaryViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Offices are fetched only while the list is still null, so normally once per
            // instance.
            if (Offices == null)
            {
                await GetOffices(token);
            }

            PagedResponse<List<CrewPoolSummaryViewModel>> data = new PagedResponse<List<CrewPoolSummaryViewModel>>();
            List<CrewPoolSummary> crewPoolData = new List<CrewPoolSummary>();
            // Search text is trimmed; empty or whitespace-only text becomes null in the request.
            searchCrewPoolRequest.CrewPoolDescription = !string.IsNullOrWhiteSpace(SideListFilter.SearchText) ? SideListFilter.SearchText.Trim() : null;
            searchCrewPoolRequest.FetchActive = _selectedCrewCellStatus;
            // HOB groups are always requested from this view, whatever the other filters are.
            searchCrewPoolRequest.FetchHOBGroups = true;

            AddIsBusy();
            try
            {
                // If the call is cancelled, crewPoolData keeps its initial empty list and the
                // method falls through to the empty result.
                crewPoolData = await VMService.DataService.CrewingDataserviceAPI.SearchCrewPool(searchCrewPoolRequest, token);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();

            // All results come back as one page: for example 12 pools give TotalRecords 12 and
            // TotalPages 1.
            data.TotalPages = 1;
            data.TotalRecords = crewPoolData?.Count() ?? 0;
            data.PageSize = 1;
            if (crewPoolData != null && crewPoolData.Any())
            {
                var items = crewPoolData.Select(x => new CrewPoolSummaryViewModel(x, NavigationContext)).ToList();
                // Reselects the group named by the last update message: after saving pool "P7",
                // _crewPoolId is "P7" and that row is selected again; with no match the first row
                // is selected. The comparison is ordinal and case-sensitive.
                if (items.Where(x => string.Equals(x.CrewPoolId, _crewPoolId)).Any())
                {
                    SelectedItem = items.FirstOrDefault(x => x.CrewPoolId == _crewPoolId);
                }
                else
                {
                    SelectedItem = items.FirstOrDefault();
                }

                // PageNumber is whatever the freshly created PagedResponse holds, as nothing here
                // assigns it.
                return new ScrollResult<List<CrewPoolSummaryViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            else return ScrollResult<List<CrewPoolSummaryViewModel>>.EmptyResult();
        }
        #endregion

        /// <summary>
        /// Unregisters first so no message can trigger Refresh during teardown, then cleans the
        /// child view model and menus, drops references, and lets the base class clean up last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<CrewPoolDetail>>(this, "HOBGroupSaveDetailsToken", new Action<EntityChangedMessage<CrewPoolDetail>>(EntityUpdatedMessage));

            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_offices != null)
            {
                _offices.Clear();
                _offices = null;
            }
            if (_selectedOffice != null)
            {
                _selectedOffice = null;
            }
            if (_hobGroupConfigMenuActions != null)
            {
                _hobGroupConfigMenuActions.Cleanup();
                _hobGroupConfigMenuActions = null;
            }
            if (_manageRulesMenuActions != null)
            {
                _manageRulesMenuActions.Cleanup();
                _manageRulesMenuActions = null;
            }
            _activeStatusDetailsCommand = null;
            _inactivectiveStatusDetailsCommand = null;
            _addCommand = null;
            _editCommand = null;
            searchCrewPoolRequest = null;
            _manageRulesCommand = null;


            base.Cleanup();
        }
    }
}
