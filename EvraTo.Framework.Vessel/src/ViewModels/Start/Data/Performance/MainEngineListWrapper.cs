/*
 * Wraps one engine detail response as a list item, deriving an identifier and a "name - location"
 * description from it once at construction. Properties notify changes through the base Set helper,
 * and Cleanup releases the entity before base cleanup.
 */
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance
{
    public class MainEngineListWrapper : BaseViewModel
    {
        VesselEngineDetailResponse _entity;
        public VesselEngineDetailResponse Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }

        /// <summary>
        /// Starts empty so Description is a non-null string even when the entity is null.
        /// </summary>
        private string _description = "";
        private string _identifier;

        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); } 
        }

        public MainEngineListWrapper(VesselEngineDetailResponse entity)
        {
            Entity = entity;
            // Runs only here, so assigning Entity later leaves Identifier and Description
            // unchanged.
            SetDiscriptionAndIdentifier();

        }


        private void SetDiscriptionAndIdentifier()
        {
            if (Entity != null)
            {
                Identifier = Entity.VesselParticularId;
                // For example, name "ME1" and location "Aft" give "ME1 - Aft".
                Description = Entity.VesselParticularName + " - " + _entity.Location;
            }
        }
        public override void Cleanup()
        {
            if (Entity != null)
            {
                Entity = null;
            }
            base.Cleanup();
        }
    }
}
