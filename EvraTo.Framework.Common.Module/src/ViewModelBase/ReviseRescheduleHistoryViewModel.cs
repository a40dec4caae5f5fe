/*
 * Wraps a reschedule revision history entry so its update timestamp can be bound, using the
 * change-only dirty marking and unconditional notification of the other entity wrappers.
 */
#region Namespaces

using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for <see cref="ReviseRescheduleHistory"/> entity
    /// </summary>
    public partial class ReviseRescheduleHistoryViewModel : BaseEntityWrapper<ReviseRescheduleHistory>
    {
        #region Properties


        /// <summary>
        /// Gets or sets UpdatedDate value of the entity
        /// </summary>
        public DateTime UpdatedDate
        {
            // The property is non-nullable, so with no entity attached the getter yields
            // default(DateTime), which is DateTime.MinValue, rather than null.
            get { return Entity?.UpdatedDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        #endregion
    }
}
