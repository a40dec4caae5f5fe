/*
 * Loads serious incident or accident records for an office and user, shows them with a
 * year-to-date header, and opens the incident detail view filtered to one record. Refresh creates
 * a cancellation source for each load, and Cleanup cancels it. A load still running when the tile
 * is cleaned up therefore ends in the swallowed cancellation path instead of writing to cleared
 * fields. Both the selection command and the vessel click command reach NavigateIncidentReport,
 * which builds a single-record filter from SelectedIncident.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using System;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class HazocMaxViewModel: BaseTileViewModel
    {
        #region "Local Variables"

        /// <summary>
        /// Relay command for navigation
        /// </summary>
        private RelayCommand _navigateIncidentReportingCommand;

        /// <summary>
        /// Relay command for On Vessel click
        /// </summary>
        private RelayCommand<object> _onVesselClickCommand;

        /// <summary>
        /// Header for tile
        /// </summary>
        private string _header;

        /// <summary>
        /// Selected Incident
        /// </summary>
        private SeriousIncidentDetails _selectedIncident;

        /// <summary>
        /// HazOcc Data List
        /// </summary>
        private SpecialisedObservableCollection<SeriousIncidentDetails> _hazOccDataList;

        /// <summary>
        /// TechnicalManagerNavigationParameter
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;

        /// <summary>
        /// Cancellation source for the pending data request
        /// </summary>
        private System.Threading.CancellationTokenSource _refreshCancellation;

        #endregion

        #region "Public Properties & Constants"

        /// <summary>
        /// Gets the Relay Command for incident reporting page navigation
        /// </summary>
        public RelayCommand NavigateIncidentReportingCommand
        {
            get
            {
                // Created on first read and cached until Cleanup drops the reference.
                return _navigateIncidentReportingCommand ?? (_navigateIncidentReportingCommand = new RelayCommand(NavigateIncidentReport));
            }
        }

        /// <summary>
        /// Gets the Relay command for Vessel click
        /// </summary>
        public RelayCommand<object> OnVesselClickCommand
        {
            get
            {
                return _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick));
            }
        }

        /// <summary>
        /// Gets the Header for tile
        /// </summary>
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        /// <summary>
        /// Gets or sets the Selected Incident
        /// </summary>
        public SeriousIncidentDetails SelectedIncident
        {
            get
            {
                return _selectedIncident;
            }
            set
            {
                Set(() => SelectedIncident, ref _selectedIncident, value);
            }
        }

        /// <summary>
        /// Gets or sets the collection of Hazoccs, Incident and Accidents
        /// </summary>
        public SpecialisedObservableCollection<SeriousIncidentDetails> HazOccDataList
        {
            get
            {
                return _hazOccDataList;
            }
            set
            {
                Set(() => HazOccDataList, ref _hazOccDataList, value);
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        public HazocMaxViewModel()
        {
            // Creates the empty collection that Refresh reuses; Refresh never replaces it.
            HazOccDataList = new SpecialisedObservableCollection<SeriousIncidentDetails>();
        }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="navigationParameters"></param>
        public HazocMaxViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
        {
            // This constructor is the only way to supply DisplayType, OfficeId, UserId, KeyValue
            // and VesselCount, and Refresh reads all of them.
            _navigationParameters = navigationParameters;
        }

        #endregion

        #region "Public Methods"
        public override async void Refresh(object parameter)
        {
            // Busy state is added here and removed in finally on every outcome, including
            // cancellation.
            AddIsBusy();
            try
            {
                // Only the items are cleaned up; the collection instance stays bound to the view.
                if (HazOccDataList != null && HazOccDataList.Any())
                {
                    HazOccDataList.CleanupItems();
                }

                HazOccDataList.IsResetGroup = true;

                // A new source is made for each call and stored in the field, so Cleanup can
                // cancel the most recent load.
                _refreshCancellation = new System.Threading.CancellationTokenSource();
                var token = _refreshCancellation.Token;

                // DisplayType selects the kind of record fetched; the token passed is
                // cancelled on cleanup.
                var hazoccData = await VMService.DataService.VesselHazoccService.GetTMDBSeriousIncidentAccidentDetails(new TMDBSeriousIncidentAccidentDetailsRequest()
                {
                    Type = _navigationParameters.DisplayType,
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId,
                }, token);
                // Throws if Cleanup cancelled during the await, even when the service returned
                // normally. Control then goes to the catch before HazOccDataList, which Cleanup
                // sets to null, is used.
                token.ThrowIfCancellationRequested();

                if (hazoccData != null && hazoccData.Any())
                {
                    HazOccDataList.AddRange(hazoccData);
                    // KeyValue is compared with the enum member's name as a string. When it
                    // matches neither Incident nor Accident, Header keeps its earlier value.
                    // Example: three records with a VesselCount of 2 and a KeyValue of "Incident"
                    // give "3 Serious Incident(s) occurred on 2 vessel(s) since the beginning of
                    // the year(YTD)".
                    if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Incident)))
                    {
                        Header = HazOccDataList.Count.ToString() + " Serious Incident(s) occurred on " + _navigationParameters.VesselCount.ToString() + " vessel(s) since the beginning of the year(YTD)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Accident)))
                    {
                        Header = HazOccDataList.Count.ToString() + " Serious Accident(s) occurred on " + _navigationParameters.VesselCount.ToString() + " vessel(s) since the beginning of the year(YTD)";
                    }
                }
                else
                {
                    // A null or empty result turns grouping off and leaves Header unchanged.
                    HazOccDataList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after a cancellation as well, since the catch swallows it.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Method to navigate to incident reporting page
        /// </summary>
        private void NavigateIncidentReport()
        {
            // Covers both entry points: the command with nothing selected, and a click on an item
            // of another type.
            if (SelectedIncident == null)
            {
                return;
            }
            // Each filter list holds the one matching value from the selected record, and start
            // and end are both the incident date. The detail view is therefore narrowed to that
            // single incident.
            var parameter = new HazOcsParameter();
            parameter.IncidentFilter.IncidentIds = new System.Collections.Generic.List<string> { SelectedIncident.IncidentId };
            // IncidentDate is read with .Value, so the selected record needs an incident date.
            parameter.IncidentFilter.StartDateTime = SelectedIncident.IncidentDate.Value;
            parameter.IncidentFilter.EndDateTime = SelectedIncident.IncidentDate.Value;
            parameter.SelectedIncidentId = SelectedIncident.IncidentId;
            parameter.IncidentFilter.VesselIds = new System.Collections.Generic.List<string> { SelectedIncident.VesselId };
            parameter.IncidentFilter.IncidentSeverity = new System.Collections.Generic.List<string>();
            parameter.IncidentFilter.IncidentSeverity.Add(SelectedIncident.SeverityId);

            parameter.IncidentFilter.IncidentStatus = new System.Collections.Generic.List<string>();
            parameter.IncidentFilter.IncidentStatus.Add(SelectedIncident.IncidentStatusId);

            parameter.IncidentFilter.IncidentTypes = new System.Collections.Generic.List<string>();
            parameter.IncidentFilter.IncidentTypes.Add(SelectedIncident.CategoryId);

            VMService.ModuleNavigationService.HazOcs.NavigateDetail(parameter);
        }

        /// <summary>
        /// Click event for vessel
        /// </summary>
        /// <param name="item"></param>
        private void OnVesselClick(object item)
        {
            // A null click does nothing and leaves the current selection as it is.
            if (item != null)
            {
                // A non-null item of another type leaves SelectedIncident null, and
                // NavigateIncidentReport then does nothing.
                SelectedIncident = item as SeriousIncidentDetails;
                NavigateIncidentReport();
            }
        }

        public override void Cleanup()
        {
            // Cancelling first lets a pending Refresh stop at its cancellation check before the
            // fields below are cleared.
            if (_refreshCancellation != null)
            {
                _refreshCancellation.Cancel();
            }
            if (_hazOccDataList != null)
            {
                // The collection and the selection are cleaned up before their references are
                // dropped, and the base cleanup runs last.
                _hazOccDataList.Cleanup();
                _hazOccDataList = null;
            }
            if (_selectedIncident != null)
            {
                _selectedIncident.Cleanup();
                _selectedIncident = null;
            }
            _navigateIncidentReportingCommand = null;
            _onVesselClickCommand = null;
            _navigationParameters = null;
            base.Cleanup();
        }

        #endregion
    }
}
