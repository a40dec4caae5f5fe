/*
 * Holds an approve-job-request entity and exposes its job id, request status and comment for
 * binding. Getters pass through the null-conditional Entity and return null when it is absent.
 * Setters act only when an entity exists: they store the value and call AddConditionalIsDirty on a
 * real change, then raise a notification in every case. The four constructors funnel into two base
 * calls, one for a given entity and one for a newly created ApproveJobRequest.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ApproveJobRequestViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.ApproveJobRequest>
    {
        #region Entity Properties

        public string JobId
        {
            get => Entity?.JobId;
            set
            {
                if (Entity != null)
                {
                    // Setting JobId to "J1" twice stores the value and marks dirty only the first
                    // time, but both assignments raise the notification.
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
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
        /// <summary>
        /// Defaults isStartMarkingDirty to true before handing off to the three-argument overload.
        /// </summary>
        public ApproveJobRequestViewModel(ApproveJobRequest entity, INavigationContext context) : this(entity, context, true)
        {

        }
        public ApproveJobRequestViewModel(ApproveJobRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public ApproveJobRequestViewModel(INavigationContext context) : this(context, true)
        {

        }
        /// <summary>
        /// Builds a new ApproveJobRequest so the wrapper has an entity from the start; this
        /// overload passes true as the third base argument, while the supplied-entity overload
        /// passes false.
        /// </summary>
        public ApproveJobRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ApproveJobRequest(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Passes nothing to the base; while Entity is null the property setters do nothing.
        /// </summary>
        public ApproveJobRequestViewModel()
        {

        }

        #endregion
    }
}
