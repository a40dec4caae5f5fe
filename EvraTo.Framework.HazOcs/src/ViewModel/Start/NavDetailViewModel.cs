/*
 * Backs the hazardous occurrences navigation detail. When refreshed with a HazOcsParameter, it
 * builds a preview request from the parameter's incident filter, fetches the first page of
 * previews and picks the one whose identifier matches the selected incident. That match is wrapped
 * in a preview view model and passed to the base refresh. If no wrapper with an identifier
 * results, including after a skipped or cancelled fetch, the detail is closed instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    public class NavDetailViewModel : NavigationDetailViewModel
    {
        public NavDetailViewModel() : base("HazOcc", "Hazardous Occurrences Manager", new ResourceIcon("AlertGeometry"))
        {
        }

        protected override INavigationChild CreateDetail()
        {
            return new StartDetailViewModel(NavigationContext);
        }

        protected override async void RefreshDetail(object parameter)
        {
            // Parameters of any other type are ignored, and the detail stays as it is.
            if (parameter is HazOcsParameter request)
            {
                var item = await GetWrapperAsync(request);
                if (item != null && item.Identifier != null)
                {
                    base.RefreshDetail(item);
                }
                else
                {
                   base.CloseAfterSave();
                }
            }
        }

        private async Task<ViewModelBase.HazOccPreviewResponseViewModel> GetWrapperAsync(HazOcsParameter request) {

            var requestParameter = GetHazOccsPreviewRequest(request);
            PagedResponse<List<HazOccPreviewResponse>> response = null;
            // Only page 1 is requested, so the selected incident must appear on the first page to
            // be found.
            var pageRequest = new PagedRequest() { PageNumber = 1 };
            ViewModelBase.HazOccPreviewResponseViewModel result = null;

            try
            {
                // The current cancellation token is released before a new one is created, so each
                // fetch uses its own token.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();


                // Without a vessel id no call is made, the response stays null, and RefreshDetail
                // then closes the detail.
                if (requestParameter != null && !string.IsNullOrWhiteSpace(requestParameter.VesselId))
                {
                    response = await this.VMService.DataService.VesselHazoccService.GetHazOccPreviewPaged(requestParameter, pageRequest, cancelToken);
                }
                

                if (response != null && response.Result != null)
                {
                    var item = response.Result.FirstOrDefault(x => x.Identifier == request.SelectedIncidentId);
                    result = new ViewModelBase.HazOccPreviewResponseViewModel(item, NavigationContext);
                }
            }
            catch (OperationCanceledException)
            {

            }
            return result;
        }

        private HazOccPreviewRequest GetHazOccsPreviewRequest(HazOcsParameter request)
        {
            // Only the first vessel id is sent. The end time is pushed 23:59 later, so a midnight
            // end date covers that whole day. Status, type and severity are not used as filters.
            return new HazOccPreviewRequest
            {     
                VesselId = request.IncidentFilter.VesselIds != null ? request.IncidentFilter.VesselIds.FirstOrDefault() : "",
                StartDate = request.IncidentFilter.StartDateTime,
                EndDate = request.IncidentFilter.EndDateTime.AddHours(23).AddMinutes(59),                             
                IncidentStatus = null,
                IncidentType = null,
                IncidentSeverity = null,
                IncidentDeleted = request.IncidentFilter.IncidentDeleted,
                IncidentIds= request.IncidentFilter.IncidentIds
            };
        }
    }
}
