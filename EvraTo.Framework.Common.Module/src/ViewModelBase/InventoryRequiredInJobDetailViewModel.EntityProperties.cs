/*
 * Exposes a job name and a required quantity from a wrapped InventoryRequiredInJobDetail entity
 * for binding, writing each change straight into the entity. Setters call AddConditionalIsDirty
 * only on a real change and notify on each write while an entity exists. The constructors wrap
 * either a given entity or a newly created one.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryRequiredInJobDetailViewModel : BaseEntityWrapper<InventoryRequiredInJobDetail>
    {
        #region properties

        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public int QuantityRequired
        {
            // Falls back to 0 when no entity is wrapped, so a view cannot tell a missing entity
            // from a zero quantity.
            get => Entity?.QuantityRequired ?? default;
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares their values: writing 5 over 5 skips the
                    // dirty call but still raises the notification below.
                    if (!Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => QuantityRequired);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public InventoryRequiredInJobDetailViewModel(InventoryRequiredInJobDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public InventoryRequiredInJobDetailViewModel(InventoryRequiredInJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public InventoryRequiredInJobDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Wraps a newly created entity and passes true as the third base argument, where the
        /// entity-taking overloads pass false.
        /// </summary>
        public InventoryRequiredInJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InventoryRequiredInJobDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        public InventoryRequiredInJobDetailViewModel()
        {
        }

        #endregion
    }
}
