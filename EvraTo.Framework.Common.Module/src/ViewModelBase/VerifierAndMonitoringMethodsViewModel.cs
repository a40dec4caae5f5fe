/*
 * Wraps a VerifierAndMonitoringMethods record for binding, exposing the vessel id and the nested
 * verifier information through the entity. Setters do nothing without an entity and call
 * AddConditionalIsDirty only on a real change. Once they reach an entity they always call
 * RaisePropertyChanged. The context-only constructor starts from a new record.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VerifierAndMonitoringMethodsViewModel : BaseEntityWrapper<VerifierAndMonitoringMethods>
    {
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public VerifierInformation VerifierDetails
        {
            get
            {
                // This returns the entity's nested object itself. Edits to its members do not pass
                // through this setter, so no AddConditionalIsDirty call or notification follows.
                return Entity != null ? Entity.VerifierDetails : default;
            }
            set
            {
                if (Entity != null)
                {
                    // A different instance counts as a change unless VerifierInformation's Equals
                    // says otherwise.
                    if (!object.Equals(Entity.VerifierDetails, value))
                    {
                        Entity.VerifierDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VerifierDetails);
                }
            }
        }

        public VerifierAndMonitoringMethodsViewModel(VerifierAndMonitoringMethods entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public VerifierAndMonitoringMethodsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new VerifierAndMonitoringMethods(), context, true)
        {
        }
    }
}
