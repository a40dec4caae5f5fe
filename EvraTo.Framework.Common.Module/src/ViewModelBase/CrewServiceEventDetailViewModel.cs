/*
 * Wraps a CrewServiceEventDetail for editing. Each entity-backed property reads from the wrapped
 * Entity and writes to it only when the value differs; a real change marks the wrapper dirty, and
 * change notification is raised on every set. EventStartDate is the one exception: it is held in a
 * field of the wrapper itself. Save and delete both map the detail to a CrewServiceEventMain and
 * send it through the same SaveCrewServiceEvent call; delete differs only by forcing IsCancelled
 * to true. Validation rules require a non-blank event type and a set EventStartDate, and a clone
 * helper copies the record field by field.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceEventDetailViewModel : BaseEntityWrapper<CrewServiceEventDetail>
    {
        #region Public properties
        /// <summary>
        /// Like every entity-backed property below, the getter yields null when no entity is
        /// attached. The setter then does nothing at all, not even raise a notification, so a value
        /// set before an entity exists is lost.
        /// </summary>
        public string EventId
        {
            get => Entity?.EventId;
            set
            {
                if (Entity != null)
                {
                    // Equals here is object.Equals, so strings compare by text. Setting "A" over
                    // "A" writes nothing, but "" over null counts as a change and marks the
                    // wrapper dirty.
                    if (!Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        // The dirty call comes after the write, so the entity already holds the
                        // new value when AddConditionalIsDirty runs.
                        AddConditionalIsDirty();
                    }
                    // Notification fires on every set while an entity is attached, including when
                    // the value was unchanged and nothing was marked dirty.
                    RaisePropertyChanged(() => EventId);
                }
            }
        }

        /// <summary>
        /// Sent to the service as EventTypeId, and required to be non-blank by the first validation
        /// rule.
        /// </summary>
        public string EventType
        {
            get => Entity?.EventType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventType, value))
                    {
                        Entity.EventType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventType);
                }
            }
        }
        public DateTime EventDate
        {
            // With no entity attached this returns default(DateTime). The EventStartDate
            // validation rule reads a different, nullable property, not this one.
            get => Entity?.EventDate ?? new DateTime();
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // counts as unchanged: it is not written and does not mark the wrapper dirty.
                    if (!Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDate);
                }
            }
        }

        /// <summary>
        /// This field is not referenced in this file.
        /// </summary>
        private DateTime? _eventStartDate;

        /// <summary>
        /// Display text copied by Clone but left out of the save mapping, so changing it alone has
        /// no effect on what the service receives.
        /// </summary>
        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Clone does not copy this field and save does not send it, so a clone keeps whatever a
        /// new CrewServiceEventDetail holds for it.
        /// </summary>
        public string StsDescription
        {
            get => Entity?.StsDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsDescription, value))
                    {
                        Entity.StsDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsDescription);
                }
            }
        }

        /// <summary>
        /// GetConfirmDeleteMessage reads this value together with IsServiceCancelled. For example,
        /// "S1" with IsServiceCancelled false gives the longer warning, while null, "" or "   "
        /// gives the plain prompt.
        /// </summary>
        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        /// <summary>
        /// Sent on both save and delete exactly as held, with null passed through unchanged.
        /// </summary>
        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// Save sends this flag as it stands, while delete sends true whatever it holds. Clone does
        /// not carry it.
        /// </summary>
        public bool IsCancelled
        {
            // Both cancellation flags read as false when no entity is attached.
            get => Entity?.IsCancelled ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
		public string VesselName
		{
			get => Entity?.VesselName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		public string Owner
		{
			get => Entity?.Owner;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Owner, value))
					{
						Entity.Owner = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Owner);
				}
			}
		}
		public DateTime? ServiceStartDate
		{
			get => Entity?.ServiceStartDate;
			set
			{
				if (Entity != null)
				{
					// Two nullable dates compare equal when both are null, so clearing a date that
					// is already empty marks nothing dirty.
					if (!Equals(Entity.ServiceStartDate, value))
					{
						Entity.ServiceStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ServiceStartDate);
				}
			}
		}

        public DateTime? ServiceEndDate
        {
            get => Entity?.ServiceEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }
		/// <summary>
		/// TechnicalOffice and AddedBy are likewise copied by Clone but absent from the
		/// CrewServiceEventMain mapping.
		/// </summary>
		public string TechnicalOffice
		{
			get => Entity?.TechnicalOffice;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TechnicalOffice, value))
					{
						Entity.TechnicalOffice = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TechnicalOffice);
				}
			}
		}
		public string AddedBy
		{
			get => Entity?.AddedBy;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AddedBy, value))
					{
						Entity.AddedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AddedBy);
				}
			}
		}
		/// <summary>
		/// Like EventDate, this reads as default(DateTime) when no entity is attached. It is copied
		/// by Clone but never sent to the service.
		/// </summary>
		public DateTime AddedOn
		{
			get => Entity?.AddedOn ?? new DateTime();
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AddedOn, value))
					{
						Entity.AddedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AddedOn);
				}
			}
		}
		/// <summary>
		/// EventType holds the value sent as EventTypeId, while this holds display text. Neither
		/// setter updates the other, so the two can disagree until both are set.
		/// </summary>
		public string EventTypeDescription
		{
			get => Entity?.EventTypeDescription;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EventTypeDescription, value))
					{
						Entity.EventTypeDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EventTypeDescription);
				}
			}
		}
		/// <summary>
		/// Copied by Clone and sent on both save and delete.
		/// </summary>
		public string CrewId
		{
			get => Entity?.CrewId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewId, value))
					{
						Entity.CrewId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewId);
				}
			}
		}

        /// <summary>
        /// Setting RankId leaves RankDescription as it was, because each setter touches only its
        /// own entity field.
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Changing StsId does not refresh StsDescription; each is written independently.
        /// </summary>
        public string StsId
        {
            get => Entity?.StsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        /// <summary>
        /// Read here only by GetConfirmDeleteMessage. It is neither copied by Clone nor included in
        /// the save mapping.
        /// </summary>
        public bool IsServiceCancelled
        {
            get => Entity?.IsServiceCancelled ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsServiceCancelled, value))
                    {
                        Entity.IsServiceCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsServiceCancelled);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// This always starts from a new, empty CrewServiceEventDetail, so a loaded record must
        /// replace Entity afterwards. The flags passed to the base control dirty tracking and
        /// setup.
        /// </summary>
        public CrewServiceEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewServiceEventDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has been handed the fresh, empty detail.
            OnInitialised();
        }
        #endregion

        #region Validation

        /// <summary>
        /// Each rule returns string.Empty when the value is valid, and a message otherwise.
        /// </summary>
        private void CreateValidationRules()
        {
            // The first lambda names the property an error belongs to, and the second computes the
            // message. The rule therefore reads the current EventType each time it runs rather
            // than a captured value.
            AddPropertyValidation(() => EventType, () =>
            {
                var error = string.Empty;
                // IsNullOrWhiteSpace rejects null, "" and whitespace-only text such as "   ",
                // while "X" passes.
                if (string.IsNullOrWhiteSpace(EventType))
                {
                    error = "Event type cannot be blank.";
                }

                return error;
            });

            // This checks EventStartDate, which is nullable, rather than EventDate, which can
            // never be null. An event with no start date is therefore caught here.
            AddPropertyValidation(() => EventStartDate, () =>
            {
                var error = string.Empty;
                // Because EventStartDate lives in a wrapper field, this rule fails even when the
                // entity holds a real EventDate, and keeps failing until EventStartDate itself is
                // set.
                if (!EventStartDate.HasValue)
                {
                    error = "Event date cannot be blank.";
                }

                return error;
            });
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This copies the entity's fields one by one. IsCancelled and IsServiceCancelled are not
        /// copied, so a clone always has both set to false.
        /// </summary>
        public CrewServiceEventDetail Clone(CrewServiceEventDetail crewServiceEventDetail)
        {
            // The argument must not be null, or the first member read throws
            // NullReferenceException. The result is a separate object, so setting its fields
            // leaves the source unchanged.
            return new CrewServiceEventDetail()
            {
                EventType = crewServiceEventDetail.EventType,
                EventDate = crewServiceEventDetail.EventDate,
                VesselName = crewServiceEventDetail.VesselName,
                RankDescription = crewServiceEventDetail.RankDescription,
                ServiceStartDate = crewServiceEventDetail.ServiceStartDate,
                ServiceEndDate = crewServiceEventDetail.ServiceEndDate,
                TechnicalOffice = crewServiceEventDetail.TechnicalOffice,
                Owner = crewServiceEventDetail.Owner,
                AddedBy = crewServiceEventDetail.AddedBy,
                AddedOn = crewServiceEventDetail.AddedOn,
                Notes = crewServiceEventDetail.Notes,
                ServiceId = crewServiceEventDetail.ServiceId,
                RankId = crewServiceEventDetail.RankId,
                StsId = crewServiceEventDetail.StsId,
                CrewId = crewServiceEventDetail.CrewId,
                EventId = crewServiceEventDetail.EventId,
                EventTypeDescription = crewServiceEventDetail.EventTypeDescription
            };
        }

        /// <summary>
        /// This maps the detail onto the save contract. EventType carries the type id and StsId
        /// becomes StatusId. Display-only fields such as VesselName, Owner and the service dates
        /// are not sent.
        /// </summary>
        private static CrewServiceEventMain GetCrewServiceEventInstance(CrewServiceEventDetail entity) => new CrewServiceEventMain()
        {
            EventId = entity.EventId,
            EventTypeId = entity.EventType,
            ServiceId = entity.ServiceId,
            EventDate = entity.EventDate,
            Notes = entity.Notes,
            IsCancelled = entity.IsCancelled,
            RankId = entity.RankId,
            StatusId = entity.StsId,
            CrewId = entity.CrewId
        };
        #endregion
        #region WCF service calls
        /// <summary>
        /// This returns null when the entity is null or the service reports failure, and the base
        /// class has to treat null as a failed save. On success the result is the wrapper's current
        /// Entity, not the entity argument.
        /// </summary>
        protected override async Task<UpdateResponse<CrewServiceEventDetail>> ExecuteSave(CrewServiceEventDetail entity, CancellationToken token)
        {
            // A null entity skips the service call entirely and falls through to the null result.
            if (entity != null)
            {
                var crewServiceEventMain = GetCrewServiceEventInstance(entity);
                // The token is passed on to the service call. Any exception from that call is not
                // caught here and reaches the caller.
                var isSaved = await VMService.DataService.CrewingDataserviceAPI.SaveCrewServiceEvent(crewServiceEventMain, token);
                // A false reply from the service also falls through to return null, the same
                // outcome as a null entity.
                if (isSaved)
                {
                    return new UpdateResponse<CrewServiceEventDetail>() { Result = Entity };
                }
            }

            return null;
        }

        /// <summary>
        /// Delete is a soft delete: the same save call is made with IsCancelled forced to true, so
        /// the record stays stored. Only the outgoing copy is changed; the wrapped entity's own
        /// IsCancelled is left as it was.
        /// </summary>
        protected override async Task<UpdateResponse<CrewServiceEventDetail>> ExecuteDelete(CrewServiceEventDetail entity, CancellationToken token)
        {
            if (entity != null)
            {
                // The mapping first copies entity.IsCancelled as it stands.
                var crewServiceEventMain = GetCrewServiceEventInstance(entity);
                // This must follow the mapping so it overrides a false value copied from the
                // entity; a flag already true is sent unchanged.
                crewServiceEventMain.IsCancelled = true;
                // Delete reuses the save endpoint, so success is reported by the same true result
                // a save would return.
                var isSaved = await VMService.DataService.CrewingDataserviceAPI.SaveCrewServiceEvent(crewServiceEventMain, token);
                if (isSaved)
                {
                    // As with save, a false reply or a null entity leads to the null return below.
                    return new UpdateResponse<CrewServiceEventDetail>() { Result = Entity };
                }
            }

            return null;
        }

        /// <summary>
        /// The longer warning appears only when the event is linked to a service (non-blank
        /// ServiceId) and that service is not cancelled. A cancelled service, or an event with no
        /// service, gets the plain prompt.
        /// </summary>
        protected override string GetConfirmDeleteMessage(CrewServiceEventDetail entity) => entity != null && !string.IsNullOrWhiteSpace(entity.ServiceId) && !entity.IsServiceCancelled ?
            "This event is associated with a service record. You must update the relevant service record after deleting an event. You are about to delete this event. Would you like to continue?" :
            "You are about to delete this event. Would you like to continue?";
        #endregion

        /// <summary>
        /// EventStartDate is held in the wrapper, not the entity. Setting it does not mark the
        /// wrapper dirty, Clone does not carry it, and save never sends it; save sends EventDate
        /// instead.
        /// </summary>
        public DateTime? EventStartDate
        {
            get { return _eventStartDate; }
            set
            {
                // The field is overwritten and notification raised on every set, even when the new
                // value equals the old one.
                _eventStartDate = value;
                RaisePropertyChanged(() => EventStartDate);
            }
        }
    }
}
