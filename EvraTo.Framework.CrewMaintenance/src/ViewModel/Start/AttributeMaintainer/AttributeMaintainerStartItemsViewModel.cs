/*
 * Loads attribute groups from the crewing data service for the chosen status, keeps them in memory
 * and narrows them by a group-name filter without going back to the server. GetItems has two
 * paths, switched by _refreshFromLocalCache. Clearing the flag (a status change, the refresh
 * command, an add or update message) makes the next call fetch from the server. While the flag
 * stays set, a filter change only re-filters the cached list. Selections are broadcast through the
 * default Messenger, keyed by the navigation context ID, and the Add and Edit menu entries are
 * shown only when their security keys grant permission.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    /// <summary>
    /// The base class drives loading through GetItems and reports selection changes through
    /// OnSelectedItemChanged, both overridden here.
    /// </summary>
    public class AttributeMaintainerStartItemsViewModel : SideListViewModel<AttributeGroupDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// True only while SelectAllDocuments runs, so clearing SelectedItem there does not also
        /// send a selection message for null.
        /// </summary>
        private bool _isAllSelected;
        /// <summary>
        /// Wrappers built from the last server fetch; every local filter pass reads from this list.
        /// </summary>
        private List<AttributeGroupDetailViewModel> _allItems;
        /// <summary>
        /// False means the next GetItems fetches from the server. GetItems sets it to true at the
        /// start of a fetch, so later refreshes reuse _allItems until something resets it.
        /// </summary>
        private bool _refreshFromLocalCache;

        private List<Lookup> _attributeStatusList;
        private Lookup _selectedAttributeStatus;
        private AttributeSideListFilterViewModel _sideListFilter;
        /// <summary>
        /// When no name filter is active this is the same list instance as _allItems, not a copy.
        /// </summary>
        private List<AttributeGroupDetailViewModel> _filteredItems;

        private MenuItem _attributeGroupsMenuAction;
        private RelayCommand _selectAllCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _addAttributeGroupCommand;
        private RelayCommand _editAttributeGroupCommand;
        #endregion

        #region Properties

        public List<Lookup> AttributeStatusList
        {
            get
            {
                return _attributeStatusList;
            }
            set
            {
                Set(() => AttributeStatusList, ref _attributeStatusList, value);
            }
        }

        public Lookup SelectedAttributeStatus
        {
            get
            {
                return _selectedAttributeStatus;
            }
            set
            {
                // Set returns true only on a real change, so choosing the current status again
                // does not reload.
                if (Set(() => SelectedAttributeStatus, ref _selectedAttributeStatus, value))
                {
                    // Clearing the flag forces the following Refresh to fetch with the new status
                    // rather than filter the old cache.
                    this._refreshFromLocalCache = default;
                    Refresh();
                }
            }
        }

        public AttributeSideListFilterViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
        }

        public List<AttributeGroupDetailViewModel> FilteredItems
        {
            get => _filteredItems;
            set
            {
                Set(() => FilteredItems, ref _filteredItems, value);
            }
        }

        public MenuItem AttributeGroupsMenuAction
        {
            get
            {
                // Built on first access only, so the permission checks inside run once for this
                // instance.
                return _attributeGroupsMenuAction ?? (_attributeGroupsMenuAction = CreateAttributeGroupsMenuAction());
            }
        }

        public RelayCommand SelectAllCommand
        {
            get { return _selectAllCommand ?? (_selectAllCommand = new RelayCommand(SelectAllDocuments)); }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshAttribute));
            }
        }

        public RelayCommand AddAttributeGroupCommand
        {
            get
            {
                return _addAttributeGroupCommand ?? (_addAttributeGroupCommand = new RelayCommand(AddAttributeGroup));
            }
        }

        public RelayCommand EditAttributeGroupCommand
        {
            get
            {
                // Whether the command can run is checked again each time RaiseCommandChange fires
                // on a selection change.
                return _editAttributeGroupCommand ?? (_editAttributeGroupCommand = new RelayCommand(EditAttributeGroup, CanEditAttributeGroup));
            }
        }
        #endregion

        #region Constructors

        public AttributeMaintainerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Document Maintainer")
        {
            _sideListFilter = new AttributeSideListFilterViewModel(navigationContext);
            // The filter's event calls Refresh without clearing the cache flag, which gives a
            // local re-filter.
            _sideListFilter.FilterChanged += SideListFilterOnFilterChanged;

            // Add and update notifications trigger a reload and reselection; Cleanup removes this
            // registration.
            Messenger.Default.Register<EntityChangedMessage<AttributeGroupDetail>>(this, AttributeGroupCreated);

            // Fills the status list and preselects Active before the first load, without going
            // through the SelectedAttributeStatus setter.
            SetAttributeStatusList();
        }
        #endregion

        #region Methods

        /// <summary>
        /// The paging request is not used; every result comes back as one page holding all items.
        /// </summary>
        protected override async Task<ScrollResult<List<AttributeGroupDetailViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            if (this._refreshFromLocalCache is false)
            {
                // The flag is set before the await, so a second call made while this fetch is
                // still pending takes the local branch.
                this._refreshFromLocalCache = true;
                var resultList = new List<AttributeGroupDetail>();

                AddIsBusy();
                try
                {
                    // With no status selected nothing is requested, and the empty list leads to
                    // the empty-cache branch below.
                    if (this.SelectedAttributeStatus is not null)
                    {
                        // IsFetchActive is true only when the selected identifier equals the text
                        // of the Active value; any other status requests with false.
                        resultList = await VMService.DataService.SSCrewingAPI.GetAttributeGroups(
                            new AttributeGroupRequest()
                            {
                                IsFetchActive = Equals(SelectedAttributeStatus.Identifier, AttributeMaintainerStatusFilter.Active.ToString())
                            }, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    // After cancellation the next call fetches again; resultList is still empty,
                    // so the cache is cleared below.
                    this._refreshFromLocalCache = default;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // With an empty or null result the cache is emptied and the method falls through
                // to an empty result, so later filter-only passes find no items.
                if (resultList?.Any() is true)
                {
                    // The selection is reset to the all-items state before the list is replaced,
                    // so no selection still points into the old list.
                    SelectAllDocuments();

                    // For example, 12 groups give TotalRecords 12, TotalPages 1 and PageSize 1,
                    // with PageNumber left at its default.
                    var pResult = new PagedResponse<List<AttributeGroupDetail>>()
                    {
                        Result = resultList,
                        TotalPages = 1,
                        TotalRecords = resultList.Count(),
                        PageSize = 1
                    };
                    this._allItems = resultList.Select(x => new AttributeGroupDetailViewModel(x, NavigationContext)).ToList();

                    // A name filter typed before this fetch is not applied here; it takes effect
                    // on the next local pass.
                    this.FilteredItems = this._allItems;

                    return new ScrollResult<List<AttributeGroupDetailViewModel>>(this._allItems, pResult.TotalPages, pResult.TotalRecords, pResult.PageSize, pResult.PageNumber);
                }
                else
                {
                    this._allItems = new List<AttributeGroupDetailViewModel>();
                    this.FilteredItems = this._allItems;
                }
            }
            else
            {
                // A blank or whitespace-only filter shows the whole cache and goes back to the
                // all-items selection.
                if (string.IsNullOrWhiteSpace(_sideListFilter.GroupNameFilter))
                {
                    this.FilteredItems = this._allItems ?? new List<AttributeGroupDetailViewModel>();
                    this.SelectAllDocuments();
                }
                else
                {
                    // string.Contains is ordinal and case-sensitive: a filter of "Cap" matches
                    // "Captain" but not "captain". The first match is then selected, or null if
                    // nothing matches.
                    this.FilteredItems = (this._allItems ?? new List<AttributeGroupDetailViewModel>()).Where(item => item.Entity.AttributeGroupName.Contains(_sideListFilter.GroupNameFilter)).ToList();
                    SelectedItem = FilteredItems.FirstOrDefault();
                }

                var pResult = new PagedResponse<List<AttributeGroupDetailViewModel>>()
                {
                    Result = FilteredItems,
                    TotalPages = 1,
                    TotalRecords = FilteredItems.Count(),
                    PageSize = 1
                };

                return new ScrollResult<List<AttributeGroupDetailViewModel>>(this.FilteredItems, pResult.TotalPages, pResult.TotalRecords, pResult.PageSize, pResult.PageNumber);
            }

            // Reached only from the fetch path when the service returned no groups.
            return ScrollResult<List<AttributeGroupDetailViewModel>>.EmptyResult();
        }

        private void RefreshAttribute()
        {
            // The refresh command always returns to the Active status.
            var refreshSelectedAttributeStatus = AttributeStatusList.FirstOrDefault(attributeStatus => Equals(attributeStatus.Identifier, AttributeMaintainerStatusFilter.Active.ToString()));

            // If Active is already selected the setter would see no change, so the flag is cleared
            // and the list refreshed here; otherwise the setter does both.
            if (SelectedAttributeStatus == refreshSelectedAttributeStatus)
            {
                this._refreshFromLocalCache = default;
                Refresh();
            }
            else
            {
                SelectedAttributeStatus = refreshSelectedAttributeStatus;
            }
        }

        private void SetAttributeStatusList()
        {
            // Runs only while the list is null or empty, so calling it again keeps the existing
            // entries and selection.
            if (AttributeStatusList is null || AttributeStatusList.Any() is not true)
            {
                AttributeStatusList = new List<Lookup>(EnumsHelper.GetValues<AttributeMaintainerStatusFilter>().Select(attributeStatus =>
                    new Lookup()
                    {
                        Identifier = attributeStatus.GetCachedKey(),
                        Description = attributeStatus.GetCachedKey()
                    }).ToList());

                // The field is set directly so that no Refresh runs from inside the constructor.
                this._selectedAttributeStatus = AttributeStatusList.FirstOrDefault(attributeStatus => Equals(attributeStatus.Identifier, AttributeMaintainerStatusFilter.Active.ToString()));
                // Notification is raised by hand because the setter was bypassed.
                RaisePropertyChanged(() => SelectedAttributeStatus);
            }
        }

        private void RaiseCommandChange()
        {
            // Before the command is first created there is nothing to notify.
            _editAttributeGroupCommand?.RaiseCanExecuteChanged();
        }

        private void AddAttributeGroup()
        {
            // Passes a new, empty detail, whereas EditAttributeGroup passes a filled copy.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditAttributeGroupDialogView(NavigationContext, new AttributeGroupDetail());
        }

        private void EditAttributeGroup()
        {
            // Sends a new object holding four copied fields, so edits in the dialog do not change
            // the list's entity. The list updates through the change message instead.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditAttributeGroupDialogView(NavigationContext, new AttributeGroupDetail()
            {
                AttributeGroupId = SelectedItem.Entity.AttributeGroupId,
                AttributeGroupName = SelectedItem.Entity.AttributeGroupName,
                IsForOptimiser = SelectedItem.Entity.IsForOptimiser,
                IsActive = SelectedItem.Entity.IsActive,
            });
        }

        private bool CanEditAttributeGroup()
        {
            return SelectedItem is not null && SelectedItem.Entity is not null;
        }

        private MenuItem CreateAttributeGroupsMenuAction()
        {
            MenuItem parent = new MenuItem();


            // Each entry is added only when its key grants permission; with neither permission the
            // parent has no items.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "E09EAE29-EC82-410A-8F19-EA762AABF848").Permission)
            {
                MenuItem addAttributeGroup = new MenuItem("Add", resourceKey: "Add", iconName: nameof(Common.Presentation.Resources.Geometry.Icons.PlusGeometry), command: this.AddAttributeGroupCommand)
                {
                    DisplaySize = DisplaySize.IconAndText,
                };
                parent.Items.Add(addAttributeGroup);
            }

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "423BA183-0577-4795-8783-33DD984E396D").Permission)
            {
                MenuItem editAttributeGroup = new MenuItem("Edit", resourceKey: "Edit", iconName: nameof(Common.Presentation.Resources.Geometry.Icons.EditGeometry), command: this.EditAttributeGroupCommand)
                {
                    DisplaySize = DisplaySize.IconAndText,
                };
                parent.Items.Add(editAttributeGroup);
            }

            return parent;
        }

        private async void AttributeGroupCreated(EntityChangedMessage<AttributeGroupDetail> message)
        {
            // Other change types are ignored.
            if (message.ChangeType == ChangeTypes.Add ||
                message.ChangeType == ChangeTypes.Update)
            {
                this._refreshFromLocalCache = default;
                // Awaited so that the reselection below searches the reloaded items, not the old
                // ones.
                await RefreshAsync();
                if (Items != null)
                {
                    // Reselects the changed group by id. If the current status excludes it, the
                    // selection becomes null.
                    SelectedItem = Items.FirstOrDefault(x => x.Entity.AttributeGroupId == message.Entity.AttributeGroupId);
                }
            }
        }

        private void SelectAllDocuments()
        {
            // Setting SelectedItem runs OnSelectedItemChanged, which is silenced by the flag set
            // next.
            SelectedItem = null;
            _isAllSelected = true;
            // A blank wrapper that stands for all items. Its only set value tells receivers
            // whether the Active status is chosen.
            var allActiveDocActitity = new AttributeGroupDetailViewModel()
            {
                // Check for null if the constructor down the line changes to accomodate use of SelectedAttributeStatus 
                IsActiveAttributeTypeSelected = SelectedAttributeStatus != null && SelectedAttributeStatus.Identifier == AttributeMaintainerStatusFilter.Active.GetCachedKey(),
            };

            // An empty ID is sent when there is no navigation context.
            Messenger.Default.Send(new SelectionMessage<AttributeGroupDetailViewModel>(allActiveDocActitity, NavigationContext != null ? NavigationContext.ID : string.Empty));
            _isAllSelected = false;
        }

        private void SideListFilterOnFilterChanged(object sender, EventArgs<string> eventArgs)
        {
            Refresh();
        }

        protected override void OnSelectedItemChanged()
        {
            if (!_isAllSelected)
            {
                // Receivers with the same navigation context ID get the new selection, including
                // null.
                Messenger.Default.Send(new SelectionMessage<AttributeGroupDetailViewModel>(SelectedItem, NavigationContext.ID));
            }

            // Updates the Edit command's enabled state.
            RaiseCommandChange();
        }

        public override void Cleanup()
        {
            // Unregistering first stops change messages from starting a reload during teardown.
            Messenger.Default.Unregister<EntityChangedMessage<AttributeGroupDetail>>(this, AttributeGroupCreated);

            if (_sideListFilter is not null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_allItems is not null)
            {
                // Each wrapper is cleaned up before the list is cleared and released.
                _allItems.ForEach(x => x.Cleanup());
                _allItems.Clear();
                _allItems = null;
            }

            if (_filteredItems is not null)
            {
                _filteredItems.ForEach(x => x.Cleanup());
                _filteredItems.Clear();
                _filteredItems = null;
            }

            if (AttributeStatusList is not null) 
            { 
                AttributeStatusList.Clear(); 
                AttributeStatusList = null; 
            }

            this.SelectedAttributeStatus = null;

            _attributeGroupsMenuAction = null;
            _addAttributeGroupCommand = null;
            _editAttributeGroupCommand = null;
            _selectAllCommand = null;
            _refreshCommand = null;

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
    }
}
