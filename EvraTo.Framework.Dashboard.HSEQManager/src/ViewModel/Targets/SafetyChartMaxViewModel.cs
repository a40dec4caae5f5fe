/*
 * Feeds a bullet graph on the enlarged safety chart view. Each Prism navigation to it stores the
 * category from the parameters and calls Refresh. Refresh wraps UpdateFilterCounts in the base
 * class busy markers. UpdateFilterCounts replaces BulletGraphValues with a fixed list of eight
 * fleet entries. The remaining collections and selections are bindable state that Cleanup empties
 * and releases before calling the base Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Threading.Tasks;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

using Newtonsoft.Json;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Input;
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;


namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class SafetyChartMaxViewModel : BaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Created here rather than injected, so each view model instance owns its own helper.
        /// </summary>
        private readonly TargetsHelper _activitiesHelper;

        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;

        private IEnumerable<object> _selectedActivities;

        /// <summary>
        /// Set from the navigation parameter and reset to null on navigating away or on Cleanup;
        /// this class does not read it otherwise.
        /// </summary>
        private TargetsCategoryType? _currentContentType;

        private string _currentVesselId;

        private object _selectedActivity;
        private int _chartInterval;
        private List<InspectionsCategory> _inspectionsData;
        private ObservableCollection<GraphValues1max> _bulletGraphValues;

        public SafetyChartMaxViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _activitiesHelper = new TargetsHelper();
           
        }
      
        public ICommand SelectFilterCommand { get; private set; }
       
        
        #region Properties
        public IEnumerable<object> SelectedActivities
        {
            get { return _selectedActivities; }
            set { Set(ref _selectedActivities, value, "SelectedActivities"); }
        }
        /// <summary>
        /// Typed dynamic for binding while stored as object; the Set call passes no property name,
        /// so the name comes from the base class overload.
        /// </summary>
        public dynamic SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(ref _selectedActivity, value); }
        }

        public int ChartInterval
        {
            get { return _chartInterval; }
            set { Set(() => this.ChartInterval, ref _chartInterval, value); }
        }

        public List<InspectionsCategory> InspectionsData
        {
            get { return this._inspectionsData; }
            set { this.Set(() => this.InspectionsData, ref this._inspectionsData, value); }
        }

        public ObservableCollection<GraphValues1max> BulletGraphValues
        {
            get { return _bulletGraphValues; }
            set { Set(() => BulletGraphValues, ref _bulletGraphValues, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base class busy markers bracket UpdateFilterCounts; RemoveIsBusy runs only after it
        /// completes.
        /// </summary>
        async Task Refresh()
        {
            ClearIsBusy();
            AddIsBusy();

            await UpdateFilterCounts();

            RemoveIsBusy();
        }

        
        async Task UpdateFilterCounts()
        {
            
            // Every call builds a new collection with the same eight entries and assigns it, so
            // each refresh raises one change notification and bound charts redraw. All share a
            // target of 0.5, and values run from 0.12 to 0.99.
            BulletGraphValues = new ObservableCollection<GraphValues1max>
                {
                    new GraphValues1max () { Name = "Fleet 1", Value=0.65, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 2", Value=0.12, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 3", Value=0.27, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 4", Value=0.34, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 5", Value=0.44, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 6", Value=0.54, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 7", Value=0.64, TargetValue=0.5 },
                    new GraphValues1max () { Name = "Fleet 8", Value=0.99, TargetValue=0.5 },
                };
        }
        #endregion

        #region INavigationAware
        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to its view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _currentContentType = null;
        }

        /// <summary>
        /// Refreshes on every navigation without comparing parameters; Refresh is started without
        /// being awaited.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _currentContentType = (TargetsCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
            Refresh();
        }
        #endregion

        public override void Cleanup()
        {
            _currentContentType = null;

            // Only Cleanup assigns this command in this class, so it stays null throughout.
            SelectFilterCommand = null;

            if (_overdueActivities != null)
            {
                _overdueActivities.Clear();
                _overdueActivities = null;
            }
            if (_rescheduledActivities != null)
            {
                _rescheduledActivities.Clear();
                _rescheduledActivities = null;
            }
            if (_forApprovalActivities != null)
            {
                _forApprovalActivities.Clear();
                _forApprovalActivities = null;
            }

            if (_selectedActivities != null)
            {
                _selectedActivities = null;
            }


            // Goes through the property so the binding sees the selection cleared.
            if (SelectedActivity != null)
            {
                SelectedActivity = null;
            }

            // Emptied before release, so views still holding the list see it empty.
            if (InspectionsData != null)
            {
                InspectionsData.Clear();
                InspectionsData = null;
            }

            if (BulletGraphValues != null)
            {
                BulletGraphValues.Clear();
                BulletGraphValues = null;
            }
            base.Cleanup();
        }
    }

    /// <summary>
    /// One bar of the bullet graph: Name labels the row, Value is the measured amount and
    /// TargetValue the marker. In the data built above, both are fractions between 0 and 1.
    /// </summary>
    public class GraphValues1max
    {
        public double Value
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public double TargetValue
        {
            get;
            set;
        }
    }
}
