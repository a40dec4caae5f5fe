/*
 * Wraps an environment category request, exposing its nullable discharge method as a bindable
 * property. It reads null without an entity and, on an existing entity, writes and flags dirtiness
 * only on change before notifying.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class EnvironmentCategoryRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentCategoryRequest>
   {
        #region Entity properties mapping
        public DischargeMethod? DischargeMethod
        {
            get
            {
                return Entity !=null ? Entity.DischargeMethod : default(DischargeMethod?);
            }
           set
           {
                if (Entity != null)
                {
                    // Null and a set method differ, so clearing the method is a change.
                    if (!Object.Equals(Entity.DischargeMethod, value))
                        {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeMethod);
                }
            }

        }

        #endregion


   }
}
