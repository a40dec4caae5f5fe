/*
 * Wraps a CrewLOIDetail entity so a screen can edit it, validate it and save it through the
 * crewing data service. Most properties forward reads and writes to the wrapped entity. They mark
 * the wrapper dirty only on a real change and raise change notification on every write while an
 * entity is present. Changing the contract length unit recomputes ServiceEndDate from JoiningDate
 * and ContractLength, and ExecuteSave sends nothing until that end date exists. On save, one
 * payload is built from the entity plus extra values held only on this wrapper (berth,
 * cancellation and resend data), and the notification ids the service returns are copied back onto
 * the wrapped entity by matching service id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This view model wraps the main entity class for this table.
    /// </summary>
    public partial class CrewLOIDetailViewModel : BaseEntityWrapper<CrewLOIDetail>
    {
        #region Public Variables

        /// <summary>
        /// Cancelation Notes.
        /// </summary>
        public string CancellationNotes;

        /// <summary>
        /// Cancel substatus description Id
        /// </summary>
        public int? CancelSubStatus;

        /// <summary>
        /// Response Status Description
        /// </summary>
        private string _responseStatusDescription;

        /// <summary>
        /// Page Navigation Id
        /// </summary>
        private string _parentNavigationId;

        /// <summary>
        /// Assignment Detail JSON
        /// </summary>
        private string _assignmentDetailJSON;

        /// <summary>
        /// Berth Id
        /// </summary>
        public string BerthId;

        /// <summary>
        /// Is Requirement Cancel Accepted
        /// </summary>
        public bool IsRequirementCancelledAccepted;

        /// <summary>
        /// Existing Assignment NotificationId
        /// </summary>
        private string _existingAssignmentNotificationId;

        /// <summary>
        /// Is Resend
        /// </summary>
        private bool _isResend;
        #endregion Public Variables

        #region Properties

        /// <summary>
        /// FirstName.
        /// </summary>
        public string FirstName
        {
            // With no entity wrapped, reads give null instead of throwing. The other entity-backed
            // properties below follow the same pattern, with value types returning their default,
            // such as 0 or an empty DateTime.
            get { return this.Entity == null ? null : this.Entity.FirstName; }

            set
            {
                // Writes are dropped silently when no entity is wrapped: nothing is stored,
                // nothing is marked dirty and no change notification is raised.
                if (this.Entity != null)
                {
                    // Object.Equals on strings compares by value (ordinal, case-sensitive), so
                    // assigning the same text again, or null over null, neither rewrites the
                    // entity nor marks it dirty.
                    if (!Object.Equals(this.Entity.FirstName, value))
                    {
                        this.Entity.FirstName = value;
                        // Reached only for an actual change, so re-entering an unchanged value
                        // leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value was unchanged, so a bound control
                    // is refreshed after any write while an entity exists.
                    this.RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        /// <summary>
        /// MiddleName.
        /// </summary>
        public string MiddleName
        {
            get { return this.Entity == null ? null : this.Entity.MiddleName; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.MiddleName, value))
                    {
                        this.Entity.MiddleName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MiddleName);
                }
            }
        }

        /// <summary>
        /// LastName.
        /// </summary>
        public string LastName
        {
            get { return this.Entity == null ? null : this.Entity.LastName; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LastName, value))
                    {
                        this.Entity.LastName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        /// <summary>
        /// Response Status.
        /// </summary>
        public string ResponseStatusId
        {
            // The Rejected check in the RejectReasonId validation rule and the status mapping in
            // SetResponseStatusDescription both compare against this string. Setting it here does
            // not refresh ResponseStatusDescription by itself.
            get { return this.Entity == null ? null : this.Entity.ResponseStatusId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponseStatusId, value))
                    {
                        this.Entity.ResponseStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponseStatusId);
                }
            }
        }

        /// <summary>
        /// Response Date.
        /// </summary>
        public DateTime? ResponseDate
        {
            // new DateTime?() is null, so a missing entity reads as having no response date.
            get { return this.Entity == null ? new DateTime?() : this.Entity.ResponseDate; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponseDate, value))
                    {
                        this.Entity.ResponseDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponseDate);
                }
            }
        }

        /// <summary>
        /// LOIExpiryDate.
        /// </summary>
        public DateTime? LOIExpiryDate
        {
            get { return this.Entity == null ? new DateTime?() : this.Entity.LOIExpiryDate; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LOIExpiryDate, value))
                    {
                        this.Entity.LOIExpiryDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LOIExpiryDate);
                }
            }
        }

        /// <summary>
        /// JoiningDate.
        /// </summary>
        public DateTime JoiningDate
        {
            // Without an entity this reads as DateTime's default value, which the JoiningDate
            // validation rule treats as blank.
            get { return this.Entity == null ? new DateTime() : this.Entity.JoiningDate; }

            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares the two DateTime values by ticks, so the same day
                    // with a different time of day still counts as a change.
                    if (!Object.Equals(this.Entity.JoiningDate, value))
                    {
                        this.Entity.JoiningDate = value;
                        this.AddConditionalIsDirty();

                        // Runs only on a real change, after the entity and the dirty flag are
                        // updated, so the hook sees the new joining date. This setter does not
                        // call UpdateEndDate itself, so ServiceEndDate keeps its old value unless
                        // the hook or a caller recomputes it.
                        this.OnJoiningDateChanged(); 

                    }

                    this.RaisePropertyChanged(() => this.JoiningDate);

                }
            }
        }

        /// <summary>
        /// Crew Rank ShortCode.
        /// </summary>
        public string CrewRankShortCode
        {
            get { return this.Entity == null ? null : this.Entity.CrewRankShortCode; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewRankShortCode, value))
                    {
                        this.Entity.CrewRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewRankShortCode);
                }
            }
        }

        /// <summary>
        /// UpdatedOn.
        /// </summary>
        public DateTime UpdatedOn
        {
            get { return this.Entity == null ? new DateTime() : this.Entity.UpdatedOn; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        /// <summary>
        /// UpdatedBy.
        /// </summary>
        public string UpdatedBy
        {
            get { return this.Entity == null ? null : this.Entity.UpdatedBy; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        /// <summary>
        /// CrewId.
        /// </summary>
        public string CrewId
        {
            get { return this.Entity == null ? null : this.Entity.CrewId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        /// <summary>
        /// Nationality.
        /// </summary>
        public string NationalityId
        {
            get { return this.Entity == null ? null : this.Entity.NationalityId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NationalityId, value))
                    {
                        this.Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }

        /// <summary>
        /// NationalityDescription.
        /// </summary>
        public string NationalityDescription
        {
            get { return this.Entity == null ? null : this.Entity.NationalityDescription; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NationalityDescription, value))
                    {
                        this.Entity.NationalityDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NationalityDescription);
                }
            }
        }

        /// <summary>
        /// AvailableFrom.
        /// </summary>
        public DateTime? AvailableFrom
        {
            get { return this.Entity == null ? new DateTime?() : this.Entity.AvailableFrom; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AvailableFrom, value))
                    {
                        this.Entity.AvailableFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AvailableFrom);
                }
            }
        }

        /// <summary>
        /// PreferedOnboard.
        /// </summary>
        public DateTime? PreferedOnboard
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.PreferedOnboard; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PreferedOnboard, value))
                    {
                        this.Entity.PreferedOnboard = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PreferedOnboard);
                }
            }
        }

        /// <summary>
        /// ApiClientUserId.
        /// </summary>
        public string ApiClientUserId
        {
            get { return this.Entity == null ? null : this.Entity.ApiClientUserId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ApiClientUserId, value))
                    {
                        this.Entity.ApiClientUserId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApiClientUserId);
                }
            }
        }

        /// <summary>
        /// VesselName.
        /// </summary>
        public string VesselName
        {
            get { return this.Entity == null ? null : this.Entity.VesselName; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// VesselType.
        /// </summary>
        public string VesselType
        {
            get { return this.Entity == null ? null : this.Entity.VesselType; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        /// <summary>
        /// ServiceRankId.
        /// </summary>
        public string ServiceRankId
        {
            get { return this.Entity == null ? null : this.Entity.ServiceRankId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ServiceRankId, value))
                    {
                        this.Entity.ServiceRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceRankId);
                }
            }
        }
        /// <summary>
        /// ServiceRankDescription.
        /// </summary>
        public string ServiceRankDescription
        {
            get { return this.Entity == null ? null : this.Entity.ServiceRankDescription; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ServiceRankDescription, value))
                    {
                        this.Entity.ServiceRankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceRankDescription);
                }
            }
        }
        /// <summary>
        /// ContractLength.
        /// </summary>
        public int ContractLength
        {
            // Reads 0 with no entity. In UpdateEndDate a length of 0 gives a zero-month offset, or
            // a day-based end date one day before joining.
            get { return this.Entity == null ?0: this.Entity.ContractLength; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ContractLength, value))
                    {
                        this.Entity.ContractLength = value;
                        this.AddConditionalIsDirty();

                        // Same ordering as JoiningDate: the partial hook runs after the new length
                        // is stored and marked dirty, and ServiceEndDate is not recomputed here
                        // directly.
                        this.OnContractLengthChanged();
                    }

                    this.RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }
        /// <summary>
        /// ContractLengthUnit.
        /// </summary>
        public string ContractLengthUnit
        {
            get { return this.Entity == null ? null : this.Entity.ContractLengthUnit; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ContractLengthUnit, value))
                    {
                        this.Entity.ContractLengthUnit = value;
                        this.AddConditionalIsDirty();

                        // Recomputes ServiceEndDate through OnContractLengthUnitChanged only when
                        // the unit actually changes, so choosing the same unit again does not
                        // refresh the end date.
                        this.OnContractLengthUnitChanged();
                    }

                    this.RaisePropertyChanged(() => this.ContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// Service Id.
        /// </summary>
        public string ServiceId
        {
            // ExecuteSave also uses this id as the key for copying returned notification ids back
            // onto the wrapped entity.
            get { return this.Entity == null ? null : this.Entity.ServiceId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ServiceId, value))
                    {
                        this.Entity.ServiceId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceId);
                }
            }
        }

        /// <summary>
        /// Vessel Id.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// Service End Date.
        /// </summary>
        public DateTime? ServiceEndDate
        {
            // ExecuteSave sends this as the sign-off date and refuses to save while it is null.
            // UpdateEndDate writes it through the setter below, so a recomputed date marks the
            // wrapper dirty just like a user edit.
            get { return this.Entity == null ? new DateTime?() : this.Entity.ServiceEndDate; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ServiceEndDate, value))
                    {
                        this.Entity.ServiceEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceEndDate);
                }
            }
        }

        /// <summary>
        /// AssignmentNotification Notes.
        /// </summary>
        public string AssignmentNotificationNotes
        {
            get { return this.Entity == null ? null : this.Entity.AssignmentNotificationNotes; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AssignmentNotificationNotes, value))
                    {
                        this.Entity.AssignmentNotificationNotes = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AssignmentNotificationNotes);
                }
            }
        }

        /// <summary>
        /// Assignment NotificationId.
        /// </summary>
        public string AssignmentNotificationId
        {
            // ExecuteSave writes the id returned by the service straight onto Entity, bypassing
            // this setter, so that update raises no change notification and does not mark the
            // wrapper dirty.
            get { return this.Entity == null ? null : this.Entity.AssignmentNotificationId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AssignmentNotificationId, value))
                    {
                        this.Entity.AssignmentNotificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AssignmentNotificationId);
                }
            }
        }
        /// <summary>
        /// Rejection Reason Id.
        /// </summary>
        public string RejectReasonId
        {
            get { return this.Entity == null ? null : this.Entity.RejectReasonId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RejectReasonId, value))
                    {
                        this.Entity.RejectReasonId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RejectReasonId);
                }
            }
        }

        /// <summary>
        /// RejectReasonDescription.
        /// </summary>
        public string RejectReasonDescription
        {
            get { return this.Entity == null ? null : this.Entity.RejectReasonDescription; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RejectReasonDescription, value))
                    {
                        this.Entity.RejectReasonDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RejectReasonDescription);
                }
            }
        }

        /// <summary>
        /// NAN Expiry Days.
        /// </summary>
        public int? NANExpiryDays
        {
            get { return this.Entity == null ? new int?() : this.Entity.NANExpiryDays; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NANExpiryDays, value))
                    {
                        this.Entity.NANExpiryDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NANExpiryDays);
                }
            }
        }

        /// <summary>
        /// Contract Rate
        /// </summary>
        public string ContractRate
        {
            // ExecuteSave sends this as AdditionalInformation, trimmed when it contains text.
            get { return this.Entity == null ? null : this.Entity.ContractRate; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ContractRate, value))
                    {
                        this.Entity.ContractRate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractRate);
                }
            }
        }


        /// <summary>
        /// Assigned Record Id
        /// </summary>
        public string SetExternalRecordId
        {
            get { return this.Entity == null ? null : this.Entity.SetExternalRecordId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SetExternalRecordId, value))
                    {
                        this.Entity.SetExternalRecordId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SetExternalRecordId);
                }
            }
        }

        /// <summary>
        /// Edit Service Record flag key.
        /// </summary>
        private bool _isEditServiceRecordAllowed = true;

        #endregion Properties



        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="CrewLOIDetail"/> class for an existing entity.
        /// </summary>
        /// <param name="entity">The entity.</param>      
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">Allow us to mark the entity as dirty if it is not a new entity.</param> 
        public CrewLOIDetailViewModel(CrewLOIDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false ,isStartMarkingDirty ,true)
        {
            // Called last, after the base constructor has received the entity and flags.
            this.OnInitialised();
        }

        #endregion Constructors

        #region Initialisation

        /// <summary>
        /// Initialises a new instance of the <see cref="CrewLOIDetail"/> class for a new entity.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">Allow us to mark the entity as dirty if it is not a new entity.</param>
        public CrewLOIDetailViewModel(INavigationContext context,bool isStartMarkingDirty)
            : base(new CrewLOIDetail(), context, true, isStartMarkingDirty,true)
        {
            // Wraps a freshly created CrewLOIDetail and passes true as the third base argument,
            // where the existing-entity constructor passes false.
            this.OnInitialised();
        }
        
        /// <summary>
        /// Called only from the ContractLengthUnit setter after a real change. A blank or
        /// whitespace unit leaves ServiceEndDate as it was rather than clearing it, so the else
        /// branch of UpdateEndDate is reached only when UpdateEndDate is called directly.
        /// </summary>
        private void OnContractLengthUnitChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.ContractLengthUnit))
            {
                this.UpdateEndDate();
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="CrewLOIDetail"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">isStartMarkingDirty.</param>
        /// <param name="isNewLOI">if set to <c>true</c> [is new LOI].</param>
        public CrewLOIDetailViewModel(CrewLOIDetail entity, INavigationContext context, bool isStartMarkingDirty, bool isNewLOI)
            : base(entity, context, isNewLOI, isStartMarkingDirty, true)
        {
            // Lets the caller choose the third base argument through isNewLOI, instead of fixing
            // it as the other two constructors do.
            this.OnInitialised();
        }


        /// <summary>
        /// On Save trigger call this method.
        /// </summary>
        /// <param name="entity">update entity.</param>
        /// <param name="token">CancellationToken/</param>
        /// <returns>The Response Update the CrewLOIDetail </returns>
        protected override async Task<UpdateResponse<CrewLOIDetail>> ExecuteSave(CrewLOIDetail entity, CancellationToken token)
        {
            // A record with no end date (a blank unit or none stored) has no sign-off date to
            // send, so it is not saved.
            if (!entity.ServiceEndDate.HasValue)
            {
                return null;
            }

            // The payload mixes entity fields with values held only on this wrapper
            // (AssignmentDetailJSON, BerthId, the cancellation fields,
            // ExistingAssignmentNotificationId and IsResend), so those must be set on the wrapper
            // before saving. ServiceEndDate.Value cannot throw here because of the guard above.
            // Blank notes become null and other notes are trimmed. ContractRate is trimmed only
            // when it has text; otherwise it is passed on unchanged, so an all-space rate is sent
            // as is.
            CrewAssignmentNotificationMain crewAssignmentNotificationMain = new CrewAssignmentNotificationMain()
            {
                AssignmentNotificationId = entity.AssignmentNotificationId,
                CrewId = entity.CrewId,
                ExpiryDate = entity.LOIExpiryDate,
                Notes = !string.IsNullOrWhiteSpace(entity.AssignmentNotificationNotes) ? entity.AssignmentNotificationNotes.Trim() : null,
                RankId = entity.ServiceRankId,
                RejectReasonId = entity.RejectReasonId,
                ResponseStatusId = entity.ResponseStatusId,
                ResponseDate = entity.ResponseDate,
                ServiceId = entity.ServiceId,
                SignOffDate = entity.ServiceEndDate.Value,
                SignOnDate = entity.JoiningDate,
                VesselId = entity.VesselId,
                AssignmentDetailJSON = this.AssignmentDetailJSON,
                AdditionalInformation = !string.IsNullOrWhiteSpace(entity.ContractRate) ? entity.ContractRate.Trim() : entity.ContractRate,
                BerthId = this.BerthId,
                IsBerthAutoApprove = this.IsRequirementCancelledAccepted,
                RequirementCancelNotes = this.CancellationNotes,
                RequirementSubStatus = this.CancelSubStatus,
                ExistingAssignmentNotificationId = this.ExistingAssignmentNotificationId,
                IsForResendNAN = this.IsResend,
                ContractLength = entity.ContractLength,
                ContractLengthUnit = entity.ContractLengthUnit
            };
            // The service call takes a list, so the single notification is wrapped in a
            // one-element list.
            List<CrewAssignmentNotificationMain> crewAssignmentNotificationMainList = new List<CrewAssignmentNotificationMain>();
            crewAssignmentNotificationMainList.Add(crewAssignmentNotificationMain);

            List<SaveCrewServicePlannedResponse> response = null;
            var jsonString = JsonConvert.SerializeObject(crewAssignmentNotificationMainList);
            try
            {
                // Only cancellation is caught: a cancelled save leaves response null and the
                // method returns null below. Any other exception from the service propagates to
                // the caller.
                response = await VMService.DataService.CrewingDataserviceAPI.SaveCrewLOIDetail(crewAssignmentNotificationMainList, true, token);
            }
            catch (OperationCanceledException)
            { }

            // A null or empty response returns null. Any non-empty response counts as success,
            // even if some items failed auto-approval, which only produces a warning.
            if (response != null && response.Any())
            {
                // One warning is shown if any returned item has IsAutoApproveSucceed false,
                // however many failed.
                if (response.Any(x => !x.IsAutoApproveSucceed))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, Common.Module.Messages.RecruitmentRequestNotCancelledMessage);
                }
                foreach (SaveCrewServicePlannedResponse item in response)
                {
                    if (item != null)
                    {
                        // Null items are skipped, and only an item whose ServiceId matches the
                        // wrapped entity updates it. If several items match, the last one in the
                        // list wins.
                        if (this.Entity != null && this.Entity.ServiceId == item.ServiceId)
                        {
                            this.Entity.AssignmentNotificationId = item.AssignmentNotificationId;
                        }
                    }
                }
                // The result is this.Entity, the wrapped instance, rather than the entity
                // parameter, so the caller receives the notification id copied above.
                return new UpdateResponse<CrewLOIDetail>() { Result = this.Entity };
            }
            return null;
        }

        #endregion Initialisation

        #region Private voids
        /// <summary>
        /// Set Description for the status
        /// </summary>
        private void SetResponseStatusDescription()
        {
            // Compares the stored status key with each of five known status keys in turn and shows
            // the matching description. An id that matches none of them leaves the previous
            // description in place rather than clearing it.
            if (this.ResponseStatusId == EnumsHelper.GetKeyValue(CrewLOIStatus.ReadyForSign))
            {
                this.ResponseStatusDescription = EnumsHelper.GetDescription(CrewLOIStatus.ReadyForSign);
            }
            else if (this.ResponseStatusId == EnumsHelper.GetKeyValue(CrewLOIStatus.Issued))
            {
                this.ResponseStatusDescription = EnumsHelper.GetDescription(CrewLOIStatus.Issued);
            }
            else if (this.ResponseStatusId == EnumsHelper.GetKeyValue(CrewLOIStatus.None))
            {
                this.ResponseStatusDescription = EnumsHelper.GetDescription(CrewLOIStatus.None);
            }
            else if (this.ResponseStatusId == EnumsHelper.GetKeyValue(CrewLOIStatus.Rejected))
            {
                this.ResponseStatusDescription = EnumsHelper.GetDescription(CrewLOIStatus.Rejected);
            }
            else if (this.ResponseStatusId == EnumsHelper.GetKeyValue(CrewLOIStatus.Acknowledged))
            {
                this.ResponseStatusDescription = EnumsHelper.GetDescription(CrewLOIStatus.Acknowledged);
            }
        }


        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        private void CreateValidationRules()
        {
            // Each rule returns an empty string when the value is valid and a message otherwise.
            // The reject reason is required only while the status is Rejected; a blank reason
            // passes for every other status.
            this.AddPropertyValidation(
                () => this.RejectReasonId,
                () =>
                {
                    string result = string.Empty;

                    if (ResponseStatusId == EnumsHelper.GetKeyValue(CrewLOIStatus.Rejected) &&
                        string.IsNullOrWhiteSpace(this.RejectReasonId))
                        result = "Reason cannot be blank.";
                    return result;

                });

            this.AddPropertyValidation(
               () => this.LOIExpiryDate,
               () =>
               {
                   string result = string.Empty; 

                   // Only a missing date fails; any past or future date passes.
                   if (this.LOIExpiryDate.HasValue==false)
                       result = "NAN expiry date cannot be blank.";
                   return result;

               });

            this.AddPropertyValidation(
               () => this.JoiningDate,
               () =>
               {
                   string result = string.Empty;

                   // An unset JoiningDate is DateTime's default, which is also what the getter
                   // returns with no entity, so that value serves as the blank marker.
                   if (this.JoiningDate == default(DateTime))
                       result = "Plan To Join date cannot be blank.";
                   return result;

               });
            this.AddPropertyValidation(
              () => this.ContractLengthUnit,     
              () =>
              {
                  string result = string.Empty;

                  // Only null counts as blank here. An empty or whitespace unit passes this rule,
                  // although UpdateEndDate treats it as having no unit.
                  if (this.ContractLengthUnit == null)
                      result = "Contract Length Unit cannot be blank.";
                  return result;

              });

            this.AddPropertyValidation(
                () => this.ContractLength,
                () =>
                {
                    string result = string.Empty;

                    if (this.ContractLength == null)
                        result = "Contract Length cannot be blank.";
                    return result;

                });
               
        }

        #endregion Private voids

        /// <summary>
        /// Public, so callers can recompute the end date directly. It writes through the
        /// ServiceEndDate setter, which marks the wrapper dirty when the date changes.
        /// </summary>
        public void UpdateEndDate()
        {
            if (!string.IsNullOrWhiteSpace(this.ContractLengthUnit))
            {
                // Finds the enum member whose key value equals the stored unit string. First
                // throws InvalidOperationException if no member matches, so a non-blank unit must
                // be one of ContractLengthUnit's keys.
                ContractLengthUnit contractLengthUnit = EnumsHelper.GetValues<ContractLengthUnit>().Where(x => EnumsHelper.GetKeyValue(x).Equals(this.ContractLengthUnit)).First();
                // For every unit except Months, the member's numeric value is used as the number
                // of days per unit.
                int unitDays = (int)contractLengthUnit;
                // Enum.Parse throws if ContractLengthUnit has no member named Months. Months are
                // added as calendar months with no one-day adjustment: a joining date of 15
                // January with length 3 ends on 15 April. AddMonths clamps to the month's last
                // day, so 31 January plus 1 ends on the last day of February.
                if (contractLengthUnit == (ContractLengthUnit)Enum.Parse(typeof(ContractLengthUnit), "Months"))
                {
                    ServiceEndDate = JoiningDate.AddMonths(ContractLength);
                }
                else
                {
                    // Day-based units count the joining day itself, hence the minus one. Length 10
                    // with a unit value of 1 from 1 January gives AddDays(9), ending on 10
                    // January. A unit value of 7 with length 2 gives AddDays(13), ending on 14
                    // January.
                    ServiceEndDate = JoiningDate.AddDays((Convert.ToDouble(ContractLength) * unitDays) - 1);
                }
            }
            else
            {
                // Reached only through a direct call with a blank unit, since the unit setter
                // skips the call in that case. Clearing the date also makes ExecuteSave return
                // null without saving.
                ServiceEndDate = null;
            }
        }
        /// <summary>
        /// Partial hooks called only by the JoiningDate and ContractLength setters after a real
        /// change. By C# rules, a partial method with no implementing declaration turns those calls
        /// into no-ops.
        /// </summary>
        partial void OnJoiningDateChanged();
        partial void OnContractLengthChanged();

        /// <summary>
        /// Unlike the entity-backed properties, this property and the next three keep their value
        /// on the wrapper itself. They raise change notification on every set, even when the value
        /// is unchanged, and never mark the wrapper dirty.
        /// </summary>
        public string ResponseStatusDescription
        {
            get { return _responseStatusDescription; }
            set
            {
                _responseStatusDescription = value;
                RaisePropertyChanged(() => ResponseStatusDescription);
            }
        }

        /// <summary>
        /// ExecuteSave sends this text unchanged as the payload's AssignmentDetailJSON.
        /// </summary>
        public string AssignmentDetailJSON
        {
            get { return _assignmentDetailJSON; }
            set
            {
                _assignmentDetailJSON = value;
                RaisePropertyChanged(() => AssignmentDetailJSON);
            }
        }

        /// <summary>
        /// Sent on save as ExistingAssignmentNotificationId, separately from the entity's own
        /// AssignmentNotificationId.
        /// </summary>
        public string ExistingAssignmentNotificationId
        {
            get { return _existingAssignmentNotificationId; }
            set
            {
                _existingAssignmentNotificationId = value;
                RaisePropertyChanged(() => ExistingAssignmentNotificationId);
            }
        }

        /// <summary>
        /// Sent on save as the payload's IsForResendNAN flag.
        /// </summary>
        public bool IsResend
        {
            get { return _isResend; }
            set
            {
                _isResend = value;
                RaisePropertyChanged(() => IsResend);
            }
        }
    }
}
