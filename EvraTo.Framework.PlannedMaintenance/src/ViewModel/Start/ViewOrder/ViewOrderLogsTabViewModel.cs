/*
 * Shows the audit log entries for one purchase order and prints them as a PDF report. Refresh
 * takes the order parameters, replaces the list and loads the logs in the background. Printing
 * fetches the report template, fills in the order's company and number and exports it. Outside the
 * vessel view it also queues a request whose reply comes back through the notification service and
 * is matched by the stored report request ID. The constructor subscribes to the messenger and the
 * notification service, and Cleanup unsubscribes from both.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
  /// <summary>
  /// ViewModel for the LOGS Tab of Purchase Enquiry/Order Module.
  /// </summary>
  public class ViewOrderLogsTabViewModel : TabItemViewModel
  {
    #region Prviate/Internal Fields

    private ProgressIndicator _progress;
    /// <summary>
    /// Request ID returned by the last report export. OnQueueResponseReceived uses it to ignore
    /// queue replies that belong to other requests.
    /// </summary>
    private string _reportRequestId;
    /// <summary>
    /// Order parameters taken from the last non-null Refresh. Printing, the queue request and
    /// refresh-on-message all read them.
    /// </summary>
    private ViewOrderParamters _orderParameters;
    private SpecialisedObservableCollection<AuditLogDetail> _auditLogsList;
    private RelayCommand _printAuditLogCommand;

    #endregion Prviate/Internal Fields

    #region Public Properties

    /// <summary>
    /// Default.
    /// </summary>
    public ProgressIndicator Progress
    {
      get { return _progress; }
      set { Set(() => Progress, ref _progress, value); }
    }

    /// <summary>
    /// Gets or sets the AuditLogs list.
    /// </summary>
    public SpecialisedObservableCollection<AuditLogDetail> AuditLogsList
    {
      get { return _auditLogsList; }
      set { Set(() => AuditLogsList, ref _auditLogsList, value); }
    }

    /// <summary>
    /// Print Audit Log command
    /// </summary>
    public RelayCommand PrintAuditLogCommand
    {
      get
      {
        // Created on first access. CanPrintAuditLog decides whether the command is enabled.
        return _printAuditLogCommand ?? (_printAuditLogCommand = new RelayCommand(PrintAuditLog, CanPrintAuditLog));
      }
    }

    #endregion Public Properties

    #region Constructor

    /// <summary>
    /// Initialises a new instance of the <see cref="ViewOrderLogsTabViewModel"/> class.
    /// </summary>
    public ViewOrderLogsTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty)
      : base(navigtionContext, "LOGS", canChangeTabOnDirty: canChangeTabOnDirty)
    {
      // Any boolean message sent with this token reloads the logs; see RefreshRequisitionLog.
      Messenger.Default.Register<bool>(this, "RefreshRequisitionLogToken", RefreshRequisitionLog);
      AuditLogsList = new SpecialisedObservableCollection<AuditLogDetail>();
      // The notification service keeps this handler until Cleanup removes it.
      ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += OnQueueResponseReceived;
    }

    /// <summary>
    /// Initialises a new instance of the <see cref="ViewOrderLogsTabViewModel"/> class.
    /// <para>Constructor used for design time data only.</para>
    /// </summary>
    public ViewOrderLogsTabViewModel()
      : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", isCloseable: false)
    {
      // The design-time constructor registers no handlers and only fills sample rows for the
      // designer.
      if (IsInDesignMode)
      {
        GetDummyData();
      }
    }

    #endregion Constructor

    #region Private/Internal Methods

    private void OnQueueResponseReceived(object sender, CustomQueueResponse queueResponse)
    {
      // Replies for other requests, or any reply before an export has set _reportRequestId, are
      // dropped without changing the busy state.
      if (queueResponse is null || !string.Equals(queueResponse.ResponseId, this._reportRequestId))
      {
        return;
      }

      // Balances the AddIsBusy in SendRequestMessenger, so the view stays busy until the queued
      // report answers.
      this.RemoveIsBusy();

      // Expects the "OrderNumber" and "AccountingCompanyId" keys that SendRequestMessenger puts in
      // the request's AdditionalInformation.
      Dictionary<string, object> additionalInformation = (Dictionary<string, object>)queueResponse.AdditionalInformation;

      if (queueResponse.IsSuccess)
      {
        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("The audit log for OrderNo: {0},CoyId: {1} has been downloaded successfully.", additionalInformation["OrderNumber"].ToString(), additionalInformation["AccountingCompanyId"].ToString()));
      }
      else
      {
        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("The audit log for OrderNo: {0},CoyId: {1} has failed.", additionalInformation["OrderNumber"].ToString(), additionalInformation["AccountingCompanyId"].ToString()));
      }
    }

    /// <summary>
    /// Sample rows for the designer, dated about two months back, with the local time shown five
    /// hours ahead of UTC.
    /// </summary>
    private void GetDummyData()
    {
      if (AuditLogsList is null)
      {
        AuditLogsList = new SpecialisedObservableCollection<AuditLogDetail>();
      }

      AuditLogsList.Add(new AuditLogDetail
      {
        LogDateUTC = System.DateTime.Now.AddMonths(-2).AddMinutes(-23),
        LogDateLocal = System.DateTime.Now.AddMonths(-2).AddHours(5).AddMinutes(-23),
        Action = "Requisition Entered",
        Event = "Requisition Entered",
        UserRole = "2nd Engineer",
        UpdatedByName = "John"
      });

      AuditLogsList.Add(new AuditLogDetail
      {
        LogDateUTC = System.DateTime.Now.AddMonths(-2).AddDays(1).AddMinutes(-23),
        LogDateLocal = System.DateTime.Now.AddMonths(-2).AddDays(1).AddHours(5).AddMinutes(-23),
        Action = "Submit to Office",
        Event = "Submit to Office",
        UserRole = "Vessel Master",
        UpdatedByName = "Paul"
      });
    }

    private bool CanPrintAuditLog()
    {
      // Printing needs a parameter and at least one loaded log row. GetItemsAsync raises
      // CanExecuteChanged once loading ends.
      return Parameter != null && AuditLogsList != null && AuditLogsList.Any();
    }

    private void PrintAuditLog()
    {
      // Fire and forget: the task is not awaited, and PrintAuditLogAsync handles its own busy
      // state and cancellation.
      Task printTask = PrintAuditLogAsync();
    }

    /// <summary>
    /// Method to print the Audit Log Report.
    /// </summary>
    public async Task PrintAuditLogAsync()
    {
      // AddIsBusy here is balanced by RemoveIsBusy in the finally block, whatever the outcome.
      AddIsBusy();
      // GetItemsAsync uses the same current-token slot, so a print and a log load share one
      // cancellation token.
      ReleaseCurrentCancelationToken();
      CancellationToken token = CreateCurrentCancelationToken();

      try
      {
        //get the report from the report repository
        EvraTo.Contracts.DtoClasses.ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename((EnumsHelper.GetKeyValue(ReportMaster.Order_Audit_Log)), token).ConfigureAwait(true);

        if (reportRequest != null)
        {
          reportRequest.ReportFormat = ReportExportTypes.PDF;
          // Parameter names are matched with Contains, so any name that includes "@orderNumber"
          // also gets the order number.
          foreach (var reportParameter in reportRequest.ReportParameters)
          {
            if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
            {
              reportParameter.ValueToSet = new List<object> { _orderParameters.AccountingCompanyId };
            }

            if (reportParameter.ParameterName.Contains("@orderNumber"))
            {
              reportParameter.ValueToSet = new List<object> { _orderParameters.OrderNumber };
            }
          }

          CreateProgess();
          // The returned ID is kept so the queued reply can be matched later in
          // OnQueueResponseReceived.
          this._reportRequestId = await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

          // Mobilise queued report for Supervisor
          if (!IsVesselView && !string.IsNullOrWhiteSpace(this._reportRequestId))
          {
            // Send report with filter details
            this.SendRequestMessenger(this._reportRequestId);
          }
        }
        else
        {
          VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found.");
        }
      }
      catch (System.OperationCanceledException)
      {
        //Do nothing.
      }
      finally
      {
        //Removes the IsBusy for this ViewModel .
        RemoveIsBusy();
        // Also runs when ProgressComplete already fired; CleanupProgess does nothing once Progress
        // is null.
        CleanupProgess();
      }
    }

    /// <summary>
    /// Creates an indicator only when none exists. Its ProgressComplete event clears it again
    /// through ProgressIndicatorOnProgressComplete.
    /// </summary>
    private void CreateProgess()
    {
      if (Progress is null)
      {
        Progress = new ProgressIndicator();
        Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
      }
    }

    private void ProgressIndicatorOnProgressComplete(object sender, System.EventArgs eventArgs)
    {
      CleanupProgess();
    }

    private void SendRequestMessenger(string reportRequestId)
    {
      CustomQueueRequest customQueueRequest = new CustomQueueRequest();
      customQueueRequest.RequestId = reportRequestId;
      Dictionary<string, object> dicRecord = new Dictionary<string, object>();

      // With no order parameters the dictionary stays empty, and OnQueueResponseReceived then
      // finds none of the keys it reads.
      if (_orderParameters != null)
      {
        dicRecord.Add("AccountingCompanyId", _orderParameters.AccountingCompanyId);
        dicRecord.Add("OrderNumber", _orderParameters.OrderNumber);
      }

      customQueueRequest.AdditionalInformation = dicRecord;

      // The busy flag stays set until the matching reply reaches OnQueueResponseReceived.
      AddIsBusy();
      // The message carries this tab's navigation context ID so it can be tied to this view.
      Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Add, NavigationContext.ID));
    }

    /// <summary>
    /// Loads the audit logs for the given order into the current AuditLogsList. With a null
    /// parameter it only toggles the busy state and re-evaluates the print command.
    /// </summary>
    private async Task GetItemsAsync(ViewOrderParamters parameter)
    {
      AddIsBusy();
      ReleaseCurrentCancelationToken();
      CancellationToken cancelToken = CreateCurrentCancelationToken();
      List<AuditLogDetail> logsList = null;

      if (parameter != null)
      {
        try
        {
          logsList = await VMService.DataService.PurchasingDataserviceAPI.GetAuditLogs(
            new Framework.Common.Model.Purchasing.GetAuditLogsRequest
            {
              OrderNumber = parameter.OrderNumber,
              AccountingCompanyId = parameter.AccountingCompanyId
            },
            cancelToken).ConfigureAwait(true);
        }
        catch (System.OperationCanceledException)
        {
          //Do nothing.
        }

        // After a cancellation logsList is still null, so the list is left empty.
        if (logsList != null)
        {
          AuditLogsList.AddRange(logsList);
        }
      }

      RemoveIsBusy();
      // Checks the field, not the property, so the command is not created just to raise the event.
      if (_printAuditLogCommand != null)
      {
        PrintAuditLogCommand.RaiseCanExecuteChanged();
      }
    }

    private void RefreshRequisitionLog(bool isValid)
    {
      // Reloads only when the message value is true and an earlier Refresh has already set order
      // parameters.
      if (_orderParameters != null && isValid)
      {
        Refresh(Parameter);
      }
    }

    #endregion Private/Internal Methods

    #region Public Methods

    /// <summary>
    /// Handles refresh of the view model and the contents. View calls this method with passing the data.
    /// </summary>
    /// <param name="parameter"><see cref="EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ViewOrderParamters"/></param>
    public override void Refresh(object parameter)
    {
      if (parameter != null)
      {
        // A parameter of any other type leaves _orderParameters null, and GetItemsAsync then loads
        // nothing.
        _orderParameters = parameter as ViewOrderParamters;
        CleanupAudits();
        // A fresh collection is bound before loading, so rows from the previous order never mix
        // with the new ones.
        AuditLogsList = new SpecialisedObservableCollection<AuditLogDetail>();
#pragma warning disable S4151
#pragma warning disable S3168 // "async" methods should not return "void" --> This is a fire and forget call
        // Fire and forget: Refresh returns before the logs arrive.
        Task getItemsTask = GetItemsAsync(_orderParameters);
#pragma warning restore S3168 // "async" methods should not return "void"
#pragma warning restore S4151
      }

      base.Refresh(parameter);
    }

    /// <summary>
    /// Additional initializations of this view-model.
    /// <para>This is for lameduck methods that are to be called into life before the 'Refresh'.</para>
    /// </summary>
    public override void Initialise()
    {
      // Gives the view an empty list to bind to before the first Refresh.
      AuditLogsList = new SpecialisedObservableCollection<AuditLogDetail>();
      base.Initialise();
    }

    private void CleanupProgess()
    {
      if (Progress != null)
      {
        // The handler is detached before the field is cleared so the indicator keeps no reference
        // to this view model.
        Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
        Progress = null;
      }
    }

    /// <summary>
    /// Cleans up and frees any resource held here.
    /// </summary>
    public override void Cleanup()
    {
      // Undoes both subscriptions made in the constructor so the shared services release this
      // instance.
      ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= OnQueueResponseReceived;
      Messenger.Default.Unregister<bool>(this, "RefreshRequisitionLogToken", RefreshRequisitionLog);
      CleanupAudits();
      AuditLogsList = null;
      _printAuditLogCommand = null;
      CleanupProgess();
      base.Cleanup();
    }

    private void CleanupAudits()
    {
      if (AuditLogsList != null)
      {
        AuditLogsList.Cleanup();
      }
    }

    #endregion Public Methods
  }
}
