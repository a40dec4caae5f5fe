/*
 * Paged scroll collection of drill campaign vessel rows fetched from the vessel drill and campaign
 * service. XmlRequest is sent as the payload alongside the paging details. GetItems returns an
 * empty page until XmlRequest is set, and otherwise wraps each returned record in a view model
 * along with the response's paging counts. The collection listens to its own property changes and
 * relays IsBusy changes through the IsBusyChanged event. Cleanup detaches every subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using DrillCampaignMaintainerVesselDetailsViewModel = EvraTo.Framework.Common.Module.ViewModel.DrillCampaignMaintainer.DrillCampaignMaintainerVesselDetailsViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class MappedVesselCollectionViewModel : BaseScrollCollection<DrillCampaignMaintainerVesselDetailsViewModel>
    {
        public string XmlRequest { get; set; }

        public MappedVesselCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            PropertyChanged += OnPropertyChanged;

            AutoPage = true;
        }

        /// <summary>
        /// Design-time constructor: it neither subscribes to PropertyChanged nor sets AutoPage, so
        /// IsBusyChanged is never raised by this instance.
        /// </summary>
        public MappedVesselCollectionViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        protected override async Task<ScrollResult<List<DrillCampaignMaintainerVesselDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A blank XmlRequest skips the service call entirely and returns the empty page.
            if (!string.IsNullOrWhiteSpace(XmlRequest))
            {
                PagedResponse<List<DrillCampaignMaintainerVesselDetails>> result = null;
                // AddIsBusy and RemoveIsBusy stay paired through the finally block on success,
                // cancellation or error. Exceptions other than cancellation still propagate after
                // RemoveIsBusy runs.
                AddIsBusy();
                try
                {
                    CorePagedRequest<string> pagedRequest = new CorePagedRequest<string>(request, XmlRequest);
                    result = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetDCVesselsByMenuType(pagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                finally
                {
                    RemoveIsBusy();
                }



                // A cancelled call leaves result null and, like a missing or empty result, falls
                // through to the empty page.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    var data = result.Result.Select(x => new DrillCampaignMaintainerVesselDetailsViewModel(x, NavigationContext)).ToList();
                    // TotalPages, TotalRecords, PageSize and PageNumber are passed on unchanged
                    // from the service response.
                    return new ScrollResult<List<DrillCampaignMaintainerVesselDetailsViewModel>>(
                        data,
                        result.TotalPages,
                        result.TotalRecords,
                        result.PageSize,
                        result.PageNumber
                    );
                }
            }

            return ScrollResult<List<DrillCampaignMaintainerVesselDetailsViewModel>>.EmptyResult();
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a property name exactly equal to "IsBusy" is relayed, and every other change is
            // ignored.
            if (e != null && !string.IsNullOrWhiteSpace(e.PropertyName) && object.Equals(e.PropertyName, "IsBusy"))
            {
                RaiseIsBusyChanged();
            }
        }

        public event EventHandler IsBusyChanged;

        private void RaiseIsBusyChanged()
        {
            if (IsBusyChanged != null)
            {
                IsBusyChanged(this, EventArgs.Empty);
            }
        }

        public override void Cleanup()
        {
            XmlRequest = null;

            if (IsBusyChanged != null)
            {
                // Each delegate in the invocation list is removed before the field is set to null,
                // so no subscriber stays attached after cleanup.
                foreach (var d in IsBusyChanged.GetInvocationList())
                {
                    IsBusyChanged -= (EventHandler)d;
                }
                IsBusyChanged = null;
            }
            base.Cleanup();
        }
    }
}
