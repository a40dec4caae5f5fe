/*
 * Loads the landing forms that match a stored LandingFormDetailRequest and wraps each one as a
 * LandingFormDetailResponseViewModel. A refresh happens only when the request is non-null and has
 * a non-blank VesselId. Each Refresh first releases the previous current cancellation token and
 * creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    public class LandingFormEntityCollection : BaseEntityCollection<LandingFormDetailResponseViewModel>
    {
        private LandingFormDetailRequest _request;
        public LandingFormEntityCollection(INavigationContext navigationContext, LandingFormDetailRequest request) : base(navigationContext)
        {
            _request = request;
        }

        public LandingFormEntityCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The service call uses this new token, not the token argument. Releasing the old
            // token first means an earlier load in flight is no longer the current one.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<LandingFormDetailResponse> landingForms = null;
            try
            {
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
                {
                    landingForms = await VMService.DataService.VesselPMSService.GetLandingForms(_request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (landingForms != null && landingForms.Any())
            {
                AddRange(landingForms.Select(x => new LandingFormDetailResponseViewModel(x, NavigationContext)));
            }
        }
    }
}
