/*
 * Loads the audit-log history of one defect work order for a dialog, showing either its COC events
 * or its flag events. RefreshAsync reads a dictionary parameter and stores the work order id and
 * the flag switch in fields. GetDefectAuditLogDetail then builds a request filtered to four event
 * ids and calls the vessel service while the view is marked busy. It wraps each returned entry in
 * a DefectAuditLogDetailViewModel. Each completed load replaces AuditLogsList, and Cleanup
 * releases that list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.UpdateCOC
{
  public class DefectCommentHistoryDialogViewModel : BaseNavigationViewModel
  {
    #region DataMembers
    /// <summary>
    /// Set by RefreshAsync and passed on as the request's DwoId.
    /// </summary>
    private string _defectWorkOrderId;
    /// <summary>
    /// Selects the flag event set when true and the COC event set when false; it is false when the
    /// parameter omits the key.
    /// </summary>
    private bool _isShowFlagHistory;
    #endregion

    #region Public Properties
    private SpecialisedObservableCollection<DefectAuditLogDetailViewModel> _auditLogsList;
    public SpecialisedObservableCollection<DefectAuditLogDetailViewModel> AuditLogsList
    {
      get { return _auditLogsList; }
      set { Set(() => AuditLogsList, ref _auditLogsList, value); }
    }
    #endregion

    #region Constructor
    public DefectCommentHistoryDialogViewModel() : base("View Comment History", "View Comment History", null)
    { }
    #endregion

    #region Command Methods
    public override async Task RefreshAsync(object parameter)
    {
      if (parameter is Dictionary<string, object>)
      {
        Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;

        if (refreshParameter != null)
        {
          // The indexer throws if "DefectWorkOrderId" is absent, and a non-string value becomes
          // null, which skips the load below.
          _defectWorkOrderId = refreshParameter["DefectWorkOrderId"] as string;
          // A present key must hold a bool, or the cast throws.
          _isShowFlagHistory = refreshParameter.ContainsKey("IsShowFlagHistory") ? (bool)refreshParameter["IsShowFlagHistory"] : false;
          // A blank id leaves AuditLogsList as it was from any earlier load.
          if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
          {
            await GetDefectAuditLogDetail(_defectWorkOrderId);
          }
        }
      }
    }
    #endregion

    #region Private Methods 
    private async Task GetDefectAuditLogDetail(string defectWorkOrderId)
    {
      List<DefectAuditLogDetail> response = null;

      DefectAuditLogRequest request = new DefectAuditLogRequest { DwoId = defectWorkOrderId };

      // Both branches send exactly four event ids, so the service returns only one family of
      // events per dialog.
      if(!_isShowFlagHistory)
      {
        request.EventIds = new List<string>() {
          EnumsHelper.GetKeyValue(DefectAuditEventType.CocRequested),
          EnumsHelper.GetKeyValue(DefectAuditEventType.UpdateCOC),
          EnumsHelper.GetKeyValue(DefectAuditEventType.CocDueDateChanged),
          EnumsHelper.GetKeyValue(DefectAuditEventType.COCNotRequired)
        };
      }
      else 
      { 
        request.EventIds = new List<string>() {
          EnumsHelper.GetKeyValue(DefectAuditEventType.FlagRequested),
          EnumsHelper.GetKeyValue(DefectAuditEventType.UpdateFlag),
          EnumsHelper.GetKeyValue(DefectAuditEventType.FlagDueDateChanged),
          EnumsHelper.GetKeyValue(DefectAuditEventType.FlagNotRequired)
        };
      }

      // The previous token is released before a new one is created for this request and passed to
      // the service.
      ReleaseCurrentCancelationToken();
      var token = CreateCurrentCancelationToken();
      AddIsBusy();
      try
      {
        response = await VMService.DataService.VesselServiceCoreAPI.GetDefectAuditLogDetail(request, token);
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        // Runs even on cancellation or failure, so each AddIsBusy is matched by one RemoveIsBusy.
        RemoveIsBusy();
      }

      // A cancelled call leaves response null and lands in the empty branch.
      if (response != null && response.Any())
      {
        AuditLogsList = new SpecialisedObservableCollection<DefectAuditLogDetailViewModel>(NavigationContext, response.Select(x => new DefectAuditLogDetailViewModel(x, NavigationContext)));
      }
      else
      {
        // An empty collection, not null, is bound when nothing came back.
        AuditLogsList = new SpecialisedObservableCollection<DefectAuditLogDetailViewModel>(NavigationContext);
      }
    }

    public override void Cleanup()
    {
      if(AuditLogsList != null)
      {
        // The items are cleaned up before the property is cleared, and base.Cleanup runs last.
        AuditLogsList.Cleanup();
        AuditLogsList = null;
      }

      base.Cleanup();
    }
    #endregion
  }
}
