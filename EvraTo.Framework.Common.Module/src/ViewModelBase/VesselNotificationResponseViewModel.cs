/*
 * Wraps a VesselNotificationResponse so its ArrivalDate can be bound, with reads and writes
 * passing straight to Entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class VesselNotificationResponseViewModel : BaseEntityWrapper<VesselNotificationResponse>
	{
        public DateTime ArrivalDate
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.ArrivalDate; }
            set
            {
                // An assignment made while no Entity is attached is dropped silently, with no
                // dirty mark and no notification.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ArrivalDate, value))
                    {
                        this.Entity.ArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ArrivalDate);
                }
            }
        }
    }
}
