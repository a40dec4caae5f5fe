/*
 * Backs a set of four bullet-graph charts that compare fleets on audits and inspections. Prism
 * navigation drives it: OnNavigatedTo copies the fleet, fleet type and relation ids from the
 * navigation parameters into Fleets. It reloads only when one of those ids changed. Refresh marks
 * the model busy while UpdateFilterCounts fetches per-fleet compliance rows and splits each row
 * into one bullet-graph entry per chart. The max command publishes events that switch the
 * dashboard to the targets content and then name the chosen fleet. Cleanup detaches the handler
 * and empties the collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

using System.Windows;

using System.Threading.Tasks;

using EvraTo.Framework.Common.ViewModel;

using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;

using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.DataServices.Shared.Contracts.Common;

using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class CultureComplianceChartViewModel : BaseViewModel, INavigationAware
    {


        private readonly IEventAggregator _eventAggregator;
        

        /// <summary>
        /// Holds the category passed in the navigation parameters, and is reset to null on
        /// navigating away or on Cleanup; within this class it is only written, never read.
        /// </summary>
        private TargetsCategoryType? _currentContentType;

        private ObservableCollection<BulletGraphOutputDetails> _qseAudit;
        private ObservableCollection<BulletGraphOutputDetails> _safetyCultureInspection;
        private ObservableCollection<BulletGraphOutputDetails> _sailingNavigationAudit;
        private ObservableCollection<BulletGraphOutputDetails> _sailingTechnicalInspection;
        /// <summary>
        /// Raw per-fleet rows from the data service; the four chart collections above are all
        /// derived from this list in UpdateFilterCounts.
        /// </summary>
        private List<FleetCultureCompliance> _cultureCompliance;

        public CultureComplianceChartViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The handler has an empty body; Cleanup removes this subscription again.
            PropertyChanged += CultureComplianceChartViewModel_PropertyChanged;
        }
        public ObservableCollection<BulletGraphOutputDetails> QSEAudit
        {
            get { return _qseAudit; }
            set { Set(() => QSEAudit, ref _qseAudit, value); }
        }
        public ObservableCollection<BulletGraphOutputDetails> SafetyCultureInspection
        {
            get { return _safetyCultureInspection; }
            set { Set(() => SafetyCultureInspection, ref _safetyCultureInspection, value); }
        }
        public ObservableCollection<BulletGraphOutputDetails> SailingNavigationAudit
        {
            get { return _sailingNavigationAudit; }
            set { Set(() => SailingNavigationAudit, ref _sailingNavigationAudit, value); }
        }
        public ObservableCollection<BulletGraphOutputDetails> SailingTechnicalInspection
        {
            get { return _sailingTechnicalInspection; }
            set { Set(() => SailingTechnicalInspection, ref _sailingTechnicalInspection, value); }
        }
        public List<FleetCultureCompliance> CultureCompliance
        {
            get { return this._cultureCompliance; }
            set { this.Set(() => this.CultureCompliance, ref this._cultureCompliance, value); }
        }
        private UserFleet _fleets;
        public UserFleet Fleets
        {
            get { return _fleets; }
            set
            {
                // OnNavigatedTo changes the ids on this object in place, so those changes raise no
                // change notification for Fleets; only replacing the object does.
                Set(ref _fleets, value, "Fleets");
            }
        }
        private RelayCommand<object> _cultureComplianceChartMaxCommand;
        public RelayCommand<object> CultureComplianceChartMaxCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance until Cleanup drops it.
                _cultureComplianceChartMaxCommand = _cultureComplianceChartMaxCommand ?? new RelayCommand<object>(NavigateExecute);
                return _cultureComplianceChartMaxCommand;
            }
        }
        private void CultureComplianceChartViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
        }
        /// <summary>
        /// Invoked with the bullet-graph entry the user picked; async void, so callers cannot await
        /// it and exceptions surface on the synchronization context.
        /// </summary>
        private async void NavigateExecute(object parameter)
        {
            

            if (parameter != null)
            {

                // Key published to the dashboard to switch to the targets content.
                var contentKey = "TargetsContentKey";
                if (!string.IsNullOrWhiteSpace(contentKey))
                {
                    _eventAggregator
                        .GetEvent<NavigateToDashboardContentEvent>()
                        .Publish(new NavigateToDashboardContent
                        {
                            ContentKey = contentKey
                        });
                }
            }
            // Yields for 250 ms so the fleet name is published a quarter second after the
            // content-switch event rather than in the same pass.
            await Task.Delay(250);

            // Sends only the Name of the chosen BulletGraphOutputDetails, which is the fleet name
            // set in UpdateFilterCounts.
            _eventAggregator.GetEvent<NavigateInspectionChartMinToMaxEvent>().Publish((parameter as BulletGraphOutputDetails).Name);
        }
        async Task Refresh()
        {
            // The base class busy markers bracket the load; RemoveIsBusy runs only after
            // UpdateFilterCounts completes.
            ClearIsBusy();
            AddIsBusy();

            await UpdateFilterCounts();

            RemoveIsBusy();
        }

        async Task UpdateFilterCounts()
        {
            // Emptying the charts first means that, while the request runs or when the service
            // returns null, the bound graphs show nothing rather than the previous fleet's data.
            QSEAudit = null;
            SafetyCultureInspection = null;
            SailingNavigationAudit = null;
            SailingTechnicalInspection = null;

            // The cancellation token comes from the base class, so the request can be stopped
            // through it.
            CultureCompliance = await VMService.DataService.HSEQManagerDashboardService.GetCultureComplianceFleetSafety(
                Fleets,
                GetCurrentCancellationToken());

            if (CultureCompliance != null)
            {
                ObservableCollection<BulletGraphOutputDetails> qseAudit = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> sailingNavigationAudit = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> safetyCultureInspection = new ObservableCollection<BulletGraphOutputDetails>();
                ObservableCollection<BulletGraphOutputDetails> sailingTechnicalInspection = new ObservableCollection<BulletGraphOutputDetails>();
                // Sorting by FleetName keeps the four charts listing fleets in the same order.
                foreach (var item in CultureCompliance.OrderBy(x => x.FleetName))
                {
                    qseAudit.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.QseauditValue,
                        TargetValue = item.QseauditTargetValue,
                        MinValue = item.QseauditMinValue,
                        MaxValue = item.QseauditMaxValue,

                    });
                    safetyCultureInspection.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.HseqvisitsValue > item.HseqvisitsMaxValue && item.HseqvisitsValue != null && item.HseqvisitsMaxValue != null ? item.HseqvisitsMaxValue : item.HseqvisitsValue,
                        TargetValue = item.HseqvisitsTargetValue,
                        MinValue = item.HseqvisitsMinValue,
                        MaxValue = item.HseqvisitsMaxValue,
                    });
                    sailingNavigationAudit.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.SailingNavAuditsValue,
                        TargetValue = item.SailingNavAuditsTargetValue,
                        MinValue = item.SailingNavAuditsMinValue,
                        MaxValue = item.SailingNavAuditsMaxValue,
                    });
                    sailingTechnicalInspection.Add(new BulletGraphOutputDetails()
                    {
                        Name = item.FleetName,
                        Value = item.TechnicalInspectionValue,
                        TargetValue = item.TechnicalInspectionTargetValue,
                        MinValue = item.TechnicalInspectionMinValue,
                        MaxValue = item.TechnicalInspectionMaxValue
                    });
                }
                // The collections are filled as locals and assigned once each, so every chart gets
                // a single property-change notification instead of one per added item.
                QSEAudit = qseAudit;
                SafetyCultureInspection = safetyCultureInspection;
                SailingNavigationAudit = sailingNavigationAudit;
                SailingTechnicalInspection = sailingTechnicalInspection;
            }

        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to its view, which is
        /// why OnNavigatedTo compares against the ids already held.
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
            // The parameter is unboxed directly to TargetsCategoryType.
            _currentContentType = (TargetsCategoryType)navigationContext.Parameters["ContentTabItemViewModel"];
            if (Fleets == null)
                Fleets = new UserFleet();
            // The as casts give null for a missing or non-string parameter, and a null id then
            // takes part in the comparison like any other value.
            var fltId = navigationContext.Parameters["SelectedVessel"] as string;
            var fltType = navigationContext.Parameters["FleetType"] as string;
            var sitId = navigationContext.Parameters["ReleationId"] as string;
            // Reloads only when at least one id differs, e.g. going back to the same fleet keeps
            // the loaded charts; Refresh is started without being awaited.
            if (Fleets.FltId != fltId || Fleets.FltType != fltType || Fleets.SitId != sitId)
            {
                Fleets.FltId = fltId; Fleets.FltType = fltType; Fleets.SitId = sitId;
                Refresh();
            }
        }
        public override void Cleanup()
        {
            // Detaches the handler and drops the cached command so a later access builds a new
            // one.
            PropertyChanged -= CultureComplianceChartViewModel_PropertyChanged;
            _cultureComplianceChartMaxCommand = null;
            Fleets = null;

            _currentContentType = null;
            if (QSEAudit != null)
            {
                QSEAudit.Clear();
                QSEAudit = null;
            }
            if (SafetyCultureInspection != null)
            {
                SafetyCultureInspection.Clear();
                SafetyCultureInspection = null;
            }
            if (SailingNavigationAudit != null)
            {
                SailingNavigationAudit.Clear();
                SailingNavigationAudit = null;
            }
            if (SailingTechnicalInspection != null)
            {
                SailingTechnicalInspection.Clear();
                SailingTechnicalInspection = null;
            }
            // The raw list is emptied but the reference is kept, unlike the four chart
            // collections, which are also set to null.
            if (CultureCompliance != null)
            {
                CultureCompliance.Clear();
            }

            base.Cleanup();
        }
    }
}
