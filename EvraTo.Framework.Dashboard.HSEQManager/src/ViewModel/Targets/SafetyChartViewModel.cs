/*
 * Feeds five fleet safety bullet-graph series (LTIF, TRCF, incident ratio, near miss, unsafe
 * conditions) from one list of IncidentFleetSafety records loaded for the fleet key in Fleets. A
 * reload runs in two cases: OnNavigatedTo sees a changed fleet id, fleet type or relation id, or
 * VesselSelectionChangedEvent brings a new vessel id. Each reload empties the series, calls the
 * dashboard service, and then assigns freshly built collections. Clicking a graph runs
 * SafetyChartMaxCommand, which publishes a navigation to the targets content and then the clicked
 * fleet's name. Cleanup undoes the event subscriptions and releases every collection.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class SafetyChartViewModel : BaseViewModel, INavigationAware
    {
        #region Private fields
        private readonly IEventAggregator _eventAggregator;
        private readonly TargetsHelper _activitiesHelper;
        private IEnumerable<object> _selectedActivities;
        /// <summary>
        /// Holds the category passed in the "ContentTabItemViewModel" navigation parameter;
        /// OnNavigatedFrom and Cleanup reset it to null.
        /// </summary>
        private TargetsCategoryType? _currentContentType;
        /// <summary>
        /// Last vessel id received from VesselSelectionChangedEvent, kept so that a repeated id
        /// does not start another reload.
        /// </summary>
        private string _currentVesselId;
        private dynamic _selectedActivity;
        private int _chartInterval;
        private ObservableCollection<BulletGraphOutputDetails> _ltif;
        private ObservableCollection<BulletGraphOutputDetails> _trcf;
        private ObservableCollection<BulletGraphOutputDetails> _incidentRatio;
        private ObservableCollection<BulletGraphOutputDetails> _nearMiss;
        private ObservableCollection<BulletGraphOutputDetails> _unsafeConditions;
        private List<IncidentFleetSafety> _safety;
        /// <summary>
        /// Query key sent to GetIncidentFleetSafety; OnNavigatedTo creates it and fills its three
        /// ids from navigation parameters.
        /// </summary>
        private UserFleet _fleets;
        #endregion
        #region Public Properties
        public ICommand SelectFilterCommand { get; private set; }
        public IEnumerable<object> SelectedActivities
        {
            get
            {
                return _selectedActivities;
            }
            set
            {
                Set(ref _selectedActivities, value, "SelectedActivities");
            }
        }

        public dynamic SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(ref _selectedActivity, value); }
        }

        public int ChartInterval
        {
            get { return _chartInterval; }
            set { Set(() => ChartInterval, ref _chartInterval, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> LTIF
        {
            get { return _ltif; }
            set { Set(() => LTIF, ref _ltif, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> TRCF
        {
            get { return _trcf; }
            set { Set(() => TRCF, ref _trcf, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> IncidentRatio
        {
            get { return _incidentRatio; }
            set { Set(() => IncidentRatio, ref _incidentRatio, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> NearMiss
        {
            get { return _nearMiss; }
            set { Set(() => NearMiss, ref _nearMiss, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> UnsafeConditions
        {
            get { return _unsafeConditions; }
            set { Set(() => UnsafeConditions, ref _unsafeConditions, value); }
        }

        public List<IncidentFleetSafety> Safety
        {
            get { return _safety; }
            set { Set(() => Safety, ref _safety, value); }
        }
        public UserFleet Fleets
        {
            get
            {
                return _fleets;
            }
            set
            {
                Set(ref _fleets, value, "Fleets");
            }
        }

        #endregion
        #region Constructor

        public SafetyChartViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Subscriptions registered under this type's name are cleared before subscribing, and
            // the new token is then recorded under the same name, so a later instance can clear
            // this one the same way.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscription(GetType().Name);
            var token = _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", GetType().Name, token);
            _activitiesHelper = new TargetsHelper();
            // Every property change re-raises CanExecuteChanged on SafetyChartMaxCommand; reading
            // that property here also creates the command on first use.
            PropertyChanged += OnPropertyChanged;
        }
        #endregion

        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SafetyChartMaxCommand.RaiseCanExecuteChanged();
        }

        #region Commands
        public ICommand NavigateCommand { get; private set; }

        private RelayCommand<object> _safetyChartMaxCommand;
        public RelayCommand<object> SafetyChartMaxCommand
        {
            // Created lazily and without a CanExecute predicate; Cleanup nulls the field, so a
            // later read would build a new command.
            get { return _safetyChartMaxCommand ?? (_safetyChartMaxCommand = new RelayCommand<object>(NavigateExecute)); }
        }
        #endregion
        #region Command Implementations

        /// <summary>
        /// Only a vessel id different from the stored one triggers Refresh, which reloads with the
        /// current Fleets key; Refresh is not awaited, so this handler returns before the data
        /// arrives.
        /// </summary>
        private void VesselSelectionChangedHandler(string vesselId)
        {
            if (_currentVesselId != vesselId)
            {
                _currentVesselId = vesselId;
                Refresh();
            }
        }

        /// <summary>
        /// The parameter is the BulletGraphOutputDetails item of the clicked graph. When it is
        /// non-null, a navigation to "TargetsContentKey" is published first. After a 250 ms pause,
        /// the item's Name is published on NavigateInspectionChartMinToMaxEvent, giving the content
        /// opened by the navigation that long to be in place before the name arrives.
        /// </summary>
        private async void NavigateExecute(object parameter)
        {
            if (parameter != null)
            {
                var contentKey = "TargetsContentKey";
                if (!String.IsNullOrWhiteSpace(contentKey))
                {
                    _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Publish(new NavigateToDashboardContent
                    {
                        ContentKey =
                           contentKey
                    });
                }
            }
            await System.Threading.Tasks.Task.Delay(250);
            _eventAggregator.GetEvent<NavigateInspectionChartMinToMaxEvent>().Publish((parameter as BulletGraphOutputDetails).Name );

        }


        #endregion
        /// <summary>
        /// ClearIsBusy runs before AddIsBusy so that busy state left by an earlier, unfinished
        /// refresh does not stack with this one; RemoveIsBusy runs only after UpdateFilterCounts
        /// has finished.
        /// </summary>
        private async System.Threading.Tasks.Task Refresh()
        {

            ClearIsBusy();
            AddIsBusy();

            await UpdateFilterCounts();
            RemoveIsBusy();

        }
        #region Methods
        /// <summary>
        /// The five series are set to null first, so bound charts show nothing while the service
        /// call runs and stay empty if it returns null. The result is stored in Safety. Each series
        /// is built in a local collection and assigned only once complete, so a chart receives one
        /// full collection rather than a change for every added item.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateFilterCounts()
        {
           
            TRCF = null;
            LTIF = null;
            IncidentRatio = null;
            NearMiss = null;
            UnsafeConditions = null;
            // GetCurrentCancellationToken passes the view model's current token to the service
            // call.
            Safety = await VMService.DataService.HSEQManagerDashboardService.GetIncidentFleetSafety(Fleets, GetCurrentCancellationToken());
            if(Safety!=null)
            {
                ObservableCollection < BulletGraphOutputDetails > ltif = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection < BulletGraphOutputDetails > trcf = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection < BulletGraphOutputDetails > incidentRatio = new ObservableCollection<BulletGraphOutputDetails>() ;
                ObservableCollection < BulletGraphOutputDetails > nearMiss = new ObservableCollection<BulletGraphOutputDetails>() ;
                ObservableCollection < BulletGraphOutputDetails > unsafeConditions = new ObservableCollection<BulletGraphOutputDetails>() ;

                // Sorting by FleetName gives all five series the same fleet order; for example,
                // records for fleets "B" and "A" yield A then B in every chart.
                foreach (var item in Safety.OrderBy(x => x.FleetName))
                {
                    // Each record produces one entry per series, named by its fleet, with that
                    // metric's value, target, minimum and maximum copied straight from the record.
                    ltif.Add(new BulletGraphOutputDetails()
                    {
                        Name=item.FleetName,
                        Value = item.Ltifvalue,
                        TargetValue = item.LtiftargetValue,
                        MinValue = item.LtifminValue,
                        MaxValue = item.LtifmaxValue,
                        Inverse = false
                    });

                    trcf.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.Trcfvalue,
                        TargetValue = item.TrcftargetValue,
                        MinValue = item.TrcfminValue,
                        MaxValue = item.TrcfmaxValue,
                        Inverse = false
                    });

                    incidentRatio.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.IncidentRatioValue,
                        TargetValue = item.IncidentRatioTargetValue,
                        MinValue = item.IncidentRatioMinValue,
                        MaxValue = item.IncidentRatioMaxValue,
                        Inverse = false
                    });

                    // Near miss and unsafe conditions are the two series built with Inverse =
                    // true; the other three use false.
                    nearMiss.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.NearMissPmvalue,
                        TargetValue = item.NearMissPmtargetValue,
                        MinValue = item.NearMissPmminValue,
                        MaxValue = item.NearMissPmmaxValue,
                        Inverse = true
                    });

                    // The target value comes from UnsafeActsConditionsTargetValue, while the
                    // value, minimum and maximum come from the Pm-suffixed fields.
                    unsafeConditions.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.UnsafeActsConditionsPmvalue,
                        TargetValue = item.UnsafeActsConditionsTargetValue,
                        MinValue = item.UnsafeActsConditionsPmminValue,
                        MaxValue = item.UnsafeActsConditionsPmmaxValue,
                        Inverse = true
                    });


                }

                TRCF = trcf;
                LTIF = ltif;
                IncidentRatio = incidentRatio;
                NearMiss = nearMiss;
                UnsafeConditions = unsafeConditions;
            }          

        }
        #endregion

        #region Interface Implementations

        /// <summary>
        /// Returning true makes Prism reuse this existing instance for every navigation request to
        /// it, so OnNavigatedTo must detect changed parameters itself.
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
        /// The "ContentTabItemViewModel" parameter is unboxed with a direct cast, so it must be
        /// present and be a TargetsCategoryType. The three fleet parameters are read with "as
        /// string" and become null when they are absent. A reload happens when any of the three ids
        /// differs; for example, the same fleet id and type with a new relation id still refreshes.
        /// Refresh is not awaited.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _currentContentType = (TargetsCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
            if (Fleets == null) Fleets = new UserFleet();
            string fltId = navigationContext.Parameters["SelectedVessel"] as string;
            string fltType = navigationContext.Parameters["FleetType"] as string;
            string sitId = navigationContext.Parameters["ReleationId"] as string;
            if (Fleets.FltId != fltId || Fleets.FltType != fltType || Fleets.SitId!=sitId)
            {
                Fleets.FltId = fltId;
                Fleets.FltType = fltType;
                Fleets.SitId = sitId;
                Refresh();
            }               
                }
    
        #endregion

        /// <summary>
        /// Unsubscribes the vessel handler and detaches OnPropertyChanged before the properties are
        /// nulled, so the nulling does not re-raise command state. Each collection is cleared and
        /// then nulled, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(VesselSelectionChangedHandler);          
            PropertyChanged -= OnPropertyChanged;
            SelectFilterCommand = null;
            NavigateCommand = null;
            _safetyChartMaxCommand = null;
            if (_selectedActivities != null)
            {
                _selectedActivities.ToList().Clear();
                _selectedActivities = null;
            }
            if (_currentContentType != null)
            {
                _currentContentType = null;
            }
            if (SelectedActivity != null)
            {
                SelectedActivity = null;
            }
            if (LTIF != null)
            {
                LTIF.Clear();
                LTIF = null;
            }

            if (TRCF != null)
            {
                TRCF.Clear();
                TRCF = null;
            }
            if (IncidentRatio != null)
            {
                IncidentRatio.Clear();
                IncidentRatio = null;
            }
            if (NearMiss != null)
            {
                NearMiss.Clear();
                NearMiss = null;
            }
            if (UnsafeConditions != null)
            {
                UnsafeConditions.Clear();
                UnsafeConditions = null;
            }
            if (Safety != null)
            {
                // Safety holds the list returned by the service, so clearing it empties that list
                // itself and not a copy.
                Safety.Clear();
                Safety = null;
            }
            if (Fleets != null)
            {
                Fleets = null;
            }

            base.Cleanup();
        }
    }
}
