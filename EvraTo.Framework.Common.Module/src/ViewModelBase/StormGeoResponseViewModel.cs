/*
 * Wraps a StormGeoResponse so that its SuccessMessage and ErrorMessage can be displayed and edited
 * through binding. Both setters write to the entity and call AddConditionalIsDirty only when the
 * text differs, then notify on every assignment while an entity exists. Constructors wrap a given
 * response or create an empty one, with isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting.StormGeo;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class StormGeoResponseViewModel : BaseEntityWrapper<StormGeoResponse>
    {
        public string SuccessMessage
        {
            get { return Entity != null ? Entity.SuccessMessage : null; }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null are different values here, so replacing null with
                    // "" counts as a change.
                    if (!object.Equals(Entity.SuccessMessage, value))
                    {
                        Entity.SuccessMessage = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after the entity holds the new text, so handlers reading ErrorMessage
                    // see the updated value.
                    RaisePropertyChanged(() => SuccessMessage);
                }
            }
        }
        
        public string ErrorMessage
        {
            get { return Entity != null ? Entity.ErrorMessage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ErrorMessage, value))
                    {
                        Entity.ErrorMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }
        
        public StormGeoResponseViewModel(StormGeoResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public StormGeoResponseViewModel(StormGeoResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public StormGeoResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The new response starts with both messages null, and true is passed as the third base
        /// argument.
        /// </summary>
        public StormGeoResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new StormGeoResponse(), context, true, isStartMarkingDirty, true)
        {

        }
        
        public StormGeoResponseViewModel() { }
    }
}
