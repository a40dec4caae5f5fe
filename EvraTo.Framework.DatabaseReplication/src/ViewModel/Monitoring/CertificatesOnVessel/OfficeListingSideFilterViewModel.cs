/*
 * Drives a side filter panel that narrows a certificate listing to one office and a set of
 * certificate statuses. An office can be picked either through a lookup control or from a tree
 * with one root node and a child per office. Picking in one place clears the other, and the
 * _isTextCleared flag stops the lookup's callback from undoing a tree pick. Status checkboxes sit
 * in one multi-selection menu with an "All" entry kept in step with the four status items. Office
 * and status changes are reported through RaiseFilterChange, which invokes the parent's
 * ApplyFilterAction, while Cleanup detaches that action and releases the child view models.
 */
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.CertificatesOnVessel
{
    public class OfficeListingSideFilterViewModel : BaseFilterViewModel
    {
        ///<summary>
        /// Action to invoke the Parent Filter Action
        ///</summary>
        #region public Action ApplyFilterAction;
        public Action ApplyFilterAction;
        #endregion

        #region Declarations

        /// <summary>
        /// The four statuses built in GetAllFilters. The same list is attached as the Entity of the
        /// "All" checkbox, so the per-status checkboxes and the "All" item share these instances.
        /// </summary>
        List<CertificateStatusResponse> _filterCertificateStatus;
        /// <summary>
        /// The Status menu. Its Items hold one checkbox per status, and its MultiSelectItems are
        /// searched for the "All" item passed to its constructor.
        /// </summary>
        MenuItemMultiSelection _certificateStatusList;

        #endregion

        #region Properties

        // Office
        private ReplicationOfficeLookupControlViewModel _technicalOfficeLookupControl;
        /// <summary>
        /// Gets or sets the office lookup control.
        /// </summary>
        /// <value>The office lookup control.</value>
        /// 
        public ReplicationOfficeLookupControlViewModel TechnicalOfficeLookupControl
        {
            get => _technicalOfficeLookupControl;
            set => Set(() => TechnicalOfficeLookupControl, ref _technicalOfficeLookupControl, value);
        }

        private SpecialisedObservableCollection<RepCompanyDetailViewModel> _technicalOfficeList;
        public SpecialisedObservableCollection<RepCompanyDetailViewModel> TechnicalOfficeList
        {
            get => _technicalOfficeList;
            set => Set(() => TechnicalOfficeList, ref _technicalOfficeList, value);
        }

        private RepCompanyDetailViewModel _selectedTreeItem;
        public RepCompanyDetailViewModel SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                // Set's result is used so that the tree handler runs only when the selection
                // actually changes; re-assigning the same node does not re-apply the filter.
                if (Set(() => SelectedTreeItem, ref _selectedTreeItem, value))
                {
                    TreeViewSelectedItemChanged(value);
                }
            }
        }

        private string _selectedOfficeId;
        public string SelectedOfficeId
        {
            get => _selectedOfficeId;
            set => Set(() => SelectedOfficeId, ref _selectedOfficeId, value);
        }

        private string _selectedOfficeName;
        public string SelectedOfficeName
        {
            get => _selectedOfficeName;
            set => Set(() => SelectedOfficeName, ref _selectedOfficeName, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is offices open.
        /// </summary>
        /// <value><c>true</c> if this instance is offices open; otherwise, <c>false</c>.</value>
        private bool _isOfficesOpen;
        public bool IsOfficesOpen
        {
            get => _isOfficesOpen;
            set
            {
                if (Set(() => IsOfficesOpen, ref _isOfficesOpen, value)) OnIsVesselsOpenChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clear visible.
        /// </summary>
        /// <value><c>true</c> if this instance is clear visible; otherwise, <c>false</c>.</value>
        private bool _isClearVisible;
        public bool IsClearVisible
        {
            get => _isClearVisible;
            set => Set(() => IsClearVisible, ref _isClearVisible, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set => Set(() => IsVisible, ref _isVisible, value);
        }

        /// <summary>
        /// Gets the filters.
        /// </summary>
        /// <value>The filters.</value>
        private SpecialisedObservableCollection<object> _filters;
        public SpecialisedObservableCollection<object> Filters => _filters;

        #endregion

        #region Commands

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand
        {
            // Created on first use; closing only hides the panel and keeps the current office and
            // status selection.
            get => _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVisible = false));
        }
        #endregion

        #region Constructor / Initialisation

        /// <summary>
        /// Raised only while TreeViewSelectedItemChanged clears the lookup's selection. If that
        /// clear calls back into VesselLookup_SelectedItemChanged, the callback then does nothing
        /// instead of running OnClearSearch and wiping the tree choice just made.
        /// </summary>
        bool _isTextCleared = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeListingSideFilterViewModel"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        public OfficeListingSideFilterViewModel(INavigationContext context) : base(context)
        {
            Initialise();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeListingSideFilterViewModel"/> class.
        /// </summary>
        public OfficeListingSideFilterViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The parameterless constructor skips Initialise, so nothing is loaded; in the
            // designer it only builds a lookup with no selection callback.
            if (IsInDesignMode)
            {
                TechnicalOfficeLookupControl = new ReplicationOfficeLookupControlViewModel(NavigationContext, null);
            }
        }
        /// <summary>
        /// Used to send the Search Filter
        /// </summary>
        protected override void RaiseFilterChange()
        {
            // Null-conditional, so this does nothing until the parent assigns the action and again
            // after Cleanup clears it.
            ApplyFilterAction?.Invoke();
        }

        /// <summary>
        /// Both values are set together by the lookup and tree handlers, so Clear becomes available
        /// as soon as an office with a non-empty id and name is chosen.
        /// </summary>
        protected override bool CanClearSearch() => !string.IsNullOrEmpty(SelectedOfficeId) && !string.IsNullOrEmpty(SelectedOfficeName);

        protected override void OnClearSearch()
        {
            // The lookup and the tree are both reset so that neither one still shows an office
            // after the search is cleared.
            if (TechnicalOfficeLookupControl != null)
                TechnicalOfficeLookupControl.SelectedItem = null;

            SearchText = "";
            SelectedOfficeId = null;
            SelectedOfficeName = null;
            // If a node was selected, this re-enters the SelectedTreeItem setter with null, and
            // TreeViewSelectedItemChanged ignores null, so no second filter change is raised from
            // here.
            SelectedTreeItem = null;
            RaiseSearchCommandChanges();
            RaiseFilterChange();
        }

        private void OnIsVesselsOpenChanged() { }

        /// <summary>
        /// Callback passed to the lookup in Initialise. A non-null pick replaces the office and
        /// resets the statuses to all checked. A null pick clears the whole search. Either way,
        /// nothing happens while _isTextCleared is set.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<RepCompanyDetail> selectedOffice)
        {
            if (selectedOffice != null)
            {
                if (!_isTextCleared)
                {
                    // The tree selection is cleared first; the tree handler ignores null, so this
                    // only drops the highlighted node.
                    SelectedTreeItem = null;
                    SelectedOfficeId = selectedOffice != null && selectedOffice.Entity != null ? selectedOffice.Entity.CompanyId : null;
                    SelectedOfficeName = selectedOffice != null && selectedOffice.Entity != null ? selectedOffice.Entity.CompanyName : null;

                    RaiseSearchCommandChanges();

                    // Choosing an office through the lookup re-checks every status, so the new
                    // office starts with an unfiltered status list.
                    SetFilterToDefault();

                    RaiseFilterChange();
                }
            }
            else
            {
                if (!_isTextCleared)
                {
                    OnClearSearch();
                }
            }
        }

        /// <summary>
        /// A child node selects that office and then clears the lookup. The root node (IsMainNode)
        /// clears the search. A null node does nothing.
        /// </summary>
        private void TreeViewSelectedItemChanged(RepCompanyDetailViewModel selectedOffice)
        {
            if (selectedOffice != null && !selectedOffice.IsMainNode)
            {
                SelectedOfficeId = selectedOffice.CompanyId;
                SelectedOfficeName = selectedOffice.CompanyName;

                RaiseSearchCommandChanges();
                RaiseFilterChange();

                if (TechnicalOfficeLookupControl != null)
                {
                    // The flag must wrap only the single assignment below; if it stayed set, later
                    // lookup picks would be ignored.
                    _isTextCleared = true;
                    TechnicalOfficeLookupControl.SelectedItem = null;
                    _isTextCleared = false;
                }                
            }
            else if(selectedOffice != null && selectedOffice.IsMainNode)
            {
                OnClearSearch();
            }
        }

        /// <summary>
        /// Order matters: the lookup is built with its callback first, office loading is then
        /// started, and the status filters are built before busy is removed.
        /// </summary>
        public void Initialise()
        {
            AddIsBusy();

            TechnicalOfficeLookupControl  = new ReplicationOfficeLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged);

            // GetTechnicalOffices runs synchronously only until its first await, and Initialise
            // does not wait for the task. TechnicalOfficeList is therefore assigned whenever the
            // request completes, which can be after RemoveIsBusy.
            var tasks = Task.WhenAll(new Task[] { GetTechnicalOffices() });
            RaiseFilterChange();

            IsClearVisible = true;

            try
            {
                SetupFilters();
                // Filters is get-only over _filters, so replacing the field needs an explicit
                // notification for bindings to see the new collection.
                RaisePropertyChanged(() => Filters);
            }
            catch (OperationCanceledException) { }

            finally
            {
                RaiseFilterChange();
                RemoveIsBusy();
            }
        }



        ///<summary>
        /// Method to setup filter to default selection
        ///</summary>
        #region private void SetFilterToDefault()
        private void SetFilterToDefault()
        {
            // Finds the multi-selection menu whose Label equals Constant.Status. It checks each of
            // its status items and then its "All" entry, and does nothing if no such menu exists.
            if (Filters != null && Filters.Any())
            {
                MenuItemMultiSelection _type = (MenuItemMultiSelection)Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.Status).FirstOrDefault();
                if (_type != null && _type.Items != null && _type.Items.Any())
                    _type.Items.ForEach(x => x.Check());
                if (_type != null && _type.MultiSelectItems != null && _type.MultiSelectItems.Any(m => m.Label == Constant.All))
                    _type.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All).Check();
            }
        }
        #endregion


        private void SetupFilters()
        {
            // A fresh collection is created each time, so calling this again replaces the filters
            // rather than adding to them.
            _filters = new SpecialisedObservableCollection<object>();

            GetAllFilters();
        }

        private void GetAllFilters()
        {
            // Four statuses, in the order expired, valid, expiring, extended; each label comes
            // from the enum value's description.
            _filterCertificateStatus = new List<CertificateStatusResponse>
            {
                new CertificateStatusResponse() {  CertificateStatus = CertificateActiveStatus.EXPIRED , StatusDescription = EnumsHelper.GetDescription(CertificateActiveStatus.EXPIRED)},
                new CertificateStatusResponse() {  CertificateStatus = CertificateActiveStatus.VALID , StatusDescription = EnumsHelper.GetDescription(CertificateActiveStatus.VALID)},
                new CertificateStatusResponse() {  CertificateStatus = CertificateActiveStatus.EXPIRING , StatusDescription = EnumsHelper.GetDescription(CertificateActiveStatus.EXPIRING)},
                new CertificateStatusResponse() {  CertificateStatus = CertificateActiveStatus.EXTENDED , StatusDescription = EnumsHelper.GetDescription(CertificateActiveStatus.EXTENDED)},
            };

            // The status list must be filled before this call, because both the "All" item and the
            // per-status loop read _filterCertificateStatus.
            SetupCertificateStatusFilter();

            _filters.Add(_certificateStatusList);
        }

        #region Filter Functionality
        /// <summary>
        /// Method to setup Certificate Status filter list
        /// </summary>
        private void SetupCertificateStatusFilter()
        {
            // Any change to the menu as a whole re-applies the filter; the "All" item returned by
            // CreateAllCertificateStatus is built before the menu exists and reads
            // _certificateStatusList only when it is clicked.
            _certificateStatusList = new MenuItemMultiSelection("Status", item =>  // Action on filter change
            {
                RaiseFilterChange();
            },
                CreateAllCertificateStatus()
            )
            { DisplaySize = DisplaySize.Normal, Icon = "FilterGeometry" };

            if (_filterCertificateStatus != null && _filterCertificateStatus.Any())
            {
                    // Create a checkbox menu item for each status, and add to the status item (omits all, which was already added)
                    _filterCertificateStatus.ForEach(m => _certificateStatusList.Items.Add(
                        new MenuItemCheckbox<CertificateStatusResponse>(m.StatusDescription, null, // Filter text
                                                                      (item, boolValue) => // Action on checkbox change
                                                                      {
                                                                          // Keeps "All" in step with the items. For example,
                                                                          // unchecking Expired clears "All", and re-checking
                                                                          // it while the other three are checked finds every
                                                                          // item checked and checks "All" again.
                                                                          if (_certificateStatusList != null)
                                                                          {
                                                                              if (boolValue) //if the current item is checked
                                                                              {
                                                                                  if (_certificateStatusList.Items.All(x => x.IsChecked))//if all the items in the list are checked
                                                                                  {
                                                                                      // Takes the first multi-select entry as "All", since
                                                                                      // that menu is constructed with only the "All" item.
                                                                                      var allitem = _certificateStatusList.MultiSelectItems.FirstOrDefault();
                                                                                      if (allitem != null)
                                                                                          allitem.Check();
                                                                                  }
                                                                              }

                                                                              else
                                                                                  _certificateStatusList.UnSelectMulti();
                                                                          }
                                                                      })
                        {
                            // Each status starts checked, matching the "All" item, which is also
                            // checked when created.
                            Entity = m,
                            IsChecked = true
                        }));
            }
        }

        /// <summary>
        /// With a status list, "All" carries all four statuses and starts checked. Without one, it
        /// is a plain checkbox whose change action does nothing.
        /// </summary>
        private MenuItemCheckbox CreateAllCertificateStatus()
        { 
            if (_filterCertificateStatus != null)
            {
                    var item = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All, _filterCertificateStatus);

                    item.Check();


                return item;
            }
            else
                return new MenuItemCheckbox(Constant.All, null, (menuItem, isChecked) =>
                { });
            
        }

        /// <summary>
        /// Action of the "All" item. On check, it unchecks the other multi-select entries, then
        /// checks each status whose entity is in the attached list and unchecks the rest. On
        /// uncheck, it unchecks every status. Contains matches because the checkbox entities are
        /// the same instances as the attached list.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, List<CertificateStatusResponse> categories)
        {
            var newItem = new MenuItemCheckbox<List<CertificateStatusResponse>>(
                 name, // Filter text (all)
                  null, // Icon
                    // Check or un-check all of the checkboxes in the status sub-menu
                    (menuItem, isChecked) => // Action on checkbox change
                    {
                        var typeCheckBoxes = _certificateStatusList.Items.OfType<MenuItemCheckbox<CertificateStatusResponse>>().ToList();
                        var olditem = _certificateStatusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                        var values = ((MenuItemCheckbox<List<CertificateStatusResponse>>)menuItem).Entity;

                        if (isChecked)
                        {
                            if (olditem != null && olditem.Any())
                            {
                                foreach (var item in olditem)
                                {
                                    item.UnCheck();
                                }
                            }

                            if (values != null && typeCheckBoxes != null && typeCheckBoxes.Any())
                            {
                                foreach (var checkbox in typeCheckBoxes)
                                {
                                    if (values.Contains(checkbox.Entity))
                                        checkbox.Check();
                                    else
                                        checkbox.UnCheck();
                                }
                            }
                        }
                        else
                        {
                            if (typeCheckBoxes != null && typeCheckBoxes.Any())
                                foreach (var checkbox in typeCheckBoxes)
                                {
                                    checkbox.UnCheck();
                                }
                        }
                    })
            {
                // The attached list decides which statuses "All" turns on; for this menu, that is
                // all four.
                Entity = categories // Attached the list of statuses, so that we can easily select all these statuses when this is clicked
            };
            return newItem;
        }
        #endregion
        #endregion
        #region Calls


        /// <summary>
        /// Gets the technical offices.
        /// </summary>
        /// <returns>The technical offices.</returns>
        /// 
        private async Task GetTechnicalOffices()
        {
            // A single request for page 1 with 1000 rows; offices beyond the first 1000 are not
            // requested.
            var request = new EvraTo.DataServices.Shared.Contracts.PagedRequest()
            {
                PageNumber = 1,
                PageSize = 1000
            };
            PagedResponse<List<RepCompanyDetail>> response = null;

            try
            {
                // The JSON round trip copies PageNumber and PageSize into the core request type by
                // matching property names; the request entity is then set to "%".
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<string>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = "%";

                // A cancelled call is swallowed and leaves response null, so the existing tree is
                // kept; other exceptions are not caught here and end up in the returned task.
                response = await VMService.DataService.ReplicationCoreAPI.GetTechnicalOfficeListPaged(pagedRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }

            // A null or empty result leaves TechnicalOfficeList unchanged instead of showing an
            // empty tree.
            if (response != null && response.Result != null && response.Result.Any())
            {
                var data = new SpecialisedObservableCollection<RepCompanyDetailViewModel>();
                // Builds one root node labelled "Offices", marked IsMainNode, with a child per
                // returned company. Selecting the root therefore clears the search rather than
                // filtering by it.
                data.Add(new RepCompanyDetailViewModel(new RepCompanyDetail() { CompanyName = "Offices" }, NavigationContext, response.Result.Select(x => new RepCompanyDetailViewModel(x, NavigationContext, false))) { IsMainNode = true });

                TechnicalOfficeList = data;
            }
        }
        #endregion

        public override void Cleanup()
        {
            // The parent action is dropped first, so the resets below cannot trigger a re-query in
            // the parent.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (TechnicalOfficeLookupControl != null)
            {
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
                // Clearing the selection calls the tree handler with null, which does nothing, so
                // no filter change is raised during cleanup.
                SelectedTreeItem = null;
            }



            _closeCommand = null;
            base.Cleanup();
        }
    }
}
