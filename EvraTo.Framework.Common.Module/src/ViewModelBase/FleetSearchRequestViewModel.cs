/*
 * Makes a fleet search request's name, active filter and fleet type bindable over the wrapped
 * Entity. Reads give default values when no entity is attached, and writes reach only an existing
 * entity, flagging dirtiness on a real change and then notifying.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class FleetSearchRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Security.FleetSearchRequest>
   {
        #region Entity properties mapping
        public string FleetName
        {
            get
            {
                return Entity !=null ? Entity.FleetName : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetName, value))
                        {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }

        }

        public bool? IsActive
        {
            get
            {
                // Three states: true, false and null; with no entity it also reads null, so null
                // may mean either no entity or no active filter set.
                return Entity !=null ? Entity.IsActive : default(bool?);
            }
           set
           {
                if (Entity != null)
                {
                    // Null and false are different values, so switching from null to false is a
                    // change and is written.
                    if (!Object.Equals(Entity.IsActive, value))
                        {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }

        }

        public FleetType FleetType
        {
            get
            {
                // With no entity this is the FleetType whose underlying value is zero.
                return Entity !=null ? Entity.FleetType : default(FleetType);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetType, value))
                        {
                        Entity.FleetType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetType);
                }
            }

        }

        #endregion


   }
}
