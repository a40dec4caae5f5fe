/*
 * Exposes the four string fields of a FormGroupTableLight entity as editable properties, each
 * reading through the wrapper's Entity and yielding null while none is attached. Setters write
 * straight into the entity, so the entity holds the edited state. A real change calls
 * AddConditionalIsDirty, and any write to an attached entity raises that property's change
 * notification. Identity between two wrappers is decided by GroupTableId.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormGroupTableLightViewModel : BaseEntityWrapper<FormGroupTableLight>
    {
        public string DescriptorColumnName
        {
            get { return Entity?.DescriptorColumnName; }
            set
            {
                // With no entity the value is discarded and no notification is raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DescriptorColumnName, value))
                    {
                        Entity.DescriptorColumnName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DescriptorColumnName);
                }
            }
        }

        public string DisplayName
        {
            get { return Entity?.DisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisplayName, value))
                    {
                        Entity.DisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayName);
                }
            }
        }

        public string GroupTableId
        {
            get { return Entity?.GroupTableId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two null ids as equal, so writing null over null
                    // records no change.
                    if (!object.Equals(Entity.GroupTableId, value))
                    {
                        Entity.GroupTableId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupTableId);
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
        /// Compares only GroupTableId, so fields such as TableName may differ and the wrappers
        /// still match.
        /// </summary>
        public bool Equals(FormGroupTableLightViewModel vm)
        {
            return object.Equals(vm.GroupTableId, GroupTableId);
        }
    }
}
