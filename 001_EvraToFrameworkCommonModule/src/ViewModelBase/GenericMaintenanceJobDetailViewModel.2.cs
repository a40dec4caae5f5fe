using System;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GenericMaintenanceJobDetailViewModel : BaseEntityWrapper<GenericMaintenanceJobDetail>
    {
        public string JobId
        {
            get
            {
                return (Entity != null ? Entity.JobId : default(string));
            }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // Comparison is ordinal and null-safe, so assigning null over null, or an
                    // identical string, leaves the record clean.
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every set while an entity exists, even when the value did not
                    // change; only the dirty mark waits for a real change.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get
            {
                return (Entity != null ? Entity.JobName : default(string));
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel(GenericMaintenanceJobDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public GenericMaintenanceJobDetailViewModel(GenericMaintenanceJobDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public GenericMaintenanceJobDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Starts from a new empty entity and passes true where the entity overload passes false.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new GenericMaintenanceJobDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        public GenericMaintenanceJobDetailViewModel()
        {
        }
    }
}
