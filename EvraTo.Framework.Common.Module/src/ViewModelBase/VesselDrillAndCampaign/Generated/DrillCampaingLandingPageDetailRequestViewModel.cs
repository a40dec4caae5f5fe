/*
 * Wraps a DrillCampaingLandingPageDetailRequest so a view can bind to its VesId, CategoryId and
 * StatusId. Each property reads and writes the wrapped Entity. A write that changes the stored
 * value calls AddConditionalIsDirty, and any write made while an entity exists raises a change
 * notification.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VesselDrillAndCampaign.Generated
{
    public class DrillCampaingLandingPageDetailRequestViewModel : BaseEntityWrapper<DrillCampaingLandingPageDetailRequest>
    {
        public string VesId
        {
            // Reads give null instead of throwing when no entity is wrapped.
            get => (Entity != null) ? Entity.VesId : null;
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // Equal values skip the dirty call: assigning "A" over "A" leaves the dirty
                    // state alone but still notifies the view below.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string CategoryId
        {
            get => (Entity != null) ? Entity.CategoryId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string StatusId
        {
            get => (Entity != null) ? Entity.StatusId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }


        public DrillCampaingLandingPageDetailRequestViewModel(DrillCampaingLandingPageDetailRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, while the context-only
        /// overload passes true with a newly built request.
        /// </summary>
        public DrillCampaingLandingPageDetailRequestViewModel(DrillCampaingLandingPageDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public DrillCampaingLandingPageDetailRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        public DrillCampaingLandingPageDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DrillCampaingLandingPageDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context to the base class.
        /// </summary>
        public DrillCampaingLandingPageDetailRequestViewModel()
        {
        }
    }
}
