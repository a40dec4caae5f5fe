/*
 * Wraps a group service detail object held in Entity, reading and writing each property straight
 * through to it. Reads return null or false while no entity is attached, and writes are ignored
 * then. Only a value that differs under Object.Equals is written and passed to
 * AddConditionalIsDirty, while the notification fires on every set made with an entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetOptionGroupServiceDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetOptionGroupServiceDetail>
    {
        /// <summary>
        /// ManagementServiceId and ManagementService are separate fields; changing the id does not
        /// refresh the name.
        /// </summary>
        public string ManagementServiceId
        {
            get
            {
                return Entity != null ? Entity.ManagementServiceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementServiceId, value))
                    {
                        Entity.ManagementServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementServiceId);
                }
            }
        }

        public string ManagementService
        {
            get
            {
                return Entity != null ? Entity.ManagementService : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementService, value))
                    {
                        Entity.ManagementService = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementService);
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                // With no entity this reads as false, the same as an unselected item.
                return Entity != null ? Entity.IsSelected : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting the current value again leaves Entity and AddConditionalIsDirty
                    // alone but still notifies.
                    if (!Object.Equals(Entity.IsSelected, value))
                    {
                        Entity.IsSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Stored independently of IsSelected; toggling the selection neither sets nor clears this
        /// id.
        /// </summary>
        public string GroupServicesIncludedId
        {
            get
            {
                return Entity != null ? Entity.GroupServicesIncludedId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupServicesIncludedId, value))
                    {
                        Entity.GroupServicesIncludedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupServicesIncludedId);
                }
            }
        }
    }
}
