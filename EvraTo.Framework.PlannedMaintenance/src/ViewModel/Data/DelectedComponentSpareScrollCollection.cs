/*
 * Pages the unassigned spares of one vessel into a scrolling list of RetrieveSpareDetailViewModel
 * items. The base scroll collection calls GetItems with a paged request. GetItems wraps that
 * request with the vessel id and calls GetUnAssignedSpares. It then turns each returned record
 * into a view model that shares this collection's navigation context and copies the paging figures
 * from the response. Selection changes reported by the base are passed on to the
 * SelectedItemChanged callback, which Cleanup clears.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class DelectedComponentSpareScrollCollection : BaseScrollCollection<RetrieveSpareDetailViewModel>
    {

        #region Define Property Action delegate
        /// <summary>
        /// A plain public delegate field rather than an event, so assigning it replaces any earlier
        /// handler; it takes no arguments and is set to null in Cleanup.
        /// </summary>
        public Action SelectedItemChanged;
        #endregion Define Property Action delegate

        #region Define Private variable Flag
        /// <summary>
        /// When this is null or whitespace, GetItems makes no service call and returns an empty
        /// result.
        /// </summary>
        private string _vesselId = null;
        #endregion Define Private variable Flag

        #region Constructor

        public DelectedComponentSpareScrollCollection(INavigationContext context, string vesselId) : base(context, false)
        {

            AutoPage = true;
            _vesselId = vesselId;
   
       }


        /// <summary>
        /// Parameterless constructor for design time; it adds one sample spare, and only when
        /// IsInDesignMode is true.
        /// </summary>
        public DelectedComponentSpareScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {

            if (IsInDesignMode)
            {
                Add(new RetrieveSpareDetailViewModel(new RetrieveSpareDetail(){ VesselInventoryName = "Part Name1", DrawingPosition = "54763892" , ComponentName = "Main Engine", PlateSheetNumber = "Sheet 01", MakerReferenceNumber = "Maker 01" }, NavigationContext.DesignContext()));

             }
        }
        #endregion Constructor


        protected async override Task<ScrollResult<List<RetrieveSpareDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<RetrieveSpareDetail>> response = null;

            // A cancelled request is swallowed, so response stays null and an empty result is
            // returned; any other exception still propagates.
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    var corePagedRequest = new CorePagedRequest<string>(request, _vesselId);
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetUnAssignedSpares(corePagedRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                // Runs in finally, so the busy state is cleared after success, cancellation, a
                // skipped call or a thrown error.
                RemoveIsBusy();
            }

            // A missing response or a null Result, for example with no vessel id or after
            // cancellation, falls through to EmptyResult.
            if (response != null && response.Result != null)
            {
                var data = response.Result.Select(x => new RetrieveSpareDetailViewModel(x, NavigationContext)).ToList();

                return new ScrollResult<List<RetrieveSpareDetailViewModel>>(
                    data,
                    response.TotalPages,
                    response.TotalRecords,
                    response.PageSize,
                    response.PageNumber);
            }

            return ScrollResult<List<RetrieveSpareDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseSelectedItemChanged();
        }

        private void RaiseSelectedItemChanged()
        {
            // Needed because no handler may have been assigned, and Cleanup resets the field to
            // null.
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        public override void Cleanup()
        {
            SelectedItemChanged = null;
            base.Cleanup();
        }


     }

}
