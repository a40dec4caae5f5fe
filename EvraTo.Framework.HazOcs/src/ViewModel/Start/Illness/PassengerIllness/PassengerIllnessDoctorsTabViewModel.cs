/*
 * Drives the doctor's report tab for a passenger illness occurrence. Refresh resets the tab, loads
 * the report through the data service, wraps it in a report view model, and syncs an on-board crew
 * lookup with the report's first-aid crew fields. The tab starts read-only, and EditReport unlocks
 * it only when permission allows. Field enablement flags follow both the edit mode and the
 * report's own booleans. Report property changes and completed saves flow back through event
 * handlers, which re-evaluate the commands or reload the whole tab.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.PassengerIllness
{
  public class PassengerIllnessDoctorsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
  {
    /// <summary>
    /// Cleared at the start of Refresh and set only after GetDoctorReport has built the report.
    /// While it is false, OnSelectedCrewChanged does not write into the report, so selections made
    /// during loading leave the loaded crew ids untouched.
    /// </summary>
    private bool _isDataLoaded;
    /// <summary>
    /// Set only by the parameterised constructor; CanEditReport requires it, so the design-time
    /// instance can never enter edit mode.
    /// </summary>
    private bool _isVesselInManagement;
    private bool _hasPermissions;
    private bool _isReadOnlyMode;
    private PassengerDoctorsReportViewModel _doctorReport;
    /// <summary>
    /// This and the next three flags are recomputed together by UpdateControlsEnabilities.
    /// </summary>
    private bool _isEquipmentLocationEnabled;
    private bool _isAlcoholConsumedEnabled;
    private bool _isSpectaclesWornEnabled;
    private bool _isVesselCrewListEnabled;
    private OnBoardCrewLookupControlViewModel _crewLookup;
    private RelayCommand _editReportCommand;
    private RelayCommand _saveCommand;
    private RelayCommand _cancelCommand;

    public bool HasPermissions
    {
      get
      {
        return this._hasPermissions;
      }
      set
      {
        this.Set<bool>(() => this.HasPermissions, ref this._hasPermissions, value);
      }
    }

    public bool IsReadOnlyMode
    {
      get
      {
        return this._isReadOnlyMode;
      }
      set
      {
        this.Set<bool>(() => this.IsReadOnlyMode, ref this._isReadOnlyMode, value);
      }
    }

    public PassengerDoctorsReportViewModel DoctorReport
    {
      get
      {
        return this._doctorReport;
      }
      set
      {
        this.Set<PassengerDoctorsReportViewModel>(() => this.DoctorReport, ref this._doctorReport, value);
      }
    }

    public bool IsEquipmentLocationEnabled
    {
      get
      {
        return this._isEquipmentLocationEnabled;
      }
      set
      {
        this.Set<bool>(() => this.IsEquipmentLocationEnabled, ref this._isEquipmentLocationEnabled, value);
      }
    }

    public bool IsAlcoholConsumedEnabled
    {
      get
      {
        return this._isAlcoholConsumedEnabled;
      }
      set
      {
        this.Set<bool>(() => this.IsAlcoholConsumedEnabled, ref this._isAlcoholConsumedEnabled, value);
      }
    }

    public bool IsSpectaclesWornEnabled
    {
      get
      {
        return this._isSpectaclesWornEnabled;
      }
      set
      {
        this.Set<bool>(() => this.IsSpectaclesWornEnabled, ref this._isSpectaclesWornEnabled, value);
      }
    }

    public bool IsVesselCrewListEnabled
    {
      get
      {
        return this._isVesselCrewListEnabled;
      }
      set
      {
        this.Set<bool>(() => this.IsVesselCrewListEnabled, ref this._isVesselCrewListEnabled, value);
      }
    }

    public OnBoardCrewLookupControlViewModel CrewLookup
    {
      get
      {
        return this._crewLookup;
      }
      set
      {
        this.Set<OnBoardCrewLookupControlViewModel>(() => this.CrewLookup, ref this._crewLookup, value);
      }
    }

    public RelayCommand EditReportCommand
    {
      get
      {
        // Commands are created lazily; RaiseCommandChanges checks the backing fields so it never
        // creates a command just to notify it.
        return this._editReportCommand ?? (this._editReportCommand = new RelayCommand(new Action(this.EditReport), new Func<bool>(this.CanEditReport)));
      }
    }

    public RelayCommand SaveCommand
    {
      get
      {
        return this._saveCommand ?? (this._saveCommand = new RelayCommand(new Action(this.Save), new Func<bool>(this.CanSave)));
      }
    }

    public RelayCommand CancelCommand
    {
      get
      {
        return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(new Action(this.Cancel), new Func<bool>(this.CanCancel)));
      }
    }

    /// <summary>
    /// Design-time constructor: it sets no permission or vessel flag and builds no crew lookup,
    /// which Refresh creates if it is still null.
    /// </summary>
    public PassengerIllnessDoctorsTabViewModel()
      : base(NavigationContext.DesignContext(), "DOCTOR'S REPORT", false)
    {
    }

    public PassengerIllnessDoctorsTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
      : base(navigationContext, "DOCTOR'S REPORT", false, false)
    {
      // The initial permission comes from a module security key; SetPermissions can later only
      // lower it, because it ANDs the current value.
      this.HasPermissions = this.VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
      this.CrewLookup = new OnBoardCrewLookupControlViewModel(this.NavigationContext, new Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>>(this.OnSelectedCrewChanged), true);
      this._isVesselInManagement = isVesselInManagement;
    }

    /// <summary>
    /// Order matters: the old report is released and the tab forced read-only before loading, and
    /// enablement is computed only after the await, because UpdateControlsEnabilities does nothing
    /// while no report exists.
    /// </summary>
    public override async void Refresh(HazOccPreviewResponseViewModel parameter)
    {
      this._isDataLoaded = false;
      this.CleanupDoctorReport();
      this.IsReadOnlyMode = true;
      this.RaiseCommandChanges();
      this.SetPermissions();
      if (this.CrewLookup == null)
        this.CrewLookup = new OnBoardCrewLookupControlViewModel(this.NavigationContext, new Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>>(this.OnSelectedCrewChanged), true);
      // Scopes the crew lookup to the occurrence's vessel and to the date part of the incident
      // date; a null parameter clears the vessel.
      this.CrewLookup.VesselId = parameter != null ? parameter.VesselId : null;
      if (parameter != null && parameter.IncidentDate.HasValue)
        this.CrewLookup.SelectedTransactionDate = parameter.IncidentDate.Value.Date;
      await this.GetDoctorReport();
      this.UpdateControlsEnabilities();
    }

    private void SetPermissions()
    {
      if (this.Parameter == null || this.Parameter.IncidentCommon == null)
        return;
      // A closed incident removes edit permission. Once false, HasPermissions stays false for
      // later refreshes because nothing sets it back to true.
      this.HasPermissions = !this.Parameter.IncidentCommon.IsClosed && this.HasPermissions;
    }

    private void OnSelectedCrewChanged(
      BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
    {
      if (this._isDataLoaded && this.DoctorReport != null)
      {
        // Either id alone is enough. Crew with a blank CrewId and a CrewTempId of "T1" stores
        // FirstAidAdministeredBy as that blank value and FirstAidAdministeredByCrwIdTp as "T1"; a
        // null or id-less selection clears both fields.
        if (selectedCrew != null && selectedCrew.Entity != null && (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
        {
          this.DoctorReport.FirstAidAdministeredBy = selectedCrew.Entity.CrewId;
          this.DoctorReport.FirstAidAdministeredByCrwIdTp = selectedCrew.Entity.CrewTempId;
        }
        else
        {
          this.DoctorReport.FirstAidAdministeredBy = null;
          this.DoctorReport.FirstAidAdministeredByCrwIdTp = null;
        }
      }
      this.RaiseCommandChanges();
    }

    private void UpdateControlsEnabilities()
    {
      if (this._doctorReport == null)
        return;
      // Each flag is true only in edit mode with its matching report answer set; in read-only mode
      // all four are false whatever the report holds.
      this.IsVesselCrewListEnabled = !this._isReadOnlyMode && this._doctorReport.IsFirstAidAdministered;
      this.IsEquipmentLocationEnabled = !this._isReadOnlyMode && this._doctorReport.IsResuscitationEquipmentAvailable;
      this.IsAlcoholConsumedEnabled = !this._isReadOnlyMode && this._doctorReport.HasConsumedDrugOrAlcohol;
      this.IsSpectaclesWornEnabled = !this._isReadOnlyMode && this._doctorReport.HasSpectacle;
    }

    private async Task GetDoctorReport()
    {
      this.AddIsBusy();
      // Releases any earlier token before creating a new one, so a request from a previous refresh
      // is cancelled before the next fetch starts.
      this.ReleaseCurrentCancelationToken();
      System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();
      PassengerDoctorsReport doctorReportDetails = null;
      try
      {
        if (this.Parameter != null && !string.IsNullOrWhiteSpace(this.Parameter.Identifier))
          doctorReportDetails = await this.VMService.DataService.VesselHazoccService.GetPassengerDoctorsReport(this.Parameter.Identifier, token);
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      if (doctorReportDetails != null)
        this.DoctorReport = new PassengerDoctorsReportViewModel(doctorReportDetails, this.NavigationContext, false);
      else
        this.DoctorReport = new PassengerDoctorsReportViewModel(this.NavigationContext, false);
      if (this.DoctorReport != null && this.CrewLookup != null)
      {
        // The selection is cleared first and rebuilt only from stored ids, using the stored
        // forename and surname so the lookup can show a name without a search.
        CrewLookup.SelectedItem = null;
        if (!string.IsNullOrWhiteSpace(this.DoctorReport.FirstAidAdministeredBy) || !string.IsNullOrWhiteSpace(this.DoctorReport.FirstAidAdministeredByCrwIdTp))
          CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
          {
            CrewId = this.DoctorReport.FirstAidAdministeredBy,
            CrewTempId = this.DoctorReport.FirstAidAdministeredByCrwIdTp,
            FirstName = this.DoctorReport.FirstAidAdministeredByForename,
            LastName = this.DoctorReport.FirstAidAdministeredBySurname
          }, this.NavigationContext, false));
      }
      this._isDataLoaded = true;
      // The change handlers are attached only after the lookup setup above, so that setup does not
      // run RaiseExternalChanges.
      this.DoctorReport.SetStartMarkDirty();
      this.DoctorReport.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.DoctorReport_PropertyChanged);
      this.DoctorReport.SaveExecuted += new EventHandler<EventArgs<bool>>(this.SaveExecuted);
    }

    private void DoctorReport_PropertyChanged(
      object sender,
      System.ComponentModel.PropertyChangedEventArgs e)
    {
      this.RaiseExternalChanges();
    }

    private void SaveExecuted(object sender, EventArgs<bool> e)
    {
      // A completed save reloads the whole tab, which returns it to read-only mode.
      this.Refresh(this.Parameter);
    }

    private string FetchCrewId(string crewId, string crewTempId)
    {
      if (!string.IsNullOrWhiteSpace(crewId))
        return crewId;
      return !string.IsNullOrWhiteSpace(crewTempId) ? crewTempId : null;
    }

    private bool CanSave()
    {
      // CanCancel uses the same test, so Save and Cancel are enabled together.
      return this.DoctorReport != null && DoctorReport.IsDirty;
    }

    private void Save()
    {
      // Validation runs before any save; the save itself runs without being awaited, and its
      // progress shows only through the busy counter.
      if (!this.Validate())
        return;
      Task task = this.SaveAsync();
    }

    private async Task SaveAsync()
    {
      // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count is restored even when
      // the save is cancelled.
      this.AddIsBusy();
      try
      {
        if (this._doctorReport != null)
          await this._doctorReport.Save();
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }

    private bool CanCancel()
    {
      return this.DoctorReport != null && DoctorReport.IsDirty;
    }

    private void Cancel()
    {
      // Cancelling discards edits by reloading the report from the service, not by reverting
      // fields locally.
      this.Refresh(this.Parameter);
    }

    private bool CanEditReport()
    {
      // Edit is offered only for a vessel in management while the tab is still read-only.
      return this._isVesselInManagement && this.IsReadOnlyMode;
    }

    private void EditReport()
    {
      // Without permission the tab stays read-only, but enablement and command states are still
      // recomputed.
      if (this._hasPermissions)
        this.IsReadOnlyMode = false;
      this.UpdateControlsEnabilities();
      this.RaiseCommandChanges();
    }

    private void RaiseExternalChanges()
    {
      // When first aid is unticked, the crew selection is dropped. Once data is loaded, that
      // clears the report's crew ids through OnSelectedCrewChanged if the lookup reports the
      // change.
      if (this.CrewLookup != null && this.DoctorReport != null && !this.DoctorReport.IsFirstAidAdministered)
        CrewLookup.SelectedItem = null;
      this.UpdateControlsEnabilities();
      this.RaiseCommandChanges();
    }

    private void RaiseCommandChanges()
    {
      if (this._saveCommand != null)
        this.SaveCommand.RaiseCanExecuteChanged();
      if (this._cancelCommand != null)
        this.CancelCommand.RaiseCanExecuteChanged();
      if (this._editReportCommand == null)
        return;
      this.EditReportCommand.RaiseCanExecuteChanged();
    }

    public override void Cleanup()
    {
      // The report is released first, then the crew lookup, then the commands, with base cleanup
      // last.
      this.CleanupDoctorReport();
      if (this._crewLookup != null)
      {
        _crewLookup.Cleanup();
        this._crewLookup = null;
      }
      this._cancelCommand = null;
      this._saveCommand = null;
      this._editReportCommand = null;
      base.Cleanup();
    }

    private void CleanupDoctorReport()
    {
      if (this._doctorReport == null)
        return;
      // SaveExecuted is detached before the report is cleaned up, so a discarded report cannot
      // trigger a reload of this tab.
      this._doctorReport.SaveExecuted -= new EventHandler<EventArgs<bool>>(this.SaveExecuted);
      _doctorReport.Cleanup();
      this._doctorReport = null;
    }
  }
}
