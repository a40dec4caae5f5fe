/*
 * Loads defect work-order detail rows for a drydock request and exposes them as view models in a
 * bindable collection. Refresh calls the drydock service only when a request with a non-blank
 * vessel id is present. Each returned response is wrapped in a
 * DefectWorkOrderDetailResponseViewModel that shares this collection's navigation context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services;
using Common = EvraTo.Framework.Common;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public class DefectWorkOrderDetailEntityCollection : Common.ViewModel.BaseEntityCollection<ViewModelBase.DefectWorkOrderDetailResponseViewModel>
    {
        private DefectWorkOrderDetailRequest _request;

        public DefectWorkOrderDetailEntityCollection(INavigationContext navigationContext, DefectWorkOrderDetailRequest request)
            : base(navigationContext)
        {
            _request = request;
        }
        /// <summary>
        /// Design-time constructor. With no request stored, Refresh never calls the service.
        /// </summary>
        public DefectWorkOrderDetailEntityCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        protected override async Task Refresh(CancellationToken token)
        {
            // The busy mark is removed in finally, so it stays balanced on success, cancellation
            // and failure. Cancellation is swallowed, leaving the list null so nothing is added,
            // while other errors still propagate.
            AddIsBusy();
            List<DefectWorkOrderDetailResponse> responseList = null;
            try
            {
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
                {
                    responseList = await this.VMService.DataService.DrydockServiceAPI.GetDefectDetailsForDrydock(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (responseList != null && responseList.Any())
            {
                // Appends to any existing items; this method does not clear them first.
                this.AddRange(responseList.Select(x => new ViewModelBase.DefectWorkOrderDetailResponseViewModel(x, NavigationContext)));
            }
        }
        public override void Cleanup()
        {
            if (this._request != null)
            {
                this._request = null;
            }
            base.Cleanup();
        }
    }
}
