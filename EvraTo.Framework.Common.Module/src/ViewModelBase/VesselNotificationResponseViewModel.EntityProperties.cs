/*
 * Exposes the response entity's Port and Location to bindings. Each getter yields null when no
 * entity is wrapped, and each setter writes through only when one is. A write that changes a value
 * calls AddConditionalIsDirty before notifying. A write of an equal value skips the store and the
 * dirty mark but still raises PropertyChanged. Constructors given an entity pass false as the
 * base's third argument, while those that build a new VesselNotificationResponse pass true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.CommandWpf;
    using System;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class VesselNotificationResponseViewModel : BaseEntityWrapper<VesselNotificationResponse>
    {
        public string Port
        {
            get
            {
                return this.Entity?.Port;
            }
            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised, so a bound field does not reflect the typed value.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Port, value))
                    {
                        this.Entity.Port = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Port);
                }
            }
        }
        public string Location
        {
            get
            {
                return this.Entity?.Location;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Location, value))
                    {
                        this.Entity.Location = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Location);
                }
            }
        }

        public VesselNotificationResponseViewModel(VesselNotificationResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselNotificationResponseViewModel(VesselNotificationResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, as the entity-taking overload also does.
        /// </summary>
        public VesselNotificationResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselNotificationResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselNotificationResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesselNotificationResponseViewModel()
        { }

    }
}
