/*
 * Exposes a crew member's onboard physical details as bindable properties over an
 * OBPhysicalDetails entity held by the base wrapper. Getters read straight from the entity and
 * yield null while none is set. Setters write through to the entity, mark the wrapper dirty only
 * on a real change, then raise change notification. Persisting goes through the overridden
 * ExecuteSave hook, which calls the onboard crew data service.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.CrewOnBoard;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.ViewModel;

    public class OBPhysicalDetailsViewModel : BaseEntityWrapper<OBPhysicalDetails>
    {
        #region public properties

        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                // With no entity set the assignment is dropped silently and no notification fires,
                // so values bound before an entity arrives are lost.
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public int? HeightCM
        {
            get => Entity?.HeightCM;
            set
            {
                if (Entity != null)
                {
                    // Equal values skip the dirty flag but still notify; setting HeightCM from 180
                    // to 180 fires PropertyChanged yet leaves dirty state untouched.
                    if (!Equals(Entity.HeightCM, value))
                    {
                        Entity.HeightCM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeightCM);
                }
            }
        }
        public int? WeightKG
        {
            get => Entity?.WeightKG;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeightKG, value))
                    {
                        Entity.WeightKG = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightKG);
                }
            }
        }
        public int? Shoesize
        {
            get => Entity?.Shoesize;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Shoesize, value))
                    {
                        Entity.Shoesize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Shoesize);
                }
            }
        }

        public ClothingSize? BoilerSuit
        {
            get => Entity?.BoilerSuit;
            set
            {
                if (Entity != null)
                {
                    // Equals compares the nullable enum values, so reassigning the same
                    // ClothingSize counts as no change.
                    if (!Equals(Entity.BoilerSuit, value))
                    {
                        Entity.BoilerSuit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BoilerSuit);
                }
            }
        }

        #endregion public properties

        protected override async Task<UpdateResponse<OBPhysicalDetails>> ExecuteSave(OBPhysicalDetails entity, CancellationToken token)
        {
            // Awaits the onboard crew service's save of the wrapped entity, passing the
            // cancellation token through.
            await VMService.DataService.VesselOnboardCrewService.SaveCrewPhysicalDetails(Entity, token);
            // No update response is built, so callers of this save hook receive null.
            return await Task.FromResult<UpdateResponse<OBPhysicalDetails>>(null);
        }
    }
}
