/*
 * Saves a sea passage detail through the vessel core API after putting a fixed description on its
 * position record. The static helper does nothing when the entity or its position record is null.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeaPassageDetailViewModel : BaseEntityWrapper<SeaPassageDetail>
    {
        protected override System.Threading.Tasks.Task<UpdateResponse<SeaPassageDetail>> ExecuteSave(SeaPassageDetail entity, System.Threading.CancellationToken token)
        {
            // The description is set before the API call so that it is part of the entity that
            // gets saved.
            UpdatePosDesc(entity);
            return VMService.DataService.VesselServiceCoreAPI.SaveFaopDetail(entity, true, token);
        }

        public static void UpdatePosDesc(SeaPassageDetail entity)
        {
            if (entity != null && entity.PosSeaPassageEntity != null)
                entity.PosSeaPassageEntity.Description = "F.A.O.P.";
        }
    }
}
