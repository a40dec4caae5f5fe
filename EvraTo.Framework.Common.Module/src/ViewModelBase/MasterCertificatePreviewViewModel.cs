/*
 * Wraps a MasterCertificatePreview entity so that its three section numbers, its validity and two
 * flags can be bound and edited through change-notifying properties. Each property reads straight
 * from the wrapped Entity. On set, it writes back to the entity, calls AddConditionalIsDirty only
 * when the value really differs, and then raises change notification. While Entity is null,
 * getters return null and setters drop the value without notifying.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MasterCertificatePreviewViewModel : BaseEntityWrapper<MasterCertificatePreview>
    {
        public int? Section1
        {
            get { return Entity?.Section1; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares the boxed int values,
                    // so setting 3 over 3, or null over null, skips both the write and the dirty
                    // call.
                    if (!object.Equals(Entity.Section1, value))
                    {
                        Entity.Section1 = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views are refreshed on
                    // every assignment made while an entity is wrapped.
                    RaisePropertyChanged(() => Section1);
                }
            }
        }

        public int? Section2
        {
            get { return Entity?.Section2; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Section2, value))
                    {
                        Entity.Section2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Section2);
                }
            }
        }

        public int? Section3
        {
            get { return Entity?.Section3; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Section3, value))
                    {
                        Entity.Section3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Section3);
                }
            }
        }

        /// <summary>
        /// Validity is stored as given: no range or sign is enforced here, so zero or negative
        /// values pass through to the entity.
        /// </summary>
        public int? Validity
        {
            get { return Entity?.Validity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Validity, value))
                    {
                        Entity.Validity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Validity);
                }
            }
        }


        /// <summary>
        /// Nullable flags have three states, so assigning false over null counts as a change,
        /// because object.Equals(null, false) is false.
        /// </summary>
        public bool? IsParent
        {
            get { return Entity?.IsParent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsParent, value))
                    {
                        Entity.IsParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsParent);
                }
            }
        }

        public bool? IsDefault
        {
            get { return Entity?.IsDefault; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }
    }
}
