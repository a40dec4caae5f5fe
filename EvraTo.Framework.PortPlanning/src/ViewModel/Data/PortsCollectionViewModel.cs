/*
 * Loads port-activity reports for one vessel over a date range and wraps each in a
 * PortPlanningReportViewModel. SetParameters stores the vessel id and start parameter. Refresh
 * then builds the request from them through GetRequest, fetches the reports and appends the
 * wrapped results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortsCollectionViewModel : BaseEntityCollection<PortPlanningReportViewModel>
    {
        #region Private Property

        private PortPlanningStartParameter _portPlanningParameter;
        private string _vesselId;
        #endregion
        #region Constructor

        public PortsCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion

        #region Data Service

        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<PortPlanningReport> ports = null;
            // Built before the try block. It can be null, and it is passed to the service
            // unchanged.
            PortPlanningReportRequest request = GetRequest();
            try
            {
                ports = await VMService.DataService.PortPlanningService.GetPortActivitiesByVesselId(request, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            finally
            {
                // Sits in finally, so the busy count set by AddIsBusy is released even if the
                // fetch throws.
                RemoveIsBusy();
            }
            if (ports != null && ports.Any())
            {
                AddRange(ports.Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }

        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Returns a request only when the vessel id is non-blank and the parameter carries both
        /// dates. For example, a StartDate with a null EndDate gives null.
        /// </summary>
        private PortPlanningReportRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && _portPlanningParameter != null && _portPlanningParameter.StartDate.HasValue && _portPlanningParameter.EndDate.HasValue)
            {
                return new PortPlanningReportRequest
                {
                    DateFrom = _portPlanningParameter.StartDate.Value,
                    DateTo = _portPlanningParameter.EndDate.Value,
                    VesselId = _vesselId
                };

            }
            return null;
        }

        /// <summary>
        /// Only stores the values; the next Refresh reads them.
        /// </summary>
        public void SetParameters(string vesselId, PortPlanningStartParameter portPlanningParameter)
        {
            _vesselId = vesselId;
            _portPlanningParameter = portPlanningParameter;
        }

        #endregion
    }

}
