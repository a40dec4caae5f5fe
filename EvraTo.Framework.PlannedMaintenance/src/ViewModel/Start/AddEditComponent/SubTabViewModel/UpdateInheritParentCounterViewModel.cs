/*
 * Backs a dialog that lists the counters of one vessel's components for a given interval type and
 * lets the user choose one as the new parent counter. RefreshAsync first copies the vessel,
 * interval type, parent component and result callback out of the navigation parameter. It then
 * loads the vessel header and the counter list at the same time. The update command is enabled
 * only while a counter is selected. Choosing the current parent shows an error and keeps the
 * dialog open; any other choice is passed to the callback before the dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
  public class UpdateInheritParentCounterViewModel : BaseNavigationViewModel
  {
    #region navigation parameter
    /// <summary>
    /// Called with the chosen counter's entity when the user confirms; it is replaced by the
    /// navigation parameter's OnSelectedAction on each refresh that receives one.
    /// </summary>
    public Action<SearchCounterResponse> OnUpdatedParentMeter;
    #endregion

    #region Private Fields
    /// <summary>
    /// These three are filled only from the navigation parameter. The first two form the counter
    /// search request, and the parent id both picks the detail counter and blocks reselecting the
    /// same parent.
    /// </summary>
    private string _vesselId;
    private string _intervalTypeId;
    private string _parentComponentId;

    private VesselHeaderDetailViewModel _vesselHeaderDetail;
    private SpecialisedObservableCollection<SearchCounterResponseViewModel> _parentComponentCounters;
    private SearchCounterResponseViewModel _parentComponentCounterDetail;
    private SearchCounterResponseViewModel _selectedParentComponentCounter;
    private RelayCommand _updateParentComponentCounterCommand;
    #endregion

    #region Public Properites
    public VesselHeaderDetailViewModel VesselHeaderDetail {
      get { return _vesselHeaderDetail; }
      set {Set(nameof(VesselHeaderDetail), ref _vesselHeaderDetail, value); }
    }

    public SpecialisedObservableCollection<SearchCounterResponseViewModel> ParentComponentCounters {
      get { return _parentComponentCounters; }
      set { Set(nameof(ParentComponentCounters), ref _parentComponentCounters, value); }
    }

    public SearchCounterResponseViewModel ParentComponentCounterDetail
    {
      get { return _parentComponentCounterDetail; }
      set { Set(nameof(ParentComponentCounterDetail), ref _parentComponentCounterDetail, value); }
    }

    public SearchCounterResponseViewModel SelectedParentComponentCounter {
      get { return _selectedParentComponentCounter; }
      set {
        // Set returns true only when the value actually changes, so the command's CanExecute is
        // re-evaluated only on a real selection change.
        if (Set(() => SelectedParentComponentCounter, ref _selectedParentComponentCounter, value))
          RaiseCommandChanges();
      }
    }

    public RelayCommand UpdateParentComponentCounterCommand {
      // Created lazily on first access; Cleanup nulls the field, so a later access builds a new
      // command.
      get { return _updateParentComponentCounterCommand ?? (_updateParentComponentCounterCommand = new RelayCommand(UpdateParentComponentCounter, CanUpdateParentComponentCounter)); }
    }
    #endregion

    #region Constructor

    public UpdateInheritParentCounterViewModel() : base("Select Component", "Select Component")
    {
      // Sample data is built only for the designer; at run time the lists stay unset until
      // RefreshAsync loads them.
      if (IsInDesignMode)
      {
        var designContext = NavigationContext.DesignContext();
        List<SearchCounterResponseViewModel> counters = new List<SearchCounterResponseViewModel>()
        {
          new SearchCounterResponseViewModel(new SearchCounterResponse()
          {
            ComponentId = "Component1",
            ComponentName = "Aux Diesel Engine No. 1",
            ComponentRunTimeId = "ComponentRunTime1",
            IntervalType = "Running Hours",
            LastRunTime = 26520,
            LastRunTimeDate = new DateTime(2017, 2, 28),
            RunningHours = 100,
            RunTimeHistoryId = "RunTimeHistoryId1",
            TotalRunningHours = 200
          }, designContext),
          new SearchCounterResponseViewModel(new SearchCounterResponse()
          {
            ComponentId = "Component2",
            ComponentName = "Main Engine",
            ComponentRunTimeId = "ComponentRunTime2",
            IntervalType = "Running Hours",
            LastRunTime = 26520,
            LastRunTimeDate = new DateTime(2017, 2, 28),
            RunningHours = 100,
            RunTimeHistoryId = "RunTimeHistoryId2",
            TotalRunningHours = 200
          }, designContext)
        };
        ParentComponentCounters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(designContext, counters);
        ParentComponentCounterDetail = new SearchCounterResponseViewModel(new SearchCounterResponse()
        {
          ComponentId = "Component2",
          ComponentName = "Main Engine",
          ComponentRunTimeId = "ComponentRunTime2",
          IntervalType = "Running Hours",
          LastRunTime = 26520,
          LastRunTimeDate = new DateTime(2017, 2, 28),
          RunningHours = 100,
          RunTimeHistoryId = "RunTimeHistoryId2",
          TotalRunningHours = 200
        }, designContext);
      }
    }

    #endregion

    #region Public Methods

    public override async Task RefreshAsync(Object parameter)
    {
      // Parameters must be extracted before loading, because the search request and the parent
      // lookup read the fields set here.
      ExtractNavigationParameters(parameter);
      await GetViewData();
    }

    public override void RaiseCommandChanges()
    {
      // Reads the backing field so that raising changes does not create the command before
      // anything has bound to it.
      if (_updateParentComponentCounterCommand != null) UpdateParentComponentCounterCommand.RaiseCanExecuteChanged();
      base.RaiseCommandChanges();
    }

    #endregion

    #region Private Methods

    private void ExtractNavigationParameters(object parameter)
    {
      var param = parameter as PMSNavigationParameter;
      // A null parameter, or one of another type, leaves the values from the previous navigation
      // unchanged.
      if (param != null)
      {
        _vesselId = param.VesselId;
        _intervalTypeId = param.IntervalTypeId;
        _parentComponentId = param.ParentComponentId;
        OnUpdatedParentMeter = param.OnSelectedAction;
      }
    }

    private async Task GetViewData()
    {
      AddIsBusy();
      // Releasing the previous token before creating a new one lets a newer refresh replace an
      // older counter request; only the counter fetch receives the token, not the header refresh.
      ReleaseCurrentCancelationToken();
      var cancellationToken = CreateCurrentCancelationToken();
      try
      {
        // Both loads run concurrently and this await finishes only after both have completed.
        await Task.WhenAll(GetVesselHeaderDetail(), GetParentComponentCounterReadings(cancellationToken));
      }
      finally
      {
        RemoveIsBusy();
      }
    }

    private async Task GetVesselHeaderDetail()
    {
      // The header view model is reused across refreshes, and only its vessel id is updated before
      // it reloads.
      if (VesselHeaderDetail == null)
      {
        VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
      }
      VesselHeaderDetail.VesselId = _vesselId;
      AddIsBusy();
      await VesselHeaderDetail.RefreshDetail();
      RemoveIsBusy();
    }

    public async Task GetParentComponentCounterReadings(CancellationToken cancellationToken)
    {
      List<SearchCounterResponse> componentDetails = new List<SearchCounterResponse>();
      var request = new SearchCounterRequest()
      {
        VesselId = _vesselId,
        IntervalTypeId = _intervalTypeId
      };
      try
      {
        componentDetails = await VMService.DataService.VesselPMSService.GetComponentCountersForUpdate(request, cancellationToken);
      }
      catch (OperationCanceledException)
      { }
      finally
      {
        RemoveIsBusy();
      }

      // A null or empty result takes the else branch. For example, a vessel with no counters of
      // the requested interval type shows an empty list and a blank detail.
      if (componentDetails != null && componentDetails.Any())
      {
        ParentComponentCounters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(NavigationContext
          , componentDetails.Select(x => new SearchCounterResponseViewModel(x, this.NavigationContext)).ToList());

        // The detail is filled only once. A later refresh keeps the first parent counter found,
        // unless an empty result has replaced it with a blank view model.
        if (ParentComponentCounterDetail == null)
        {
          // Matches on ComponentId, so if the parent is not among the returned counters the detail
          // stays null.
          var parentComponentCounter = componentDetails.FirstOrDefault(x => x.ComponentId == _parentComponentId);
          if (parentComponentCounter != null)
          {
            ParentComponentCounterDetail = new SearchCounterResponseViewModel(parentComponentCounter, this.NavigationContext);
          }
        }
      }
      else
      {
        ParentComponentCounters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(NavigationContext);
        ParentComponentCounterDetail = new SearchCounterResponseViewModel(NavigationContext);
      }
    }

    #endregion

    #region Commands Methods

    private bool CanUpdateParentComponentCounter()
    {
      return SelectedParentComponentCounter != null;
    }

    private void UpdateParentComponentCounter()
    {
      if (SelectedParentComponentCounter != null)
      {
        // Picking the component that is already the parent shows an error and returns before
        // CloseAfterSave, so the dialog stays open for another choice.
        if(SelectedParentComponentCounter.ComponentId == _parentComponentId)
        {
          VMService.DialogService.AlertOnUI(MessageType.Error, "Same Parent Component selected.");
          return;
        }
        if(OnUpdatedParentMeter != null)
        {
          // Hands back the underlying response entity rather than the view model, which Cleanup
          // may dispose.
          OnUpdatedParentMeter(SelectedParentComponentCounter.Entity);
        }
      }

      // Reached after a valid selection has been passed back, and also when there is no selection,
      // although the command cannot execute without one.
      CloseAfterSave();
      
    }

    #endregion

    #region Cleanup

    public override void Cleanup()
    {
      // Each child view model is cleaned up and its field nulled before base.Cleanup, so nothing
      // keeps references into the disposed children.
      if (_vesselHeaderDetail != null)
      {
        _vesselHeaderDetail.Cleanup();
        _vesselHeaderDetail = null;
      }
      if (_parentComponentCounters != null)
      {
        _parentComponentCounters.Cleanup();
        _parentComponentCounters = null;
      }
      if (_parentComponentCounterDetail != null)
      {
        _parentComponentCounterDetail.Cleanup();
        _parentComponentCounterDetail = null;
      }
      if (_selectedParentComponentCounter != null)
      {
        _selectedParentComponentCounter.Cleanup();
        _selectedParentComponentCounter = null;
      }
      _updateParentComponentCounterCommand = null;

      base.Cleanup();
    }
    #endregion
  }
}
