/*
 * Wraps an on-board crew service detail entity for data binding and adds a computed day count plus
 * planning status labels. The entity-backed properties all follow one pattern. With no Entity
 * attached they read null (or 0 for ServiceActiveStatusId) and ignore writes. Otherwise they write
 * only on a real change, call AddConditionalIsDirty, and always raise a notification.
 * OnInitialised computes TotalDays from StartDate, EndDate and ServiceActiveStatusId, then calls
 * SetStatusShortCode to map CrewAssignedStatusId onto a CrewPlanningStatus member and fill the two
 * planning status properties. These derived values sit in view model fields, and the property
 * setters do not refresh them.
 */
using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Class to wrap entity with additional properties for UI usage.
    /// </summary>
    public class OBCrewServiceDetailViewModel : BaseEntityWrapper<OBCrewServiceDetail>
    {
        #region Properties

        /// <summary>
        /// Field CrewAssignedStatusId.
        /// </summary>
        public string CrewAssignedStatusId
        {
            // CrewAssignedStatusId is the key that SetStatusShortCode matches against
            // CrewPlanningStatus values. Setting it here does not rerun that mapping.
            get { return Entity == null ? null : Entity.CrewAssignedStatusId; }
            set
            {
                if (Entity == null)
                    return;

                // As with every property here, an equal value skips both the write and the dirty
                // call, but the notification below is still raised.
                if (!object.Equals(Entity.CrewAssignedStatusId, value))
                {
                    Entity.CrewAssignedStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewAssignedStatusId);
            }
        }
        /// <summary>
        /// Field CrewStatus.
        /// </summary>
        public string CrewStatus
        {
            // This status text is separate from CrewAssignedStatusId and plays no part in the
            // planning status mapping.
            get { return Entity == null ? null : Entity.CrewStatus; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.CrewStatus, value))
                {
                    Entity.CrewStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewStatus);
            }
        }
        /// <summary>
        /// Field CrewStatusShortCode.
        /// </summary>
        public string CrewStatusShortCode
        {
            get { return Entity == null ? null : Entity.CrewStatusShortCode; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.CrewStatusShortCode, value))
                {
                    Entity.CrewStatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewStatusShortCode);
            }
        }
        /// <summary>
        /// Field RankShortCode.
        /// </summary>
        public string RankShortCode
        {
            get { return Entity == null ? null : Entity.RankShortCode; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankShortCode);
            }
        }
        /// <summary>
        /// Field RankDescription.
        /// </summary>
        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankDescription);
            }
        }
        /// <summary>
        /// Field VesselName.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }
        /// <summary>
        /// Field Type.
        /// </summary>
        public string Type
        {
            get { return Entity == null ? null : Entity.Type; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Type, value))
                {
                    Entity.Type = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Type);
            }
        }
        /// <summary>
        /// Field TypeDecription.
        /// </summary>
        public string TypeDecription
        {
            get { return Entity == null ? null : Entity.TypeDecription; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.TypeDecription, value))
                {
                    Entity.TypeDecription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TypeDecription);
            }
        }
        /// <summary>
        /// Field StartDate.
        /// </summary>
        public DateTime? StartDate
        {
            // Both branches of OnInitialised read StartDate.Value, so a start date is required
            // before TotalDays can be computed.
            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.StartDate, value))
                {
                    Entity.StartDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StartDate);
            }
        }
        /// <summary>
        /// Field EndDate.
        /// </summary>
        public DateTime? EndDate
        {
            // Together with ServiceActiveStatusId, EndDate decides whether TotalDays counts up to
            // EndDate or up to today.
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.EndDate, value))
                {
                    Entity.EndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EndDate);
            }
        }
        /// <summary>
        /// Field Days.
        /// </summary>
        public int? Days
        {
            // Days is the entity's own stored figure. TotalDays is computed separately by
            // OnInitialised, and neither updates the other.
            get { return Entity == null ? null : Entity.Days; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Days, value))
                {
                    Entity.Days = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Days);
            }
        }
        /// <summary>
        /// Field ServiceActiveStatusId.
        /// </summary>
        public int ServiceActiveStatusId
        {
            // Reads 0 without an entity, so the comparison with 1 in OnInitialised fails and only
            // the EndDate check decides the branch.
            get { return Entity == null ? 0 : Entity.ServiceActiveStatusId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.ServiceActiveStatusId, value))
                {
                    Entity.ServiceActiveStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceActiveStatusId);
            }
        }
        /// <summary>
        /// Field SignOffReasonShortCode.
        /// </summary>
        public string SignOffReasonShortCode
        {
            get { return Entity == null ? null : Entity.SignOffReasonShortCode; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.SignOffReasonShortCode, value))
                {
                    Entity.SignOffReasonShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SignOffReasonShortCode);
            }
        }
        /// <summary>
        /// Field SignOffReason.
        /// </summary>
        public string SignOffReason
        {
            // SignOffReason and SignOffReasonShortCode are separate entity fields, and changing
            // one leaves the other as it is.
            get { return Entity == null ? null : Entity.SignOffReason; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.SignOffReason, value))
                {
                    Entity.SignOffReason = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SignOffReason);
            }
        }
        /// <summary>
        /// Field SetId.
        /// </summary>
        public string SetId
        {
            get { return Entity == null ? null : Entity.SetId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.SetId, value))
                {
                    Entity.SetId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SetId);
            }
        }

        #endregion


        #region Member Variable
        /// <summary>
        /// These view-model-only values use the Set overload without a property expression, and
        /// unlike the entity-backed properties they make no AddConditionalIsDirty call.
        /// </summary>
        private string _planningStatusShortCode;
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set { Set(ref _planningStatusShortCode, value); }
        }

        private string _planningStatusDescription;
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set { Set(ref _planningStatusDescription, value); }
        }

        /// <summary>
        /// Inclusive count of days covered by the service, written only by OnInitialised. It stays
        /// 0 until that runs.
        /// </summary>
        private int _totalDays;
        public int TotalDays
        {
            get { return _totalDays; }
            set { Set(ref _totalDays, value); }
        }
        #endregion
        #region VM Helping Methods

        /// <summary>
        /// Needs an attached entity and a StartDate. It computes TotalDays first and then the
        /// planning status labels.
        /// </summary>
        private void OnInitialised()
        {

            // A record with no EndDate is counted up to today, like an active record whose
            // EndDate has passed.
            if (!EndDate.HasValue || (this.ServiceActiveStatusId == 1 && EndDate <= DateTime.Today.Date))
            {
                // The check above compares EndDate, time of day included, with today's midnight,
                // so an EndDate later today goes to the else branch. Here the count runs to today,
                // and the +1 counts the start day itself: a service that started yesterday gives 1
                // + 1 = 2.
                this.TotalDays = Convert.ToInt32((DateTime.Now.Date - this.StartDate.Value.Date).Days + 1);
            }
            else
            {
                // Counts both the start day and the end day. An end ten days after the start gives
                // 10 + 1 = 11, the same day gives 1, and an end before the start gives 0 or less.
                this.TotalDays = Convert.ToInt32((EndDate.Value.Date - this.StartDate.Value.Date).Days + 1);
            }

            // The status labels depend only on CrewAssignedStatusId, not on the dates used above.
            SetStatusShortCode();
        }

        private void SetStatusShortCode()
        {
            // A null status id leaves both planning properties as they were, which is null unless
            // an earlier call set them.
            if (Entity.CrewAssignedStatusId != null)
            {
                // Each branch compares the stored id with EnumsHelper.GetKeyValue of one
                // CrewPlanningStatus member. The first match wins and the rest of the chain is
                // skipped.
                if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Onboard))
                {
                    // The short code takes whatever EnumsHelper.GetDescription returns for the
                    // member, while the description takes the member name from ToString. Here
                    // PlanningStatusDescription becomes "Onboard".
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Onboard);
                    this.PlanningStatusDescription = CrewPlanningStatus.Onboard.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.InSignOffWindow))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.InSignOffWindow);
                    this.PlanningStatusDescription = CrewPlanningStatus.InSignOffWindow.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Available))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Available);
                    this.PlanningStatusDescription = CrewPlanningStatus.Available.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnLeave))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnLeave);
                    this.PlanningStatusDescription = CrewPlanningStatus.OnLeave.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Internal))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Internal);
                    this.PlanningStatusDescription = CrewPlanningStatus.Internal.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.MedicalBoarded))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.MedicalBoarded);
                    this.PlanningStatusDescription = CrewPlanningStatus.MedicalBoarded.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TravelTo))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TravelTo);
                    this.PlanningStatusDescription = CrewPlanningStatus.TravelTo.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TravelBack))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TravelBack);
                    this.PlanningStatusDescription = CrewPlanningStatus.TravelBack.ToString();
                }
                else if (Entity.CrewAssignedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Unvailable))
                {
                    // Unvailable is the last of the nine members tried. An id that matches none of
                    // them leaves both properties unchanged.
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Unvailable);
                    this.PlanningStatusDescription = CrewPlanningStatus.Unvailable.ToString();
                }
            }


        }

        #endregion
    }
}
