/*
 * Drives a side filter panel that lets the user pick one technical office, either from a lookup
 * control or from a tree, and reports each choice through ApplyFilterAction. Initialise builds the
 * lookup with VesselLookup_SelectedItemChanged as its callback and starts loading the offices
 * under a single root node. Picking a tree node goes through the SelectedTreeItem setter to
 * TreeViewSelectedItemChanged. Both paths write SelectedOfficeId and SelectedOfficeName, refresh
 * the search commands and call RaiseFilterChange; choosing the root node or an empty lookup entry
 * runs OnClearSearch instead. The _isTextCleared flag keeps the tree path from being undone by the
 * lookup path, and Cleanup drops the callback and the child view models.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using static GalaSoft.MvvmLight.ViewModelBase;

    /// <summary>
    /// Defines the <see cref="ReplicationOfficeListingSideViewModel" />
    /// </summary>
    public class ReplicationOfficeListingSideViewModel : BaseFilterViewModel
    {
        #region Fields

        /// <summary>
        /// Defines the ApplyFilterAction
        /// </summary>
        public Action ApplyFilterAction;

        /// <summary>
        /// Defines the _technicalOfficeLookupControl
        /// </summary>
        private ReplicationOfficeLookupControlViewModel _technicalOfficeLookupControl;

        /// <summary>
        /// Defines the _technicalOfficeList
        /// </summary>
        private SpecialisedObservableCollection<RepCompanyDetailViewModel> _technicalOfficeList;

        /// <summary>
        /// Defines the _selectedOfficeId
        /// </summary>
        private string _selectedOfficeId;

        /// <summary>
        /// Defines the _selectedTreeItem
        /// </summary>
        private RepCompanyDetailViewModel _selectedTreeItem;

        /// <summary>
        /// Defines the _selectedOfficeName
        /// </summary>
        private string _selectedOfficeName;

        /// <summary>
        /// Defines the _isOfficesOpen
        /// </summary>
        private bool _isOfficesOpen;

        /// <summary>
        /// Defines the _isTextCleared
        /// </summary>
        private bool _isTextCleared = false;

        /// <summary>
        /// Defines the _isClearVisible
        /// </summary>
        private bool _isClearVisible;

        /// <summary>
        /// Defines the _isVisible
        /// </summary>
        private bool _isVisible;

        /// <summary>
        /// Defines the _closeCommand
        /// </summary>
        private RelayCommand _closeCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the TechnicalOfficeLookupControl
        /// </summary>
        public ReplicationOfficeLookupControlViewModel TechnicalOfficeLookupControl
        {
            get { return _technicalOfficeLookupControl; }
            set { Set(() => TechnicalOfficeLookupControl, ref _technicalOfficeLookupControl, value); }
        }

        public SpecialisedObservableCollection<RepCompanyDetailViewModel> TechnicalOfficeList
        {
            get { return _technicalOfficeList; }
            // Holds at most one item, the root node built by GetTechnicalOffices, and stays null
            // until the request returns at least one office.
            set { Set(() => TechnicalOfficeList, ref _technicalOfficeList, value); }
        }

        public RepCompanyDetailViewModel SelectedTreeItem
        {
            get { return _selectedTreeItem; }
            set
            {
                // MvvmLight's Set returns true only when the value actually changes, so
                // re-selecting the node already selected does not re-apply the filter. A null
                // assigned from OnClearSearch or Cleanup reaches TreeViewSelectedItemChanged,
                // which ignores null, so those resets do not recurse.
                if (Set(() => SelectedTreeItem, ref _selectedTreeItem, value))
                {
                    TreeViewSelectedItemChanged(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedOfficeId
        /// </summary>
        public string SelectedOfficeId
        {
            get { return _selectedOfficeId; }
            set { Set(() => SelectedOfficeId, ref _selectedOfficeId, value); }
        }

        /// <summary>
        /// Gets or sets the SelectedOfficeName
        /// </summary>
        public string SelectedOfficeName
        {
            get { return _selectedOfficeName; }
            set { Set(() => SelectedOfficeName, ref _selectedOfficeName, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsOfficesOpen
        /// </summary>
        public bool IsOfficesOpen
        {
            get { return _isOfficesOpen; }
            set
            {
                if (Set(() => IsOfficesOpen, ref _isOfficesOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsClearVisible
        /// </summary>
        public bool IsClearVisible
        {
            get { return _isClearVisible; }
            set { Set(() => IsClearVisible, ref _isClearVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsVisible
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        /// <summary>
        /// Gets the CloseCommand
        /// </summary>
        public RelayCommand CloseCommand
        {
            get
            {
                // Built on first read and cached; Cleanup drops the cache, so a later read builds
                // a new command. Running it only hides the panel and leaves the selected office
                // and the filter as they are.
                return _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVisible = false));
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Defines the <see cref="ReplicationOfficeListingSideViewModel" />
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        public ReplicationOfficeListingSideViewModel(INavigationContext context) : base(context)
        {
            // Only this constructor loads data and wires the lookup callback.
            Initialise();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationOfficeListingSideViewModel"/> class.
        /// </summary>
        public ReplicationOfficeListingSideViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this constructor leaves TechnicalOfficeLookupControl null and
            // loads nothing. In design mode the lookup gets a null callback, so a pick there
            // changes no filter.
            if (IsInDesignMode)
            {
                TechnicalOfficeLookupControl = new ReplicationOfficeLookupControlViewModel(NavigationContext, null);
            }
        }

        /// <summary>
        /// Defines the method that RaiseFilterChange
        /// </summary>
        protected override void RaiseFilterChange()
        {
            // ApplyFilterAction is a public field assigned from outside after construction, so the
            // call made by Initialise inside the constructor finds it null and reports nothing;
            // after Cleanup it is null again.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction();
            }
        }

        /// <summary>
        /// Defines the method that CanClearSearch
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected override bool CanClearSearch()
        {
            // Both values must be non-empty, e.g. an id with an empty name gives false and the
            // clear command stays disabled.
            return !string.IsNullOrEmpty(SelectedOfficeId) && !string.IsNullOrEmpty(SelectedOfficeName);
        }

        /// <summary>
        /// Defines the method that OnClearSearch
        /// </summary>
        protected override void OnClearSearch()
        {
            if (TechnicalOfficeLookupControl != null)
            {
                TechnicalOfficeLookupControl.SelectedItem = null;
            }

            SearchText = "";
            SelectedOfficeId = null;
            SelectedOfficeName = null;
            // Resetting the tree goes through its setter, but the handler does nothing for null.
            SelectedTreeItem = null;

            // Refreshing the commands lets the clear command pick up that CanClearSearch is now
            // false before the empty filter is reported.
            RaiseSearchCommandChanges();
            RaiseFilterChange();
        }

        /// <summary>
        /// Defines the method that OnIsVesselsOpenChanged
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
        }

        /// <summary>
        /// Defines the method that VesselLookup_SelectedItemChanged
        /// </summary>
        /// <param name="selectedOffice">The selectedOffice<see cref="BaseScrollItem{RepCompanyDetail}"/></param>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<RepCompanyDetail> selectedOffice)
        {
            // A non-null item while _isTextCleared is false becomes the filter, and a null item
            // clears the whole search. While TreeViewSelectedItemChanged holds _isTextCleared
            // true, both branches are skipped, so the office just taken from the tree survives.
            if (selectedOffice != null && !_isTextCleared)
            {
                // Unselects the tree so that only the lookup choice is active; the tree handler
                // ignores null.
                SelectedTreeItem = null;

                // An item without an Entity yields a null id and name, so the filter change is
                // still raised but CanClearSearch returns false.
                SelectedOfficeId = selectedOffice != null && selectedOffice.Entity != null ? selectedOffice.Entity.CompanyId : null;
                SelectedOfficeName = selectedOffice != null && selectedOffice.Entity != null ? selectedOffice.Entity.CompanyName : null;

                RaiseSearchCommandChanges();
                RaiseFilterChange();
            }
            else if (!_isTextCleared)
            {
                OnClearSearch();
            }
        }

        private void TreeViewSelectedItemChanged(RepCompanyDetailViewModel selectedOffice)
        {
            // The root node built by GetTechnicalOffices has IsMainNode true. Any other non-null
            // node counts as a concrete office, because the test is != true rather than == false.
            if (selectedOffice != null && selectedOffice.IsMainNode != true)
            {
                SelectedOfficeId = selectedOffice.CompanyId;
                SelectedOfficeName = selectedOffice.CompanyName;

                RaiseSearchCommandChanges();
                RaiseFilterChange();

                if (TechnicalOfficeLookupControl != null)
                {
                    // The flag brackets the lookup reset so that, if the lookup calls back with
                    // null, VesselLookup_SelectedItemChanged skips OnClearSearch and does not
                    // erase the office just chosen here. The flag goes back to false right after.
                    _isTextCleared = true;
                    TechnicalOfficeLookupControl.SelectedItem = null;
                    _isTextCleared = false;
                }
            }
            else if (selectedOffice != null && selectedOffice.IsMainNode == true)
            {
                // The root "Offices" node stands for no single office, so choosing it clears the
                // search.
                OnClearSearch();
            }
        }

        /// <summary>
        /// Defines the method that Initialise
        /// </summary>
        public void Initialise()
        {
            // The busy marker brackets only the synchronous part of this method.
            // GetTechnicalOffices carries on after its first await, so the marker can be removed
            // before the offices arrive.
            AddIsBusy();

            TechnicalOfficeLookupControl = new ReplicationOfficeLookupControlViewModel(NavigationContext, new Action<BaseScrollItem<RepCompanyDetail>>(VesselLookup_SelectedItemChanged));
            // The combined task is not awaited, so Initialise returns while the request may still
            // be running and TechnicalOfficeList is filled in later.
            var task = Task.WhenAll(
                GetTechnicalOffices()
            );
            RaiseFilterChange();

            IsClearVisible = true;
            RemoveIsBusy();
        }

        /// <summary>
        /// Defines the method that GetTechnicalOffices
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetTechnicalOffices()
        {
            // Asks for the first page of at most 1000 offices; any beyond that never reach the
            // tree.
            var pagedRequest = new PagedRequest
            {
                PageNumber = 1,
                PageSize = 1000
            };
            PagedResponse<List<RepCompanyDetail>> result = null;

            try
            {
                // The JSON round trip copies the paging fields into a CorePagedRequest<string> by
                // matching property names. RequestEntity is then set to the fixed value "%".
                var request = Newtonsoft.Json.JsonConvert.DeserializeObject<CorePagedRequest<string>>(Newtonsoft.Json.JsonConvert.SerializeObject(pagedRequest));
                request.RequestEntity = "%";
                // If the request is cancelled, the exception is swallowed and result stays null.
                result = await VMService.DataService.ReplicationCoreAPI.GetTechnicalOfficeListPaged(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }

            // A null or empty result leaves the current TechnicalOfficeList unchanged.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var technicalOfficeList = new SpecialisedObservableCollection<RepCompanyDetailViewModel>();

                // Every returned office becomes a child of one root view model named "Offices" and
                // flagged IsMainNode, e.g. 3 offices give a list of 1 item with 3 children.
                technicalOfficeList.Add(new RepCompanyDetailViewModel(new RepCompanyDetail { CompanyName = "Offices" }, NavigationContext, result.Result.Select(x => new RepCompanyDetailViewModel(x, NavigationContext, false))) { IsMainNode = true});

                TechnicalOfficeList = technicalOfficeList;
            }
        }

        /// <summary>
        /// Defines the method that Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the action first means the resets below report no filter change to the
            // owner.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (TechnicalOfficeLookupControl != null)
            {
                // Each child view model is cleaned up before its reference is released.
                TechnicalOfficeLookupControl.Cleanup();
                TechnicalOfficeLookupControl = null;
            }
            if (TechnicalOfficeList != null)
            {
                TechnicalOfficeList.Cleanup();
                TechnicalOfficeList = null;
            }

            if (SelectedTreeItem != null)
            {
                SelectedTreeItem.Cleanup();
                SelectedTreeItem = null;
            }

            _closeCommand = null;

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion Methods
    }
}
