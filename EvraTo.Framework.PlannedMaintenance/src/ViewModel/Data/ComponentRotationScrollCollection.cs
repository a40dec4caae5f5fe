/*
 * Pages through the rotation history of one component on one vessel. GetRequestForComponetListing
 * only stores the vessel and component ids. GetItems reads those ids on every call to build a
 * fresh request, wraps it with the paging values and sends it to the vessel core service. Each
 * returned row becomes a ComponentRotationResponseViewModel, and a cancelled or empty response
 * yields an empty page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentRotationScrollCollection : BaseScrollCollection<ComponentRotationResponseViewModel>
    {

        #region Variables

        /// <summary>
        /// Both ids start out null and are set only by GetRequestForComponetListing.
        /// </summary>
        private string _vesselId;

        private string _componentId;

        #endregion
        
        public ComponentRotationScrollCollection(INavigationContext navigationContext)
            : base(navigationContext, false)
        {
            this.AutoPage = true;
        }

        #region Scroll Collection Impl.
        protected async override Task<ScrollResult<List<ComponentRotationResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The busy count is raised before the call and lowered in finally, whatever the
            // outcome.
            this.AddIsBusy();
            
            EvraTo.DataServices.Shared.PagedResponse<List<ComponentRotationResponse>> response = null;

            // Cancellation is swallowed, leaving response null so the empty result is returned.
            // Other exceptions still propagate after the busy count is removed.
            try
            {
                // Built anew for each page, so changed ids take effect on the next load.
                GetComponentRotationListRequest requestObj = new GetComponentRotationListRequest { VesselId = _vesselId, ComponentId = _componentId };
                CorePagedRequest<GetComponentRotationListRequest> corePageRequest = new CorePagedRequest<GetComponentRotationListRequest>(request, requestObj);
                response = await VMService.DataService.VesselServiceCoreAPI.GetComponentRotationList(corePageRequest, token);
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Result != null)
            {
                var data = response.Result.Select(x => new ComponentRotationResponseViewModel(x, NavigationContext)).ToList();
               
                return new ScrollResult<List<ComponentRotationResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<ComponentRotationResponseViewModel>>.EmptyResult();
            
        }
       
        #endregion

        #region Load Functions
        /// <summary>
        /// Stores the ids only and reloads nothing, so a refresh must follow before pages for the
        /// new ids appear.
        /// </summary>
        public void GetRequestForComponetListing(string vesId, string componentId)
        {
            _vesselId = vesId;
            _componentId = componentId;
        }

        #endregion
    }
}
