/*
 * Wraps a FormCategoryLight entity so its three string values can be read and edited through the
 * base wrapper's Entity. Reads return null and writes are dropped while no entity is attached. A
 * write that changes the stored value calls AddConditionalIsDirty, and any write to an attached
 * entity raises a change notification. Equality goes by FormCategoryId alone.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormCategoryLightViewModel : BaseEntityWrapper<FormCategoryLight>
    {
        public string CategoryName
        {
            get { return Entity?.CategoryName; }
            set
            {
                if (Entity != null)
                {
                    // Setting "Sales" over "Sales" skips AddConditionalIsDirty but still reaches
                    // RaisePropertyChanged below.
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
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

        public string FormCategoryId
        {
            get { return Entity?.FormCategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormCategoryId, value))
                    {
                        Entity.FormCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormCategoryId);
                }
            }
        }

        /// <summary>
        /// Returns false for a null argument. When both ids are null, as with two wrappers lacking
        /// entities, object.Equals yields true.
        /// </summary>
        public bool Equals(FormCategoryLightViewModel vm)
        {
            return !object.ReferenceEquals(vm, null) && object.Equals(vm.FormCategoryId, FormCategoryId);
        }
    }
}
