/*
 * Exposes the three nullable approval counts of a statistics response for binding, each passed
 * through to the entity.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class JobtechnicalApprovalStatResponseViewModel : BaseEntityWrapper<JobtechnicalApprovalStatResponse>
    {
        /// <summary>
        /// With no entity, the getter returns null and the setter does nothing. The changing hook
        /// may adjust the value through ref. The entity is marked dirty and the changed hook runs
        /// only when the value differs, while the notification is always raised.
        /// </summary>
        public int? AwaitingApprovalCount
        {
            get { return Entity == null ? default(int?) : Entity.AwaitingApprovalCount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnAwaitingApprovalCountChanging(ref value);
                // object.Equals treats null and null as equal, but 0 and null as different, so
                // moving from null to 0 counts as a change.
                if (!object.Equals(Entity.AwaitingApprovalCount, value))
                {
                    Entity.AwaitingApprovalCount = value;
                    AddConditionalIsDirty();
                    OnAwaitingApprovalCountChanged();
                }
                RaisePropertyChanged(() => AwaitingApprovalCount);
            }
        }

        /// <summary>
        /// Same pass-through pattern as AwaitingApprovalCount.
        /// </summary>
        public int? ShortlistedCount
        {
            get { return Entity == null ? default(int?) : Entity.ShortlistedCount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnShortlistedCountChanging(ref value);
                if (!object.Equals(Entity.ShortlistedCount, value))
                {
                    Entity.ShortlistedCount = value;
                    AddConditionalIsDirty();
                    OnShortlistedCountChanged();
                }
                RaisePropertyChanged(() => ShortlistedCount);
            }
        }

        /// <summary>
        /// Same pass-through pattern as AwaitingApprovalCount.
        /// </summary>
        public int? PendingLibraryUpdateCount
        {
            get { return Entity == null ? default(int?) : Entity.PendingLibraryUpdateCount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPendingLibraryUpdateCountChanging(ref value);
                if (!object.Equals(Entity.PendingLibraryUpdateCount, value))
                {
                    Entity.PendingLibraryUpdateCount = value;
                    AddConditionalIsDirty();
                    OnPendingLibraryUpdateCountChanged();
                }
                RaisePropertyChanged(() => PendingLibraryUpdateCount);
            }
        }
    }
}
