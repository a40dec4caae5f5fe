/*
 * Edits and saves vessel configuration settings. The nullable platform-access flag writes through
 * to the wrapped entity. Switching the work-planning menu on also switches on two related
 * work-order options. Saving goes to the vessel service API.
 */
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselConfigurationDetailsViewModel : BaseEntityWrapper<VesselConfigurationDetails>
    {
        /// <summary>
        /// When there is no Entity, the setter does nothing. The dirty flag is added only when the
        /// value really differs, but the change notification is raised on every assignment.
        /// </summary>
        public bool? HasAccessToVPlatform
        {
            get { return Entity?.HasAccessToVPlatform; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAccessToVPlatform, value))
                    {
                        Entity.HasAccessToVPlatform = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasAccessToVPlatform);
                }
            }
        }

        private void OnHasAccessToWorkPlanningMenuChanged()
        {
            // This propagation only runs one way. Turning the menu on sets both related flags to
            // true, while turning it off leaves them as they were.
            if (HasAccessToWorkPlanningMenu)
            {
                PMSWorkOrdersCanUseRiskAssessment = HasAccessToWorkPlanningMenu;
                EnableHseAndSafetyPrecautionsInSWO = HasAccessToWorkPlanningMenu;
            }
        }

        protected override async Task<UpdateResponse<VesselConfigurationDetails>> ExecuteSave(VesselConfigurationDetails entity, CancellationToken token)
        {
            // The entity and the cancellation token are passed straight to the service, and its
            // UpdateResponse is returned unchanged.
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselConfigurationDetails(entity, token);
        }
    }
}
