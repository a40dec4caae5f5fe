/*
 * Serves as a Prism navigation target that draws a bullet chart of per-fleet values against a
 * target. When navigated to, it reads a category from the "ContentTabItemViewModel" parameter and
 * starts Refresh. Refresh marks the view model busy, replaces BulletGraphValues and clears the
 * busy mark. OnNavigatedFrom forgets the category, and Cleanup drops the activity lists.
 * GraphValues3max holds one bar of the chart: a name, a value and a target.
 */
using Contracts.Custom;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class CultureComplianceChartMaxViewModel : BaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly TargetsHelper _activitiesHelper;
        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;
        private IEnumerable<object> _selectedActivities;
        /// <summary>
        /// Set on navigation and reset to null on leaving and in Cleanup; null means the view is
        /// not currently shown.
        /// </summary>
        private TargetsCategoryType? _currentContentType;
        private string _currentVesselId;
        private object _selectedActivity;
        private int _chartInterval;
        private List<InspectionsCategory> _inspectionsData;
        private ObservableCollection<GraphValues3max> _bulletGraphValues;

        public CultureComplianceChartMaxViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _activitiesHelper = new TargetsHelper();
        }

        #region Properties

        public ICommand SelectFilterCommand { get; private set; }

        public IEnumerable<object> SelectedActivities
        {
            get => _selectedActivities;
            set => Set(ref _selectedActivities, value);
        }

        public object SelectedActivity
        {
            get => _selectedActivity;
            set => Set(ref _selectedActivity, (dynamic)value);
        }

       public int ChartInterval
        {
            get => _chartInterval;
            set => Set(() => ChartInterval, ref _chartInterval, value);
        }

        public List<InspectionsCategory> InspectionsData
        {
            get => _inspectionsData;
            set => Set(() => InspectionsData, ref _inspectionsData, value);
        }

        public ObservableCollection<GraphValues3max> BulletGraphValues
        {
            get => _bulletGraphValues;
            set => Set(() => BulletGraphValues, ref _bulletGraphValues, value);
        }

        #endregion

        /// <summary>
        /// Busy state is cleared and then set once before the await and removed after it, so it
        /// stays on only while UpdateFilterCounts runs. If that call throws, RemoveIsBusy is not
        /// reached.
        /// </summary>
        private async Task Refresh()
        {
            ClearIsBusy();
            AddIsBusy();

            await UpdateFilterCounts();

            RemoveIsBusy();
        }

        private async Task UpdateFilterCounts()
        {
            
            // The whole collection is replaced rather than edited, so the binding sees a single
            // property change. It holds a fixed list of eight entries, each with target 0.50; for
            // example, Fleet 14 at 0.38 falls below its target while the others exceed it.
            BulletGraphValues = new ObservableCollection<GraphValues3max>()
            {

                 new GraphValues3max()
                 {
                     Name = "Fleet 11",
                     Value = 0.85,
                     TargetValue = 0.50
                 },
              new GraphValues3max()
                 {
                     Name = "Fleet 12",
                     Value = 0.82,
                     TargetValue = 0.50

                 },
                 new GraphValues3max()
                 {
                     Name = "Fleet 13",
                     Value = 0.87,
                     TargetValue = 0.50

                 },
                     new GraphValues3max()
                 {
                     Name = "Fleet 14",
                     Value = 0.38,
                     TargetValue = 0.50

                 },
                     new GraphValues3max()
                 {
                     Name = "Fleet 15",
                     Value = 0.84,
                     TargetValue = 0.50

                 },
                     new GraphValues3max()
                 {
                     Name = "Fleet 16",
                     Value = 0.84,
                     TargetValue = 0.50

                 },
                     new GraphValues3max()
                 {
                     Name = "Fleet 17",
                     Value = 0.84,
                     TargetValue = 0.50

                 },
                       new GraphValues3max()
                 {
                     Name = "Fleet 18",
                     Value = 0.89,
                     TargetValue = 0.50

                 },
            };
           
        }

        public override void Cleanup()
        {
            _currentContentType = null;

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

            base.Cleanup();
        }

        #region INavigationAware Implementation
        /// <summary>
        /// Returning true lets the region reuse an existing instance of this view for every
        /// navigation request instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _currentContentType = null;
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The parameter must be a boxed TargetsCategoryType; a missing key yields null and the
            // unboxing cast throws.
            _currentContentType = (TargetsCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];

            // Refresh is started and not awaited, so OnNavigatedTo returns when Refresh first
            // yields.
            Refresh();
        }
        #endregion
    }

    /// <summary>
    /// Plain data with no change notification; a property edited after binding is not shown unless
    /// the collection is replaced.
    /// </summary>
    public class GraphValues3max
    {
        public double Value { get; set; }
        public string Name { get; set; }
        public double TargetValue { get; set; }
    }
}
