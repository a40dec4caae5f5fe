/*
 * Exposes the vessel and component identifiers of an ODSEquipmentWorkOrderRequest as two bindable
 * string properties that read from and write through to the wrapped Entity. While no entity is
 * wrapped, they return null and ignore assignments.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ODSEquipmentWorkOrderRequestViewModel : BaseEntityWrapper<ODSEquipmentWorkOrderRequest>
    {

        public string VesselId 
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // A case-sensitive value comparison decides whether the new identifier is
                    // stored and AddConditionalIsDirty called. The notification after it fires
                    // either way.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string ComponentId 
        {
            get { return this.Entity != null ? this.Entity.ComponentId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

    }
}
