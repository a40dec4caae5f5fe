/*
 * Read-only collection of break-in-passage records linked to a component.
 * RefreshLinkedBreakInpassage stores the request and starts the base Refresh. The Refresh override
 * clears the list, fetches the records through the voyage API and wraps each one with the stored
 * vessel ID. The parameterless constructor builds it on a design navigation context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentLinkedBreakInPassageEntityCollection : BaseEntityCollection<LinkedBreakInPassageWithComponentResponseViewModel>
    {
        /// <summary>
        /// Sent by Refresh. It is null until RefreshLinkedBreakInpassage assigns it.
        /// </summary>
        private LinkedBreakInPassageWithComponentRequest _request;
        /// <summary>
        /// Copied onto every row view model as VesselId.
        /// </summary>
        private string _vesselId;
        public ComponentLinkedBreakInPassageEntityCollection(INavigationContext navigationContext, string vesselId)
            : base(navigationContext)
        {
            _vesselId = vesselId;
        }
        /// <summary>
        /// Designer constructor. _vesselId stays null here.
        /// </summary>
        public ComponentLinkedBreakInPassageEntityCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        protected async override Task Refresh(CancellationToken token)
        {
            // Clears the list before fetching, so each load replaces the rows. A cancelled or
            // empty result leaves the list empty.
            this.Reset();
            AddIsBusy();
            List<LinkedBreakInPassageWithComponentResponse> breakInpassages = null;
            try
            {
                breakInpassages = await VMService.DataService.VoyageCoreAPI.GetBreakInPassagesList(_request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A null result (cancelled) or an empty list adds nothing.
            if (breakInpassages != null && breakInpassages.Any())
            {
                this.AddRange(breakInpassages.Select(x => new LinkedBreakInPassageWithComponentResponseViewModel(x, base.NavigationContext)
                {
                    VesselId = _vesselId,
                }));

            }
        }
        /// <summary>
        /// Stores the request before the refresh that reads it. The base Refresh is not awaited.
        /// </summary>
        public void RefreshLinkedBreakInpassage(LinkedBreakInPassageWithComponentRequest request)
        {
            _request = request;
            Refresh();
        }
    }
}
