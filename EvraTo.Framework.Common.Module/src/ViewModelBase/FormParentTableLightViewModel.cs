/*
 * Wraps a FormParentTableLight entity, exposing FormParentId and TableName as properties that read
 * null and ignore writes while no entity is attached. A changed value is stored in the entity and
 * followed by AddConditionalIsDirty, and any write to an attached entity raises the change
 * notification. Equality is decided by FormParentId.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormParentTableLightViewModel : BaseEntityWrapper<FormParentTableLight>
    {
        public string FormParentId
        {
            get { return Entity?.FormParentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormParentId, value))
                    {
                        Entity.FormParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormParentId);
                }
            }
        }

        public string TableName
        {
            get { return Entity?.TableName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        /// <summary>
        /// TableName is ignored here, and two null FormParentId values compare equal.
        /// </summary>
        public bool Equals(FormParentTableLightViewModel vm)
        {
            return object.Equals(vm.FormParentId, FormParentId);
        }
    }
}
