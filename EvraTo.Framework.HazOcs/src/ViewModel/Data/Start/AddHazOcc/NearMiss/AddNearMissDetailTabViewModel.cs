/*
 * Drives the details tab of a near-miss hazardous-occurrence form: it picks a vessel, report type,
 * classification, potential severity and crew activity, and writes each choice into the shared
 * IncidentLightViewModel passed to Refresh. Refresh stores the report and starts an untracked load
 * that builds the vessel lookup, fetches severities, vessel header and report types in parallel,
 * and only then registers validation rules. Choosing a report type triggers a second load of
 * classifications and activities, both keyed on that type. Selection setters call handlers only
 * when the value actually changes, and each handler copies identifiers into the report when one is
 * present.
 */
using DevExpress.Dashboard.Wpf.Native;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.StringResources;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.NearMiss;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;
using EvraTo.Contracts.DtoClasses;
using IncidentType = EvraTo.Contracts.DtoClasses.IncidentType;
using DevExpress.XtraPrinting.Native;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.NearMiss;

/// <summary>
/// Tab view model whose state lives in the shared report object, so the tab holds lookup lists and
/// current selections but persists nothing itself.
/// </summary>
public class AddNearMissDetailTabViewModel : TabItemViewModel
{
    /// <summary>
    /// Invoked after the report's vessel fields are updated, so subscribers read the new vessel id
    /// from the report.
    /// </summary>
    public Action RaiseSelectedVesselChanged;

    #region Variables

    private string _vesselId;
    /// <summary>
    /// Set from management start and end dates compared with the current time, both on manual
    /// selection and on the header fetch.
    /// </summary>
    private bool _vesselInManagement = false;
    private CommonVesselLookupControlViewModel _vesselLookup;
    private BaseScrollItem<VesselLookupWrapper> _selectedVessel;
    private bool _isVesselLookupVisible;
    private List<IncidentClassifications> _classificationTypes;
    private IncidentClassifications _selectedClassification;
    private string _classificationDescription;
    private List<Lookup> _severityTypes;
    private Lookup _selectedSeverity;
    private IncidentLightViewModel _report;
    private List<IncidentType> _reportTypes;
    private IncidentType _selectedReportedType;
    private List<HazOccLookupDetail> _activityPerformedList;
    private HazOccLookupDetail _selectedActivityPerformed;

    #endregion

    #region Properties

    public CommonVesselLookupControlViewModel VesselLookup
    {
        get => _vesselLookup;
        set => Set(() => VesselLookup, ref _vesselLookup, value);
    }

    public BaseScrollItem<VesselLookupWrapper> SelectedVessel
    {
        get => _selectedVessel;
        set
        {
            if (Set(() => SelectedVessel, ref _selectedVessel, value))
            {
                OnSelectedVesselChanged();
            }
        }
    }

