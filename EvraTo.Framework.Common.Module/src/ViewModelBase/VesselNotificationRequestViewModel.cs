/*
 * Exposes the StartDate and EndDate of a wrapped VesselNotificationRequest as bindable properties.
 * Each getter reads through to Entity. Each setter writes to Entity, marks the wrapper dirty only
 * when the value really changes, and then raises a change notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselNotificationRequestViewModel : BaseEntityWrapper<VesselNotificationRequest>
    {
        public DateTime StartDate
        {
            // With no Entity attached, the getter returns DateTime.MinValue instead of throwing.
            get { return this.Entity == null ? default(DateTime) : this.Entity.StartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the new value was equal, so a binding refreshes
                    // without the wrapper being marked dirty.
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.EndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
    }
}
