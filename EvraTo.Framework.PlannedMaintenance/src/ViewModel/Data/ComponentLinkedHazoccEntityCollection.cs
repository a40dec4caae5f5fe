/*
 * Read-only collection of hazard-occurrence records linked to a component. RefreshLinkedHazocc
 * stores the request and starts the base Refresh. The Refresh override clears the list, queries
 * the vessel PMS service and wraps each result with the stored vessel ID. The parameterless
 * constructor uses a design navigation context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentLinkedHazoccEntityCollection : BaseEntityCollection<LinkedHazoccForComponentResponseViewModel>
    {
        /// <summary>
        /// Sent by Refresh. It stays null until RefreshLinkedHazocc assigns it.
        /// </summary>
        private LinkedHazoccForComponentRequest _request;
        /// <summary>
        /// Copied onto every row view model as VesselId.
        /// </summary>
        private string _vesselId;
        public ComponentLinkedHazoccEntityCollection(INavigationContext navigationContext, string vesselId)
            : base(navigationContext)
        {
            _vesselId = vesselId;
        }
        /// <summary>
        /// Designer constructor. _vesselId stays null here.
        /// </summary>
        public ComponentLinkedHazoccEntityCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        protected async override Task Refresh(CancellationToken token)
        {
            // Reset runs before the fetch, so a reload replaces the rows instead of adding to
            // them, and a cancelled call leaves the list empty.
            this.Reset();
            AddIsBusy();
            List<LinkedHazoccForComponentResponse> hazoccs=null;
            try
            {                
                hazoccs = await VMService.DataService.VesselPMSService.GetLinkedHazoccForComponent(_request,token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Rows are added only when the call returned a non-empty list.
            if (hazoccs != null && hazoccs.Any())
            {
                this.AddRange(hazoccs.Select(x => new LinkedHazoccForComponentResponseViewModel(x, base.NavigationContext) { VesselId = _vesselId }));
                                
            }
        }
        /// <summary>
        /// The request must be stored before Refresh reads it. The base Refresh is not awaited.
        /// </summary>
        public void RefreshLinkedHazocc(LinkedHazoccForComponentRequest request)
        {
            _request = request;
            Refresh();
        }
    }
}
