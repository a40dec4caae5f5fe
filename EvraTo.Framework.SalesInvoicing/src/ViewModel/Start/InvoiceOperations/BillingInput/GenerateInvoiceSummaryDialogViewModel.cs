/*
 * Shows the customer rows of one HOB batch in a dialog. Refresh receives the batch header, stores
 * it in HobBatchDetail, loads the batch's customer details from the finance API through LoadData
 * and sets TotalRequest to the row count. The refresh command clears every column filter on the
 * grid and reloads, using the header stored by Refresh. Refresh must therefore run before the
 * command, because LoadData reads TbrId from that header. Cleanup drops the header, empties the
 * loaded list and discards the command.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    using GalaSoft.MvvmLight.Command;

    using Telerik.Windows.Controls.GridView;

    using EvraTo.Framework.Common.ViewModel;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.SalesInvoicing.Model;
    using EvraTo.DataServices.Shared;
    using System.Collections.Generic;
    using System.Linq;
    using GalaSoft.MvvmLight.Messaging;
    using System;

    public class GenerateInvoiceSummaryDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The hob batch detail for summary
        /// </summary>
        private HOBBatchHdrDetails _hobBatchDetail;

        /// <summary>
        /// The total request
        /// </summary>
        private int _totalRequest;

        /// <summary>
        /// The hob issue details
        /// </summary>
        private List<HOBBatchCustomerDetails> _hobIssueDetails;

        /// <summary>
        /// Created on first read of RefreshCommand and set back to null by Cleanup, so a later read
        /// builds a new command.
        /// </summary>
        private RelayCommand<VGridView> _refreshCommand;

        public HOBBatchHdrDetails HobBatchDetail
        {
            get
            {
                return this._hobBatchDetail;
            }

            set
            {
                this.Set(() => this.HobBatchDetail, ref this._hobBatchDetail, value);
            }
        }

        public int TotalRequest
        {
            get
            {
                return this._totalRequest;
            }

            set
            {
                this.Set(() => this.TotalRequest, ref this._totalRequest, value);
            }
        }

        public List<HOBBatchCustomerDetails> HobIssueDetails
        {
            get
            {
                return this._hobIssueDetails;
            }

            set
            {
                this.Set(() => this.HobIssueDetails, ref this._hobIssueDetails, value);
            }
        }

        #region Command

        public RelayCommand<VGridView> RefreshCommand
        {
            get
            {
                // The command passes its grid parameter straight to RefreshAction and has no
                // can-execute predicate.
                return this._refreshCommand ?? (this._refreshCommand = new RelayCommand<VGridView>(this.RefreshAction));
            }
        }

        #endregion

        public GenerateInvoiceSummaryDialogViewModel()
            : base("Generate Invoice Batch Details", "Generate Invoice Batch Details", null)
        {
        }

        /// <summary>
        /// The parameter must be a HOBBatchHdrDetails, because LoadData reads TbrId from it; a null
        /// parameter skips loading and the base refresh together.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                this.HobBatchDetail = parameter as HOBBatchHdrDetails;
                // LoadData assigns HobIssueDetails itself, so its return value is not needed here.
                await this.LoadData();
                // The list is null when the call was canceled or the response had no Result;
                // TotalRequest then keeps its earlier value.
                if (this.HobIssueDetails != null)
                {
                    this.TotalRequest = this.HobIssueDetails.Count;
                }

                // The base refresh runs only after the data has arrived and been counted.
                base.Refresh(parameter);
            }
        }

        private async void RefreshAction(VGridView dataGrid)
        {
            // Clear filters
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so that clearing each column does not re-filter the
                // grid once per column; resuming applies the change once.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }

            this.HobIssueDetails = await this.LoadData();
            // Passes the stored header so the base sees the same parameter as in the first
            // Refresh.
            base.Refresh(this.HobBatchDetail);
        }

        private async Task<List<HOBBatchCustomerDetails>> LoadData()
        {
            // Each load works with a token obtained after the previous one is released.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            // If the call is canceled, result stays this empty response instead of null.
            PagedResponse<List<HOBBatchCustomerDetails>> result = new PagedResponse<List<HOBBatchCustomerDetails>>();
            HOBBatchCustDetRequest hOBBatchCustDetRequest = new HOBBatchCustDetRequest
            {
                HOBBatchCustDetSearchRequest = new HOBBatchCustDetSearchRequest()
                {
                    TrbId = this.HobBatchDetail.TbrId
                },
                PagedRequest = new DataServices.Shared.Contracts.PagedRequest()
            };
            // The busy mark is removed in the finally block, so it is undone on success, on
            // cancellation and on any other exception, which still propagates.
            this.AddIsBusy();
            try
            {
                // Only cancellation is swallowed here; the load then ends with whatever result
                // holds.
                result = await this.VMService.DataService.SSFinanceAPI.GetHOBBatchCustomerDetails(hOBBatchCustDetRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // ToList copies the returned rows into a new list; a null response or null Result
            // gives null.
            this.HobIssueDetails = result?.Result?.ToList();
            return this.HobIssueDetails;
        }

        public override void RaiseCommandChanges()
        {
            // The getter creates the command on first access, so this check always sees an
            // instance.
            if (this.RefreshCommand != null)
            {
                this.RefreshCommand.RaiseCanExecuteChanged();
            }

            // Raise Base command changes
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (this._hobBatchDetail != null)
            {
                this._hobBatchDetail = null;
            }
            if (this._hobIssueDetails != null)
            {
                // Clear empties the list object itself, so any caller still holding the list
                // returned by LoadData also sees it empty.
                this._hobIssueDetails.Clear();
                this._hobIssueDetails = null;
            }
            this._refreshCommand = null;
            base.Cleanup();
        }
    }
}
