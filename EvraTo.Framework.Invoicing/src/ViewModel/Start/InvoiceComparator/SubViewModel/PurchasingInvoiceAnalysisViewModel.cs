/*
 * Builds an invoice analysis dashboard with two data sources, each fed from a separate query for
 * the current user between FromDate and ToDate. Navigation calls Refresh(object), which awaits the
 * private Refresh; that method fetches the user, runs GetData to fill both lists, then builds the
 * dashboard from XML and hooks DataLoading. The handler picks a list by data source name. Whether
 * the dashboard is shown depends only on the purchasing list. Changing either date after loading
 * disposes the dashboard and repeats the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.Dashboard;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using InvoiceComparatorDetail = EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceComparatorDetail;
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel;

[POCOViewModel]
public class PurchasingInvoiceAnalysisViewModel : BaseNavigationViewModel
{
    #region Properties

    /// <summary>
    /// Rebuilt on each refresh and null between CleanupDashboard and the next build.
    /// </summary>
    private DsbhPurchasingInvoiceAnalysis _purchasingInvoices = default;
    public DsbhPurchasingInvoiceAnalysis PurchasingInvoices
    {
        get => _purchasingInvoices;
        set => Set(() => PurchasingInvoices, ref _purchasingInvoices, value);
    }
    private bool _showDashboard = false;
    public bool ShowDashboard
    {
        get => _showDashboard;
        set => Set(() => ShowDashboard, ref _showDashboard, value);
    }

    /// <summary>
    /// Formatted invoice comparator rows served to the data source named InvoiceDataSource.
    /// </summary>
    private List<InvoiceComparatorDetail>? _dataForInvoiceReport;

    /// <summary>
    /// Purchasing invoice rows served to PurchasingdataSource; ShowDashboard depends on this list
    /// alone.
    /// </summary>
    private List<InvoiceComparatorDetail>? _dataForReport;

    private DateTime _fromDate;
    public new DateTime FromDate
    {
        get
        {
            // Returns the stored day at 00:00:00.
            DateTime dt = this._fromDate.Date;
            dt = dt.AddHours(0);
            dt = dt.AddMinutes(0);
            return dt.AddSeconds(0);
        }

        set
        {
            this._fromDate = value;
            // The raw value goes into parameter 0, and only when the dashboard has at least two
            // parameters.
            if (this.PurchasingInvoices != null && this.PurchasingInvoices.Parameters.Count > 1)
            {
                this.PurchasingInvoices.Parameters[0].Value = value;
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
            // Returns the stored day at 23:59:59.
            DateTime dt = this._toDate.Date;
            dt = dt.AddHours(23);
            dt = dt.AddMinutes(59);
            return dt.AddSeconds(59);
        }

        set
        {
            this._toDate = value;
            if (this.PurchasingInvoices != null && this.PurchasingInvoices.Parameters.Count > 1)
            {
                this.PurchasingInvoices.Parameters[1].Value = value;
            }
            if (base.IsDataLoaded)
            {
                RefreshDashboard();
            }
        }
    }

    #endregion

    #region Constructor
    public static PurchasingInvoiceAnalysisViewModel Create()
    {
        return ViewModelSource.Create(() => new PurchasingInvoiceAnalysisViewModel());
    }

    public PurchasingInvoiceAnalysisViewModel() : base("Invoice Analysis", "Invoice Analysis", new ResourceIcon("InvoiceComparatorGeometry"))
    {
        // Setting the fields directly avoids parameter writes and a refresh; by default the range
        // covers three months up to the end of today.
        this._fromDate = DateTime.Now.AddMonths(-3);
        this._toDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));
    }
    #endregion

    #region Methods

    private void RefreshDashboard()
    {
        // Until the rebuild finishes, PurchasingInvoices is null.
        this.CleanupDashboard();
        // Runs through the navigation entry point, which clears the busy state however the
        // rebuild ends.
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

            // Both lists must be filled before the dashboard is built, because DataLoading reads
            // them.
            await Task.WhenAll(GetData(userId, cancelToken));

            PurchasingInvoices = new DsbhPurchasingInvoiceAnalysis();
            PurchasingInvoices.LoadFromXml(@".\Dashboards\DsbhPurchasingInvoiceAnalysis.xml");
            PurchasingInvoices.EnableAutomaticUpdates = false;
            PurchasingInvoices.DataLoading += PurchasingInvoices_DataLoading;
            // Invoice comparator rows alone leave the dashboard hidden.
            if ((_dataForReport?.Count ?? 0) > 0)
            {
                ShowDashboard = true;
            }
        }
        catch (OperationCanceledException)
        { }

        this.RemoveIsDirty();
        this.RemoveIsBusy();
    }

    private void PurchasingInvoices_DataLoading(object sender, DevExpress.DashboardCommon.DashboardDataLoadingEventArgs e)
    {
        // These names must match the data source names in the XML layout; any other name leaves
        // e.Data unset.
        if (e.DataSource.Name == "PurchasingdataSource")
        {
            e.Data = _dataForReport;
        }
        else if (e.DataSource.Name == "InvoiceDataSource")
        {
            e.Data = _dataForInvoiceReport;
        }
    }

    /// <summary>
    /// Runs two queries one after the other: the invoice comparator list feeds InvoiceDataSource
    /// and the purchasing invoices feed PurchasingdataSource. An empty result clears the earlier
    /// list.
    /// </summary>
    private async Task GetData(string userId, CancellationToken token)
    {

        List<InvoiceComparatorDetail> dataForReport = new List<InvoiceComparatorDetail>();
        try
        {
            // The query receives FromDate at midnight and ToDate at 23:59:59.
            dataForReport = await VMService.DataService.AnalysisService.GetInvoiceComparatorByUserId(userId, FromDate, ToDate, token);
            if (dataForReport != null && dataForReport.Any())
            {
                // Rows with AuthStatus 13 get the description text of CostApprovalDisputed as
                // their Status.
                dataForReport.Where(x => x.AuthStatus == 13)
                            .ToList()
                            .ForEach(x => x.Status = OverviewLandingPageEnum.CostApprovalDisputed.GetDescription());
                // Fields are overwritten for display; for example, InvoiceAmount 200 with Currency
                // EUR becomes "200 (EUR)", and a missing amount gives "0 (EUR)".
                dataForReport.ToList().ForEach(x =>
                {
                    x.PONo = x.CoyId + "-" + x.OrdOrderNo;
                    x.CurId = (x.Poamount.HasValue ? Convert.ToString(x.Poamount) : "0") + " (" + x.CurId + ")";
                    x.Currency = (x.InvoiceAmount.HasValue ? Convert.ToString(x.InvoiceAmount) : "0") + " (" + x.Currency + ")";
                });
                this._dataForInvoiceReport = dataForReport;
            }
            else
            {
                this._dataForInvoiceReport = null;
                this.RemoveIsBusy();
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            // Busy marks are reset after the first query, so the second query starts from its own
            // AddIsBusy.
            this.ClearIsBusy();
        }

        #region For Shipping Agency Invoice List

        // This query runs even when the first was cancelled, with the same token.
        try
        {
            AddIsBusy();
            dataForReport = await VMService.DataService.AnalysisService.GetPurchasingInvoicesByUserId(userId, FromDate, ToDate, token);

            if (dataForReport != null && dataForReport.Any())
            {
                // Purchasing fields are mapped onto comparator properties, for example Office to
                // SitName and VesselName to VesName; PONo is CoyId-Ponumber, so "A1" and "123"
                // give "A1-123", while CurId is copied without formatting.
                var _data = dataForReport.Select(r => new InvoiceComparatorDetail()
                {
                    CoyId = r.CoyId,
                    CurId = r.CurId,
                    FltDesc = r.FleetDescription,
                    InvoiceDate = r.InvoiceDate,
                    InvoiceDueDate = r.InvoiceDueDate,
                    InvoiceNumber = r.InvoiceNumber,
                    SitName = r.Office,
                    PONo = r.CoyId + "-" + r.Ponumber,
                    Status = r.Status,
                    Posupplier = r.SupplierName,
                    TotalLocal = r.TotalLocal,
                    TotalUSD = r.TotalUSD,
                    VesName = r.VesselName

                }).ToList();

                if (_data != null && _data.Any())
                {
                    // Replaces the purchasing rows from any earlier range.
                    this._dataForReport = _data;
                }
            }
            else
            {
                // An empty purchasing result drops the earlier rows, which hides the dashboard
                // after the rebuild.
                this._dataForReport = null;
                this.RemoveIsBusy();
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            this.ClearIsBusy();
        }
        #endregion
    }

    /// <summary>
    /// This async void entry point swallows cancellation, and its finally clears all busy marks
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

    #endregion

    #region Cleanup
    private void CleanupDashboard()
    {
        // Disposes the current dashboard, then sets the property to null so the view gets
        // notified.
        if (PurchasingInvoices != null)
        {
            PurchasingInvoices.Dispose();
        }

        PurchasingInvoices = null;
    }
    public override void Cleanup()
    {
        // Both cached lists are released before the dashboard is disposed and the base cleanup
        // runs.
        _dataForReport = null;
        _dataForInvoiceReport = null;
        CleanupDashboard();
        base.Cleanup();

    }
    #endregion
}
