/*
 * Wraps a drill reschedule request for editing, validates its comment, due date and status, and
 * saves it through the vessel drill and campaign service. Choosing a status drives the rest: the
 * RescheduleStatus setter recomputes whether a due date is mandatory, clears the due date when it
 * is not, and then fires the ExternalChanges callback. The rules registered by CreateValidations
 * read the mandatory-date backing field and IsApproveReschedule, so those flags must be current
 * before validation runs. GetSuccessCreateMessage turns the saved status into a confirmation text.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillRescheduleRequestViewModel : BaseEntityWrapper<DrillRescheduleRequest>
    {
        /// <summary>
        /// Callback for listeners outside property binding; it is invoked after each status change,
        /// and while it is null the call is skipped.
        /// </summary>
        public Action ExternalChanges;

        private bool _isApproveReschedule;
        private bool _isDueDateMandatory;

        /// <summary>
        /// The execute save.
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>The execute save task</returns>
        protected override async Task<UpdateResponse<DrillRescheduleRequest>> ExecuteSave(DrillRescheduleRequest entity,
            CancellationToken token)
        {
            // Sends the entity as it stands, flagged as not a new reschedule request and telling
            // the service not to refetch the record after saving.
            var saveRequest = new RescheduleDrillRequest
            {
                DrillRescheduleRequest = entity,
                IsRescheduleRequest = false,
                RefetchAfterSave = false,
            };

          
            return await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI
                .RescheduleDrill(saveRequest, token);
        }


        /// <summary>
        /// Builds the text from the saved status. Approved lowercases to "approved". Reject
        /// lowercases to "reject" and gets "ed" appended, giving "Reschedule Request rejected
        /// successfully.". A null entity, a null status or any other status returns null.
        /// </summary>
        protected override string GetSuccessCreateMessage(DrillRescheduleRequest entity)
        {
            if (entity != null && entity.RescheduleStatus.HasValue && Equals(entity.RescheduleStatus.Value, DrillRescheduleStatus.Approved))
            {
                 return $"Reschedule Request {DrillRescheduleStatus.Approved.ToString().ToLower()} successfully.";
            }
            else if (entity != null && entity.RescheduleStatus.HasValue && Equals(entity.RescheduleStatus.Value, DrillRescheduleStatus.Reject))
            {
                return $"Reschedule Request {DrillRescheduleStatus.Reject.ToString().ToLower() + "ed"} successfully.";
            }
            return null;
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        private void CreateValidations()
        {
            // A rule that returns an empty string means the property is valid; the comment is
            // always required, the due date only while a due date is mandatory, and the status
            // only when IsApproveReschedule is true.
            AddPropertyValidation(() => Comment, () => string.IsNullOrWhiteSpace(Comment) ? "Reason cannot be blank." : string.Empty);
            AddPropertyValidation(() => DueDate, () => _isDueDateMandatory && DueDate == null ? "Due date cannot be blank." : string.Empty);
            AddPropertyValidation(() => RescheduleStatus, () => (RescheduleStatus == null && IsApproveReschedule) ? "Status cannot be blank." : string.Empty);
        }

        public void UpdateIsDueDateMandatory()
        {
            // Only Approved makes the date mandatory; null or any other status sets the flag
            // false.
            IsDueDateMandatory = RescheduleStatus == DrillRescheduleStatus.Approved;
        }

        /// <summary>
        /// An approved reschedule needs a due date; the due date rule reads this flag.
        /// </summary>
        public bool IsDueDateMandatory
        {
            get { return _isDueDateMandatory; }
            set { Set(() => IsDueDateMandatory, ref _isDueDateMandatory, value); }
        }


        public string VdrId
        {
            get { return Entity?.VdrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdrId, value))
                    {
                        Entity.VdrId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdrId);
                }
            }
        }

        public string VdcId
        {
            get { return Entity?.VdcId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdcId, value))
                    {
                        Entity.VdcId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdcId);
                }
            }
        }

        public DrillRescheduleStatus? RescheduleStatus
        {
            get { return Entity?.RescheduleStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatus, value))
                    {
                        Entity.RescheduleStatus = value;
                        this.AddConditionalIsDirty();
                        // Runs before the notification below, so listeners that hear about the new
                        // status see the mandatory flag already updated and any due date already
                        // cleared.
                        OnRescheduleStatusChanged();
                    }
                    RaisePropertyChanged(() => RescheduleStatus);
                }
            }
        }

        public string Comment
        {
            get { return Entity?.Comment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        this.AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        private void OnRescheduleStatusChanged()
        {
            UpdateIsDueDateMandatory();
            if (!_isDueDateMandatory)
            {
                // Goes through the property rather than the entity, so clearing a set date also
                // marks the record dirty, runs OnDueDateChanged and notifies the view; an already
                // null date causes no change.
                DueDate = null;
            }
            RaiseExternalChanges();
        }


        /// <summary>
        /// A partial method with no body declared is removed along with its calls; if one is given
        /// a body, it runs only after a real change to its property.
        /// </summary>
        partial void OnCommentChanged();
        partial void OnDueDateChanged();

        /// <summary>
        /// Plain flag that switches on the status-required rule; every assignment notifies, even
        /// one with an unchanged value.
        /// </summary>
        public bool IsApproveReschedule
        {
            get { return _isApproveReschedule; }
            set
            {
                _isApproveReschedule = value;
                RaisePropertyChanged(() => IsApproveReschedule);
            }
        }
    }
}
