namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.CommandWpf;
    using System;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps a notification request record. Each setter writes through to the record and marks it
    /// dirty only when the value really changes.
    /// </summary>
    public class VesselNotificationRequestViewModel : BaseEntityWrapper<VesselNotificationRequest>
    {
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                // While no record is wrapped, the assignment is dropped and no change notice is
                // raised.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    // This is raised even when the value was equal, so bindings refresh without
                    // the record being marked dirty.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public DateTime StartDate
        {
            get
            {
                // The property is not nullable, so with no record wrapped it reads as
                // DateTime.MinValue rather than null.
                return this.Entity?.StartDate ?? default(DateTime);
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs just in Kind
                    // leaves the stored date as it was and the record clean.
                    if (!Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }
        public DateTime EndDate
        {
            get
            {
                return this.Entity?.EndDate ?? default(DateTime);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        public VesselNotificationRequestViewModel(VesselNotificationRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselNotificationRequestViewModel(VesselNotificationRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselNotificationRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// This creates a fresh record. The third base argument is true here and false when an
        /// existing record is passed in.
        /// </summary>
        public VesselNotificationRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselNotificationRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesselNotificationRequestViewModel()
        { }

    }
}
