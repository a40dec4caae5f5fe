/*
 * Pages through oil grade type lookups from the vessel PMS service, filtered by a search text and
 * a fixed set of grade specifications. The constructor stores the search text and fills
 * OilGradeSpecificValues with Base, Both and Synthetic. On every GetItems call, both values are
 * copied into a new SearchOilGradeTypePagedRequest. The busy marker is raised around the call, and
 * results are wrapped in BaseScrollItem with the response's paging figures. Selection changes are
 * forwarded to OnSelectedItemChange.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class OilGradeTypeLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<Lookup>>
    {
        #region Properties

        public Action OnSelectedItemChange;

        private String _searchText;
        public String SearchText
        {
            get { return _searchText; }
            // No check is made on this value before searching, so a null or blank search text
            // still triggers a request.
            set { _searchText = value; }
        }

        private List<OillGradeTypeSpecification> _oilGradeSpecificValues;
        public List<OillGradeTypeSpecification> OilGradeSpecificValues
        {
            get { return _oilGradeSpecificValues; }
            // Private setter, so callers cannot replace the list, and only the constructor and
            // Cleanup change the backing field.
            private set { _oilGradeSpecificValues = value; }
        }
        #endregion

        #region Constructor

        public OilGradeTypeLookupPreviewViewModel(INavigationContext navigationContext, String searchText) : base(navigationContext, false)
        {
            this.SearchText = searchText;
            OilGradeSpecificValues = new List<OillGradeTypeSpecification>()
            {
                OillGradeTypeSpecification.Base,
                OillGradeTypeSpecification.Both,
                OillGradeTypeSpecification.Synthetic
            };
        }
        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<Lookup>> response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselPMSService.SearchOilGradeTypePaged(
                    new CorePagedRequest<SearchOilGradeTypePagedRequest>(request, new SearchOilGradeTypePagedRequest()
                    {
                        SearchText = SearchText,
                        OilGradeSpecificValues = OilGradeSpecificValues
                    }), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Pairs this RemoveIsBusy with the AddIsBusy above, whether the call succeeds, is
                // cancelled or throws.
                RemoveIsBusy();
            }

            // A cancelled call leaves response null and falls through to the empty result.
            if (response != null && response.Result != null)
            {
                List<BaseScrollItem<Lookup>> data = response.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<Lookup>>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            // The list is cleared before the field is nulled, so any other holder of this same
            // list instance sees it empty afterwards.
            if (_oilGradeSpecificValues != null)
            {
                _oilGradeSpecificValues.Clear();
                _oilGradeSpecificValues = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
