/*
 * Lets a user move payroll crew between an included list and an excluded list for one vessel pay
 * period, then saves only the crew whose exclusion flag changed. RefreshAsync reads the navigation
 * parameters and loads client header details and crew rows at the same time. GetCrewData snapshots
 * each row's original flag into _previousCrewList and splits the rows between the two collections.
 * Selection changes in either collection re-evaluate the command states, and every move marks the
 * view dirty, which enables Save. Save compares the excluded list with the snapshot and sends the
 * changed rows; on success it broadcasts a refresh message and closes. Initialise builds the
 * collections and the status list that the other methods use.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
  public class CrewExcludeIncludeNavigationViewModel : BaseNavigationViewModel, IDropTarget
  {
    #region Private Members
    /// <summary>
    /// Crew payroll status keys that allow a move to the excluded side: Complete, Closed and
    /// Rejected, filled once in Initialise.
    /// </summary>
    private List<string> _excludedStatus;
    /// <summary>
    /// Holds only PpcId and IsExcluded per row as loaded; Save diffs the current lists against it.
    /// </summary>
    private List<PayrollCrewIncludeExcludeDetail> _previousCrewList;
    #endregion
    #region Public Properties

    /// <summary>
    /// Crew on the excluded side; its SelectedItems drives IncludeCrew and CanInclude.
    /// </summary>
    public SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> ExcludedCrewList
    {
      get { return _excludedCrewList; }
      set { Set(() => ExcludedCrewList, ref _excludedCrewList, value); }
    }
    private SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> _excludedCrewList;

    public SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> IncludedCrewList
    {
      get { return _includedCrewList; }
      set { Set(() => IncludedCrewList, ref _includedCrewList, value); }
    }
    private SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> _includedCrewList;

    /// <summary>
    /// Holds the text "True" or "False" taken from the boolean Status parameter in RefreshAsync.
    /// </summary>
    public string ActiveStatus
    {
      get { return _activeStatus; }
      set { Set(() => ActiveStatus, ref _activeStatus, value); }
    }
    private string _activeStatus;

    public string PayFrequency
    {
      get { return _payFrequency; }
      set { Set(() => PayFrequency, ref _payFrequency, value); }
    }
    private string _payFrequency;

    public string ClientName
    {
      get { return _clientName; }
      set { Set(() => ClientName, ref _clientName, value); }
    }
    private string _clientName;

    public string AccountingCompany
    {
      get { return _accountingCompany; }
      set { Set(() => AccountingCompany, ref _accountingCompany, value); }
    }
    private string _accountingCompany;

    public string VesselCurrency
    {
      get { return _vesselCurrency; }
      set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
    }
    private string _vesselCurrency;

    public bool? IsVesselOnboard
    {
      get { return _isVesselOnboard; }
      set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); }
    }
    /// <summary>
    /// Stays null until GetHeaderDetails loads a client; a missing client flag then becomes false.
    /// </summary>
    private bool? _isVesselOnboard = null;

    public DateTime PayPeriodStartDate
    {
      get { return _payPeriodStartDate; }
      set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); }
    }
    private DateTime _payPeriodStartDate;

    public DateTime PayPeriodEndDate
    {
      get { return _payPeriodEndDate; }
      set { Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value); }
    }
    private DateTime _payPeriodEndDate;

    #endregion
    #region Constructor

    public CrewExcludeIncludeNavigationViewModel()
      : base("Exclude/Include Crew", "Exclude/Include Crew")
    {

    }

    #endregion
    #region Relay Command  
    public RelayCommand SaveCommand
    {
      // Created on the first read and cached; Cleanup clears the field, so a later read builds a
      // new command.
      get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
    }
    private RelayCommand _saveCommand;

    public RelayCommand ExcludeCrewCommand
    {
      get { return _excludeCrewCommand ?? (_excludeCrewCommand = new RelayCommand(ExcludeCrew, CanExclude)); }
    }
    private RelayCommand _excludeCrewCommand;

    public RelayCommand IncludeCrewCommand
    {
      get { return _includeCrewCommand ?? (_includeCrewCommand = new RelayCommand(IncludeCrew, CanInclude)); }
    }
    private RelayCommand _includeCrewCommand;

    #endregion
    #region Private Methods 

    /// <summary>
    /// Moves every selected excluded row to the included side with no status check; the selection
    /// is copied first, so the removals do not run over the live selection sequence.
    /// </summary>
    private void IncludeCrew()
    {
      var selectedCrewList = ExcludedCrewList.SelectedItems.ToList();
      if (selectedCrewList != null && selectedCrewList.Any())
      {
        // Marking the view dirty is what lets CanSave return true.
        AddIsDirty();

        // Include Crew in IncludedCrewList
        IncludedCrewList.AddRange(selectedCrewList);

        //Remove Crew from ExcludedCrewList
        foreach (var includedCrew in selectedCrewList)
        {
          ExcludedCrewList.Remove(includedCrew);
        }
      }
    }

    private bool CanInclude()
    {
      // True only when the excluded list has items and at least one of them is selected;
      // RaiseCommandChanges re-evaluates this on each selection change.
      return ExcludedCrewList != null && ExcludedCrewList.Any() && ExcludedCrewList.SelectedItems != null && ExcludedCrewList.SelectedItems.Any();
    }

    private void ExcludeCrew()
    {
      // Splits the selection by CrewStatus. Rows whose status is in _excludedStatus move to the
      // excluded side, and the rest stay and are named in an alert. Example: selecting A
      // (Complete) and B (another status) moves A and alerts "Cannot exclude crew(s)\n1. B\nas
      // their payroll is processed."
      var selectedCrewList = IncludedCrewList.SelectedItems.ToList();

      // Section 1 - Crew with a status in the excludable status list
      // Can Exclude
      if (selectedCrewList != null && selectedCrewList.Any(x => _excludedStatus.Contains(x.CrewStatus)))
      {
        // The view is only marked dirty when at least one row actually moves.
        AddIsDirty();

        // Exclude Crew in ExcludedCrewList
        ExcludedCrewList.AddRange(selectedCrewList.Where(x => _excludedStatus.Contains(x.CrewStatus)).ToList());


        //Remove Crew from IncludedCrewList
        foreach (var excludedCrew in selectedCrewList.Where(x => _excludedStatus.Contains(x.CrewStatus)).ToList())
        {
          IncludedCrewList.Remove(excludedCrew);
        }
      }

      // Section 2 - Crew with any other status
      // Cannot Exclude - Crew should be shown in the message
      if (selectedCrewList != null && selectedCrewList.Any(x => !_excludedStatus.Contains(x.CrewStatus)))
      {
        // The leading newline puts the numbered names below the opening words, and each trailing
        // newline puts the closing words on their own line.
        var nameList = "\n";
        var count = 1;

        // Display a Message - Cannot excluded some Crew, as their payroll is processed - send their names in message
        foreach (var crew in selectedCrewList.Where(x => !_excludedStatus.Contains(x.CrewStatus)).ToList())
        {
          // Post-increment numbers the names from 1.
          nameList = nameList + count++ + ". " + crew.CrewFullName + "\n";
        }
        VMService.DialogService.Alert($"Cannot exclude crew(s){nameList}as their payroll is processed.");
      }
    }

    private bool CanExclude()
    {
      return IncludedCrewList != null && IncludedCrewList.Any() && IncludedCrewList.SelectedItems != null && IncludedCrewList.SelectedItems.Any();
    }

    /// <summary>
    /// Appends rows to the existing collections rather than replacing them. A cancelled request
    /// leaves response null, so nothing changes.
    /// </summary>
    private async Task GetCrewData(string vesselId, string payId)
    {
      List<PayrollCrewIncludeExcludeDetail> response = null;

      PayrollSummaryRequest request = new PayrollSummaryRequest();
      request.VesselId = vesselId;
      request.PayId = payId;

      var token = GetCurrentCancellationToken();

      try
      {
        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludeCrewList(request, token);
      }
      catch (OperationCanceledException) { }

      if (response != null && response.Any())
      {
        // Copies the two fields into new objects, so Save's later writes to the row entities do
        // not alter this snapshot.
        _previousCrewList = response.Select(x => new PayrollCrewIncludeExcludeDetail
        {
          PpcId = x.PpcId,
          IsExcluded = x.IsExcluded 
        }).ToList();

        // Excluded List
        if (response.Any(x => x.IsExcluded))
        {
          // Each row is wrapped in its own view model together with the navigation context.
          ExcludedCrewList.AddRange(response.Where(x => x.IsExcluded).Select(x => new PayrollCrewIncludeExcludeDetailViewModel(x, NavigationContext)));
        }

        // Included List
        if (response.Any(x => !x.IsExcluded))
        {
          IncludedCrewList.AddRange(response.Where(x => !x.IsExcluded).Select(x => new PayrollCrewIncludeExcludeDetailViewModel(x, NavigationContext)));
        }
      }
    }

    private void Save()
    {
      // Conditions for Saving:
      // 1. At least One Crew must be Include - Display a Message - "At least one crew is required to include."
      // 2. Only save changes when only there was change In original and edited list

      // Checking Condition for Step 1
      if (IncludedCrewList != null && !IncludedCrewList.Any() && ExcludedCrewList != null && ExcludedCrewList.Any())
      {
        VMService.DialogService.AlertOnUI(MessageType.Attention, $"Atleast one crew should be Included.");
      }
      else
      {
        // List of Ppc Id's cwhich were previously excluded
        var previousExcludedPpcList = _previousCrewList.Where(x => x.IsExcluded).Select(x => x.PpcId).ToList();

        //List of Ppc Id's with current changes
        var currentExcludedPpcList = ExcludedCrewList.Select(x => x.PpcId).ToList();

        // Make list of Ppc Id's who are to be included
        var includedCrewPpcIdList = previousExcludedPpcList.Where(x => !currentExcludedPpcList.Contains(x)).ToList();
        // make list of Ppc Id's who are to be excluded
        var excludedCrewPpcIdList = currentExcludedPpcList.Where(x => !previousExcludedPpcList.Contains(x)).ToList();

        // Only changed rows are collected, and each entity's IsExcluded is set to its new side
        // before sending.
        List<PayrollCrewIncludeExcludeDetail> includeExcludeCrewList = new List<PayrollCrewIncludeExcludeDetail>();
        if (includedCrewPpcIdList != null && includedCrewPpcIdList.Any())
        {
          var includedCrewList = IncludedCrewList
      .Where(x => includedCrewPpcIdList.Contains(x.PpcId))
      .Select(y => y.Entity)
      .ToList();

          includedCrewList.ForEach(x => x.IsExcluded = false);
          includeExcludeCrewList.AddRange(includedCrewList);
        }
        if (excludedCrewPpcIdList != null && excludedCrewPpcIdList.Any())
        {
          var excludedCrewList = ExcludedCrewList
      .Where(x => excludedCrewPpcIdList.Contains(x.PpcId))
      .Select(y => y.Entity)
      .ToList();

          excludedCrewList.ForEach(x => x.IsExcluded = true);
          includeExcludeCrewList.AddRange(excludedCrewList);
        }

        // Service Call for Save
        SaveIncludeExcludeCrewList(includeExcludeCrewList);
      }
    }

    private async Task SaveIncludeExcludeCrewList(List<PayrollCrewIncludeExcludeDetail> includeExcludeCrewList)
    {
      var result = default(DataServices.Shared.Contracts.UpdateResponse<bool>);
      // With no changed rows the service is not called; result stays null, so no message appears
      // and the view stays open.
      if (includeExcludeCrewList != null && includeExcludeCrewList.Any())
      {
        AddIsBusy();
        try
        {
          result = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePRIncludeExcludeCrewList(includeExcludeCrewList, GetCurrentCancellationToken());
        }
        catch (OperationCanceledException) { }
        finally
        {
          RemoveIsBusy();
        }
      }
      // A null result makes the comparison false, so cancellation or no call skips the success
      // path.
      if (result?.RecordsAffected > 0)
      {
        VMService.DialogService.AlertOnUI(MessageType.Answer, "Crew(s) included/excluded successfully.");

        // Send message to refresh payroll Crew List
        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshPayrollCrewListToken");
        CloseAfterSave();
      }
    }

    private bool CanSave()
    {
      // Depends only on the base dirty flag; moving a row back does not clear it.
      return IsDirty;
    }

    private async Task GetHeaderDetails(string clientId)
    {
      // A blank client id skips the request, and a null or cancelled response returns with the
      // header fields unchanged.
      if (!string.IsNullOrWhiteSpace(clientId))
      {
        var clientEntity = default(ClientSetUpResponse);
        try
        {
          PayrollClientHeaderRequest request = new PayrollClientHeaderRequest { ClientId = clientId };
          clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI
          .GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
        }
        catch (OperationCanceledException) { }

        if (clientEntity == null)
        {
          return;
        }

        PayFrequency = clientEntity.FrequencyDescription;
        ClientName = clientEntity.ClientName;
        // Example: id "AC1" and name "Main" give "AC1 - Main"; an empty id gives the name alone.
        AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : clientEntity.AccountingCompanyName;
        VesselCurrency = clientEntity.VesselCurrencyId;
        IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
      }
    }

    #endregion
    #region Drag-Drop

    /// <summary>
    /// Check whether drag-n-drop data is present
    /// </summary>
    public bool CanDrop(IEnumerable<IDragData> data)
    {
      // Accepts any non-empty payload; Drop filters it by type.
      return data != null && data.Any();
    }

    /// <summary>
    /// Perform drop operation.
    /// </summary>
    public void Drop(IEnumerable<IDragData> data)
    {
      // Items that are not crew row view models are ignored.
      var dragCrewData = data.OfType<PayrollCrewIncludeExcludeDetailViewModel>().ToList();

      if (dragCrewData != null && dragCrewData.Any())
      {
        //Check if crew is in Excluded Crew List - Include
        if (dragCrewData.FirstOrDefault().IsExcluded == true)
        {
          dragCrewData.ForEach(x => x.IsExcluded = false);
          IncludeCrew();
        }
        //In case it is not - Exclude Crew
        else
        {
          dragCrewData.ForEach(x => x.IsExcluded = true);
          ExcludeCrew();
        }
      }
    }

    #endregion
    #region Control Overrides 

    protected override void Initialise()
    {
      // The null checks keep repeated calls from rebuilding the lists or subscribing the handler
      // twice.
      if (_excludedStatus == null)
      {
        _excludedStatus = new List<string>();
        _excludedStatus.Add(EnumsHelper.GetKeyValue(PayrollStatus.Complete));
        _excludedStatus.Add(EnumsHelper.GetKeyValue(PayrollStatus.Closed));
        _excludedStatus.Add(EnumsHelper.GetKeyValue(PayrollStatus.Rejected));
      }

      if (IncludedCrewList == null)
      {
        IncludedCrewList = new SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel>();
        // Lets selection changes refresh the Include, Exclude and Save command states.
        IncludedCrewList.OnSelectedItemsChanged += RaiseCommandChanges;
      }

      if (ExcludedCrewList == null)
      {
        ExcludedCrewList = new SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel>();
        ExcludedCrewList.OnSelectedItemsChanged += RaiseCommandChanges;
      }

      // The base call runs after the local state exists.
      base.Initialise();
    }

    public override async Task RefreshAsync(object parameter)
    {
      // Anything other than a dictionary is ignored. A missing key makes the indexer throw, and a
      // missing date or Status value makes the cast throw.
      if (parameter != null && parameter is Dictionary<string, object>)
      {
        var inputParameter = parameter as Dictionary<string, object>;
        if (inputParameter != null && inputParameter != null)
        {
          var clientId = inputParameter["ClientId"] as string;
          PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
          PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
          var isActive = (bool)inputParameter["Status"];
          ActiveStatus = isActive ? "True" : "False";
          var vesselId = inputParameter["VesselId"] as string;
          var payId = inputParameter["PayId"] as string;

          AddIsBusy();
          // The two loads run concurrently under one busy indicator, which is removed after both
          // finish.
          await Task.WhenAll(GetHeaderDetails(clientId), GetCrewData(vesselId, payId));
          RemoveIsBusy();
        }
      }
    }

    public override void RaiseCommandChanges()
    {
      // Reading each property recreates the command if Cleanup cleared it.
      if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
      if (ExcludeCrewCommand != null) { ExcludeCrewCommand.RaiseCanExecuteChanged(); }
      if (IncludeCrewCommand != null) { IncludeCrewCommand.RaiseCanExecuteChanged(); }

      base.RaiseCommandChanges();
    }

    public override void Cleanup()
    {
      // Dropping the cached commands lets new ones be built after a later Initialise.
      _saveCommand = null;
      _excludeCrewCommand = null;
      _includeCrewCommand = null;

      if (ExcludedCrewList != null)
      {
        ExcludedCrewList.Cleanup();
        // Nulling the collections makes Initialise create them again with fresh handlers.
        ExcludedCrewList = null;
      }

      if (IncludedCrewList != null)
      {
        IncludedCrewList.Cleanup();
        IncludedCrewList = null;
      }
      base.Cleanup();
    }


    #endregion
  }
}
