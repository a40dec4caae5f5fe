/*
 * Loads the outstanding attachment details for the vessel discharge request held in RequestObject
 * and exposes them as view models in this observable collection. RefreshCollection empties the
 * collection and takes the current cancellation token. Only when a request is set does it await
 * the service call. The fetched responses are wrapped, stamped with the request's VesselId and
 * appended in one AddRange. RequestObject must be set before RefreshCollection is called, or the
 * collection just ends up empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class OutstandingAttachmentDetailCollectionViewModel : SpecialisedObservableCollection<VesselDischargeDetailsResponseViewModel>
    {
        private VesselDischargeDetailsRequest _requestObject;
        public VesselDischargeDetailsRequest RequestObject
        {
            get
            {
                return _requestObject;
            }
            set
            {
                Set(() => this.RequestObject, ref _requestObject, value);
            }
        }

        public async void RefreshCollection()
        {
            this.Clear();
            var token = GetCurrentCancellationToken();

            if (RequestObject != null)
            {
                // The result arrives later and is appended when the load completes.
                await GetOutstandingAttachmentDetailList(token);
            }
        }

        private async Task GetOutstandingAttachmentDetailList(CancellationToken token)
        {
            // Stays null when the call is cancelled, so a cancelled load adds nothing to the
            // collection.
            List<VesselDischargeDetailsResponse> response = null;
            // Busy is raised before the call and released in the finally block, so the indicator
            // is dropped on success, cancellation or any other exception alike.
            AddIsBusy();
            try
            {
                response = (await VMService.DataService.VesselEnvManService.GetEnvManAttachmentOutstandingDetail(RequestObject, token));
            }
            catch (OperationCanceledException)
            {
                //Do Nothing. Cancel trapped.
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing response leaves the collection as cleared by RefreshCollection.
            if (response != null && response.Any())
            {
                this.AddRange(response.Select(x => new VesselDischargeDetailsResponseViewModel(x, NavigationContext, false) {VesselId = RequestObject.VesselId }));
            }
        }
        
        /// <summary>
        /// Drops the request before base cleanup, so a later RefreshCollection would only clear the
        /// list and load nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (_requestObject != null)
            {
                _requestObject = null;
            }
            base.Cleanup();
        }

    }
}
