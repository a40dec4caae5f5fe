/*
 * Wraps a VesselPosition for display, passing its fields through as read-only properties, and
 * loads that position's vessel agents on demand. Setting ShowAgents to true starts an async fetch
 * keyed by VesselId and PositionId, and the returned agents are wrapped into VesselAgents. Setting
 * it to false, or a later fetch that returns, cleans up and drops the current agent view models.
 * Before each fetch the current cancellation token is released and a new one is created for the
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class PositionListViewModel : BaseWrapper<VesselPosition>
    {
        public PositionListViewModel(VesselPosition entity)
            : base(entity)
        {
        }

        /// <summary>
        /// Null until agents are first loaded, and set back to null by CleanupAgents.
        /// </summary>
        SpecialisedObservableCollection<VesselAgentViewModel>     _vesselAgentEntity;
        bool                                                      _showAgents;
        
        public string                                            CountryName                 { get { return Entity.CountryName; } }
        public string                                            CountryCode                 { get { return Entity.CountryCode; } }
        public string                                            Activity                    { get { return Entity.Activity; } }
        public string                                            PortCode                    { get { return Entity.PortCode; } }
        /// <summary>
        /// Falls back to the time of the read when the entity has no arrival date, so this property
        /// is never null despite its nullable type.
        /// </summary>
        public DateTime?                                           DateOfArrival               { get { return Entity.DateOfArrival ?? DateTime.Now; } }
        public DateTime?                                           DateOfDeparture             { get { return Entity.DateOfDeparture; } }
        public string                                            FromPort                    { get { return Entity.FromPort; } }
        public string                                            LocationBerth               { get { return Entity.LocationBerth; } }
        public string                                            PositionId                  { get { return Entity.PosId; } }
        public string                                            Status                      { get { return Entity.Status; } }
        public string                                            ToPort                      { get { return Entity.ToPort; } }
        public string                                            VesselId                    { get { return Entity.VesId; } }
    
    
        public SpecialisedObservableCollection<VesselAgentViewModel>   VesselAgents            
        { 
            get { return _vesselAgentEntity; }
            set
            {
                Set(() => VesselAgents, ref _vesselAgentEntity, value);
            }
        }

        public bool ShowAgents
        {
            get { return _showAgents; }
            set
            {
                // The agent load or cleanup runs only when Set returns true.
                if(Set(() => ShowAgents, ref _showAgents, value))
                    OnShowAgentsChanged();
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and every exception from the service
        /// call is caught here rather than passed on.
        /// </summary>
        async void OnShowAgentsChanged()
        {
            if(ShowAgents)
            {
                // This is paired with the RemoveIsBusy call after the catch blocks.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                try
                {
                    List<VesselAgent> items = await VMService.DataService.VesselServiceCoreAPI.GetVesselAgentsByPositionList(new GetVesselAgentsByPositionListRequest() { VesselId = VesselId, VesselPositionId = PositionId }, cancelToken);
                    
                    // The old agents are cleaned up only after the new list arrives, so they stay
                    // bound while the call is pending.
                    CleanupAgents();
                    // This skips building the list if Entity is null by the time the call returns.
                    if (Entity != null)
                    {
                        // If the service returned null, Select throws here, the general catch
                        // swallows it, and VesselAgents stays null.
                        VesselAgents = new SpecialisedObservableCollection<VesselAgentViewModel>(items.Select(x => new VesselAgentViewModel(x)));
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                // Reached after success, cancellation or a failed call, so busy is always cleared.
                RemoveIsBusy();
            }
            else
            {
                // Hiding drops the loaded agents, so showing them again fetches a fresh list.
                CleanupAgents();
            }
        }

        /// <summary>
        /// Each item is cleaned up, then the collection itself, then the property is nulled through
        /// Set. A null collection is skipped, so repeated calls do nothing.
        /// </summary>
        void CleanupAgents()
        {
            if(VesselAgents != null)
            {
                VesselAgents.CleanupItems();
                VesselAgents.Cleanup();
                VesselAgents = null;
            }
        }
    }
}
