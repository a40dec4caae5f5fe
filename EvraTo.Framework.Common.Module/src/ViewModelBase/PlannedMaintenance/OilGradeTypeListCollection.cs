/*
 * Pages oil grade types from the vessel PMS service into a scrolling collection of detail view
 * models. The constructor fixes the search text and limits the query to the lubricant, coolant and
 * grease specifications. It also keeps the ids that should start checked and a callback for
 * selection changes. GetItems copies the base paged request into a typed request that carries
 * those filters, and it calls the service while the busy state is shown. It then maps each result
 * to a view model that starts checked when its GrdId is among the selected ids. A cancelled call
 * or a null result yields an empty page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Core;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class OilGradeTypeListCollection : BaseScrollCollection<OilGradeTypeDetailViewModel>
    {
        /// <summary>
        ///  String used to search for OilGrade
        /// </summary>
        private string _searchText;
        /// <summary>
        /// This list is set in the constructor, sent as a filter with every page request and
        /// emptied in Cleanup.
        /// </summary>
        private List<OillGradeTypeSpecification> _oilGradeSpecificValues;
        /// <summary>
        /// The caller's list is held by reference, not copied; when it is null, no item starts
        /// checked.
        /// </summary>
        private List<string> _selectedIds;
        public Action RaiseChanges;
        #region Constructor

        /// <summary>
        ///  Initialise Instance of OilGradeTypeListCollection
        /// </summary>
        public OilGradeTypeListCollection(INavigationContext navigationContext, string searchText, List<string> selectedIds, Action raiseChanges)
            : base(navigationContext, false)
        {
            this.SearchText = searchText;
            // The same three specifications are sent with every page, so the search never returns
            // other oil grade types.
            this.OilGradeSpecificValues = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.OillGradeTypeSpecification>() { OillGradeTypeSpecification.Lubricant, OillGradeTypeSpecification.Coolant, OillGradeTypeSpecification.Grease };
            this._selectedIds = selectedIds;
            this.RaiseChanges = raiseChanges;
        }

        #endregion

        #region Method overides

        protected async override Task<EvraTo.Framework.Common.ViewModel.ScrollResult<System.Collections.Generic.List<OilGradeTypeDetailViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {

            PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.PlannedMaintenance.OilGradeTypeDetail>> response = null;

            EvraTo.Contracts.Custom.Common.GetOilGradeTypePagedServiceRequest searchRequest = new EvraTo.Contracts.Custom.Common.GetOilGradeTypePagedServiceRequest
            {
                searchText = SearchText,
                oilGradeSpecificValues = OilGradeSpecificValues
            };

            AddIsBusy();
            try
            {
                // The JSON round trip copies the paging fields of the base request into the typed
                // CorePagedRequest, matching them by property name.
                var pagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<EvraTo.Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.Common.GetOilGradeTypePagedServiceRequest>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));

                // The filters are attached after the copy, so the typed request carries both the
                // paging fields and the search criteria.
                pagedRequest.RequestEntity = searchRequest;
                // The token is passed on so that cancellation can stop the service call.
                response = await VMService.DataService.VesselPMSService.GetOilGradeTypePagedService(pagedRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The finally block runs on success, on cancellation and on any other exception,
                // so every AddIsBusy is matched. Only OperationCanceledException is swallowed;
                // other exceptions propagate after this line.
                RemoveIsBusy();
            }
            // A cancelled call leaves response null, so it falls through to the empty result.
            if (response != null && response.Result != null)
            {

                // Each item is checked by matching its GrdId against the selected ids: for
                // example, ids ["A", "C"] check items A and C only. Every item reports selection
                // changes through the same RaiseChanges callback.
                var data = response.Result.Select(x => new OilGradeTypeDetailViewModel(x, NavigationContext, false)
                {
                    IsChecked = _selectedIds != null && _selectedIds.Any(y => y == x.GrdId),
                    OnSelectedItemChange = RaiseChanges
                }).ToList();
                // The total pages, total records, page size and page number come from the service
                // response.
                return new ScrollResult<List<OilGradeTypeDetailViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);

            }

            return ScrollResult<List<OilGradeTypeDetailViewModel>>.EmptyResult();

        }

        public override void Cleanup()
        {
            // The list is emptied before the reference is dropped, and base cleanup runs last.
            if (this._oilGradeSpecificValues != null)
            {
                this._oilGradeSpecificValues.Clear();
                this._oilGradeSpecificValues = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
