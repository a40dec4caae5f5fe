/*
 * Exposes the created time, file size and two flags of a technical document detail (the wrapped
 * Entity) as nullable bindable properties. Each getter returns null when no entity is wrapped.
 * Each setter writes only to an existing entity, calls AddConditionalIsDirty just when the new
 * value differs by object.Equals, and raises the change notice afterwards either way.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class TechnicalDocumentEntityDetailViewModel : BaseEntityWrapper<TechnicalDocumentEntityDetail>
    {
        public DateTime? CreatedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.CreatedOn; }
            set
            {
                // Assignments while Entity is null are ignored entirely and raise no notice.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public int? FileSize
        {
            get { return Entity == null ? default(int?) : Entity.FileSize; }
            set
            {
                if (Entity != null)
                {
                    // Comparing boxed nullables means null over null, or 1024 replacing 1024,
                    // counts as no change.
                    if (!object.Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileSize);
                }
            }
        }

        /// <summary>
        /// These bool? flags keep three states: false over null is a change that calls
        /// AddConditionalIsDirty, while null over null is not.
        /// </summary>
        public bool? ReplicateToVessel
        {
            get { return Entity == null ? default(bool?) : Entity.ReplicateToVessel; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReplicateToVessel, value))
                    {
                        Entity.ReplicateToVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicateToVessel);
                }
            }
        }

        public bool? DatRequiredToSync
        {
            get { return Entity == null ? default(bool?) : Entity.DatRequiredToSync; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatRequiredToSync, value))
                    {
                        Entity.DatRequiredToSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatRequiredToSync);
                }
            }
        }
    }    
}
