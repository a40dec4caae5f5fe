/*
 * Wraps a port event entity for binding, editing and saving. It pairs pass-through entity
 * properties with view-model state that is kept in fields and never reaches the entity. Changing
 * either PsfFrom or PsfTo recomputes the duration text and the numeric hours, then notifies the
 * other date. Three methods each register a different set of date validation rules. Those rules
 * read LastUpdatedEventDate, FaopOrMaxDate, FaopValidationMessage, IsInBoundMandatory and
 * PersonInCharge from this view model. GetEventName supplies the wording of the save messages, and
 * Cleanup detaches it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortEventViewModel : BaseEntityWrapper<PortEvent>
    {
        /// <summary>
        /// Lower bound for the date rules. It is held only in the view model, so it is not saved
        /// with the entity and setting it does not mark the wrapper dirty.
        /// </summary>
        private DateTime? _lastUpdatedEventDate;
        /// <summary>
        /// Upper bound for the date rules. A null value skips those checks, because a lifted
        /// comparison against null is false.
        /// </summary>
        private DateTime? _faopOrMaxDate;
        /// <summary>
        /// When true, the inbound rule requires PsfIsInBound to have a value.
        /// </summary>
        private bool _isInBoundMandatory;
        /// <summary>
        /// Duration text in hours and minutes, produced by CalculateDelayHours. The entity stores
        /// only the numeric hours, in PsfDurD.
        /// </summary>
        private string _psfDur;
        /// <summary>
        /// Supplies the event name for the save and create messages. When it is null, generic
        /// wording is used. Cleanup clears it.
        /// </summary>
        public Func<string> GetEventName;

        /// <summary>
        /// Every entity-backed property below follows the same pattern. It reads null with no
        /// entity and ignores writes in that case. It marks the wrapper dirty only when the value
        /// differs, and it raises the notification even for an unchanged value.
        /// </summary>
        public decimal? PsfDistance
        {
            get => Entity?.PsfDistance;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfDistance, value))
                {
                    Entity.PsfDistance = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfDistance);
            }
        }

        public float? PsfDo
        {
            get => Entity?.PsfDo;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfDo, value))
                {
                    Entity.PsfDo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfDo);
            }
        }

        public decimal? PsfDoother
        {
            get => Entity?.PsfDoother;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfDoother, value))
                {
                    Entity.PsfDoother = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfDoother);
            }
        }

        public float? PsfDurD
        {
            get => Entity?.PsfDurD;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfDurD, value))
                {
                    Entity.PsfDurD = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfDurD);
            }
        }

        public float? PsfFoMe
        {
            get => Entity?.PsfFoMe;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfFoMe, value))
                {
                    Entity.PsfFoMe = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfFoMe);
            }
        }

        public float? PsfFoother
        {
            get => Entity?.PsfFoother;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfFoother, value))
                {
                    Entity.PsfFoother = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfFoother);
            }
        }

        public DateTime? PsfFrom
        {
            get => Entity?.PsfFrom;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfFrom, value))
                {
                    Entity.PsfFrom = value;
                    AddConditionalIsDirty();
                    // Runs after the entity is updated, so the duration is computed from the new
                    // start. It is skipped when the value is unchanged.
                    OnPsfFromChanged();
                }
                RaisePropertyChanged(() => PsfFrom);
            }
        }

        public decimal? PsfGo
        {
            get => Entity?.PsfGo;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfGo, value))
                {
                    Entity.PsfGo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfGo);
            }
        }

        public decimal? PsfGoother
        {
            get => Entity?.PsfGoother;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfGoother, value))
                {
                    Entity.PsfGoother = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfGoother);
            }
        }

        public bool? PsfIsInBound
        {
            get => Entity?.PsfIsInBound;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfIsInBound, value))
                {
                    Entity.PsfIsInBound = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfIsInBound);
            }
        }

        public decimal? PsfLngMe
        {
            get => Entity?.PsfLngMe;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfLngMe, value))
                {
                    Entity.PsfLngMe = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfLngMe);
            }
        }

        public decimal? PsfLngOther
        {
            get => Entity?.PsfLngOther;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfLngOther, value))
                {
                    Entity.PsfLngOther = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfLngOther);
            }
        }

        public byte? PsfLop
        {
            get => Entity?.PsfLop;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfLop, value))
                {
                    Entity.PsfLop = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfLop);
            }
        }

        public float? PsfLsfo
        {
            get => Entity?.PsfLsfo;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfLsfo, value))
                {
                    Entity.PsfLsfo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfLsfo);
            }
        }

        public float? PsfLsfoOther
        {
            get => Entity?.PsfLsfoOther;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfLsfoOther, value))
                {
                    Entity.PsfLsfoOther = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfLsfoOther);
            }
        }

        public bool? PsfOffHire
        {
            get => Entity?.PsfOffHire;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfOffHire, value))
                {
                    Entity.PsfOffHire = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfOffHire);
            }
        }

        public byte? PsfOut
        {
            get => Entity?.PsfOut;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfOut, value))
                {
                    Entity.PsfOut = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfOut);
            }
        }

        public decimal? PsfQuantity
        {
            get => Entity?.PsfQuantity;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfQuantity, value))
                {
                    Entity.PsfQuantity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfQuantity);
            }
        }

        public DateTime? PsfTo
        {
            get => Entity?.PsfTo;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfTo, value))
                {
                    Entity.PsfTo = value;
                    AddConditionalIsDirty();
                    // As with PsfFrom, the recalculation runs after the store, so it sees the new
                    // end date.
                    OnPsfToChanged();
                }
                RaisePropertyChanged(() => PsfTo);
            }
        }

        public DateTime? PsfUpdatedOn
        {
            get => Entity?.PsfUpdatedOn;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfUpdatedOn, value))
                {
                    Entity.PsfUpdatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfUpdatedOn);
            }
        }

        public bool? PsfIsIncompleteEvent
        {
            get => Entity?.PsfIsIncompleteEvent;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsfIsIncompleteEvent, value))
                {
                    Entity.PsfIsIncompleteEvent = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsfIsIncompleteEvent);
            }
        }

        private string _faopValidationMessage;
        private string _personInCharge;


        /// <summary>
        /// Besides recomputing the duration, this notifies PsfTo, because the end-date rules
        /// compare against the start.
        /// </summary>
        private void OnPsfFromChanged()
        {
            CalculateDelayHours();
            RaisePropertyChanged(() => PsfTo);
        }
        
        /// <summary>
        /// Mirrors OnPsfFromChanged. It notifies PsfFrom, whose rules compare against PsfTo.
        /// </summary>
        private void OnPsfToChanged()
        {
            CalculateDelayHours();
            RaisePropertyChanged(() => PsfFrom);
        }
        /// <summary>
        /// Checkbox view of PsfLop. It is true only when the stored byte is exactly 1, so null, 0
        /// or any other value reads as false.
        /// </summary>
        public bool IsPsfLop
        {
            get { return Entity != null && Entity.PsfLop.HasValue ? PsfLop == 1 : false; }
            set
            {
                if (Entity != null)
                {
                    // Writes 1 or 0 through PsfLop rather than the entity, so the dirty marking
                    // and the PsfLop notification still happen. A cleared box stores 0, not null.
                    PsfLop = value ? 1 : (byte?)0;
                }
            }
        }
        /// <summary>
        /// Same byte-to-bool mapping as IsPsfLop, applied to PsfOut.
        /// </summary>
        public bool IsPsfOut
        {
            get { return Entity != null && Entity.PsfOut.HasValue ? PsfOut == 1 : false; }
            set
            {
                if (Entity != null)
                {
                    PsfOut = value ? 1 : (byte?)0;
                }
            }
        }        

        protected override Task<UpdateResponse<PortEvent>> ExecuteSave(PortEvent entity, CancellationToken token)
        {
            // Passes true as the second argument and hands back the service's task unchanged.
            return VMService.DataService.VesselServiceCoreAPI.SavePortEvent(entity, true, token);
        }

        protected override string GetSuccessSaveMessage(PortEvent entity)
        {
            // For example, a delegate returning "Berthing" yields "Berthing updated successfully."
            return GetEventName != null ? $"{GetEventName()} updated successfully." : "Record updated successfully.";
        }

        protected override string GetSuccessCreateMessage(PortEvent entity)
        {
            return GetEventName != null ? $"{GetEventName()} created successfully." : "Record created successfully.";
        }

        /// <summary>
        /// Registers rules for an event with both a start and an end date, and both are required.
        /// Each lambda reads the properties when it runs, so later changes to the bounds or flags
        /// take effect without registering again.
        /// </summary>
        public void AddTwoDateValidations()
        {
            AddPropertyValidation(() => PsfFrom, () =>
            {

                // A null start or a missing lower bound skips this check. A start that is both too
                // early and after the end reports the lower bound first.
                if (PsfFrom != null && LastUpdatedEventDate != null && PsfFrom < LastUpdatedEventDate)
                {
                    return $"From date cannot be less than {LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                // The lifted comparison is false when PsfTo is null, so a missing end date does
                // not trip this rule.
                if (PsfFrom > PsfTo)
                    return "From date and time cannot be greater than to date and time.";

                // Checked last. A null start fails both earlier comparisons and reaches this
                // message.
                if (PsfFrom == null)
                    return "From date cannot be blank.";
                return null;
            });

            AddPropertyValidation(() => PsfTo, () =>
            {

                // The blank check comes first here, so the comparisons below can read PsfTo.Value.
                if (PsfTo == null)
                    return "To date cannot be blank.";

                // When LastUpdatedEventDate is null the comparison is false, so its Value is read
                // for the message only when a bound exists.
                if (PsfTo.Value < LastUpdatedEventDate)
                {
                    return $"To date cannot be less than {LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                if (PsfTo < PsfFrom)
                    return "To date and time cannot be lesser than from date and time.";

                // The one-year limit runs from midnight of the start day, not from the start time.
                // A start at 15:00 allows an end up to 00:00 on the same calendar day one year
                // later.
                if (PsfFrom != null && (PsfTo > PsfFrom.Value.Date.AddYears(1)))
                    return "From and to date time difference cannot be greater than a year.";
                // Applies only when there is a start date. A null FaopOrMaxDate makes the
                // comparison false and skips the check. FaopValidationMessage is spliced into the
                // text ahead of the limit.
                if (PsfFrom != null && (PsfTo > FaopOrMaxDate))
                    return $"To date and time cannot be greater than {FaopValidationMessage} date & time {FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                return null;
            });

            // The inbound type is required only while IsInBoundMandatory is true. Otherwise any
            // value, including null, passes.
            AddPropertyValidation(() => PsfIsInBound, () =>
            {
                if (IsInBoundMandatory)
                    if (!PsfIsInBound.HasValue)
                        return "Manoeuvring type cannot be blank";
                return null;
            });
        }

        /// <summary>
        /// Registers rules for an event whose single date is held in PsfFrom. PsfTo gets no rule
        /// here, and FaopOrMaxDate caps the start instead of the end.
        /// </summary>
        public void AddOneDateValidations()
        {
            AddPropertyValidation(() => PsfFrom, () =>
            {

                if (PsfFrom == null)
                    return "From date cannot be blank.";


                // Reached only with a non-null start. A null LastUpdatedEventDate makes this
                // comparison false.
                if (PsfFrom < LastUpdatedEventDate)
                {
                    return $"Date cannot be less than {LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                // A null FaopOrMaxDate skips this cap.
                if (PsfFrom > FaopOrMaxDate)

                    return $"From date and time cannot be greater than {FaopValidationMessage} date & time {FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                return null;
            });

            AddPropertyValidation(() => PsfIsInBound, () =>
            {
                if (IsInBoundMandatory)
                    if (!PsfIsInBound.HasValue)
                        return "Manoeuvring type cannot be blank";
                return null;
            });

        }

        /// <summary>
        /// Derives the duration as PsfTo minus PsfFrom. If either date is null, the lifted
        /// subtraction gives null.
        /// </summary>
        private void CalculateDelayHours()
        {
            TimeSpan? diff = PsfTo - PsfFrom;
            // Formats whole hours, then the fractional hour times 60, each to at least two digits,
            // and the format rounds the minutes. Example: 1 h 30 min gives TotalHours 1.5, so "01"
            // and 0.5 × 60 = 30, which yields "01:30".
            PsfDur = diff.HasValue ? ((int)diff.Value.TotalHours).ToString("0#") + ":" + ((diff.Value.TotalHours - (int)diff.Value.TotalHours) * 60).ToString("0#") : "00:00";
            // Assigned through the property, so a changed value marks the wrapper dirty. With a
            // missing date the hours become null while the text shows "00:00".
            PsfDurD = diff.HasValue ? (float)diff.Value.TotalHours : null;
        }

        /// <summary>
        /// Variant of the two-date rules in which the end date may be blank. Every end-date check
        /// is guarded by a non-null PsfTo, and a person in charge becomes required once an end date
        /// exists.
        /// </summary>
        public void AddTwoDateBasicValidations()
        {
            AddPropertyValidation(() => PsfFrom, () =>
            {

                if (PsfFrom != null && LastUpdatedEventDate != null && PsfFrom < LastUpdatedEventDate)
                {
                    return $"From date cannot be less than {LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                if (PsfFrom > PsfTo)
                    return "From date and time cannot be greater than to date and time.";

                if (PsfFrom == null)
                    return "From date cannot be blank.";
                return null;
            });

            AddPropertyValidation(() => PsfTo, () =>
            {
                if (PsfTo != null && PsfTo.Value < LastUpdatedEventDate)
                {
                    return $"To date cannot be less than {LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                if (PsfTo != null && PsfTo < PsfFrom)
                    return "To date and time cannot be lesser than from date and time.";

                // Uses the same midnight-based one-year limit as AddTwoDateValidations.
                if (PsfTo != null && PsfFrom != null && (PsfTo > PsfFrom.Value.Date.AddYears(1)))
                    return "From and to date time difference cannot be greater than a year.";
                if (PsfTo != null && PsfFrom != null && (PsfTo > FaopOrMaxDate))
                    return $"To date and time cannot be greater than {FaopValidationMessage} date & time {FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";

                return null;
            });

            AddPropertyValidation(() => PersonInCharge, () =>
            {
                // Only an event with an end date needs a person in charge, and whitespace-only
                // text counts as blank. The value lives in a view-model field, not on the entity.
                if (PsfTo.HasValue && string.IsNullOrWhiteSpace(PersonInCharge))
                {
                    return "Person in charge cannot be blank.";
                }
                return null;
            });

        }



        /// <summary>
        /// Marks the event incomplete exactly when it has no end date. It writes through the
        /// property, so a change marks the wrapper dirty.
        /// </summary>
        public void SetIsIncompleteFlag()
        {
            PsfIsIncompleteEvent = PsfTo == null ? true : false;
        }

        /// <summary>
        /// Detaches every delegate on GetEventName before nulling it, then lets the base class run
        /// its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (GetEventName != null)
            {
                // Looping over the array returned by GetInvocationList lets each removal replace
                // GetEventName without disturbing the loop.
                foreach (var d in GetEventName.GetInvocationList())
                {
                    GetEventName -= (Func<string>)d;
                }
                GetEventName = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Plain view-model state. These properties store to fields and raise notifications, but
        /// they never touch the entity or the dirty flag.
        /// </summary>
        public string PersonInCharge
        {
            get { return _personInCharge; }
            set
            {
                _personInCharge = value;
                RaisePropertyChanged(() => PersonInCharge);
            }
        }
        public string FaopValidationMessage
        {
            get { return _faopValidationMessage; }
            set
            {
                _faopValidationMessage = value;
                RaisePropertyChanged(() => FaopValidationMessage);
            }
        }

        /// <summary>
        /// Set by CalculateDelayHours. Writing it directly does not update PsfDurD.
        /// </summary>
        public string PsfDur
        {
            get { return _psfDur; }
            set
            {
                _psfDur = value;
                RaisePropertyChanged(() => PsfDur);
            }
        }

        public DateTime? LastUpdatedEventDate
        {
            get { return _lastUpdatedEventDate; }
            set
            {
                _lastUpdatedEventDate = value;
                RaisePropertyChanged(() => LastUpdatedEventDate);
            }
        }

        /// <summary>
        /// Upper limit for the date rules. The one-date rules apply it to PsfFrom, and the others
        /// apply it to PsfTo.
        /// </summary>
        public DateTime? FaopOrMaxDate
        {
            get { return _faopOrMaxDate; }
            set
            {
                _faopOrMaxDate = value;
                RaisePropertyChanged(() => FaopOrMaxDate);
            }
        }

        /// <summary>
        /// Read each time the inbound rule runs, so toggling it changes validation without
        /// registering the rules again.
        /// </summary>
        public bool IsInBoundMandatory
        {
            get { return _isInBoundMandatory; }
            set
            {
                _isInBoundMandatory = value;
                RaisePropertyChanged(() => IsInBoundMandatory);
            }
        }
    }
}
