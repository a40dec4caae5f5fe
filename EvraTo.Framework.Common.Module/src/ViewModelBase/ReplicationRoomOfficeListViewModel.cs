/*
 * Exposes the company ID and name of a ReplicationRoomOfficeList entity for binding. A setter
 * writes to the entity and marks the wrapper dirty only on a real change, raises PropertyChanged
 * on every set, and does nothing when no entity is present.
 */
using System;
using EvraTo.DataServices.Shared.DTO.ShipSure;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class ReplicationRoomOfficeListViewModel : BaseEntityWrapper<ReplicationRoomOfficeList>
	{        
        #region Properties
        public string CompanyID
        {
            // Both getters return null while no entity is wrapped.
            get { return Entity != null ? Entity.CompanyID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyID, value))
                    {
                        Entity.CompanyID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyID);
                }
            }
        }
        public string CompanyName
        {
            get { return Entity != null ? Entity.CompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        #endregion
    }
}
