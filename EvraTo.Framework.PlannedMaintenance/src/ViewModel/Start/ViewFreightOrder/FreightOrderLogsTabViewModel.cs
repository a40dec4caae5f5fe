/*
 * Shows the audit log entries of one freight order on the logs tab. The company id and order
 * number come from the constructor, and the constructor and Initialise each set up an empty
 * collection. Refresh calls Cleanup on the current collection and then starts GetItemsAsync
 * without awaiting it. GetItemsAsync queries the purchasing data service only when both ids are
 * non-blank and appends any returned entries to the collection. The busy count is held for the
 * whole load. Cleanup releases the collection before the base cleanup.
 */
using System;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using GalaSoft.MvvmLight.Threading;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    /// <summary>
    /// FreightOrderLogsTabViewModel
    /// </summary>
    public class FreightOrderLogsTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        /// <summary>
        /// Both ids are fixed at construction and are the only inputs to the audit log query.
        /// </summary>
        string _freightOrderNumber;
        string _coyId;
        public FreightOrderLogsTabViewModel(INavigationContext context, string freightOrderNumber, string coyId) : base(context, "LOGS", false)
        {
            this._freightOrderNumber = freightOrderNumber;
            this._coyId = coyId;
            // The collection is created here so that Refresh and GetItemsAsync find a non-null
            // list even before Initialise runs.
            this.AuditLogsList = new SpecialisedObservableCollection<AuditLogDetail>();
        }

        public FreightOrderLogsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (this.IsInDesignMode)
            {
                
            }
        }
        /// <summary>
        /// The auditlogs list.
        /// </summary>
        SpecialisedObservableCollection<AuditLogDetail> _auditLogsList;
        /// <summary>
        /// Gets or sets the auditlogs list.
        /// Sets and gets the AuditLogsList property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public SpecialisedObservableCollection<AuditLogDetail> AuditLogsList
        {
            get { return this._auditLogsList; }
            set { this.Set<SpecialisedObservableCollection<AuditLogDetail>>(() => this.AuditLogsList, ref this._auditLogsList, value); }
        }

        /// <summary>
        /// Gets the items asynchronous.
        /// </summary>
        private async Task GetItemsAsync()
        {
            base.AddIsBusy();
            try
            {
                // The token is read before the query so that the request follows the current
                // cancellation scope.
                var cancelToken = this.GetCurrentCancellationToken();

                List<AuditLogDetail> logsList = null;
                // If either id is null, empty or whitespace, no request is made, logsList stays
                // null, and the collection is left unchanged.
                if (!string.IsNullOrWhiteSpace(this._coyId) && !string.IsNullOrWhiteSpace(this._freightOrderNumber))
                {
                    try
                    {
                        logsList = await VMService.DataService.PurchasingDataserviceAPI.GetAuditLogs(new GetAuditLogsRequest { OrderNumber = this._freightOrderNumber, AccountingCompanyId = this._coyId }, cancelToken);
                    }
                    catch (OperationCanceledException e) { } // dont worry normal if token is cancelled upon. i.e. fast scolling

                }
                // A cancelled request also leaves logsList null, so nothing is added in that case
                // either.
                if (logsList != null)
                {
                    // AddRange appends to the existing collection; Refresh calls Cleanup on it
                    // before starting a new load.
                    this.AuditLogsList.AddRange(logsList);
                }
            }
            finally
            {
                // In a finally block, so the busy count is lowered whatever the outcome.
                this.RemoveIsBusy();
            }
            
        }
        public override void Refresh(ViewOrderParamters parameter)
        {
            if (this.AuditLogsList != null)
            {
                this.AuditLogsList.Cleanup();
            }
            // The load is started without awaiting it, so Refresh returns straight away while the
            // logs arrive in the background.
            Task getItemsAsyncTask = this.GetItemsAsync();
        }
        /// <summary>
        /// Initialise replaces the collection with a new empty one before handing over to the base
        /// initialisation.
        /// </summary>
        public override void Initialise()
        {
            this.AuditLogsList = new SpecialisedObservableCollection<AuditLogDetail>();
            base.Initialise();
        }
        /// <summary>
        /// The collection is released and set to null before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this.AuditLogsList != null)
            {
                this.AuditLogsList.Cleanup();
                this.AuditLogsList = null;
            }

            base.Cleanup();

        }

    }
}
