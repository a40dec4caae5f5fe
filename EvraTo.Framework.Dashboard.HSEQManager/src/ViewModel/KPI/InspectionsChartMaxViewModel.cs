/*
 * A view model for a Prism navigation region that fills a bullet graph with named entries, each
 * holding a value and a target. When it is navigated to, it reads a category type from the
 * navigation parameters and runs Refresh, which sets a busy state around UpdateFilterCounts. Bound
 * properties are assigned through the base class Set helper. Cleanup detaches the constructor's
 * handlers and clears and releases the collections and selections the class holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.View.KPI;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI
{
    internal class InspectionsChartMaxViewModel : BaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly TargetsHelper _activitiesHelper;
        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;
        private IEnumerable<object> _selectedActivities;
        private TargetsCategoryType? _currentContentType;

        private string _currentVesselId;

        private object _selectedActivity;

        /// <summary>
        /// Both handlers attached here are detached in Cleanup, so adding a handler means adding
        /// its removal there too.
        /// </summary>
        public InspectionsChartMaxViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _activitiesHelper = new TargetsHelper();

            PropertyChanged += ActivitiesChartViewModel_PropertyChanged;
            PropertyChanged += InspectionsChartMaxViewModel_PropertyChanged;
        }

        private void ActivitiesChartViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
        private void InspectionsChartMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(CurrentContentType):
                    break;
            }
        }
        public ICommand SelectFilterCommand { get; private set; }

        public IEnumerable<object> SelectedActivities
        {
            get { return _selectedActivities; }
            set { Set(ref _selectedActivities, value); }
        }

        public object SelectedActivity
        {
            get
            {
                return _selectedActivity;
            }
            set
            {
                Set(ref _selectedActivity, value);
            }
        }
        

        public TargetsCategoryType? CurrentContentType
        {
            get => _currentContentType;
            // Only assignments through this property go through Set; the navigation methods and
            // Cleanup write _currentContentType directly, so those changes bypass it.
            set => Set(nameof(CurrentContentType), ref _currentContentType, value);
        }

        private int _chartInterval;

        public int ChartInterval
        {
            get => _chartInterval;
            set => Set(nameof(ChartInterval), ref _chartInterval, value);
        }

        private List<InspectionsCategory> _inspectionsData;

        public List<InspectionsCategory> InspectionsData
        {
            get => _inspectionsData;
            set => Set(nameof(InspectionsData), ref _inspectionsData, value);
        }

        private ObservableCollection<GraphValues2max> _bulletGraphValues;
        public ObservableCollection<GraphValues2max> BulletGraphValues
        {
            get => _bulletGraphValues;
            set => Set(nameof(BulletGraphValues), ref _bulletGraphValues, value);
        }

        /// <summary>
        /// Busy state is cleared and then set once. Any exception from the update is caught and not
        /// rethrown, and the finally block still calls RemoveIsBusy.
        /// </summary>
        private async Task Refresh()
        {
            ClearIsBusy();
            AddIsBusy();
            try
            {
                await UpdateFilterCounts();
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The whole collection is replaced instead of its items being edited, so bindings receive
        /// a new BulletGraphValues instance. All eight entries have a target of 0.5, and every
        /// value is 0.12 except Fleet 5 at 0.92, the only one above its target. With no await
        /// inside, the method completes synchronously.
        /// </summary>
        private async Task UpdateFilterCounts()
        {
            BulletGraphValues = new ObservableCollection<GraphValues2max>()
          {
            new GraphValues2max(){Name = "Fleet 1",Value = 0.12,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 2",Value = 0.12,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 3",Value = 0.12,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 4",Value = 0.12,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 5",Value = 0.92,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 6",Value = 0.12,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 7",Value = 0.12,TargetValue=0.5},
            new GraphValues2max(){Name = "Fleet 8",Value = 0.12,TargetValue=0.5}
          };
        }

        /// <summary>
        /// Returning true lets Prism reuse this one instance for every navigation request to the
        /// region.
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
        /// The parameter is unboxed to a non-nullable enum, so a missing entry or a value of
        /// another type throws here. Refresh is not awaited, but because its awaited work finishes
        /// synchronously, the graph values are already set when this method returns.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _currentContentType = 
                (TargetsCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
            Refresh();
        }

        /// <summary>
        /// The handlers are detached first, so the property setters used below do not invoke them.
        /// Each collection is cleared before it is released, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            PropertyChanged -= ActivitiesChartViewModel_PropertyChanged;
            PropertyChanged -= InspectionsChartMaxViewModel_PropertyChanged;

            _currentContentType = null;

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

            // Assigning through the property, not the field, sends the null through Set like any
            // other selection change.
            if (SelectedActivity != null)
            {
                SelectedActivity = null;
            }
            if (InspectionsData != null)
            {
                InspectionsData.Clear();
                InspectionsData = null;
            }
            // Clearing first means anything observing the ObservableCollection sees it emptied
            // before the property is set to null.
            if (BulletGraphValues != null)
            {
                BulletGraphValues.Clear();
                BulletGraphValues = null;
            }

            base.Cleanup();
        }
    }


    /// <summary>
    /// A plain holder for one bullet graph entry with a label, a value and a target. It raises no
    /// change notifications, so editing an existing instance does not update bound views;
    /// UpdateFilterCounts builds a new collection instead.
    /// </summary>
    public class GraphValues2max
    {
        public double Value { get; set; }
        public string Name { get; set; }
        public double TargetValue { get; set; }
    }
}
