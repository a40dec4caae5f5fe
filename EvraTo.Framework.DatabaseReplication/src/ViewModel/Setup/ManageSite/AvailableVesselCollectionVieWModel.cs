/*
 * Supplies a scrolling, auto-paged list of vessels available for replication. GetItems fetches
 * each page from the replication API and wraps every record in a ManageSiteDetailViewModel.
 * Selection changes are forwarded to whoever set OnSelectedVesselChanged.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Common;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared;
using System.Linq;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    public class AvailableVesselCollectionViewModel : BaseScrollCollection<ManageSiteDetailViewModel>
    {
        /// <summary>
        /// Public delegate field set by the owner; when it is null, selection changes are ignored.
        /// </summary>
        public Action OnSelectedVesselChanged;

        #region Constructor

		public AvailableVesselCollectionViewModel(INavigationContext context)
			: base(context, false)
		{
			// AutoPage makes the base collection load further pages as needed; Cleanup turns it
			// off.
			this.AutoPage = true;
		}
		#endregion
		/// <summary>
		/// Called when the selected item is updated
		/// </summary>
		protected override void OnSelectedItemChanged()
		{
			if (OnSelectedVesselChanged != null)
			{
				OnSelectedVesselChanged.Invoke();
            }
        }

		/// <summary>
		/// Return an recordset of items using paging. 
		/// </summary>
		/// <param name="request">Contains the search, filter and sort details. Please ensure passed along during call</param>
		/// <param name="token">allows for cancelation</param>
		/// <returns>A collection of items</returns>
		protected override async Task<ScrollResult<List<ManageSiteDetailViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
		{
			PagedResponse<List<ManageSiteDetail>> availableVesselDetail = null;
            try
			{
				// Converts the request into a CorePagedRequest<string> by a JSON round trip, so
				// only properties with matching names carry over and the rest keep their defaults.
				var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<string>>(JsonConvert.SerializeObject(request));
				availableVesselDetail = await VMService.DataService.ReplicationCoreAPI.GetAvailableVesselsDetail(pagedRequest, token);
			}
			catch (OperationCanceledException)
			{
                
            }
			// A null response, a null result or an empty page all give EmptyResult, and so does a
			// cancelled call.
			if (availableVesselDetail != null && availableVesselDetail.Result != null && availableVesselDetail.Result.Any())
			{
				var vms = availableVesselDetail.Result.Select(x => new ManageSiteDetailViewModel(x, NavigationContext)).ToList();
				// Paging metadata is copied from the response so the base collection can tell
				// whether more pages remain.
				return new ScrollResult<List<ManageSiteDetailViewModel>>(vms, availableVesselDetail.TotalPages, availableVesselDetail.TotalRecords, availableVesselDetail.PageSize, availableVesselDetail.PageNumber);
			}
            
			return ScrollResult<List<ManageSiteDetailViewModel>>.EmptyResult();
		}
	
        public override void Cleanup()
		{
			this.AutoPage = false;
			OnSelectedVesselChanged = null;
			base.Cleanup();
		}
    
	}
}
