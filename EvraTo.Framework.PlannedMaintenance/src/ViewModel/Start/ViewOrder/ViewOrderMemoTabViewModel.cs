/*
 * Shows the memos for one purchase order, with a side panel for the selected memo, and offers
 * printing and replying. Refresh sets up the memo collection and the details panel, passes them
 * the order's ids and stage, and reloads the list; a "SaveMemoSuccessToken" message repeats that
 * refresh. Printing first looks for order notes and, if there are any, asks whether to include
 * them. It then chooses the memo report, preferring the responsible office's own report file, and
 * exports it as a PDF. Replying opens the create-memo view linked to the selected memo.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using ReportMaster = EvraTo.DataServices.Shared.Enumerations.Purchasing.ReportMaster;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
  /// <summary>
  /// ViewModel for the Memo Tab of the Purchase Enquiry/Order module.
  /// </summary>
  public class ViewOrderMemoTabViewModel : TabItemViewModel<ViewOrderParamters>
  {
    #region Constructor

    /// <summary>
    /// Initialises a new instance of the <see cref="ViewOrderMemoTabViewModel"/> class.
    /// </summary>
    public ViewOrderMemoTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string accountingCompanyId, string orderNumber)
      : base(navigtionContext, "MEMOS", canChangeTabOnDirty: canChangeTabOnDirty)
    {
      // These constructor values, not the Refresh parameter, supply the ids for reply and
      // printing.
      this._accountingCompanyId = accountingCompanyId;
      this._orderNumber = orderNumber;
      // Reloads the memo list after a memo is saved; Cleanup unregisters it.
      Messenger.Default.Register<bool>(this, "SaveMemoSuccessToken", RefreshList);
    }

    /// <summary>
    /// Initialises a new instance of the <see cref="ViewOrderMemoTabViewModel"/> class.
    /// <para>Constructor used for design time data only.</para>
    /// </summary>
    public ViewOrderMemoTabViewModel()
      : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "MEMOS")
    {
      if (IsInDesignMode)
      {
        GetDesignTimeData();
      }
    }

    #endregion Constructor

    #region Private/Internal Fields

    /// <summary>
    /// Last parameter given to Refresh; RefreshList reuses it.
    /// </summary>
    private ViewOrderParamters _parameter;

    private string _accountingCompanyId;
    private string _orderNumber;
    private PurchaseOrderStage _orderStage;
    /// <summary>
    /// Passed to the report's DisableNotes parameter. It is true except after the user answers Yes
    /// to including notes, and PrintReport sets it back to true when it ends.
    /// </summary>
    private bool _disableNotes = true;

    #endregion Private/Internal Fields

    #region Public Properties

    private ProgressIndicator _progress;
    /// <summary>
    /// Default.
    /// </summary>
    public ProgressIndicator Progress
    {
      get { return _progress; }
      set { Set(() => Progress, ref _progress, value); }
    }

    private VesselMemoSideDetailsViewModel _memoDetailsView;

    /// <summary>
    /// Gets or sets the MemoDetailsView.
    /// </summary>
    public VesselMemoSideDetailsViewModel MemoDetailsView
    {
      get { return _memoDetailsView; }
      set { Set(() => MemoDetailsView, ref _memoDetailsView, value); }
    }

    private List<MenuItem> _contextMenu;
    /// <summary>
    /// Property holding the right menu items for this tab.
    /// </summary>
    public List<MenuItem> ContextMenu
    {
      // Built on first access, so MemoDetailsView must already exist; Refresh or the design data
      // creates it.
      get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
    }

    #region Memo Tab

    private OrderMemoCollectionViewModel _orderMemoDetail;

    /// <summary>
    /// Gets or sets the Memo Detail List.
    /// </summary>
    public OrderMemoCollectionViewModel OrderMemoDetail
    {
      get { return _orderMemoDetail; }
      set { Set(() => OrderMemoDetail, ref _orderMemoDetail, value); }
    }

    private RelayCommand _printMemoCommand;

    /// <summary>
    /// Print the currently selected memo.
    /// </summary>
    public RelayCommand PrintMemoCommad
    {
      get
      {
        return _printMemoCommand ?? (_printMemoCommand = new RelayCommand(PrintMemo, CanPrintMemo));
      }
    }

    private RelayCommand _replyCommand;

    /// <summary>
    /// Reply to the currently selected memo.
    /// </summary>
    public RelayCommand ReplyCommand
    {
      get
      {
        return _replyCommand ?? (_replyCommand = new RelayCommand(Reply, CanReply));
      }
    }

    #endregion Memo Tab

    #endregion Public Properties

    #region Private/Internal Methods

    private List<MenuItem> InitialiseContextMenu()
    {
      List<MenuItem> contextMenu = new List<MenuItem>();

      contextMenu.Add(new MenuItem()
      {
        Label = "Print",
        Command = PrintMemoCommad,
        Icon = new ResourceIcon("PrintGeometry"),
        EllipseSize = 18,
      });
      // Adds the first item of the details panel's show-details menu after Print.
      contextMenu.Add(MemoDetailsView.ShowDetailsMenu.ToList().FirstOrDefault());

      return contextMenu;
    }

    private void GetDesignTimeData()
    {
      OrderMemoDetail = new OrderMemoCollectionViewModel(Framework.Common.Services.Default.NavigationContext.DesignContext());

      OrderMemoDetail.Add(new OrderMemoDetailViewModel(new OrderMemoDetail
      {
        MemoDate = System.DateTime.Now,
        From = "Buyer",
        Title = "Acknowledgement",
        Category = OrderMemoType.ACC,
        To = "Jane Doe",
        IsReplied = true,
        SenderRole = "Master",
      }, Framework.Common.Services.Default.NavigationContext.DesignContext()));

      OrderMemoDetail.Add(new OrderMemoDetailViewModel(new OrderMemoDetail
      {
        MemoDate = System.DateTime.Now,
        From = "Vessel",
        Title = "Accrual Modification",
        Category = OrderMemoType.RQSN,
        To = "Sam Carter",
        IsReplied = true,
        SenderRole = "Fleet Manager",
      }, Framework.Common.Services.Default.NavigationContext.DesignContext()));

      OrderMemoDetail.Add(new OrderMemoDetailViewModel(new OrderMemoDetail
      {
        MemoDate = System.DateTime.Now,
        From = "Superitendent",
        Title = "Requisition Authorized",
        Category = OrderMemoType.REP,
        To = "Vessel Master",
        IsReplied = false,
        SenderRole = "Engineer",
      }, Framework.Common.Services.Default.NavigationContext.DesignContext()));

      MemoDetailsView = new VesselMemoSideDetailsViewModel();
    }

    /// <summary>
    /// Both commands depend on the selected memo, so they are re-evaluated whenever the selection
    /// changes. Commands not yet created are skipped.
    /// </summary>
    private void RaiseCommandChanges()
    {
      if (_printMemoCommand != null)
      {
        _printMemoCommand.RaiseCanExecuteChanged();
      }

      if (_replyCommand != null)
      {
        _replyCommand.RaiseCanExecuteChanged();
      }
    }

    private void PrintMemo()
    {
      // Checks again, because the command may run without its CanExecute having been refreshed.
      if (CanPrintMemo())
      {
        //Prompt user with "Include notes" option
        Task detailsTask = GetPurchaseOrderDetails();
      }
    }

    private bool CanPrintMemo()
    {
      return this.OrderMemoDetail != null && this.OrderMemoDetail.SelectedItem != null;
    }

    private void Reply()
    {
      if (CanReply())
      {
        CreateMemoParameter createMemoParameter = new CreateMemoParameter
        {
          AccountingCompanyId = _accountingCompanyId,
          OrderNumber = _orderNumber,
          OrderStage = _orderStage,
          IsReplied = true,
          RepliedToMemoId = OrderMemoDetail != null && OrderMemoDetail.SelectedItem != null && OrderMemoDetail.SelectedItem.Entity != null ? OrderMemoDetail.SelectedItem.Entity.MorId : null,
          IsFromOffice = false,
        };

        // Navigation is scoped to this tab's context, so the create view opens in the same order
        // screen.
        VMService.ModuleNavigationService.Common.NavigateCreateOrderMemoView(NavigationContext, createMemoParameter);
      }
    }

    private bool CanReply()
    {
      // Exact string match: only a memo whose receiver name is "Vessel Master" can be answered
      // from here.
      return OrderMemoDetail != null && OrderMemoDetail.SelectedItem != null && OrderMemoDetail.SelectedItem.ReceiverName == "Vessel Master";
    }

    private async Task GetPurchaseOrderDetails()
    {
      // Shares the current cancellation token slot with PrintReport, which replaces it again when
      // printing starts.
      ReleaseCurrentCancelationToken();
      CancellationToken token = CreateCurrentCancelationToken();

      string orderNotes = string.Empty;

      try
      {
        orderNotes = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderNotes(
          new Framework.Common.Model.Purchasing.GetPurchaseOrderNotesRequest
          {
            AccountingCompanyId = _accountingCompanyId,
            OrderNumber = _orderNumber,
          },
          token).ConfigureAwait(true);
      }
      catch (OperationCanceledException)
      {
        // Do nothing.
      }

      // If the notes request is cancelled, orderNotes stays empty and the memo prints at once
      // without the question.
      if (!string.IsNullOrWhiteSpace(orderNotes))
      {
        DialogParameters dialogParameters = new DialogParameters
        {
          Content = "Include Order Notes?",
          CancelButtonContent = "No",
          OkButtonContent = "Yes",
          Closed = new Action<bool?>((value) =>
          {
            // Only an explicit Yes (true) includes notes. No, or closing the dialog (false or
            // null), leaves notes disabled.
            _disableNotes = !object.Equals(value, true);
#pragma warning disable S4462
            // Not awaited; PrintReport handles its own busy state and errors.
            PrintReport();
#pragma warning restore S4462
          }),
        };

        VMService.DialogService.Confirm(dialogParameters);
      }
      else
      {
        Task report = PrintReport();
      }
    }

    /// <summary>
    /// Exports the selected memo as a PDF. It uses the memo report template, and the responsible
    /// office's own report file takes its place when one is found.
    /// </summary>
    private async Task PrintReport()
    {
      AddIsBusy();
      ReleaseCurrentCancelationToken();
      CancellationToken token = CreateCurrentCancelationToken();

      try
      {
        //get the report from the report repository
        var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename((EnumsHelper.GetKeyValue(ReportMaster.Memo)), token).ConfigureAwait(true);

        var request = new Framework.Common.Model.Purchasing.GetOfficeDetailByOrderRequest
        {
          VesselOfficeType = VesselOfficeType.Office,
          AccountingCompanyId = _accountingCompanyId,
          OrderNumber = _orderNumber,
        };

        // The office lookup runs even if the template request returned null, before that result is
        // checked.
        var responsibleOffice = await VMService.DataService.PurchasingDataserviceAPI.GetOfficeDetailByOrder(request, token).ConfigureAwait(true);

        EvraTo.DataServices.Shared.Contracts.Common.ReportSetupDetail officeReport = null;

        // The office-specific report is requested only when an office with a company id is found.
        if (responsibleOffice != null && !string.IsNullOrWhiteSpace(responsibleOffice.CompanyId))
        {
          officeReport = await VMService.DataService.ReportMaintainerService.GetReportDetailByOffice(new Framework.Common.Model.ReportMaintainer.GetReportDetailByOfficeRequest
          {
            OfficeId = responsibleOffice.CompanyId,
            ReportType = ReportType.Memo
          }, token).ConfigureAwait(true);
        }

        if (reportRequest != null)
        {
          // Example: if the office has a memo report with a file name set, the template keeps its
          // parameters but uses that office's file.
          if (officeReport != null && !string.IsNullOrWhiteSpace(officeReport.ReportFileName))
          {
            reportRequest.Filename = officeReport.ReportFileName;
          }

          reportRequest.ReportFormat = ReportExportTypes.PDF;
          foreach (var reportParameter in reportRequest.ReportParameters)
          {
            // Names are matched with Contains. The else-if means a name matching "@memorandumId"
            // is never given the notes flag.
            if (reportParameter.ParameterName.Contains("@memorandumId"))
            {
              // Reads the current selection when the report runs, not when the command was
              // invoked.
              reportParameter.ValueToSet = new List<object> { OrderMemoDetail.SelectedItem.Entity.MorId };
            }
            else if (reportParameter.ParameterName.Contains("DisableNotes"))
            {
              reportParameter.ValueToSet = new List<object> { _disableNotes };
            }
          }

          CreateProgess();
          // Unlike the audit log print, the returned request ID is not kept and no queue request
          // follows.
          await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token).ConfigureAwait(true);
        }
        else
        {
          VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found.");
        }
      }
      catch (System.OperationCanceledException)
      {
        //Do nothing;
      }
      finally
      {
        //Removes the IsBusy for this ViewModel .
        RemoveIsBusy();
        CleanupProgess();
      }

      // Runs after the finally block whether the export succeeded or was cancelled, so each print
      // starts with notes disabled.
      _disableNotes = true;
    }

    /// <summary>
    /// Only one indicator exists at a time. It removes itself through ProgressComplete or when
    /// PrintReport finishes.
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

    private void RefreshList(bool isSuccess)
    {
      // The message value is ignored; a refresh happens only if a parameter was seen before.
      if (_parameter == null)
      {
        return;
      }

      Refresh(_parameter);
    }

    private void ShowDetailSection()
    {
      // Opens the side panel whenever the selection changes.
      this.MemoDetailsView.IsVisible = true;

      // Sends the new selection, scoped to this tab's navigation context ID.
      Messenger.Default.Send(new SelectionMessage<OrderMemoDetailViewModel>(
            OrderMemoDetail.SelectedItem,
            NavigationContext.ID));
      RaiseCommandChanges();
    }

    #endregion Private/Internal Methods

    #region Public Methods

    /// <summary>
    /// Handles refresh of the view model and the contents. View calls this method with passing the data.
    /// </summary>
    /// <param name="parameter"><see cref="EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ViewOrderParamters"/></param>
    public override void Refresh(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ViewOrderParamters parameter)
    {
      this._parameter = parameter;
      if (this._parameter != null)
      {
        // Stored so Reply can pass the stage to the create-memo view.
        this._orderStage = this._parameter.OrderStage;
      }

      if (this.MemoDetailsView == null)
      {
        this.MemoDetailsView = new VesselMemoSideDetailsViewModel(this.NavigationContext, false);
      }

      // The collection and its SelectedItemChanged handler are created only once, so repeated
      // refreshes do not attach the handler again.
      if (this.OrderMemoDetail == null)
      {
        this.OrderMemoDetail = new OrderMemoCollectionViewModel(this.NavigationContext);
        this.OrderMemoDetail.SelectedItemChanged += ShowDetailSection;
      }

      // The collection takes its ids from the parameter, while Reply and printing use the ids
      // given to the constructor.
      this.OrderMemoDetail.AccountingCompanyId = this._parameter.AccountingCompanyId;
      this.OrderMemoDetail.OrderNumber = this._parameter.OrderNumber;
      this.OrderMemoDetail.OrderStage = this._orderStage;
      this.OrderMemoDetail.Refresh();
    }

    private void CleanupProgess()
    {
      if (Progress != null)
      {
        Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
        Progress = null;
      }
    }

    /// <summary>
    /// Cleans up and frees any resource held here.
    /// </summary>
    public override void Cleanup()
    {
      if (this.MemoDetailsView != null)
      {
        this.MemoDetailsView.Cleanup();
        this.MemoDetailsView = null;
      }

      // Each menu item is cleaned up before the list is dropped; the next read of ContextMenu
      // would rebuild it.
      if (this._contextMenu != null)
      {
        this._contextMenu.ForEach(x => x.Cleanup());
        this._contextMenu.Clear();
        this._contextMenu = null;
      }

      if (this.OrderMemoDetail != null)
      {
        this.OrderMemoDetail.Cleanup();
        this.OrderMemoDetail = null;
      }

      Messenger.Default.Unregister<bool>(this, "SaveMemoSuccessToken", RefreshList);

      // Dropping the commands means they are rebuilt, with fresh handlers, if they are read again.
      this._printMemoCommand = null;
      this._replyCommand = null;

      CleanupProgess();
      base.Cleanup();
    }

    #endregion Public Methods
  }
}
