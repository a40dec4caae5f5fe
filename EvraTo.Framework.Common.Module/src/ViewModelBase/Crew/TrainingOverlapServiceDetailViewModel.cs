/*
 * Wraps a service record tied to a training overlap, exposes its status and dates with dirty
 * tracking, and derives display values from them. When OnInitialised runs,
 * SetPlanningStatusShortCode first turns the planning status id into a short code and description.
 * The tooltip is then chosen between that description and the service status description, and a
 * record whose service starts on a later day while onshore is flagged. SetPlanningStatusShortCode
 * is public and can be called again after the planning status id changes.
 */
using System;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Training overlap service detail view model
    /// </summary>
    public partial class TrainingOverlapServiceDetailViewModel: BaseEntityWrapper<TrainingOverlapServiceDetail>
    {
        /// <summary>
        /// The planning status short code.
        /// </summary>
        private string _planningStatusShortCode;
        /// <summary>
        /// The planning status description.
        /// </summary>
        private string _planningStatusDescription;
        /// <summary>
        /// The status tooltip.
        /// </summary>
        private string _statusTooltip;
        /// <summary>
        /// The is future onshore record.
        /// </summary>
        private bool _isFutureOnshoreRecord;

        /// <summary>
        /// Gets or sets the service active status identifier.
        /// </summary>
        /// <value>Service active status identifier</value>
        public Int32? ServiceActiveStatusId
        {
            // OnInitialised compares this status against Onshore and TrainingAllocatedToVessel,
            // and this setter does not recompute the tooltip or the future-onshore flag
            // afterwards.
            get { return Entity?.ServiceActiveStatusId; }
            set
            {
                if (Entity != null)
                {
                    // As in the other properties here, only a real change marks the record dirty,
                    // while a notification is raised on every write, and writes are ignored when
                    // there is no entity.
                    if (!Object.Equals(Entity.ServiceActiveStatusId, value))
                    {
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the service start date.
        /// </summary>
        /// <value>The service start date.</value>
        public DateTime? ServiceStartDate
        {
            // OnInitialised reads this date to decide the future-onshore flag, and later edits
            // through this setter do not update that flag.
            get { return Entity?.ServiceStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the service end date.
        /// </summary>
        /// <value>The service end date.</value>
        public DateTime? ServiceEndDate
        {
            get { return Entity?.ServiceEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        /// <summary>
        /// Performs actions once data has been initialized
        /// </summary>
        private void OnInitialised()
        {
            // This must run first, because the tooltip below may read the description it sets.
            SetPlanningStatusShortCode();
            // The key returned by GetKeyValue is parsed to an int so it can be compared with the
            // numeric status. A record allocated to a vessel for training shows its planning
            // description, and any other status, including null, shows the service status
            // description.
            StatusTooltip = ServiceActiveStatusId == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewServiceActiveStatus.TrainingAllocatedToVessel)) ? PlanningStatusDescription : ServiceStatusDescription;

            // Only dates are compared, so a start later today does not count: the start must fall
            // on a later calendar day and the status must be onshore. This branch only sets the
            // flag to true and does not reset it.
            if (ServiceStartDate.HasValue && ServiceStartDate.Value.Date > DateTime.Today && ServiceActiveStatusId == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Onshore)))
            {
                IsFutureOnshoreRecord = true;
            }
        }

        /// <summary>
        /// Sets the planning status short code.
        /// </summary>
        public void SetPlanningStatusShortCode()
        {
            // With no planning status id nothing changes, so earlier values stay. The branches are
            // tried in order and the first match wins, and an id that matches none of them also
            // leaves both values as they were.
            if (PlanningStatusId != null)
            {
                // For these planning status values, the short code comes from the enum member's
                // description and the description comes from its member name.
                if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.Promoted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Promoted);
                    PlanningStatusDescription = CrewPlanningStatus.Promoted.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.Demoted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Demoted);
                    PlanningStatusDescription = CrewPlanningStatus.Demoted.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.Rested))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Rested);
                    PlanningStatusDescription = CrewPlanningStatus.Rested.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.Resting))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Resting);
                    PlanningStatusDescription = CrewPlanningStatus.Resting.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.LateOnBoard))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.LateOnBoard);
                    PlanningStatusDescription = CrewPlanningStatus.LateOnBoard.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.InTraining))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.InTraining);
                    PlanningStatusDescription = CrewPlanningStatus.InTraining.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.Surplus))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Surplus);
                    PlanningStatusDescription = CrewPlanningStatus.Surplus.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.OnLeave))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnLeave);
                    PlanningStatusDescription = CrewPlanningStatus.OnLeave.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.LateLeave))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.LateLeave);
                    PlanningStatusDescription = CrewPlanningStatus.LateLeave.ToString();
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.AwaitingTraining))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.AwaitingTraining);
                    PlanningStatusDescription = CrewPlanningStatus.AwaitingTraining.ToString();
                }
                else if(PlanningStatusId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewStatus.RequiredRelief)))
                {
                    PlanningStatusShortCode = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewStatus.RequiredRelief);
                    PlanningStatusDescription = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CrewStatus.RequiredRelief);
                }
                else if (PlanningStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPlanningStatus.Resigned))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Resigned);
                    PlanningStatusDescription = CrewPlanningStatus.Resigned.ToString();
                }
                else if (PlanningStatusId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.Published)))
                {
                    PlanningStatusShortCode = "O";
                    PlanningStatusDescription = "Optimised";
                }
            }
        }
    }
}
