/*
 * Wraps an approve-component-request entity so its component id, request status and comment can be
 * bound and edited. Each property reads through the null-conditional Entity. Its setter does
 * nothing without an entity, writes and calls AddConditionalIsDirty only when the new string
 * differs, and raises a change notification either way. The constructors either wrap a supplied
 * entity or create an empty one, and they run no initialisation hook of their own.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ApproveComponentRequestViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.ApproveComponentRequest>
    {
        #region Entity Properties

        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    // Equals here is object.Equals on the strings, so null and null count as
                    // equal, and a difference in case such as "Open" versus "open" counts as a
                    // change.
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised for every assignment while an entity exists, so bindings refresh even
                    // when the stored value stayed the same.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string RequestStatus
        {
            get => Entity?.RequestStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestStatus, value))
                    {
                        Entity.RequestStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestStatus);
                }
            }
        }

        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        #endregion Entity Properties

        #region Constructors
        public ApproveComponentRequestViewModel(ApproveComponentRequest entity, INavigationContext context) : this(entity, context, true)
        {

        }
        /// <summary>
        /// For a supplied entity the third base argument is false; the entity-less overload below
        /// passes true along with a new ApproveComponentRequest.
        /// </summary>
        public ApproveComponentRequestViewModel(ApproveComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public ApproveComponentRequestViewModel(INavigationContext context) : this(context, true)
        {

        }
        public ApproveComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ApproveComponentRequest(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// This class assigns no entity here, so while Entity is null every getter yields null and
        /// every setter is ignored.
        /// </summary>
        public ApproveComponentRequestViewModel()
        {

        }

        #endregion
    }
}
