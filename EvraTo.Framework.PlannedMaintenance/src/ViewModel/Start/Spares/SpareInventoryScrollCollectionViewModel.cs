/*
 * Supplies pages of inventory value records for one vessel inventory id to a scrolling list. The
 * base class calls GetItems with a page request and a token. GetItems pairs the request with the
 * id in a CorePagedRequest, calls the core API and maps each record to a view model. It returns
 * the response's paging figures alongside the data. A blank id, a cancelled call or an empty page
 * all give ScrollResult.EmptyResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SpareInventoryScrollCollectionViewModel : BaseScrollCollection<VesselInventoryValueDetailViewModel>
    {
        /// <summary>
        /// Set only by the constructors and never changed afterwards; every page is fetched for
        /// this id.
        /// </summary>
        private string _vesselInventoryId;
        
        public SpareInventoryScrollCollectionViewModel(INavigationContext context, string vesselInventoryId) : base(context, false)
        {
            _vesselInventoryId = vesselInventoryId;
        }
        /// <summary>
        /// Parameterless constructor that uses the design context. It loads a sample id only when
        /// running in the designer.
        /// </summary>
        public SpareInventoryScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                _vesselInventoryId = "VGRP08328137";
                Refresh();
            }
        }
        protected override async Task<ScrollResult<List<VesselInventoryValueDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
            {
                PagedResponse<List<VesselInventoryValueDetail>> result = null;
                AddIsBusy();
                try
                {
                    var corePagedRequest=new CorePagedRequest<string>(request,_vesselInventoryId);

                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesInventoryValuesByVivId(corePagedRequest, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response, a null Result list or zero records all fall through to the
                // empty result below.
                if (result != null && result.Result!=null && result.Result.Any())
                {
                    var data = result.Result.Select(x => new VesselInventoryValueDetailViewModel(x, NavigationContext)).ToList();
                    // The totals and page number come from the server response, giving the base
                    // class the server's own paging figures.
                    return new ScrollResult<List<VesselInventoryValueDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize,
                        result.PageNumber);
                }
            }
            return ScrollResult<List<VesselInventoryValueDetailViewModel>>.EmptyResult();
        }
    }
}
