using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    /// <summary>
    /// Holds approval counts for technical jobs. Every count is nullable and reads as null when
    /// there is no entity.
    /// </summary>
    public class JobtechnicalApprovalStatResponseViewModel : BaseEntityWrapper<JobtechnicalApprovalStatResponse>
    {
        #region Properties

        public Nullable<int> AwaitingApprovalCount
        {
            get { return Entity != null ? Entity.AwaitingApprovalCount : null; }
            set
            {
                if (Entity == null) return;
                // The changing hook runs before the equality check and can rewrite the value by
                // reference. Whatever it leaves decides whether a change is recorded.
                OnAwaitingApprovalCountChanging(ref value);
                if (!Equals(Entity.AwaitingApprovalCount, value))
                {
                    Entity.AwaitingApprovalCount = value;
                    AddConditionalIsDirty();
                    OnAwaitingApprovalCountChanged();
                }

                // Raised even when the value is unchanged.
                RaisePropertyChanged(() => AwaitingApprovalCount);
            }
        }

        public Nullable<int> ShortlistedCount
        {
            get { return Entity != null ? Entity.ShortlistedCount : null; }
            set
            {
                if (Entity == null) return;
                OnShortlistedCountChanging(ref value);
                if (!Equals(Entity.ShortlistedCount, value))
                {
                    Entity.ShortlistedCount = value;
                    AddConditionalIsDirty();
                    OnShortlistedCountChanged();
                }

                RaisePropertyChanged(() => ShortlistedCount);
            }
        }

        public Nullable<int> PendingLibraryUpdateCount
        {
            get { return Entity != null ? Entity.PendingLibraryUpdateCount : null; }
            set
            {
                if (Entity == null) return;
                OnPendingLibraryUpdateCountChanging(ref value);
                if (!Equals(Entity.PendingLibraryUpdateCount, value))
                {
                    Entity.PendingLibraryUpdateCount = value;
                    AddConditionalIsDirty();
                    OnPendingLibraryUpdateCountChanged();
                }

                RaisePropertyChanged(() => PendingLibraryUpdateCount);
            }
        }
        #endregion

        #region Constructors
        public JobtechnicalApprovalStatResponseViewModel(JobtechnicalApprovalStatResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public JobtechnicalApprovalStatResponseViewModel(JobtechnicalApprovalStatResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public JobtechnicalApprovalStatResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds on a fresh, empty response. OnCreated runs before OnInitialised.
        /// </summary>
        public JobtechnicalApprovalStatResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobtechnicalApprovalStatResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        
        /// <summary>
        /// Leaves Entity unset, so every getter returns null and every setter is ignored.
        /// </summary>
        public JobtechnicalApprovalStatResponseViewModel()
        {
        }
        #endregion

        private void OnInitialised()
        {
        }

        private void OnCreated()
        {
        }

        #region Extensibility Method Definitions

        private void OnPendingLibraryUpdateCountChanging(ref Nullable<int> value)
        {
        }

        private void OnPendingLibraryUpdateCountChanged()
        {
        }

        private void OnShortlistedCountChanging(ref Nullable<int> value)
        {
        }

        private void OnShortlistedCountChanged()
        {
        }

        private void OnAwaitingApprovalCountChanging(ref Nullable<int> value)
        {
        }

        private void OnAwaitingApprovalCountChanged()
        {
        }

        #endregion
    }
}
