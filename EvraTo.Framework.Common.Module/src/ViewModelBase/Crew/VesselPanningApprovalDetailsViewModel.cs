/*
 * Wraps a VesselPanningApprovalDetails entity so its approval team, approval type, planning pool
 * approval id and cancelled flag can be bound and edited. Each property reads straight from the
 * wrapped entity and writes back into it. Without an entity, reads give null or false and writes
 * are dropped. A changed value is stored and AddConditionalIsDirty is called, and a change
 * notification is then raised even when the value was equal. The constructors hand the base
 * wrapper either a supplied entity or a new one.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public class VesselPanningApprovalDetailsViewModel : BaseEntityWrapper<VesselPanningApprovalDetails>
    {
        #region Properties
        public string ApprovalTeamId
        {
            get { return Entity?.ApprovalTeamId; }
            // Returning early on a null entity also skips the notification. object.Equals compares
            // strings by value and treats null as equal to null, so assigning the same text again
            // leaves the dirty state alone.
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.ApprovalTeamId, value) == false)
                {
                    Entity.ApprovalTeamId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => ApprovalTeamId);
            }
        }

        public string ApprovalTypeId
        {
            get { return Entity?.ApprovalTypeId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.ApprovalTypeId, value) == false)
                {
                    Entity.ApprovalTypeId = value;
                    AddConditionalIsDirty();

                }
                RaisePropertyChanged<string>(() => ApprovalTypeId);
            }
        }

        public string PlanningPoolVesselApprovalsId
        {
            get { return Entity?.PlanningPoolVesselApprovalsId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.PlanningPoolVesselApprovalsId, value) == false)
                {
                    Entity.PlanningPoolVesselApprovalsId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => PlanningPoolVesselApprovalsId);
            }
        }

        public bool IsCancelled
        {
            // With no entity the flag reads as false rather than throwing.
            get { return Entity != null && Entity.IsCancelled; }
            set
            {
                if (Entity == null) return;
                if (Entity.IsCancelled.Equals(value) == false)
                {
                    Entity.IsCancelled = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<bool>(() => IsCancelled);
            }
        }

        #endregion
        #region Constructors / Destructor

        /// <summary>
        /// The third base argument is false here because the caller supplies the entity. The next
        /// constructor passes true because it creates a new, empty entity.
        /// </summary>
        public VesselPanningApprovalDetailsViewModel(VesselPanningApprovalDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public VesselPanningApprovalDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselPanningApprovalDetails(), context, true, isStartMarkingDirty)
        {
        }

        public VesselPanningApprovalDetailsViewModel(VesselPanningApprovalDetails vesselPanningApprovalDetails, INavigationContext context)
        {
            
        }

        public VesselPanningApprovalDetailsViewModel()
        {
        }
        #endregion
    }
}
