/*
 * A dashboard tile view model that loads serious incident and accident records for an office and
 * user, lists them, and opens the incident detail screen for the chosen record. Refresh fetches
 * records using the navigation parameters given at construction, fills the list, and writes a
 * header only for the PSCD key. NavigateIncidentReportingCommand turns SelectedIncident into a
 * HazOcs filter and passes it to the navigation service. Cleanup nulls the list and parameters, so
 * Refresh must not run afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using Convert = System.Convert;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel;

public class PortStateControlDetentionViewModel : BaseTileViewModel
{
    #region Constructors

    /// <summary>
    /// Leaves _navigationParameters null, so Refresh needs the other constructor to run.
    /// </summary>
    public PortStateControlDetentionViewModel()
    {
        PortStateControlDataList = new SpecialisedObservableCollection<SeriousIncidentDetails>();
    }

    /// <summary>
    /// Chains to this() so the list exists before the parameters are stored.
    /// </summary>
    public PortStateControlDetentionViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
    {
        _navigationParameters = navigationParameters;
    }

    #endregion

    #region Private Members

    private RelayCommand _navigateIncidentReportingCommand;
    private string _header;
    private SeriousIncidentDetails _selectedIncident;
    private SpecialisedObservableCollection<SeriousIncidentDetails> _portStateControlDataList;
    private TechnicalManagerNavigationParameter _navigationParameters;
    #endregion Private Members

    #region Public Properties
    public RelayCommand NavigateIncidentReportingCommand
    {
        // Built once on first access and cached; Cleanup clears the field, so a later get builds a
        // new command.
        get { return _navigateIncidentReportingCommand ?? (_navigateIncidentReportingCommand = new RelayCommand(NavigateIncidentReport)); }
    }

    public string Header
    {
        get { return _header; }
        set { Set(() => Header, ref _header, value); }
    }

    public SeriousIncidentDetails SelectedIncident
    {
        get { return _selectedIncident; }
        set { Set(() => SelectedIncident, ref _selectedIncident, value); }
    }

    public SpecialisedObservableCollection<SeriousIncidentDetails> PortStateControlDataList
    {
        get { return _portStateControlDataList; }
        set { Set(() => PortStateControlDataList, ref _portStateControlDataList, value); }
    }


    #endregion

    #region Public Methods

    /// <summary>
    /// async void, so callers cannot await it. AddIsBusy is balanced by RemoveIsBusy in finally.
    /// base.Refresh runs after the fetch completes or is cancelled; any other exception skips it.
    /// </summary>
    public override async void Refresh(object parameter)
    {
        AddIsBusy();

        try
        {
            if (PortStateControlDataList != null && PortStateControlDataList.Any())
            {
                PortStateControlDataList.CleanupItems();
            }

            // Set before loading and set back to false only when the fetch returns nothing.
            PortStateControlDataList.IsResetGroup = true;

            List<SeriousIncidentDetails> portStateControlData = await VMService.DataService.VesselHazoccService.GetTMDBSeriousIncidentAccidentDetails(new TMDBSeriousIncidentAccidentDetailsRequest
            {
                Type = _navigationParameters.DisplayType,
                OfficeId = _navigationParameters.OfficeId,
                UserId = _navigationParameters.UserId
            });

            if (portStateControlData != null && portStateControlData.Any())
            {
                PortStateControlDataList.AddRange(portStateControlData);

                // Any other key leaves Header at its previous value.
                if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.PSCD)))
                {
                    // Count is read after AddRange; for example, 3 records and a VesselCount of 12
                    // give "3 Port State Control Detention(s) on 12 vessel(s) since the beginning
                    // of the year(YTD)".
                    Header = PortStateControlDataList.Count + " Port State Control Detention(s) on " + _navigationParameters.VesselCount + " vessel(s) since the beginning of the year(YTD)";
                }
            }
            else
            {
                PortStateControlDataList.IsResetGroup = false;
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        base.Refresh(parameter);
    }

    /// <summary>
    /// Needs SelectedIncident set and IncidentDate non-null, since .Value on an empty nullable
    /// throws InvalidOperationException.
    /// </summary>
    private void NavigateIncidentReport()
    {
        // Start and end are both the incident date, so the date range covers only that one moment.
        HazOcsParameter HazOcsParameter = new()
        {
            IncidentFilter =
            {
                IncidentIds = new List<String>() { SelectedIncident.IncidentId },
                StartDateTime = SelectedIncident.IncidentDate.Value,
                EndDateTime = SelectedIncident.IncidentDate.Value,
                VesselIds = new List<String>() { SelectedIncident.VesselId }
            },
            SelectedIncidentId = SelectedIncident.IncidentId,
            
        };
        // Severity, status and type each get a new one-item list holding the selected incident's
        // id.
        HazOcsParameter.IncidentFilter.IncidentSeverity = new List<string>();
        HazOcsParameter.IncidentFilter.IncidentSeverity.Add(SelectedIncident.SeverityId);
        HazOcsParameter.IncidentFilter.IncidentStatus = new List<string>();
        HazOcsParameter.IncidentFilter.IncidentStatus.Add(SelectedIncident.IncidentStatusId);
        HazOcsParameter.IncidentFilter.IncidentTypes = new List<string>();
        HazOcsParameter.IncidentFilter.IncidentTypes.Add(SelectedIncident.CategoryId);


        VMService.ModuleNavigationService.HazOcs.NavigateDetail(HazOcsParameter);
    }
    /// <summary>
    /// Disposes the list and the selection before nulling them, then clears the command and
    /// parameters before the base cleanup.
    /// </summary>
    public override void Cleanup()
    {
        if (_portStateControlDataList != null)
        {
            _portStateControlDataList.Cleanup();
            _portStateControlDataList = null;
        }
        if (_selectedIncident != null)
        {
            _selectedIncident.Cleanup();
            _selectedIncident = null;
        }

        _navigateIncidentReportingCommand = null;
        _navigationParameters = null;
        base.Cleanup();
    }
    #endregion
}
