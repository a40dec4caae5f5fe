/*
 * Shows a dashboard tile listing serious incidents or accidents and opens a chosen one in the
 * incident-reporting module. Refresh reads display type, office, user, key value and vessel count
 * from the navigation parameter given to the second constructor. It fetches the rows from the
 * hazocc service, reloads the bound collection and writes a header sentence. Clicking a row sets
 * SelectedIncident, from which NavigateIncidentReport builds a HazOcs filter for that single
 * incident. Cleanup releases the collection, the selection, the commands and the parameter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class HazocMaxViewModel : BaseTileViewModel
    {
        private RelayCommand _navigateIncidentReportingCommand;
        private RelayCommand<object> _onVesselClickCommand;
        private String _header;
        private SeriousIncidentDetails _selectedIncident;
        private SpecialisedObservableCollection<SeriousIncidentDetails> _hazOccDataList;
        private TechnicalManagerNavigationParameter _navigationParameters;

        public RelayCommand NavigateIncidentReportingCommand
        {
            // Created on first read and then cached, so every binding gets the same instance;
            // Cleanup nulls the field, so a later read would create a new command.
            get => _navigateIncidentReportingCommand
                ?? (_navigateIncidentReportingCommand = new RelayCommand(NavigateIncidentReport));
        }

        public RelayCommand<object> OnVesselClickCommand
        {
            get => _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick));
        }

        public String Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }
        /// <summary>
        /// Set by the view's selection or by OnVesselClick, and read by NavigateIncidentReport to
        /// build the navigation filter.
        /// </summary>
        public SeriousIncidentDetails SelectedIncident
        {
            get { return _selectedIncident; }
            set { Set(() => SelectedIncident, ref _selectedIncident, value); }
        }

        public SpecialisedObservableCollection<SeriousIncidentDetails> HazOccDataList
        {
            get { return _hazOccDataList; }
            set { Set(() => HazOccDataList, ref _hazOccDataList, value); }
        }
        /// <summary>
        /// Creates the empty collection that Refresh sets IsResetGroup on and calls AddRange on.
        /// </summary>
        public HazocMaxViewModel()
        {
            HazOccDataList = new SpecialisedObservableCollection<SeriousIncidentDetails>();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the collection exists, then keeps the
        /// parameter that every Refresh reads.
        /// </summary>
        public HazocMaxViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
        {
            _navigationParameters = navigationParameters;
        }

        /// <summary>
        /// Async void, so callers cannot await it; cancellation is swallowed, and any other
        /// exception is logged before the busy flag is released.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            AddIsBusy();
            try
            {
                // Existing rows get CleanupItems before the reload; an empty collection skips this
                // step.
                if (HazOccDataList != null && HazOccDataList.Any())
                {
                    HazOccDataList.CleanupItems();
                }
                // The flag is set true before the fetch and back to false when the result is null
                // or empty, so after a run without errors it stays true only if rows were added.
                HazOccDataList.IsResetGroup = true;

                List<SeriousIncidentDetails> hazoccData = await VMService.DataService.VesselHazoccService.GetTMDBSeriousIncidentAccidentDetails(new TMDBSeriousIncidentAccidentDetailsRequest {Type = _navigationParameters.DisplayType, OfficeId = _navigationParameters.OfficeId, UserId = _navigationParameters.UserId });
                if (hazoccData != null && hazoccData.Any())
                {
                    HazOccDataList.AddRange(hazoccData);
                    // KeyValue is compared with the enum member's name as text, so a KeyValue of
                    // "Incident" picks the first branch. If it matches neither member, or no rows
                    // came back, Header keeps its previous value.
                    if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Incident)))
                    {
                        // Count is read after AddRange; with 5 rows and a VesselCount of 3 this
                        // gives "5 Serious Incident(s) occurred on 3 vessel(s) since the beginning
                        // of the year(YTD)".
                        Header = HazOccDataList.Count.ToString() + " Serious Incident(s) occurred on " + _navigationParameters.VesselCount.ToString() + " vessel(s) since the beginning of the year(YTD)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Accident)))
                    {
                        Header = HazOccDataList.Count.ToString() + " Serious Accident(s) occurred on " + _navigationParameters.VesselCount.ToString() + " vessel(s) since the beginning of the year(YTD)";
                    }
                }
                else
                {
                    HazOccDataList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {
               
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            finally
            {
                RemoveIsBusy();
            }
            
            // Runs after the finally block, so it runs once the busy flag is released, whether the
            // load succeeded or an exception was caught.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Returns without navigating when nothing is selected or the incident has no date.
        /// Otherwise it builds a filter for one day, from IncidentDate to IncidentDate, with one
        /// vessel, severity, status and category taken from the selected incident.
        /// </summary>
        private void NavigateIncidentReport()
        {
            if (SelectedIncident == null || !SelectedIncident.IncidentDate.HasValue)
                return;
            HazOcsParameter parameter = new HazOcsParameter();
            parameter.IncidentFilter.IncidentIds = new List<string> { SelectedIncident.IncidentId };
            parameter.IncidentFilter.StartDateTime = SelectedIncident.IncidentDate.Value;
            parameter.IncidentFilter.EndDateTime = SelectedIncident.IncidentDate.Value;
            parameter.SelectedIncidentId = SelectedIncident.IncidentId;
            parameter.IncidentFilter.VesselIds = new List<string>() { SelectedIncident.VesselId };
            parameter.IncidentFilter.IncidentSeverity = new List<string>();
            parameter.IncidentFilter.IncidentSeverity.Add(SelectedIncident.SeverityId);
            parameter.IncidentFilter.IncidentStatus = new List<string>();
            parameter.IncidentFilter.IncidentStatus.Add(SelectedIncident.IncidentStatusId);
            parameter.IncidentFilter.IncidentTypes = new List<string>();
            parameter.IncidentFilter.IncidentTypes.Add(SelectedIncident.CategoryId);
            VMService.ModuleNavigationService.HazOcs.NavigateDetail(parameter);
        }
        /// <summary>
        /// A null item is ignored. An item that is not a SeriousIncidentDetails becomes a null
        /// selection through "as", so NavigateIncidentReport returns early.
        /// </summary>
        private void OnVesselClick(object item)
        {
            if (item != null)
            {
                SelectedIncident = item as SeriousIncidentDetails;
                NavigateIncidentReport();
            }
        }

        /// <summary>
        /// Writes the fields directly instead of the properties, so no change notifications are
        /// raised while the view model is torn down; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(_hazOccDataList!=null)
            {
                _hazOccDataList.Cleanup();
                _hazOccDataList = null;
            }
            if(_selectedIncident!=null)
            {
                _selectedIncident.Cleanup();
                _selectedIncident = null;
            }
            _navigateIncidentReportingCommand = null;
            _onVesselClickCommand = null;
            _navigationParameters = null;
            base.Cleanup();
        }
    }
}
