/*
 * Wraps a ReactivationDetailRequest entity so a view can bind to its reactivation date. The getter
 * reads through to the entity and gives null when no entity is attached. The setter writes back,
 * marks the wrapper dirty only on an actual change, and raises notification whenever an entity is
 * present.
 */
#region Namespaces

using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for <see cref="ReactivationDetailRequest"/> entity
    /// </summary>
    public partial class ReactivationDetailRequestViewModel : BaseEntityWrapper<ReactivationDetailRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets ReactivationDate value of the entity
        /// </summary>
        public DateTime? ReactivationDate
        {
            get { return Entity?.ReactivationDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReactivationDate, value))
                    {
                        Entity.ReactivationDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so a binding is refreshed after
                    // any assignment.
                    RaisePropertyChanged(() => ReactivationDate);
                }
            }
        }

        #endregion

    }
}