    public bool IsVesselLookupVisible
    {
        get => _isVesselLookupVisible;
        set => Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value);
    }

    public List<IncidentClassifications> ClassificationTypes
    {
        get { return _classificationTypes; }
        set => Set(() => ClassificationTypes, ref _classificationTypes, value);
    }

    public IncidentClassifications SelectedClassification
    {
        get { return _selectedClassification; }
        set
        {
            if (Set(() => SelectedClassification, ref _selectedClassification, value))
            {
                OnSelectedClassificationChanged();
            }
        }
    }

    public string ClassificationDescription
    {
        get { return _classificationDescription; }
        set => Set(() => ClassificationDescription, ref _classificationDescription, value);
    }

    public List<Lookup> SeverityTypes
    {
        get { return _severityTypes; }
        set => Set(() => SeverityTypes, ref _severityTypes, value);
    }

    public Lookup SelectedSeverity
    {
        get { return _selectedSeverity; }
        set
        {
            if (Set(() => SelectedSeverity, ref _selectedSeverity, value))
            {
                OnSelectedSeverityChanged();
            }
        }
    }

    public IncidentLightViewModel Report
    {
        get { return _report; }
        set => Set(() => Report, ref _report, value);
    }

    public List<IncidentType> ReportTypes
    {
        get => _reportTypes;
        set => Set(() => ReportTypes, ref _reportTypes, value);
    }

    public IncidentType SelectedReportedType
    {
        get => _selectedReportedType;
        set
        {
            if (Set(() => SelectedReportedType, ref _selectedReportedType, value))
            {
                OnSelectedReportedTypeChanged();
            }
        }
    }

    public List<HazOccLookupDetail> ActivityPerformedList
    {
        get { return _activityPerformedList; }
        set => Set(() => ActivityPerformedList, ref _activityPerformedList, value);
    }

    public HazOccLookupDetail SelectedActivityPerformed
    {
        get { return _selectedActivityPerformed; }
        set
        {
            if (Set(() => SelectedActivityPerformed, ref _selectedActivityPerformed, value))
            {
                OnSelectedActivityPerformedChanged();
            }
        }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// A blank or whitespace vessel id means the user must pick a vessel, so the lookup is shown
    /// and the vessel validation rule becomes active.
    /// </summary>
    public AddNearMissDetailTabViewModel(INavigationContext navigationContext, string vesselId) :
        base(navigationContext, "DETAILS", true, true)
    {
        _vesselId = vesselId;
        IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);
    }

    public AddNearMissDetailTabViewModel() : base(NavigationContext.DesignContext(), "DETAILS", true)
    {
        if (IsInDesignMode)
        {
        }
    }

    #endregion

    #region Overrides of DocumentViewModel

    /// <summary>
    /// A parameter of any other type sets Report to null, and every later handler then skips its
    /// report writes.
    /// </summary>
    public override void Refresh(object parameter)
    {
        Report = parameter as IncidentLightViewModel;
        if (Report != null)
        {
            // Writes the same fixed report-type id that GetReportTypes uses to filter the
            // report-type list.
            Report.Entity.ReportTypeId = "INCMAN000003";
        }
        // The returned task is not awaited, so Refresh returns before lookups load and validations
        // exist.
        var t = GetTabData();
    }

    /// <summary>
    /// The report is validated before the base check runs, so its own errors are produced even when
    /// the tab's rules already fail; with no report only the base rules count.
    /// </summary>
    public override bool Validate()
    {
        bool result = true;

        if (_report != null)
        {
            result = _report.Validate();
        }

        return base.Validate() && result;
    }

    #endregion

    #region Commands

    #endregion

    #region Methods

    /// <summary>
    /// Validation rules are added only after all dropdown data has arrived, so Validate called
    /// during loading sees none of them.
    /// </summary>
    private async Task GetTabData()
    {
        InitialiseVesselLookup();

        // The token created here is replaced again inside GetDropdownData, which is the one handed
        // to the requests.
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        await GetDropdownData();

        CreateValidations();
    }

    /// <summary>
    /// Each rule returns an empty string when satisfied and a message otherwise; the vessel rule
    /// passes whenever the lookup is hidden, because the vessel id then came from the constructor.
    /// </summary>
    private void CreateValidations()
    {
        AddPropertyValidation(() => SelectedClassification,
            () => SelectedClassification == null ? "Classification cannot be blank." : string.Empty);
        AddPropertyValidation(() => SelectedSeverity,
            () => SelectedSeverity == null ? "Potential severity cannot be blank." : string.Empty);
        AddPropertyValidation(() => SelectedActivityPerformed, () => SelectedActivityPerformed == null ? "Crew activity performed cannot be blank." : string.Empty);
        AddPropertyValidation(() => SelectedVessel,
            () => _isVesselLookupVisible && SelectedVessel == null ? "Vessel cannot be blank." : string.Empty);
    }

    /// <summary>
    /// Creates the lookup only once and only when visible, so repeated Refresh calls reuse the same
    /// control and its callback.
    /// </summary>
    private void InitialiseVesselLookup()
    {
        if (_isVesselLookupVisible && _vesselLookup == null)
        {
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
        }
    }

    /// <summary>
    /// Callback from the vessel lookup; a vessel whose management ended before now or starts after
    /// now shows an alert, yet it is still assigned below, so the choice is not blocked.
    /// </summary>
    private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
    {
        // Example: ManagementEndDate one day ago is less than DateTime.Now, so the alert shows; a
        // null vessel or entity skips the check and counts as in management.
        if (vessel != null && vessel.Entity != null && (vessel.Entity.ManagementEndDate < DateTime.Now ||
                                                        vessel.Entity.ManagementStartDate > DateTime.Now))
        {
            _vesselInManagement = false;
            VMService.DialogService.Alert(
                "To add Hazocc report, vessel management should be full management or technical management, and in active state.");
        }
        else
        {
            _vesselInManagement = true;
        }

        // Going through the property means OnSelectedVesselChanged runs only if this differs from
        // the current selection.
        SelectedVessel = vessel;
    }

    /// <summary>
    /// A null selection or entity leaves both _vesselId and the report unchanged rather than
    /// clearing them.
    /// </summary>
    private void SetVesselId()
    {
        if (_selectedVessel != null && _selectedVessel.Entity != null)
        {
            _vesselId = _selectedVessel.Entity.VesselId;
            if (_report != null)
            {
                _report.VesselId = _vesselId;
                _report.SelectedVessel = _selectedVessel.Entity;
            }
        }
    }

    private void OnSelectedVesselChanged()
    {
        SetVesselId();
        // Runs after SetVesselId so the report already carries the new vessel when listeners
        // react.
        RaiseSelectedVesselChanged?.Invoke();
    }

    /// <summary>
    /// The three requests share one token and run concurrently; classifications and activities are
    /// absent here because they depend on a chosen report type.
    /// </summary>
    private async Task GetDropdownData()
    {
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        await Task.WhenAll(
            GetSeverityTypes(token),
            GetVesselHeaderDetail(token),
            GetReportTypes(token)
           );
    }

    /// <summary>
    /// Needs a non-blank report-type id on the report; OnSelectedReportTypeChangedAsync sets it
    /// from the selected type before calling this.
    /// </summary>
    private async Task GetClassificationTypes(CancellationToken token)
    {
        // The busy counter is incremented before the try and decremented in finally, so it stays
        // balanced on success, cancellation or other exceptions.
        AddIsBusy();
        try
        {
            if (_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
            {
                var request = new HazoccClassificationsRequest
                {
                    ReportTypeId = _report.ReportTypeId
                };
                ClassificationTypes = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        // Runs after cancellation too; a request that did not run leaves the previous list, which
        // is then reselected from its first entry.
        SetDefaultClassification();
    }

    /// <summary>
    /// Writes the backing field and raises the notification by hand, so the handler runs even when
    /// the first entry equals the current selection, which the setter would skip.
    /// </summary>
    private void SetDefaultClassification()
    {
        if (ClassificationTypes != null && ClassificationTypes.Any())
        {
            _selectedClassification = ClassificationTypes.FirstOrDefault();
            RaisePropertyChanged(() => SelectedClassification);
            OnSelectedClassificationChanged();
        }
    }

    /// <summary>
    /// After loading, the entry whose identifier matches the NM severity key becomes the default;
    /// without such an entry no severity is preselected and validation will require one.
    /// </summary>
    private async Task GetSeverityTypes(CancellationToken token)
    {
        AddIsBusy();
        try
        {
            SeverityTypes = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(true, token);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        if (_severityTypes != null && _severityTypes.Any(severity =>
                severity.Identifier ==
                HazOccReportSeverity.NM.GetKeyValue()))
        {
            _selectedSeverity = _severityTypes.FirstOrDefault(severity =>
                severity.Identifier == HazOccReportSeverity.NM.GetKeyValue());
            RaisePropertyChanged(() => SelectedSeverity);

            if (_report != null && _selectedSeverity != null)
            {
                // The default is written to Report.Entity.SeverityId, while a user change goes
                // through OnSelectedSeverityChanged to Report.SeverityId.
                Report.Entity.SeverityId = _selectedSeverity.Identifier;
            }
        }
    }

    /// <summary>
    /// Skipped entirely for a blank vessel id, which is the case when the lookup is visible until a
    /// vessel is chosen.
    /// </summary>
    private async Task GetVesselHeaderDetail(CancellationToken token)
    {
        AddIsBusy();
        VesselPreview vesselDetail = null;
        try
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                vesselDetail =
                    await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        // A missing detail leaves _vesselInManagement unchanged; otherwise the same date-window
        // test as SelectedVesselChanged applies.
        if (vesselDetail != null)
        {
            if (vesselDetail.MangagementEnd < DateTime.Now ||
                vesselDetail.MangagementStart > DateTime.Now)
            {
                _vesselInManagement = false;
            }
            else
            {
                _vesselInManagement = true;
            }
        }
    }

    /// <summary>
    /// Also called directly by SetDefaultClassification; a null selection keeps the old description
    /// and report classification.
    /// </summary>
    private void OnSelectedClassificationChanged()
    {
        if (_selectedClassification != null)
        {
            ClassificationDescription = _selectedClassification.LongDescription;
            if (_report != null)
            {
                _report.Entity.ClassificationId = _selectedClassification.Identifier;
            }
        }
    }

    /// <summary>
    /// Clearing the selection leaves the report's previous severity in place.
    /// </summary>
    private void OnSelectedSeverityChanged()
    {
        if (_report != null && _selectedSeverity != null)
        {
            Report.SeverityId = _selectedSeverity.Identifier;
        }
    }

    public void SetSave()
    {
    }

    #endregion

    #region Events

    /// <summary>
    /// Starts the async reload without awaiting it, since a property setter cannot await.
    /// </summary>
    private void OnSelectedReportedTypeChanged()
    {
        var t = OnSelectedReportTypeChangedAsync();
    }

    private async Task OnSelectedReportTypeChangedAsync()
    {
        if (_selectedReportedType != null)
        {
            if (_report != null)
            {
                // Sets the report-type id that GetClassificationTypes reads, so this write must
                // happen before the lookups below start.
                Report.ReportTypeId = _selectedReportedType.ImdId;
            }
        }

        // Fresh tokens here are never cancelled, so these lookups are not stopped by the tab's
        // current-token handling.
        await Task.WhenAll(
            GetClassificationTypes(new CancellationToken()),
          GetActivityPerformedListAsync(new CancellationToken()));
    }

    /// <summary>
    /// Results depend only on the fixed report-type id, not on the current report.
    /// </summary>
    private async Task GetReportTypes(CancellationToken token)
    {
        AddIsBusy();
        try
        {
            ReportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered("INCMAN000003", token);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }
    }

    private async Task GetActivityPerformedListAsync(CancellationToken token)
    {
        List<HazOccLookupDetail> stats = null;
        var request = new HazOccStatLookupRequest
        {
            HazoccLookupCodeValues = new() { HazOccStatCodes.ACTIVITY_PERFORMED.GetKeyValue() },
            ReportTypeId = _selectedReportedType?.ImdId
        };
        AddIsBusy();
        try
        {
            stats = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        // An empty or failed result keeps whatever list was loaded before, so the auto-select
        // below can act on the previous list.
        if (stats != null && stats.Any())
        {
            // Sorted by description for display.
            ActivityPerformedList = stats.OrderBy(x => x.Description).ToList();
        }

        // Exactly one entry is selected through the setter, so OnSelectedActivityPerformedChanged
        // writes its id to the report; with two or more the user must choose.
        if (ActivityPerformedList is { Count: 1 })
        {
            SelectedActivityPerformed = ActivityPerformedList.FirstOrDefault();
        }
    }

    /// <summary>
    /// A null selection leaves the report's previous activity id in place.
    /// </summary>
    private void OnSelectedActivityPerformedChanged()
    {
        if (_report != null && _selectedActivityPerformed != null)
        {
            Report.ActivityPerformedId = _selectedActivityPerformed.Identifier;
        }
    }

    #endregion

    #region Overrides of TabItemViewModel

    /// <summary>
    /// Owned child view models are cleaned up and lists emptied; backing fields are cleared
    /// directly so no change notification or selection handler fires during teardown.
    /// </summary>
    public override void Cleanup()
    {
        if (_vesselLookup != null)
        {
            _vesselLookup.Cleanup();
            _vesselLookup = null;
        }

        if (_selectedVessel != null)
        {
            _selectedVessel.Cleanup();
            _selectedVessel = null;
        }

        if (_classificationTypes != null)
        {
            _classificationTypes.Clear();
            _classificationTypes = null;
        }

        if (_severityTypes != null)
        {
            _severityTypes.Clear();
            _severityTypes = null;
        }

        if (_report != null)
        {
            _report.Cleanup();
            _report = null;
        }

        if (_reportTypes != null)
        {
            _reportTypes.Clear();
            _reportTypes = null;
        }

        if (_activityPerformedList != null)
        {
            _activityPerformedList.Clear();
            _activityPerformedList = null;
        }

        _selectedSeverity = null;
        _selectedClassification = null;
        _selectedReportedType = null;
        _selectedActivityPerformed = null;

        // Runs last, after every field of this tab has been released.
        base.Cleanup();
    }

    #endregion
}
