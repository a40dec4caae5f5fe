/*
 * Loads invoice comparator rows for the current user between FromDate and ToDate, reformats some
 * of their fields, and feeds them to a dashboard built from an XML layout. Navigation calls
 * Refresh(object), which awaits the private Refresh. That method fetches the user, runs GetData to
 * fill _dataForReport, then builds the dashboard and hooks DataLoading, whose handler hands over
 * _dataForReport. Changing either date once data has loaded disposes the dashboard and runs the
 * whole load again. The dashboard is shown only when rows came back.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.Dashboard;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using InvoiceComparatorDetail = EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceComparatorDetail;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel;

[POCOViewModel]
public class DisputedInvoiceViewModel : BaseNavigationViewModel
{
    #region Properties

    /// <summary>
    /// Built anew by each refresh, and null between CleanupDashboard and the next build.
    /// </summary>
    private DsbhDisputedIncoice _disputedInvoices = default;
    public DsbhDisputedIncoice DisputedInvoices
    {
        get => _disputedInvoices;
        set => Set(() => DisputedInvoices, ref _disputedInvoices, value);
    }

    private DateTime _fromDate;
    public new DateTime FromDate
    {
        get
        {
            // Returns the stored day at 00:00:00, so a stored 14:30 reads back as midnight of that
            // day.
            DateTime dt = this._fromDate.Date;
            dt = dt.AddHours(0);
            dt = dt.AddMinutes(0);
            return dt.AddSeconds(0);
        }

        set
        {
            this._fromDate = value;
            // The raw value, not the midnight one, goes into dashboard parameter 0, and only when
            // the dashboard has at least two parameters.
            if (this.DisputedInvoices != null && this.DisputedInvoices.Parameters.Count > 1)
            {
                this.DisputedInvoices.Parameters[0].Value = value;
            }
            if (base.IsDataLoaded)
            {
                RefreshDashboard();
            }
        }
    }
    private DateTime _toDate;
    public new DateTime ToDate
    {
        get
        {
            // Returns the last second of the stored day, so a stored 09:15 reads back as 23:59:59
            // of that day.
            DateTime dt = this._toDate.Date;
            dt = dt.AddHours(23);
            dt = dt.AddMinutes(59);
            return dt.AddSeconds(59);
        }

        set
        {
            this._toDate = value;
            if (this.DisputedInvoices != null && this.DisputedInvoices.Parameters.Count > 1)
            {
                this.DisputedInvoices.Parameters[1].Value = value;
            }
            if (base.IsDataLoaded)
            {
                RefreshDashboard();
            }
        }
    }

    private bool _showDashboard = false;
    public bool ShowDashboard
    {
        get => _showDashboard;
        set => Set(() => ShowDashboard, ref _showDashboard, value);
    }

    /// <summary>
    /// Rows from the last query that returned any, and null after an empty one; the DataLoading
    /// handler reads it.
    /// </summary>
    private List<InvoiceComparatorDetail>? _dataForReport;

    #endregion

    #region Constructor
    public static DisputedInvoiceViewModel Create()
    {
        return ViewModelSource.Create(() => new DisputedInvoiceViewModel());
    }

    public DisputedInvoiceViewModel() : base("Invoice Comparator Analysis", "Invoice Comparator Analysis", new ResourceIcon("InvoiceComparatorGeometry"))
    {
        // The fields are set directly so the constructor neither touches dashboard parameters nor
        // triggers a refresh; the default range runs from three months ago to the end of today.
        this._fromDate = DateTime.Now.AddMonths(-3);
        this._toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));
    }
    #endregion

    #region Methods

    private void RefreshDashboard()
    {
        // The old dashboard is disposed before the rebuild, and the rebuild goes through
        // Refresh(object), whose finally clears the busy state.
        this.CleanupDashboard();
        this.Refresh(null);
    }

    private async Task Refresh()
    {
        this.ShowDashboard = false;
        this.AddIsBusy();
        var cancelToken = CreateCurrentCancelationToken();
        try
        {
            var user = await VMService.UserSessionData.GetCurrentUser();
            var userId = user.UserId;

            // Data must be in _dataForReport before the dashboard exists, because DataLoading
            // reads it.
            await Task.WhenAll(GetData(userId, cancelToken));

            DisputedInvoices = new DsbhDisputedIncoice();
            DisputedInvoices.LoadFromXml(@".\Dashboards\DsbhDisputedIncoice.xml");
            DisputedInvoices.EnableAutomaticUpdates = false;
            DisputedInvoices.DataLoading += DisputedInvoices_DataLoading;
            // With no rows the dashboard is still built but stays hidden.
            if ((_dataForReport?.Count ?? 0) > 0)
            {
                ShowDashboard = true;
            }
        }
        catch (OperationCanceledException)
        { }

        // Runs after success or cancellation; any other exception skips these calls and reaches
        // Refresh(object).
        this.RemoveIsDirty();
        this.RemoveIsBusy();
    }

    private void DisputedInvoices_DataLoading(object sender, DevExpress.DashboardCommon.DashboardDataLoadingEventArgs e)
    {
        // Every data request from this dashboard gets the same list, or null when the last query
        // was empty.
        e.Data = _dataForReport;
    }


    private async Task GetData(string userId, CancellationToken token)
    {
        List<InvoiceComparatorDetail> dataForReport = await VMService.DataService.AnalysisService.GetInvoiceComparatorByUserId(userId, FromDate, ToDate, token);
        if (dataForReport != null && dataForReport.Any())
        {
            // Rows with AuthStatus 13 take the description text of CostApprovalDisputed as their
            // Status.
            dataForReport.Where(x => x.AuthStatus == 13)
                        .ToList()
                        .ForEach(x => x.Status = OverviewLandingPageEnum.CostApprovalDisputed.GetDescription());
            // PONo becomes CoyId-OrdOrderNo, and CurId and Currency are overwritten with the
            // amount followed by the code in brackets; for example, Poamount 1500 with CurId USD
            // gives "1500 (USD)", and a missing amount gives "0 (USD)".
            dataForReport.ToList().ForEach(x =>
            {
                x.PONo = x.CoyId + "-" + x.OrdOrderNo;
                x.CurId = (x.Poamount.HasValue ? Convert.ToString(x.Poamount) : "0") + " (" + x.CurId + ")";
                x.Currency = (x.InvoiceAmount.HasValue ? Convert.ToString(x.InvoiceAmount) : "0") + " (" + x.Currency + ")";
            });
            this._dataForReport = dataForReport;
        }
        else
        {
            // When the query returns nothing, _dataForReport is cleared of the rows from the
            // previous range.
            this._dataForReport = null;
            this.RemoveIsBusy();
        }

    }

    private void CleanupDashboard()
    {
        if (DisputedInvoices != null)
        {
            DisputedInvoices.Dispose();
        }

        DisputedInvoices = null;
    }

    /// <summary>
    /// This async void entry point swallows cancellation, and its finally clears every busy mark
    /// however the load ends.
    /// </summary>
    protected override async void Refresh(object parameter)
    {
        try
        {
            await this.Refresh();
        }
        catch (OperationCanceledException)
        {
            return;
        }
        finally
        {
            this.ClearIsBusy();
        }
    }
    public override void Cleanup()
    {
        // The cached rows are dropped and the dashboard is disposed before the base cleanup runs.
        _dataForReport = null;
        CleanupDashboard();
        base.Cleanup();

    }

    #endregion
}
