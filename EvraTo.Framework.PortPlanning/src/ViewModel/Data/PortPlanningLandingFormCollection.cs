/*
 * Loads the landing form details for one vessel and position into view models through the port
 * planning data service. SetParameters stores the two ids. Refresh builds a request only when both
 * are present, marks the collection busy while the call runs, appends the returned forms and then
 * raises OnRefreshComplete. The parameterless constructor uses a design context and adds one
 * sample form only in design mode.
 */
#region [Namespaces]

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

#endregion [Namespaces]

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortPlanningLandingFormCollection : BaseEntityCollection<PortLandingFormDetailsViewModel>
    {
        #region [Properties]

        public System.Action OnRefreshComplete;
        
        /// <summary>
        /// Both stay null until SetParameters is called; Refresh sends no request while either is
        /// null or whitespace.
        /// </summary>
        string _posId = null, _vesselId = null;

        #endregion

        #region [Constructor]

        public PortPlanningLandingFormCollection(INavigationContext context) : base(context)
        {
        }
        
        public PortPlanningLandingFormCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new PortLandingFormDetailsViewModel(new PortLandingFormDetails()
                {
                    CrewForeName = "Alex",
                    CrewSurname = "Sample",
                    LandingDate = DateTime.Now.Date,
                    ReferenceNumber = "L/04/335",
                    TotalItems = 10,
                    StatusShortCode = "D",
                    StatusDescription = "Draft",
                    CrewRankDescription = "Developer"
                }, NavigationContext));
            }
        }

        #endregion

        #region [Refresh]

        /// <summary>
        /// Busy is added before the call and removed in finally, so the busy count stays balanced
        /// even when the call throws. A cancelled call is swallowed and leaves result null, so
        /// nothing is added. Other exceptions propagate after RemoveIsBusy and skip
        /// OnRefreshComplete.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            base.AddIsBusy();

            List<PortLandingFormDetails> result = null;
            
            var request = GetRequest();
            
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.PortPlanningService.GetPortPlanningLandingFormDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each returned form is wrapped in a view model that shares this collection's
                // navigation context and is appended with AddRange.
                this.AddRange(result.Select(lf => new PortLandingFormDetailsViewModel(lf, NavigationContext, false)));
            }
            // Also raised when no request was sent, the call was cancelled or the result was
            // empty.
            RaiseOnRefreshComplete();
        }

        private PortPlanningActivityRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_posId))
            {
                return new PortPlanningActivityRequest()
                {
                    VesselId = _vesselId,
                    PosId = _posId
                };
            }
            return null;
        }

        #endregion [Refresh]
        
        #region [Public methods]

        /// <summary>
        /// Only stores the ids; a Refresh must follow for them to take effect.
        /// </summary>
        public void SetParameters(string vesselId, string posId)
        {
            _vesselId = vesselId;
            _posId = posId;
        }

        private void RaiseOnRefreshComplete()
        {
            OnRefreshComplete?.Invoke();
        }

        #endregion [Public methods]

        #region [Cleanup]

        /// <summary>
        /// Drops the refresh callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete = null;
            base.Cleanup();
        }

        #endregion [Cleanup]

    }
}
