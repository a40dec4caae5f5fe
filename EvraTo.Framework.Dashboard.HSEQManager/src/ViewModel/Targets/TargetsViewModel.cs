/*
 * Drives a tabbed targets view with three chart categories and navigates a content region to the
 * chart matching the chosen tab. Unlike the larger targets view, construction only builds tabs,
 * selects the first category and wires the command, with no navigation. Refresh acts on manager or
 * fleet identifiers only when the identifier differs from the stored one, then navigates with the
 * selected tab and may afterwards switch to a requested tab. The select command sets the tab and
 * navigates. Cleanup releases the selected tab and drops the tab list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using Sdcontracts.Enums.Common;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class TargetsViewModel : Shared.ViewModels.TileViewModel
    {
        #region Data Members

        private QueryParameterType _parameterType;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        private string _selectedVesselId;
        /// <summary>
        /// Holds the last tab index applied from a refresh; it changes only when a valid index is
        /// selected in Refresh.
        /// </summary>
        private int? _currentTab = null;

        private readonly TargetsHelper _targetsHelper;
        #endregion

        #region Properties
        public ICommand SelectContentCommand { get; private set; }

        private ContentTabItemViewModel _selectedTabItem;
        public ContentTabItemViewModel SelectedTabItem
        {
            get { return _selectedTabItem; }
            set
            {
                Set(ref _selectedTabItem, value);
                _targetsHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
            }
        }

        private List<ContentTabItemViewModel> _tabItems;
        public List<ContentTabItemViewModel> TabItems
        {
            get { return _tabItems; }
            set
            {
                Set(ref _tabItems, value);
            }
        }

        #endregion

        #region Constructors

        public TargetsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
             : base(eventAggregator, "TargetsView", true)
        {
            _regionManager = regionManager;
            TabItems = CreateTabItems();
            _targetsHelper = new TargetsHelper();
            // The helper is created before this line because the SelectedTabItem setter calls it.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == TargetsCategoryType.Safety);
            InitializeCommands();
        }
        #endregion

        #region Methods

        private List<ContentTabItemViewModel> CreateTabItems()
        {
            var tabsList = new List<ContentTabItemViewModel>
            {
                new ContentTabItemViewModel { ContentType = TargetsCategoryType.Safety, Text = "Safety" },
                new ContentTabItemViewModel { ContentType = TargetsCategoryType.CultureAndCompliance, Text = "Culture and Compliance" },
                new ContentTabItemViewModel { ContentType = TargetsCategoryType.ThirdPartyInspections, Text = "Third Party Inspections" }
            };
            return tabsList;
        }
        private void NavigateToChart(ContentTabItemViewModel viewModel)
        {
            // "O" for a manager identifier, "F" for anything else, using the type stored by the
            // last Refresh that changed the identifier.
            var fleetType = _parameterType == QueryParameterType.ManagerIdentifier ? "O" : "F";

            var parameters = new NavigationParameters
            {
                { "ContentTabItemViewModel", viewModel.ContentType },
                { "SelectedVessel" , _selectedVesselId},
                { "FleetType", fleetType},
                { "ReleationId", _selectedVesselId}
            };
            if (_regionManager != null)
            {
                // The first category has an empty branch, so choosing it requests no navigation
                // and the region keeps its current view; the other two each load their chart view.
                if (viewModel.ContentType == TargetsCategoryType.Safety)
                {
                }
                else if (viewModel.ContentType == TargetsCategoryType.CultureAndCompliance)
                    _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQManagerTargetsContentRegion", "CultureComplianceChartView", parameters);
                else if (viewModel.ContentType == TargetsCategoryType.ThirdPartyInspections)
                    _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQManagerTargetsContentRegion", "InspectionsChartView", parameters);
            }
        }
        #endregion

        #region Private Methods
        private void InitializeCommands()
        {
            SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
        }
        private void SelectContentExecute(ContentTabItemViewModel viewModel)
        {
            // Selection is resolved by content type against the stored tab instances before
            // navigation runs.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == viewModel.ContentType);
            if (viewModel != null)
            {
                NavigateToChart(viewModel);
            }
        }
        #endregion

        // <summary>
        // Refresh
        // </summary>
        public override void Refresh(DashboardContentParameters parameter)
        {
            // Null parameters and other parameter types skip straight to the base refresh.
            if (parameter != null && (parameter.ParameterType == QueryParameterType.ManagerIdentifier || parameter.ParameterType == QueryParameterType.FleetIdentifier))
            {
                // Only an identifier change triggers work here; a new parameter type or tab index
                // with the same identifier is ignored.
                if (_selectedVesselId != parameter.SelectedIdenetifier)
                {
                    _selectedVesselId = parameter.SelectedIdenetifier;
                    // Updated only inside this branch, so the fleet type used for navigation
                    // follows the last identifier change.
                    _parameterType = parameter.ParameterType;
                    if (parameter.TabIndex == null)
                    {
                        TabIndex = 0;
                    }
                    // Navigates with the tab selected before this call; a requested tab index is
                    // applied to the selection only afterwards.
                    NavigateToChart(SelectedTabItem);
                    if (parameter.TabIndex != null && _currentTab != parameter.TabIndex)
                    {
                        // The null-conditional makes a null list compare false; for example index
                        // 1 with three tabs selects the second tab, while index 5 changes nothing.
                        if (TabItems?.Count > parameter.TabIndex)
                        {
                            SelectedTabItem = TabItems[parameter.TabIndex.Value];
                            // Recorded only after a successful selection, so an out-of-range index
                            // is tried again on the next identifier change.
                            _currentTab = parameter.TabIndex;
                        }
                    }
                }
            }
            base.Refresh(parameter);
        }

        #region IDisposable

        public override void Cleanup()
        {
            // The selected tab is cleaned and then deselected, which also updates selection states
            // on the list before it is cleared.
            if (SelectedTabItem != null)
            {
                SelectedTabItem.Cleanup();
                SelectedTabItem = null;
            }

            if (TabItems != null)
            {
                // The list is emptied and set to null; tab items other than the selected one are
                // not given Cleanup here.
                TabItems.Clear();
                TabItems = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
