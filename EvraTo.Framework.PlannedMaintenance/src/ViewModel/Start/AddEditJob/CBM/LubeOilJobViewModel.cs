/*
 * Backs an editor for a lube-oil condition-based-monitoring job. The constructor stores the
 * schedule task and vessel id, then starts loading oil sources, analysis companies and CBM task
 * conditions concurrently without waiting for them. The loaded conditions are shared with the
 * selected schedule task, and the task gets a callback so that changes to its extra info
 * re-evaluate the parameters command. SetExtraInfo wires the task again and applies the interval
 * dropdowns through SetIntervalDetails. Cleanup releases the task and the owned collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM
{
  public class LubeOilJobViewModel : BaseViewModel
  {
    private string _vesselId;

    private bool _isJobCodeVisible;

    private ScheduleTaskViewModel _selectedScheduleTask;

    private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _oilSourceList;

    private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;

    private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;

    private List<Lookup> _departmentList;

    private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;

    private List<Lookup> _calendarBasedList;

    private List<Lookup> _counterBasedList;

    private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

    /// <summary>
    /// Backing field for GetParamtersCommand, created lazily on first access.
    /// </summary>
    private RelayCommand _getFuelParamterListCommand;

    public bool IsJobCodeVisible
    {
      get => this._isJobCodeVisible;
      set => this.Set<bool>(() => this.IsJobCodeVisible, ref this._isJobCodeVisible, value);
    }

    public ScheduleTaskViewModel SelectedScheduleTask
    {
      get => this._selectedScheduleTask;
      set => this.Set<ScheduleTaskViewModel>(() => this.SelectedScheduleTask, ref this._selectedScheduleTask, value);
    }

    public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> OilSourceList
    {
      get => this._oilSourceList;
      set => this.Set<SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>>(() => this.OilSourceList, ref this._oilSourceList, value);
    }

    public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
    {
      get => this._oilGradeTypeLookup;
      set => this.Set<OilGradeTypeLookupControlViewModel>(() => this.OilGradeTypeLookup, ref this._oilGradeTypeLookup, value);
    }

    public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
    {
      get => this._analyseByCompanyList;
      set => this.Set<SpecialisedObservableCollection<Lookup>>(() => this.AnalyseByCompanyList, ref this._analyseByCompanyList, value);
    }

    public List<Lookup> DepartmentList
    {
      get => this._departmentList;
      set => this.Set<List<Lookup>>(() => this.DepartmentList, ref this._departmentList, value);
    }

    public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
    {
      get => this._cBMStandardList;
      set => this.Set<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(() => this.CBMStandardList, ref this._cBMStandardList, value);
    }

    public List<Lookup> CalendarBasedList
    {
      get => this._calendarBasedList;
      set => this.Set<List<Lookup>>(() => this.CalendarBasedList, ref this._calendarBasedList, value);
    }

    public List<Lookup> CounterBasedList
    {
      get => this._counterBasedList;
      set => this.Set<List<Lookup>>(() => this.CounterBasedList, ref this._counterBasedList, value);
    }

    public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
    {
      get => this._jobIntervalTypeList;
      set => this.Set<SpecialisedObservableCollection<MaintenanceAttributeLookup>>(() => this.JobIntervalTypeList, ref this._jobIntervalTypeList, value);
    }

    public RelayCommand GetParamtersCommand
    {
      get
      {
        // Built once and then reused. Execution calls GetFuelParamterList and the enabled state
        // comes from CanGetFuelParamterList. Bound controls only re-check that state when
        // RaiseCanExecuteChanged is called, which is why the task's change callback is wired to
        // it.
        return this._getFuelParamterListCommand ?? (this._getFuelParamterListCommand = new RelayCommand(new Action(this.GetFuelParamterList), new Func<bool>(this.CanGetFuelParamterList)));
      }
    }

    public LubeOilJobViewModel(
      INavigationContext navigationContext,
      ScheduleTaskViewModel selectedScheduleTask,
      string vesselId)
      : base(navigationContext)
    {
      // Both fields are assigned before OnInitialised runs, because it reads SelectedScheduleTask.
      // A null task throws there, since OnInitialised sets the callback without a null check.
      this._selectedScheduleTask = selectedScheduleTask;
      this._vesselId = vesselId;
      this.OnInitialised();
    }

    /// <summary>
    /// Design-time constructor: no task is set and nothing is loaded.
    /// </summary>
    public LubeOilJobViewModel()
      : base(NavigationContext.DesignContext())
    {
    }

    private void OnInitialised()
    {
      // The returned task is not awaited. The constructor continues once the first await yields,
      // so the lists fill in after construction.
      Task setUpTask = this.SetUpFluidAnalysisData();
      // Lets edits on the task (oil grade, oil source) refresh whether the parameters command can
      // run.
      this.SelectedScheduleTask.ExtraInfoValueChanged = new Action(this.RaiseGetParamterCommandChanges);
    }

    /// <summary>
    /// Hands this view model's three interval lists to the task, then picks the JobIntervalTypeList
    /// entry whose AttributeId equals the task's JobIntervalTypeId, or null if none matches.
    /// JobIntervalTypeList must be non-null here, because Enumerable.FirstOrDefault throws on a
    /// null source.
    /// </summary>
    public void SetIntervalDetails()
    {
      if (this.SelectedScheduleTask == null)
        return;
      this.SelectedScheduleTask.SetJobIntervalType();
      this.SelectedScheduleTask.SetIntervalTypeDropDowns(this.CalendarBasedList, this.CounterBasedList, this.JobIntervalTypeList);
      this.SelectedScheduleTask.SelectedJobInterval = System.Linq.Enumerable.FirstOrDefault<MaintenanceAttributeLookup>(JobIntervalTypeList, x => x.AttributeId == this.SelectedScheduleTask.JobIntervalTypeId);
      // Stored interval values are applied only when the entity has at least one
      // TaskIntervalValue.
      if (this.SelectedScheduleTask.Entity == null || this.SelectedScheduleTask.Entity.TaskIntervalValues == null || !System.Linq.Enumerable.Any<TaskIntervalValue>(SelectedScheduleTask.Entity.TaskIntervalValues))
        return;
      this.SelectedScheduleTask.SetScheduleTaskIntervalValues();
    }

    /// <summary>
    /// Gives the task the same CBMStandardList instance, not a copy, so later additions are visible
    /// to it. It then applies intervals and refreshes the command state.
    /// </summary>
    public void SetExtraInfo()
    {
      if (this.SelectedScheduleTask == null)
        return;
      this.SelectedScheduleTask.ExtraInfoValueChanged = new Action(this.RaiseGetParamterCommandChanges);
      this.SelectedScheduleTask.CBMStandardList = this.CBMStandardList;
      this.SetIntervalDetails();
      this.RaiseGetParamterCommandChanges();
    }

    /// <summary>
    /// Each call replaces OilGradeTypeLookup with a new lookup limited to lube oil, but reuses the
    /// collections that already exist.
    /// </summary>
    public async Task SetUpFluidAnalysisData()
    {
      List<OillGradeTypeSpecification> oilGradeTypes = new List<OillGradeTypeSpecification>()
      {
        OillGradeTypeSpecification.LubeOil
      };
      this.OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(this.NavigationContext, oilGradeTypes, null);
      if (this.AnalyseByCompanyList == null)
        this.AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(this.NavigationContext);
      // The oil source collection must exist before loading, because FillOilSourceList calls Clear
      // on it.
      if (this.OilSourceList == null)
        this.OilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(this.NavigationContext);

        await this.GetFluidAnalysisDropdowns();
    }

    private async Task GetFluidAnalysisDropdowns()
    {
      // Drops any earlier token and creates a fresh one. The oil-source and company fetches
      // receive it directly, while GetConditionList reads the current token itself.
      this.ReleaseCurrentCancelationToken();
      CancellationToken token = this.CreateCurrentCancelationToken();
      // The three loads run concurrently. If one of them faults, WhenAll faults only after all
      // three have finished.
      await Task.WhenAll(this.GetFuelOilSourceList(token), this.GetAnalyseByCompanyList(token), this.InitialiseCBMStandardList());
    }

    private async Task InitialiseCBMStandardList()
    {
      // The existing collection is kept and is not cleared, so each load appends the fetched
      // conditions to whatever is already there.
      if (this.CBMStandardList == null)
        this.CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();
      List<CBMTaskCondition> conditionList = await this.GetConditionList();
      if (conditionList != null && System.Linq.Enumerable.Any<CBMTaskCondition>(conditionList))
        this.CBMStandardList.AddRange(System.Linq.Enumerable.Select<CBMTaskCondition, CBMTaskConditionViewModel>(conditionList, x => new CBMTaskConditionViewModel(x, this.NavigationContext)));
      // Assigned even when nothing was fetched, so the task always holds this collection instance.
      this.SelectedScheduleTask.CBMStandardList = this.CBMStandardList;
    }

    /// <summary>
    /// Fetches the conditions for the task's CbmTaskId and returns null if the request is
    /// cancelled.
    /// </summary>
    private async Task<List<CBMTaskCondition>> GetConditionList()
    {
      List<CBMTaskCondition> conditionList = null;
      // The busy counter is incremented here and decremented in finally, so it stays balanced on
      // success, cancellation or error.
      this.AddIsBusy();
      try
      {
        // Only cancellation is swallowed. Any other exception propagates after finally has run.
        conditionList = await this.VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(this._selectedScheduleTask.CbmTaskId, this.GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      return conditionList;
    }

    private async Task GetFuelOilSourceList(CancellationToken token)
    {
      this.FillOilSourceList(await this.GetOilSourceListEntity(token));
    }

    /// <summary>
    /// Clearing first means a null or empty result leaves an empty list rather than stale entries.
    /// </summary>
    private void FillOilSourceList(List<MaintenanceAttributeLookup> oilSourceList)
    {
      OilSourceList.Clear();
      if (oilSourceList == null || !System.Linq.Enumerable.Any<MaintenanceAttributeLookup>(oilSourceList))
        return;
      this.OilSourceList.AddRange(System.Linq.Enumerable.ToList<MaintenanceAttributeLookupViewModel>(System.Linq.Enumerable.Select<MaintenanceAttributeLookup, MaintenanceAttributeLookupViewModel>(oilSourceList, x => new MaintenanceAttributeLookupViewModel(x, this.NavigationContext))));
    }

    /// <summary>
    /// Requests the attribute list for the single code chosen by GetMaintenanceAttributeType. It
    /// returns null on cancellation.
    /// </summary>
    private async Task<List<MaintenanceAttributeLookup>> GetOilSourceListEntity(
      CancellationToken token)
    {
      List<MaintenanceAttributeLookup> oilSourceList = null;
      this.AddIsBusy();
      try
      {

            oilSourceList = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>()
        {
          this.GetMaintenanceAttributeType()
        }, token);
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      return oilSourceList;
    }

    private MaintenanceAttributeLookupCode GetMaintenanceAttributeType()
    {
      // The lube-oil CBM id maps to LubeOilSource, and any other CbmTaskId maps to FuelOiLSource.
      return this.SelectedScheduleTask.CbmTaskId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue() ? MaintenanceAttributeLookupCode.LubeOilSource : MaintenanceAttributeLookupCode.FuelOiLSource;
    }

    private async Task GetAnalyseByCompanyList(CancellationToken token)
    {
      this.FillAnalyseByCompanyList(await this.GetEntityOfAnaliseByCompanyList(token));
    }

    /// <summary>
    /// Replaces the whole collection, raising a property change, instead of filling it in place. A
    /// null result becomes a new empty collection, so the list is never null afterwards.
    /// </summary>
    private void FillAnalyseByCompanyList(List<Lookup> companyList)
    {

            if(companyList != null)
            {
                this.AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, companyList);
            }
            else
            {
                AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }

    }

    /// <summary>
    /// Returns null when cancelled; FillAnalyseByCompanyList turns that into an empty list.
    /// </summary>
    private async Task<List<Lookup>> GetEntityOfAnaliseByCompanyList(
      CancellationToken token)
    {
      List<Lookup> companyList = null;
      this.AddIsBusy();
      try
      {
        companyList = await this.VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      return companyList;
    }

    /// <summary>
    /// Starts the parameter load on the task and does not wait for it.
    /// </summary>
    private void GetFuelParamterList()
    {
      if (this.SelectedScheduleTask == null)
        return;
      Task local = this.SelectedScheduleTask.GetOilsParameters();
    }

    /// <summary>
    /// All five checks must pass. For example, if a grade with a non-blank Identifier is chosen but
    /// SelectedOilSourceId is whitespace, the result is false.
    /// </summary>
    private bool CanGetFuelParamterList()
    {
      return this.SelectedScheduleTask != null && this.SelectedScheduleTask.SelectedOilGrade != null && this.SelectedScheduleTask.SelectedOilGrade.Entity != null && !string.IsNullOrWhiteSpace(this.SelectedScheduleTask.SelectedOilGrade.Entity.Identifier) && !string.IsNullOrWhiteSpace(this.SelectedScheduleTask.SelectedOilSourceId);
    }

    /// <summary>
    /// Invoked by the task's callback and by SetExtraInfo so that bound controls re-query
    /// CanGetFuelParamterList.
    /// </summary>
    private void RaiseGetParamterCommandChanges()
    {
      if (this.GetParamtersCommand == null)
        return;
      this.GetParamtersCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Each owned child is cleaned up and its field set to null, so a second call skips it. The
    /// base cleanup runs last. Afterwards SelectedScheduleTask is null, so SetIntervalDetails and
    /// SetExtraInfo return early and the command reports false.
    /// </summary>
    public override void Cleanup()
    {
      if (this._selectedScheduleTask != null)
      {
        _selectedScheduleTask.Cleanup();
        this._selectedScheduleTask = null;
      }
      if (this._oilSourceList != null)
      {
        this._oilSourceList.Cleanup();
        this._oilSourceList = null;
      }
      if (this._oilGradeTypeLookup != null)
      {
        _oilGradeTypeLookup.Cleanup();
        this._oilGradeTypeLookup = null;
      }
      if (this._analyseByCompanyList != null)
      {
        this._analyseByCompanyList.Cleanup();
        this._analyseByCompanyList = null;
      }
      if (this._cBMStandardList != null)
      {
        this._cBMStandardList.Cleanup();
        this._cBMStandardList = null;
      }
      base.Cleanup();
    }
  }
}
