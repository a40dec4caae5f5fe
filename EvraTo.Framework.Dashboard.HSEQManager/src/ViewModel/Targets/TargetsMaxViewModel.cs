/*
 * Drives a tabbed targets view with three chart categories, each mapped to its own chart view in
 * one content region. The constructor builds the tabs, selects the first category and queues
 * navigation to its chart on the UI dispatcher. Refresh accepts only manager or fleet identifiers,
 * records the selection and a requested tab index, and navigates again only when identifier,
 * parameter type or tab changed. Selecting a tab through the command also updates the selection
 * states and navigates. Cleanup releases the selected tab and every tab item before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class TargetsMaxViewModel : Shared.ViewModels.TileViewModel
    {
        #region Data Members

        private QueryParameterType _parameterType;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        private string _selectedVesselId;
        /// <summary>
        /// Last tab index taken from a refresh parameter; null until Refresh sees a non-null
        /// TabIndex.
        /// </summary>
        private int? _currentTab = null;

        /// <summary>
        /// Used by the SelectedTabItem setter to mark which tab is selected, so it must exist
        /// before that setter first runs.
        /// </summary>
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
                // Runs after every assignment, including null during Cleanup, so the tab states
                // always follow the current selection.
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

        public TargetsMaxViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
             : base(eventAggregator, "TargetsView", true)
        {
            _regionManager = regionManager;
            TabItems = CreateTabItems();
            // Assigned after TabItems but before SelectedTabItem, because the selection setter
            // calls into the helper.
            _targetsHelper = new TargetsHelper();
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == TargetsCategoryType.SafetyMax);
            InitializeCommands();
            // Queued rather than called, so it runs after construction; if no Refresh has run by
            // then, the navigation parameters carry a null identifier.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => NavigateToChart(SelectedTabItem)));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Tab order here defines the indexes Refresh uses: 0 is the first category, 1 the second,
        /// 2 the third.
        /// </summary>
        private List<ContentTabItemViewModel> CreateTabItems()
        {
            var tabsList = new List<ContentTabItemViewModel>
            {
                new ContentTabItemViewModel { ContentType = TargetsCategoryType.SafetyMax, Text = "Safety" },
                new ContentTabItemViewModel { ContentType = TargetsCategoryType.CultureAndComplianceMax, Text = "Culture and Compliance" },
                new ContentTabItemViewModel { ContentType = TargetsCategoryType.ThirdPartyInspectionsMax, Text = "Third Party Inspections" }
            };
            return tabsList;
        }

        private void NavigateToChart(ContentTabItemViewModel viewModel)
        {
            if (viewModel != null)
            {
                // "O" when the last parameter type was a manager identifier and "F" for any other
                // value, including the enum default before any Refresh.
                var fleetType = _parameterType == QueryParameterType.ManagerIdentifier ? "O" : "F";

                // The same stored identifier is sent under two keys, along with the tab's content
                // type and fleet type.
                var parameters = new NavigationParameters
                {
                    { "ContentTabItemViewModel", viewModel.ContentType },
                    { "SelectedVessel" , _selectedVesselId},
                    { "FleetType", fleetType},
                    { "ReleationId", _selectedVesselId}
                };
                if (_regionManager != null)
                {
                    // Each of the three content types picks its own chart view in the same region;
                    // a content type not listed requests no navigation.
                    if (viewModel.ContentType == TargetsCategoryType.SafetyMax)
                        _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQManagerTargetsContentRegion", "SafetyChartMaxView", parameters);
                    else if (viewModel.ContentType == TargetsCategoryType.CultureAndComplianceMax)
                        _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQManagerTargetsContentRegion", "CultureComplianceChartMaxView", parameters);
                    else if (viewModel.ContentType == TargetsCategoryType.ThirdPartyInspectionsMax)
                        _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQManagerTargetsContentRegion", "InspectionsChartMaxView", parameters);
                }
                
            }
        }

        public override void Refresh(DashboardContentParameters parameter)
        {
            // Parameters of any other type, or null, skip the state update and go straight to the
            // base refresh.
            if (parameter != null && (parameter.ParameterType == QueryParameterType.ManagerIdentifier || parameter.ParameterType == QueryParameterType.FleetIdentifier))
            {
                // Compared before the fields are overwritten; for example switching from fleet to
                // manager with the same identifier still counts as a change.
                var selectionChanged = _selectedVesselId != parameter.SelectedIdenetifier || _parameterType != parameter.ParameterType;
                _selectedVesselId = parameter.SelectedIdenetifier;
                _parameterType = parameter.ParameterType;
                // A new non-null tab index forces navigation even when the identifier did not
                // change.
                if (parameter.TabIndex != null && _currentTab != parameter.TabIndex)
                {
                    _currentTab = parameter.TabIndex;
                    selectionChanged = true;
                    // For example with three tabs, index 2 selects the third tab, while index 3 is
                    // recorded in _currentTab but leaves the selection as it was.
                    if (TabItems.Count > parameter.TabIndex) SelectedTabItem = TabItems[parameter.TabIndex.GetValueOrDefault()];
                }
                if (selectionChanged)
                {
                    NavigateToChart(SelectedTabItem);
                }
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        private void InitializeCommands()
        {
            SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
        }
        private void SelectContentExecute(ContentTabItemViewModel viewModel)
        {
            // Looks the tab up by content type in TabItems, so the stored instance is selected
            // even when a different object with the same type is passed.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == viewModel.ContentType);
            if (viewModel != null)
            {
                NavigateToChart(viewModel);
            }
        }
        #endregion

        #region IDisposable

        public override void Cleanup()
        {
            // The selected tab is cleaned and deselected first; clearing the selection also runs
            // the helper on the still-present tab list.
            if (SelectedTabItem != null)
            {
                SelectedTabItem.Cleanup();
                SelectedTabItem = null;
            }
            
            if (TabItems != null)
            {
                // Every tab item gets Cleanup before the list is emptied and set to null.
                TabItems.ForEach(x => { x.Cleanup(); x = null; });
                TabItems.Clear();
                TabItems = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
