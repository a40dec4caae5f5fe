using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Master;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.DataAccess;
using EvraTo.Framework.Common.Domain.Vessel;
using EvraTo.Framework.Common.Helper;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.ViewModelService;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    /// <summary>
    /// Loads oil grade types a page at a time. Rows whose GrdId is in the selected ids start
    /// checked.
    /// </summary>
    public partial class OilGradeTypeListCollection : BaseScrollCollection<OilGradeTypeDetailViewModel>
    {

        #region Private Members
        #endregion

        #region Public Properties
        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }       

        public List<OillGradeTypeSpecification> OilGradeSpecificValues
        {
            get { return _oilGradeSpecificValues; }
            set { Set(() => OilGradeSpecificValues, ref _oilGradeSpecificValues, value); }
        }

        #endregion
        #region Constructors
        #endregion

        #region Methods

        protected override async Task<ScrollResult<List<OilGradeTypeDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {

            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.OilGradeTypeDetail>> response = null;

            var searchRequest = new GetOilGradeTypePagedServiceRequest()
            {
                searchText = this.SearchText,
                oilGradeSpecificValues = this.OilGradeSpecificValues
            };

            AddIsBusy();
            try
            {
                // The JSON round trip turns the base PagedRequest into the core request type. Only
                // properties with matching names carry over. RequestEntity is set afterwards,
                // because the source has none.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<GetOilGradeTypePagedServiceRequest>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = searchRequest;
                response = await VMService.DataService.VesselPMSService.GetOilGradeTypePagedService(pagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null && response.Result != null)
            {
                // A row is checked only on an exact, case-sensitive string match of GrdId. Every
                // row reports selection changes through the same RaiseChanges callback.
                var data = response.Result.Select(x => new OilGradeTypeDetailViewModel(x, NavigationContext, false) { IsChecked = (_selectedIds != null && _selectedIds.Any(y => y == x.GrdId)), OnSelectedItemChange = RaiseChanges }).ToList();
                return new ScrollResult<List<OilGradeTypeDetailViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
                return ScrollResult<List<OilGradeTypeDetailViewModel>>.EmptyResult();
        }
        #endregion
        #region Event Methods

        /// <summary>
        /// Nothing happens here on selection; checked changes reach the owner through RaiseChanges
        /// on each row.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
        }

        #endregion
    }
}
