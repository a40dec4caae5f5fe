/*
 * Pages through a spare's reconciliation history for one vessel inventory item, limited to a date
 * range. The base collection calls GetItems with a page request and token. GetItems widens the
 * range to whole days, asks the vessel PMS service for that page, and wraps each record in a view
 * model. The range defaults to the last three months, and SearchCommand is enabled only while both
 * dates are set; running it reloads through Refresh.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    using CefSharp.Structs;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.Marine.PMSInventory;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.Services;
    using GalaSoft.MvvmLight.Command;

    /// <summary>
    /// Reconcile Consumption scroller view model
    /// This view model shows the History of Spare reconciliation
    /// </summary>
    public class ReconcileConsumptionScrollCollectionViewModel : BaseScrollCollection<SpareReconcileConsumptionHistoryViewModel>
    {
        private string _vesselInventoryId;
        private string _vesselId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets or sets from date
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return this._fromDate;
            }

            set
            {
                // Set returns true only on an actual change, so the command's enabled state is
                // re-evaluated just then.
                if (this.Set(() => this.FromDate, ref this._fromDate, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets to date
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return this._toDate;
            }

            set
            {
                if (this.Set(() => this.ToDate, ref this._toDate, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Search Command
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first read; CanSearch decides whether the command can run.
                return _searchCommand ?? (_searchCommand = new RelayCommand(this.SearchReconcileHistory, this.CanSearch));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconcileConsumptionScrollCollectionViewModel"/> class.
        /// </summary>
        public ReconcileConsumptionScrollCollectionViewModel(INavigationContext context, string vesselInventoryId, string vesselId) : base(context, false)
        {
            _vesselInventoryId = vesselInventoryId;
            _vesselId = vesselId;
            // Default range is three months back up to now; these assignments run before
            // SearchCommand exists, so RaiseCommandChanges does nothing here.
            FromDate = DateTime.Now.AddMonths(-3);
            ToDate = DateTime.Now;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconcileConsumptionScrollCollectionViewModel"/> class.
        /// </summary>
        public ReconcileConsumptionScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (this.IsInDesignMode)
            {
                // Design-time sample row; outside design mode the collection starts empty.
                this.Add(new SpareReconcileConsumptionHistoryViewModel(new SpareReconcileConsumptionHistory
                {
                    Location = "Box. No 25",
                    ROB = 10,
                    Condition = "New",
                    AdjustROB = 5,
                    Remark = "Quantity added",
                    UserName = "Doe, Jane",
                    ReconciledDate = System.DateTime.Now
                }, NavigationContext.DesignContext()));                
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="pagedRequest">The paged request.</param>
        /// <returns>The scroll result.</returns>
        protected override async Task<ScrollResult<List<SpareReconcileConsumptionHistoryViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest pagedRequest, CancellationToken token)
        {

            // Without an inventory id no call is made and an empty result is returned.
            if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
            {
                var request = new SpareReconcileHistoryRequest
                {
                    VivId = _vesselInventoryId,
                    VesId = _vesselId,
                    PageNumber = pagedRequest.PageNumber,
                    PageSize = pagedRequest.PageSize
                };

                if (FromDate.HasValue)
                {
                    // Drops the time so the range opens at midnight: a FromDate at 14:30 becomes
                    // 00:00 of that day.
                    request.FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day);
                }

                if (ToDate.HasValue)
                {
                    // Moves to the last second of the day so records from the whole end day are
                    // included: a ToDate at 09:15 becomes 23:59:59.
                    request.ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day, 23, 59, 59);
                }

                DataServices.Shared.PagedResponse<List<SpareReconcileConsumptionHistory>> result = null;
                try
                {
                    // A cancelled call leaves result null and falls through to the empty result.
                    result = await this.VMService.DataService.VesselPMSService.GetSpareReconcileHistory(request, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new SpareReconcileConsumptionHistoryViewModel(x, NavigationContext)).ToList();
                    // Paging figures are taken from the service response, not from the request.
                    return new ScrollResult<List<SpareReconcileConsumptionHistoryViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<SpareReconcileConsumptionHistoryViewModel>>.EmptyResult();
        }

        private void RaiseCommandChanges()
        {
            // Checks the field so that notifying never creates the command; until it is first read
            // there is nothing to re-evaluate.
            if(_searchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSearch()
        {
            return this.FromDate.HasValue && this.ToDate.HasValue;
        }

        private void SearchReconcileHistory()
        {
            // Rechecked here because Execute can be called without consulting CanExecute.
            if(this.CanSearch())
            { 
                // Hands the reload to the inherited Refresh; GetItems reads FromDate and ToDate
                // when called, so the new range applies to pages fetched afterwards.
                this.Refresh();
            }
        }

        /// <summary>
        /// Dispose and clean the object
        /// </summary>
        public override void Cleanup()
        {
            // Drops the command before base cleanup; a later read of SearchCommand would create a
            // new one.
            _searchCommand = null;

            base.Cleanup();
        }
    }
}
