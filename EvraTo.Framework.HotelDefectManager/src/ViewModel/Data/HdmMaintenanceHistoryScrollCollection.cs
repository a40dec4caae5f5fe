/*
 * Loads a component's hotel-defect maintenance history for a vessel, page by page. SetParameters
 * copies the vessel id, component id, date range and child-component flag into a private request.
 * GetItems sends that request with each page to the HDM data service and wraps the results in view
 * models, along with the server's paging totals. Until SetParameters has supplied both a vessel id
 * and a component id, every page load returns empty. The main constructor turns AutoPage on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmMaintenanceHistoryScrollCollection : BaseScrollCollection<HotelDefectMaintenanceHistoryResponseViewModel>
    {
        /// <summary>
        /// Null until the first SetParameters call, which creates it; later calls reuse the same
        /// instance.
        /// </summary>
        private HotelDefectMaintenanceHistoryRequest _request;

        private string _vesselId;
        /// <summary>
        /// GetItems filters by _request.VesselId, not by this property.
        /// </summary>
        public string VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }

        public HdmMaintenanceHistoryScrollCollection(INavigationContext context, string vesselId) : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
        }

        public HdmMaintenanceHistoryScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {

            }
        }

        protected override async Task<ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();

            PagedResponse<List<HotelDefectMaintenanceHistoryResponse>> result = null;

            try
            {
                // Both ids are required; otherwise result stays null and an empty page is
                // returned.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.ComponentId))
                {
                    result = await VMService.DataService.VesselHDMService.GetHDMMaintenanceHistory(new CorePagedRequest<HotelDefectMaintenanceHistoryRequest>(request, _request), token);
                }
            }
            catch (OperationCanceledException)
            {


            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new HotelDefectMaintenanceHistoryResponseViewModel(x, NavigationContext)).ToList();

                return new ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>.EmptyResult();
        }

        public void SetParameters(HotelDefectMaintenanceHistoryRequest request)
        {
            // Copying the values field by field means the caller's object is not kept, so later
            // edits to it do not change the filter.
            if (_request == null)
            {
                _request = new HotelDefectMaintenanceHistoryRequest();
            }

            // A null request keeps the previous filter values; on a first call it leaves an empty
            // request, and GetItems then returns empty.
            if (request != null)
            {
                _request.VesselId = request.VesselId;
                _request.ComponentId = request.ComponentId;
                _request.FromDate = request.FromDate;
                _request.ToDate = request.ToDate;
                _request.IncludeChildComponents = request.IncludeChildComponents;
            }
        }

        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
    }
}
