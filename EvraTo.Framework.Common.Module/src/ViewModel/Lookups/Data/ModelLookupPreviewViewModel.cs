/*
 * Pages equipment models for a lookup by sending the current model name and the component category
 * to the model search service, one page per GetItems call. The base collection supplies the paged
 * request and token, and each page comes back wrapped as scroll items with the server's paging
 * counts passed through unchanged. A busy counter is raised around each call, and selection
 * changes are forwarded to an optional callback that Cleanup drops.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Pages equipment models. The model name is used as free-text search, narrowed by the
    /// component category sent as SystemAreaId.
    /// </summary>
    public class ModelLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<Lookup>>
    {
        #region Properties

        private String _modelName;
        private String _componentCategoryId;

        public String ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }
        /// <summary>
        /// The setter is private and only the constructor uses it, so the category stays as given
        /// for the list's lifetime, while ModelName can be changed and is read again on each fetch.
        /// </summary>
        public String ComponentCategoryId
        {
            get { return _componentCategoryId; }
            private set { _componentCategoryId = value; }
        }
        public Action OnSelectedItemChange;
        #endregion

        #region Constructor

        public ModelLookupPreviewViewModel(INavigationContext navigationContext, String modelName, String componentCategoryId) : base(navigationContext, false)
        {
            this.ModelName = modelName;
            this.ComponentCategoryId = componentCategoryId;
        }
        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // Both fields may be null or blank. The request is always sent, because this list has
            // no guard before the call.
            ComponentAttributeRequest searchRequest = new ComponentAttributeRequest()
            {
                SearchText = ModelName,
                SystemAreaId = ComponentCategoryId
            };

            // Stays null when the call is cancelled, which leads to the empty result below.
            PagedResponse<List<Lookup>> response = null;

            // The busy state is shown for every fetch, and the finally below always clears it.
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselPMSService.SearchModelPaged(new CorePagedRequest<ComponentAttributeRequest>(request, searchRequest), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response or a null Result gives EmptyResult instead of an exception.
            if (response != null && response.Result != null)
            {
                List<BaseScrollItem<Lookup>> data = response.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<Lookup>>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        /// <summary>
        /// Invokes the callback only when one is set, so selection changes before one is attached,
        /// or after Cleanup, do nothing here.
        /// </summary>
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

            base.Cleanup();
        }
        #endregion
    }
}
