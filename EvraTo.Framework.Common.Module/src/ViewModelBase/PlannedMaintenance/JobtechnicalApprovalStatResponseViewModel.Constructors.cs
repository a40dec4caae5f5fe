/*
 * Wraps a JobtechnicalApprovalStatResponse entity in a BaseEntityWrapper view model, and this part
 * of the class holds its constructors and empty lifecycle and change hooks. A constructor either
 * wraps a given entity or creates a new one. On the create path OnCreated runs before
 * OnInitialised, and the wrap path runs only OnInitialised.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class JobtechnicalApprovalStatResponseViewModel : BaseEntityWrapper<JobtechnicalApprovalStatResponse>
    {

        #region Properties
        #endregion

        #region Constructors
        public JobtechnicalApprovalStatResponseViewModel(JobtechnicalApprovalStatResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true on the path
        /// that creates a fresh entity; it is the only base argument that differs between the two
        /// paths.
        /// </summary>
        public JobtechnicalApprovalStatResponseViewModel(JobtechnicalApprovalStatResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public JobtechnicalApprovalStatResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own empty entity, so OnCreated runs once before OnInitialised.
        /// </summary>
        public JobtechnicalApprovalStatResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobtechnicalApprovalStatResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        
        /// <summary>
        /// Runs the base parameterless constructor, calls neither hook and supplies no entity from
        /// this class.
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

        /// <summary>
        /// The Changing hooks receive the incoming value by ref, so a body could replace it; all
        /// bodies are empty here.
        /// </summary>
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
