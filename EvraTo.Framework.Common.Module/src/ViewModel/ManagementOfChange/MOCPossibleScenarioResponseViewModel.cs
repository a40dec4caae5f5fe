/*
 * Wraps a MOCPossibleScenarioResponse entity, created empty in the constructor, so that it can be
 * bound. Two string properties write through to the entity. Partial hooks may adjust the value
 * first, dirty marking and the changed hook run only when the value really differs, and change
 * notification is raised on every set while an entity exists. The remaining properties are
 * read-only, and each turns one role list of the entity into a single comma-separated text.
 */
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class MOCPossibleScenarioResponseViewModel : BaseEntityWrapper<MOCPossibleScenarioResponse>
    {
        #region Properties

        public string WfdId
        {
            get => Entity?.WfdId;
            set
            {
                // Without an entity the setter does nothing, not even raise a notification.
                if (Entity != null)
                {
                    // The hook gets the value by reference, so an implementation can replace it
                    // before the comparison.
                    OnWfdIdChanging(ref value);

                    if (!Equals(Entity.WfdId, value))
                    {
                        Entity.WfdId = value;
                        // Runs only on a real change, so setting the same value again leaves the
                        // dirty state as it was.
                        AddConditionalIsDirty();
                        OnWfdIdChanged();
                    }

                    // Raised even when the value is unchanged.
                    RaisePropertyChanged(() => WfdId);
                }
            }
        }

        public string WorkflowName
        {
            get => Entity?.WorkflowName;
            set
            {
                if (Entity != null)
                {
                    OnWorkflowNameChanging(ref value);

                    if (!Equals(Entity.WorkflowName, value))
                    {
                        Entity.WorkflowName = value;
                        AddConditionalIsDirty();
                        OnWorkflowNameChanged();
                    }

                    RaisePropertyChanged(() => WorkflowName);
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from the current list; these properties raise no notification
        /// of their own.
        /// </summary>
        public string RequestForChangeListRoleNames => GetRoleNames(Entity.RequestForChangeList);
        public string ApprovalPendingListRoleNames => GetRoleNames(Entity.ApprovalPendingList);
        public string FinalApprovalPendingListRoleNames => GetRoleNames(Entity.FinalApprovalPendingList);
        public string OfficeApprovalPendingListRoleNames => GetRoleNames(Entity.OfficeApprovalPendingList);
        public string ChangeApprovedListRoleNames => GetRoleNames(Entity.ChangeApprovedList);
        public string FinalChangeApprovedListRoleNames => GetRoleNames(Entity.FinalChangeApprovedList);
        public string ClosedListRoleNames => GetRoleNames(Entity.ClosedList);
        public string CancelledListRoleNames => GetRoleNames(Entity.CancelledList);
        public string ChangeImplementedListRoleNames => GetRoleNames(Entity.ChangeImplementedList);

        #endregion Properties
        #region Constructors

        /// <summary>
        /// Starts from a new empty entity and forwards isStartMarkingDirty to the base; the
        /// OnCreated hook runs before OnInitialised.
        /// </summary>
        public MOCPossibleScenarioResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MOCPossibleScenarioResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors
        #region Private Methods

        /// <summary>
        /// Example: roles "Master" and "Chief Engineer" give "Master, Chief Engineer"; a null or
        /// empty list gives "N/A".
        /// </summary>
        string GetRoleNames(System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.Common.WorkFlowDetailResponse> roleList)
        {
            if (roleList != null && roleList.Any())
            {
                var roleNames = string.Join(", ", roleList.Select(x => x.RoleName).ToList());
                return roleNames;
            }
            return "N/A";
        }
        #endregion
        /// <summary>
        /// If no other part of the class implements these hooks, calls to them have no effect.
        /// </summary>
        partial void OnWfdIdChanging(ref string value);
        partial void OnWfdIdChanged();
        partial void OnWorkflowNameChanging(ref string value);
        partial void OnWorkflowNameChanged();
    }
}
