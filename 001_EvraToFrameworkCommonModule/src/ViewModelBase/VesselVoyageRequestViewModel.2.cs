using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselVoyageRequestViewModel : BaseEntityWrapper<VesselVoyageRequest>
    {
        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.VesselId, value)))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change. Writes made while Entity is null
                    // are dropped without any notification.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public System.DateTime SelectedDate
        {
            // Without an entity this reads DateTime.MinValue rather than null.
            get { return Entity != null ? Entity.SelectedDate : default(System.DateTime); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on a boxed DateTime compares ticks only, so a value that
                    // differs only in Kind counts as unchanged and leaves the dirty state alone.
                    if (!(object.Equals(Entity.SelectedDate, value)))
                    {
                        Entity.SelectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SelectedDate);
                }
            }
        }

        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public VesselVoyageRequestViewModel(VesselVoyageRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselVoyageRequestViewModel(VesselVoyageRequest entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselVoyageRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        } 

        /// <summary>
        /// Creates a fresh entity and passes true where the wrapping constructors pass false.
        /// </summary>
        public VesselVoyageRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselVoyageRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesselVoyageRequestViewModel()
        {
        }
    }
}
