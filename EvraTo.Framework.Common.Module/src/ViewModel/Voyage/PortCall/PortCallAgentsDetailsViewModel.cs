/*
 * Shows a port call's agents as one tab each, below a vessel header. RefreshAsync expects a
 * VoyageListParameter. It loads the header when a vessel id is given, then fetches the port agent
 * record for the port call id. It then turns that record's filled agent slots into a list and
 * rebuilds the tabs, giving each tab its agent id to load. The fetched record sits in a field
 * shared by these steps and is also exposed as PortCallAgentDetail. Cleanup tears down the tabs
 * and the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.PortCall
{
    public class PortCallAgentsDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Written directly by SetPortAgentDetailAsync without change notification; only the
        /// PortCallAgentDetail setter raises one.
        /// </summary>
        private PortCallAgentDetail _portCallAgentDetail;

        private TabCollectionViewModel _tabs;
        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set { Set(() => Tabs, ref _tabs, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public PortCallAgentsDetailsViewModel() : base("Port Call Agent Details", "Port Call Agent Details", new ResourceIcon("AccountMaintenanceGeometry"))
        {
            // In the designer, a design navigation context is hooked so bindings have something to
            // resolve against.
            if (base.IsInDesignMode)
            {
                base.HookContext(NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// If the parameter is not a VoyageListParameter, nothing is fetched, and the tabs are
        /// rebuilt from whatever record the field still holds.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            var param = parameter as VoyageListParameter;
            if (param != null && !string.IsNullOrWhiteSpace(param.VesselId))
            {
                // The header load is awaited first, so the header and the agent record load one
                // after the other.
                await GetVesselHeaderDetail(param.VesselId);
            }
            
            if (param != null)
            {
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();

                // Only one task is passed, so this waits just for the agent record.
                await Task.WhenAll(new[]
                {
                    this.SetPortAgentDetailAsync(param.PosId, token)
                });
            }

            // A cancelled or blank-id fetch leaves the field null, so the existing tabs stay as
            // they are.
            if (_portCallAgentDetail != null)
            {
                var agents = GetAgentList(_portCallAgentDetail);
                if (agents != null && agents.Any())
                {
                    // Each tab takes the agent's consecutive index for its title and the slot's
                    // status value as the type key.
                    var tabs = agents.Select(agent => new PortCallAgentsDetailsTabViewModel(this.NavigationContext, agent.AgentIndex, agent.AgentType)).ToArray();
                    if (Tabs != null)
                    {
                        // The old collection is cleaned up before it is replaced, so its tabs
                        // release their own state.
                        Tabs.Cleanup();
                    }
                    Tabs = new TabCollectionViewModel(this.NavigationContext, tabs);
                    foreach (var agent in agents)
                    {
                        // Tabs were created in the same order as agents, so the agent's position
                        // in the list picks the matching tab.
                        Tabs.ElementAt(agents.IndexOf(agent)).NavigateRefresh(agent.AgentId);
                    }
                    var firstTab = Tabs.FirstOrDefault();
                    if (firstTab != null)
                    {
                        // The first agent's tab is selected so that one tab is always open after a
                        // rebuild.
                        firstTab.IsSelected = true;
                    }
                }
            }
        }

        private async Task SetPortAgentDetailAsync(string posId, CancellationToken token)
        {
            // Cleared before the id check, so a blank id leaves no earlier record behind.
            _portCallAgentDetail = null;
            if (!string.IsNullOrWhiteSpace(posId))
            {
                base.AddIsBusy();

                try
                {
                    _portCallAgentDetail = await base.VMService.DataService.VesselServiceCoreAPI.GetPortAgentDetail(posId, token);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing cancellation has been raised
                }

                finally
                {
                    base.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Reads the three fixed agent slots in order and skips blank ids. The index counts only
        /// filled slots: if slot 1 is blank and slots 2 and 3 are set, they get indexes 1 and 2.
        /// With no filled slot the result is null, not an empty list.
        /// </summary>
        private List<AgentTypeById> GetAgentList(PortCallAgentDetail portCallAgentDetail)
        {
            if (portCallAgentDetail != null)
            {
                int index = 0;
                var agents = new List<AgentTypeById>();
                if (!string.IsNullOrWhiteSpace(portCallAgentDetail.Agent1Id))
                {
                    agents.Add(new AgentTypeById(++index, portCallAgentDetail.Agent1Id, portCallAgentDetail.Agent1Status));
                }
                if (!string.IsNullOrWhiteSpace(portCallAgentDetail.Agent2Id))
                {
                    agents.Add(new AgentTypeById(++index, portCallAgentDetail.Agent2Id, portCallAgentDetail.Agent2Status));
                }
                if (!string.IsNullOrWhiteSpace(portCallAgentDetail.Agent3Id))
                {
                    agents.Add(new AgentTypeById(++index, portCallAgentDetail.Agent3Id, portCallAgentDetail.Agent3Status));
                }
                return agents != null && agents.Any() ? agents : null;
            }
            else
            {
                return null;
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; later refreshes only change its
            // vessel id.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            // Marks the page busy while the header reloads.
            base.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            base.RemoveIsBusy();
        }

        /// <summary>
        /// Tabs and header are cleaned before being nulled, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (Tabs != null)
            {
                Tabs.Cleanup();
                Tabs = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            _portCallAgentDetail = null;
            base.Cleanup();
        }

        /// <summary>
        /// Exposes the shared record with change notification for bindings.
        /// </summary>
        public PortCallAgentDetail PortCallAgentDetail
        {
            get { return _portCallAgentDetail; }
            set
            {
                _portCallAgentDetail = value;
                RaisePropertyChanged(() => PortCallAgentDetail);
            }
        }
    }
}
