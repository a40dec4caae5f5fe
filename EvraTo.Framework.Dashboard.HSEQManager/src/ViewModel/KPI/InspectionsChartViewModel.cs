/*
 * Drives bullet charts of third-party inspection results per fleet, split into seven series: PSC
 * all, cont, bulk and oil, and OM all, oil and chem. Prism navigation parameters fill
 * Fleets.FltId, FltType and SitId. When any of these changes, or the vessel selection event brings
 * a new vessel id, Refresh fetches the inspections for Fleets and rebuilds every series. Both
 * commands run NavigateExecute, which publishes a navigation to the targets content and then the
 * chosen fleet's name. Cleanup unsubscribes the event, detaches handlers and clears every
 * collection.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using Microsoft.Practices.Prism.Regions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using Microsoft.Practices.Prism.PubSubEvents;
using Telerik.Windows.Controls;
using System.Windows;
using System.Timers;
using System;
using System.Collections.ObjectModel;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI
{
    internal class InspectionsChartViewModel : BaseViewModel, INavigationAware
    {
        #region Members

        /// <summary>
        /// Set once in the constructor and used for the subscription, for navigation publishing and
        /// in Cleanup.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private readonly TargetsHelper _activitiesHelper;
        private IEnumerable<object> _selectedActivities;
        private TargetsCategoryType? _currentContentType;
        /// <summary>
        /// Last vessel id seen from VesselSelectionChangedEvent, kept only to ignore repeats; the
        /// fetch itself uses Fleets.
        /// </summary>
        private string _currentVesselId;
        private object _selectedActivity;
        private int _chartInterval;
        private ObservableCollection<BulletGraphOutputDetails> _pscAll;
        private ObservableCollection<BulletGraphOutputDetails> _pscCont;
        private ObservableCollection<BulletGraphOutputDetails> _pscBulk;
        private ObservableCollection<BulletGraphOutputDetails> _pscOil;
        private ObservableCollection<BulletGraphOutputDetails> _omAll;
        private ObservableCollection<BulletGraphOutputDetails> _omOil;
        private ObservableCollection<BulletGraphOutputDetails> _omChem;
        private List<FleetThirdPartyInspection> _thirdPartyInspection;
        private UserFleet _fleets;
        private RelayCommand<object> _inspectionChartMaxCommand;

        #endregion
        #region Constructor
        public InspectionsChartViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            // Called with this class's name before subscribing; AddEventAggregatorDetails then
            // records the new token under the event and class names.
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().ClearAllSubscription("InspectionsChartViewModel");

            var token = _eventAggregator.GetEvent<VesselSelectionChangedEvent>()
                .Subscribe(VesselSelectionChangedHandler);
            AddEventAggregatorDetails("VesselSelectionChangedEvent", "InspectionsChartViewModel",token);

            _activitiesHelper = new TargetsHelper();

            // Any property change on this view model re-evaluates InspectionChartMaxCommand's
            // CanExecute, and the first such change also creates the command through its lazy
            // getter.
            this.PropertyChanged += InspectionsChartViewModel_PropertyChanged;

            InitializeCommands();
        }

        #endregion
        #region Properties
        private void InspectionsChartViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            InspectionChartMaxCommand.RaiseCanExecuteChanged();
        }

        public ICommand SelectFilterCommand { private set; get; }

        public IEnumerable<object> SelectedActivities
        {
            get { return _selectedActivities; }
            set { Set(ref _selectedActivities, value, "SelectedActivities"); }
        }

        public object SelectedActivity
        {
            get
            {
                return _selectedActivity;
            }
            set { Set(ref _selectedActivity, value, "SelectedActivity"); }
        }

        public int ChartInterval
        {
            get { return _chartInterval; }
            set { Set(() => ChartInterval, ref _chartInterval, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> PSCAll
        {
            get { return _pscAll; }
            set { Set(() => PSCAll, ref _pscAll, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> PSCCont
        {
            get { return _pscCont; }
            set { Set(() => PSCCont, ref _pscCont, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> PSCBulk
        {
            get { return _pscBulk; }
            set { Set(() => PSCBulk, ref _pscBulk, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> PSCOil
        {
            get { return _pscOil; }
            set { Set(() => PSCOil, ref _pscOil, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> OMAll
        {
            get { return _omAll; }
            set { Set(() => OMAll, ref _omAll, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> OMOil
        {
            get { return _omOil; }
            set { Set(() => OMOil, ref _omOil, value); }
        }

        public ObservableCollection<BulletGraphOutputDetails> OMChem
        {
            get { return _omChem; }
            set { Set(() => OMChem, ref _omChem, value); }
        }

        public List<FleetThirdPartyInspection> ThirdPartyInspections
        {
            get { return _thirdPartyInspection; }
            set { Set(() => ThirdPartyInspections, ref _thirdPartyInspection, value); }
        }

        public UserFleet Fleets
        {
            get { return _fleets; }
            set
            {
                Set(ref _fleets, value, "Fleets");
            }
        }
        public ICommand NavigateCommand { private set; get; }

        /// <summary>
        /// Created on first access, and created again if Cleanup has nulled the field and the
        /// property is read later; like NavigateCommand, it runs NavigateExecute.
        /// </summary>
        public RelayCommand<object> InspectionChartMaxCommand
        {
            get
            {
                return _inspectionChartMaxCommand ?? (_inspectionChartMaxCommand = new RelayCommand<object>(NavigateExecute));
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// A repeated vessel id is ignored; a new one triggers Refresh without awaiting it, so the
        /// handler returns before the data arrives.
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
        /// Publishes twice. For any non-null parameter it first asks the dashboard to show the
        /// content under TargetsContentKey. After a 250 ms wait, which also happens for a null
        /// parameter, it publishes the Name of a BulletGraphOutputDetails parameter;
        /// UpdateFilterCounts fills that Name with the fleet name. Other parameter types get the
        /// content navigation but no name.
        /// </summary>
        private async void NavigateExecute(object parameter)
        {
            if (parameter != null)
            {
                string contentKey = "TargetsContentKey";
                if (!string.IsNullOrWhiteSpace(contentKey))
                {
                    _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Publish(new NavigateToDashboardContent
                    {
                        ContentKey = contentKey
                    });
                }
            }
            // The wait puts the fleet name a quarter second behind the content navigation
            // published above.
            await Task.Delay(250);
            var details = parameter as BulletGraphOutputDetails;
            if (details != null)
            {
                _eventAggregator.GetEvent<NavigateInspectionChartMinToMaxEvent>().Publish(details.Name);
            }
        }

        /// <summary>
        /// The busy state is cleared and then set once before the fetch, and removed after the
        /// series are rebuilt.
        /// </summary>
        private async Task Refresh()
        {

            this.ClearIsBusy();
            this.AddIsBusy();

            await UpdateFilterCounts();

            this.RemoveIsBusy();

        }

        private async Task UpdateFilterCounts()
        {
            // All seven series are set to null before the await, so bound charts show no data
            // while the fetch runs, and they stay null if the service returns null.
            PSCAll = null;
            PSCCont = null;
            PSCOil = null;
            PSCBulk = null;
            OMAll = null;
            OMChem = null;
            OMOil = null;
            // The service is queried with the whole Fleets object (FltId, FltType and SitId) and
            // the current cancellation token.
            ThirdPartyInspections = await VMService.DataService.HSEQManagerDashboardService.GetThirdPartyInspections(Fleets, GetCurrentCancellationToken());

            if (ThirdPartyInspections != null)
            {
                ObservableCollection<BulletGraphOutputDetails> pscall = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> psccont = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> pscbulk = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> pscoil = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> omall = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> omoil = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> omchem = new ObservableCollection<BulletGraphOutputDetails>();

                // Sorting by fleet name puts the fleets in the same order in all seven series,
                // with one point per fleet in each; for rows for fleets B and A, every series
                // holds A first, then B.
                foreach (var item in ThirdPartyInspections.OrderBy(x => x.FleetName))
                {
                    // Each point maps one fleet row's value, target value, target min and target
                    // max for that series, and Inverse is false in every series.
                    pscall.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.PscallValue,
                        TargetValue = item.PscallTargetValue,
                        MinValue = item.PscallTargetMin,
                        MaxValue = item.PscallTargetMax,
                        Inverse = false
                    });

                    psccont.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.PsccontValue,
                        TargetValue = item.PsccontTargetValue,
                        MinValue = item.PsccontTargetMin,
                        MaxValue = item.PsccontTargetMax,
                        Inverse = false
                    });
                    pscbulk.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.PscbulkValue,
                        TargetValue = item.PscbulkTargetValue,
                        MinValue = item.PscbulkTargetMin,
                        MaxValue = item.PscbulkTargetMax,
                        Inverse = false
                    });
                    pscoil.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.PscoilValue,
                        TargetValue = item.PscoilTargetValue,
                        MinValue = item.PscoilTargetMin,
                        MaxValue = item.PscoilTargetMax,
                        Inverse = false
                    });
                    omall.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.OmallValue,
                        TargetValue = item.OmallTargetValue,
                        MinValue = item.OmallTargetMin,
                        MaxValue = item.OmallTargetMax,
                        Inverse = false
                    });
                    omoil.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.OmoilValue,
                        TargetValue = item.OmoilTargetValue,
                        MinValue = item.OmoilTargetMin,
                        MaxValue = item.OmoilTargetMax,
                        Inverse = false
                    });
                    omchem.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.OmchemicalValue,
                        TargetValue = item.OmchemicalTargetValue,
                        MinValue = item.OmchemicalTargetMin,
                        MaxValue = item.OmchemicalTargetMax,
                        Inverse = false
                    });
                }

                // The properties are set only after the collections are complete, so each setter
                // fires once with the full data instead of charts seeing every Add.
                PSCAll = pscall;
                PSCCont = psccont;
                PSCOil = pscoil;
                PSCBulk = pscbulk;
                OMAll = omall;
                OMChem = omchem;
                OMOil = omoil;
            }
        }

        private void InitializeCommands()
        {
            NavigateCommand = new RelayCommand<object>(NavigateExecute);
        }
        #endregion

        #region INavigation

        /// <summary>
        /// Always true, so Prism reuses this instance for any navigation request to its view
        /// instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clears the stored content type when navigating away; OnNavigatedTo sets it again
            // from the parameters.
            _currentContentType = null;
        }
        /// <summary>
        /// The ContentTabItemViewModel parameter is cast directly to TargetsCategoryType, so it
        /// must be present with that type. The three string parameters use 'as', so a missing or
        /// non-string one reads as null and is compared as null. Refresh runs only when FltId,
        /// FltType or SitId differs from what Fleets holds, so navigating back with the same three
        /// values keeps the loaded charts.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _currentContentType = (TargetsCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];

            // Fleets starts null and Cleanup nulls it again, so it is created here before its
            // fields are compared.
            if (Fleets == null)
                Fleets = new UserFleet();

            var fltId = navigationContext.Parameters["SelectedVessel"] as string;
            var fltType = navigationContext.Parameters["FleetType"] as string;
            var sitId = navigationContext.Parameters["ReleationId"] as string;

            if (Fleets.FltId != fltId || Fleets.FltType != fltType || Fleets.SitId != sitId)
            {
                Fleets.FltId = fltId;
                Fleets.FltType = fltType;
                Fleets.SitId = sitId;

                Refresh();
            }
        }

        #endregion
        /// <summary>
        /// The PropertyChanged handler is detached before the properties are nulled, so the setters
        /// below cannot reach it. Otherwise a set that raises PropertyChanged would call
        /// InspectionChartMaxCommand, whose getter would create the command again just after it was
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            _eventAggregator.GetEvent<VesselSelectionChangedEvent>().Unsubscribe(VesselSelectionChangedHandler);
            this.PropertyChanged -= InspectionsChartViewModel_PropertyChanged;

            _currentContentType = null;
            SelectFilterCommand = null;
            NavigateCommand = null;
            Fleets = null;
            _inspectionChartMaxCommand = null;

            if (_selectedActivities != null)
            {
                _selectedActivities.ToList().Clear();
                _selectedActivities = null;
            }


            // Each collection is emptied before its property is nulled, so a view still holding
            // the collection sees it cleared.
            if (PSCAll != null)
            {
                PSCAll.Clear();
                PSCAll = null;
            }
            if (PSCCont != null)
            {
                PSCCont.Clear();
                PSCCont = null;
            }
            if (PSCBulk != null)
            {
                PSCBulk.Clear();
                PSCBulk = null;
            }
            if (PSCOil != null)
            {
                PSCOil.Clear();
                PSCOil = null;
            }

            if (OMAll != null)
            {
                OMAll.Clear();
                OMAll = null;
            }
            if (OMOil != null)
            {
                OMOil.Clear();
                OMOil = null;
            }
            if (OMChem != null)
            {
                OMChem.Clear();
                OMChem = null;
            }

            if (ThirdPartyInspections != null)
            {
                ThirdPartyInspections.Clear();
                ThirdPartyInspections = null;
            }

            // Base cleanup runs last, after all state here is released.
            base.Cleanup();
        }
    }
}
