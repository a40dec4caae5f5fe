/*
 * Wraps a ReplicationRoomFleetList entity so a view can bind to its company, fleet and
 * vessel-count fields. Each property reads through to the entity and returns null or 0 when there
 * is no entity. A setter writes to the entity and marks the wrapper dirty only when the value
 * actually changes, but it raises PropertyChanged whenever an entity is present. The constructor
 * also builds a two-entry live/remaining breakdown of the vessel counts for display.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.DTO.ShipSure;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class ReplicationRoomFleetListViewModel : BaseEntityWrapper<ReplicationRoomFleetList>
    {
        /// <summary>
        /// Backing store for LiveVesselsDetailsForFleet; it stays null when the constructor
        /// receives a null entity.
        /// </summary>
        Dictionary<string, double?> _liveVesselsDetailsForFleet;
        bool _liveVesselArrowFlag;
        bool _totalVesselArrowFlag;


        #region Properties
        public string CompanyID
        {
            // With no entity the getter yields null and the setter below does nothing, so bindings
            // show an empty value.
            get { return Entity != null ? Entity.CompanyID : null; }
            set
            {
                if (Entity != null)
                {
                    // Dirty tracking is skipped for an unchanged value, but the change
                    // notification after this block still fires on every set.
                    if (!object.Equals(Entity.CompanyID, value))
                    {
                        Entity.CompanyID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyID);
                }
            }
        }
        public string FleetId
        {
            get { return Entity != null ? Entity.FleetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public string FleetDesc
        {
            get { return Entity != null ? Entity.FleetDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetDesc, value))
                    {
                        Entity.FleetDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetDesc);
                }
            }
        }
        public int TotalVessels
        {
            // Count getters fall back to 0 rather than null because the entity fields are
            // non-nullable ints.
            get { return Entity != null ? Entity.TotalVessels : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalVessels, value))
                    {
                        Entity.TotalVessels = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalVessels);
                }
            }
        }
        public int LiveVessels
        {
            get { return Entity != null ? Entity.LiveVessels : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LiveVessels, value))
                    {
                        Entity.LiveVessels = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LiveVessels);
                }
            }
        }
        #endregion

        /// <summary>
        /// A null parameter leaves Entity unset, so every property reads null or 0 and the
        /// breakdown dictionary stays null.
        /// </summary>
        public ReplicationRoomFleetListViewModel(ReplicationRoomFleetList parameter) : base()
        {
            if (parameter != null)
            {
                Entity = parameter;

                LiveVesselsDetailsForFleet = new Dictionary<string, double?>();
                // The counts are copied once here, so later sets of LiveVessels or TotalVessels do
                // not update this dictionary.
                LiveVesselsDetailsForFleet.Add(@"Live", parameter.LiveVessels);
                // The "Total" key holds the vessels that are not live, not the full total: 10
                // total and 4 live give Live 4 and Total 6.
                LiveVesselsDetailsForFleet.Add(@"Total", parameter.TotalVessels - parameter.LiveVessels);
            }
        }

        public Dictionary<string, double?> LiveVesselsDetailsForFleet
        {
            get { return _liveVesselsDetailsForFleet; }
            // Replacing the dictionary raises a notification even when the same instance is
            // assigned again.
            set
            {
                _liveVesselsDetailsForFleet = value;
                RaisePropertyChanged(() => LiveVesselsDetailsForFleet);
            }
        }
    }
}
