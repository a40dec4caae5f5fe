/*
 * Loads the work orders of one component on one vessel, page by page, for a scrolling list. The
 * vessel and component ids are fixed at construction. GetComponentRequest turns them, together
 * with the ShowChildComponents flag, into the service request, and GetItems sends that request
 * with the paging values and wraps each returned row. Changing ShowChildComponents calls Refresh,
 * so the list is fetched again with the new flag. Each row is given the vessel id and name held by
 * this collection.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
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
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentWorkOrdersScrollCollection : BaseScrollCollection<ComponentWorkOrderResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Ids fixed at construction; if either the vessel id or the component id is blank, no
        /// request is built and every page comes back empty.
        /// </summary>
        string _vesselId;
        string _componentId;
        bool _showChildComponents;
        string _vesselName;

        #endregion

        #region Properties

        /// <summary>
        /// Whether work orders of child components are included. The setter refreshes only when the
        /// value actually changes, because Set returns false for an equal value.
        /// </summary>
        public bool ShowChildComponents
        {
            get
            {
                return _showChildComponents;
            }
            set
            {
                if (Set(() => ShowChildComponents, ref _showChildComponents, value))
                {
                    OnShowChildComponentsChanged();
                }
            }
        }

        #endregion

        #region Constructor

        public ComponentWorkOrdersScrollCollection(INavigationContext context, string vesselId, string componentId,string vesselName) : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _componentId = componentId;
            _vesselName = vesselName;
        }

        /// <summary>
        /// Designer constructor; it adds one sample row only in design mode.
        /// </summary>
        public ComponentWorkOrdersScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                Add(new ComponentWorkOrderResponseViewModel(new ComponentWorkOrderResponse
                {
                    ComponentName = "Main Engine",
                    JobName = "Refilling oil",
                    ResponsibleRankDescription = "Cheif Engineer",
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        #endregion

        #region Data Access

        protected override async Task<ScrollResult<List<ComponentWorkOrderResponseViewModel>>> GetItems(
            PagedRequest request, CancellationToken token)
        {
            // Busy state is raised before the request and cleared in finally, even when the fetch
            // is cancelled or throws.
            AddIsBusy();
            PagedResponse<List<ComponentWorkOrderResponse>> response = null;
            var componentRequest = GetComponentRequest();
            try
            {
                if (componentRequest != null)
                {
                    // Copies the paging fields into the generic request by a JSON round trip,
                    // which depends on the two types sharing property names; the entity is set
                    // afterwards, so it is not lost in the copy.
                    var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ComponentWorkOrderRequest>>(JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = componentRequest;
                    response = await VMService.DataService.VesselPMSService.GetComponentWorkOrders(pagedRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result != null)
            {
                // Vessel id and name are taken from this collection, not from the response.
                var data = response.Result.Select(x =>new ComponentWorkOrderResponseViewModel(x, NavigationContext){VesselId=_vesselId, VesselName = _vesselName}).ToList();
                return new ScrollResult<List<ComponentWorkOrderResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            // Reached for blank ids, cancellation, a null response or a response with no Result.
            return ScrollResult<List<ComponentWorkOrderResponseViewModel>>.EmptyResult();
        }

        ComponentWorkOrderRequest GetComponentRequest()
        {
            // Example: vessel "V1" with component "C1" and the flag on gives a request that also
            // asks for child component work orders; a blank or whitespace id gives null instead.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
            {
                return new ComponentWorkOrderRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    GetChildComponentWorkOrders = _showChildComponents
                };
            }
            return null;
        }

        void OnShowChildComponentsChanged()
        {
            // Fetches the list again so that it reflects the new flag.
            Refresh();
        }
        #endregion
    }
}
