/*
 * Wraps an EformType so its Description and EformTypeId read and write through the base class's
 * Entity. Each setter marks dirty only on a real, case-sensitive text change and raises a
 * notification whenever an entity is attached.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EformTypeViewModel : BaseEntityWrapper<Contracts.DtoClasses.EformType>
    {
        /// <summary>
        /// Returns null when no entity is attached; assignments made then are discarded.
        /// </summary>
        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Stored separately from Description; setting either leaves the other unchanged.
        /// </summary>
        public string EformTypeId
        {
            get
            {
                return Entity?.EformTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EformTypeId, value))
                    {
                        Entity.EformTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EformTypeId);
                }
            }
        }
    }
}
