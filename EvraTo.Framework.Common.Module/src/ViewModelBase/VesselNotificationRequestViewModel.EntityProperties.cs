/*
 * Adapts a request entity for data binding. VesselId reads and writes straight through to the
 * wrapped entity. Every constructor path ends in the base wrapper, with an entity either supplied
 * by the caller or newly created. A change in value marks the wrapper dirty through
 * AddConditionalIsDirty, while change notification fires on every set made with an entity present.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.CommandWpf;
    using System;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class VesselNotificationRequestViewModel : BaseEntityWrapper<VesselNotificationRequest>
    {
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Static Equals treats null and an empty string as different, so setting a
                    // null id to "" still counts as a change and marks the wrapper dirty.
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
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

        public VesselNotificationRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselNotificationRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesselNotificationRequestViewModel()
        { }

    }
}
