/*
 * Wraps a NextAssignmentNotificationDetail record so a screen can bind to it, edit it and validate
 * it. Every entity-backed setter writes through and calls AddConditionalIsDirty only on a real
 * change, and it raises PropertyChanged whenever an entity is present. Two setters also trigger
 * side effects: a new CrewNanExpiryDate recomputes the overdue flag, and a new Status clears the
 * rejection reason and note. Construction creates an empty entity, sets the overdue flag once, and
 * registers two validation rules that apply only while Status is Rejected.
 */
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Helpers;
using System;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NextAssignmentNotificationDetailViewModel : BaseEntityWrapper<NextAssignmentNotificationDetail>
    {
        /// <summary>
        /// Backing field for the overdue flag. It is set during initialisation and whenever
        /// CrewNanExpiryDate changes.
        /// </summary>
        private bool _isOverDueVisible;
        private bool _isStatusSelected;

        #region Properties

        /// <summary>
        /// Follows the same pattern as the setters below. If there is no entity, the value is
        /// dropped and no notification is raised. An equal value skips the write and the dirty mark
        /// but still notifies.
        /// </summary>
        public string AsnId
        {
            get { return Entity != null ? Entity.AsnId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AsnId, value))
                    {
                        Entity.AsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AsnId);
                }
            }
        }

        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string NationalityCode
        {
            get { return Entity != null ? Entity.NationalityCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityCode, value))
                    {
                        Entity.NationalityCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityCode);
                }
            }
        }

        /// <summary>
        /// Also drives IsOverDueVisible, but only when the stored date actually changes. Assigning
        /// the same date leaves the flag untouched.
        /// </summary>
        public DateTime? CrewNanExpiryDate
        {
            get { return Entity?.CrewNanExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewNanExpiryDate, value))
                    {
                        Entity.CrewNanExpiryDate = value;
                        AddConditionalIsDirty();
                        // Unlike OnInitialised, this can set the flag back to false. Clearing the
                        // date to null, or moving it after the current moment, hides the overdue
                        // marker. This runs before CrewNanExpiryDate's own notification is raised.
                        IsOverDueVisible = CrewNanExpiryDate.HasValue && CrewNanExpiryDate.Value.Date < DateTime.Now;
                    }
                    RaisePropertyChanged(() => CrewNanExpiryDate);
                }
            }
        }

        public string RejectReasonId
        {
            get { return Entity != null ? Entity.RejectReasonId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectReasonId, value))
                    {
                        Entity.RejectReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectReasonId);
                }
            }
        }

        public string RejectReasonDescription
        {
            get { return Entity != null ? Entity.RejectReasonDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectReasonDescription, value))
                    {
                        Entity.RejectReasonDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectReasonDescription);
                }
            }
        }

        public string RejectionNote
        {
            get { return Entity != null ? Entity.RejectionNote : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectionNote, value))
                    {
                        Entity.RejectionNote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionNote);
                }
            }
        }

        /// <summary>
        /// Uses the nullable status. A change from any value to any other value, including to or
        /// from null, counts as a change and runs OnStatusChanged.
        /// </summary>
        public CrewLOIStatus? Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new status, so the cleared
                        // fields are validated against it. It runs before the Status notification
                        // is raised.
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string Detail
        {
            get { return Entity != null ? Entity.Detail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Detail, value))
                    {
                        Entity.Detail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Detail);
                }
            }
        }
        /// <summary>
        /// The comparison uses object.Equals. Whether a separate NANAssignmentDetail instance with
        /// the same content counts as a change therefore depends on how that type implements
        /// Equals.
        /// </summary>
        public NANAssignmentDetail AssignmentDetail
        {
            get { return Entity != null ? Entity.AssignmentDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignmentDetail, value))
                    {
                        Entity.AssignmentDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignmentDetail);
                }
            }
        }
        #endregion

        #region Constructor 
        /// <summary>
        /// Always wraps a newly created entity. Callers set the other fields through the properties
        /// afterwards, and those setters keep the overdue flag up to date.
        /// </summary>
        public NextAssignmentNotificationDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new NextAssignmentNotificationDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // Compares the expiry date at midnight with the current time. An expiry dated today
            // therefore counts as overdue once the day has started. The flag is also re-evaluated
            // by the CrewNanExpiryDate setter whenever the expiry date changes.
            if (CrewNanExpiryDate.HasValue && CrewNanExpiryDate.Value.Date < DateTime.Now)
            {
                // Only ever sets the flag to true. The field otherwise keeps its default of false.
                IsOverDueVisible = true;
            }

            // Registers the rejection rules once for each instance, after the overdue check.
            CreateValidations();
        }

        /// <summary>
        /// Any status change discards the rejection input through the property setters. Each of
        /// those setters marks the wrapper dirty if its field was non-null and raises its own
        /// notification. RejectReasonDescription is left as it was.
        /// </summary>
        private void OnStatusChanged()
        {
            RejectionNote = null;
            RejectReasonId = null;
            // IsStatusSelected has no setter, so bindings learn that it changed only through this
            // call.
            RaisePropertyChanged(() => IsStatusSelected);
        }

        /// <summary>
        /// True whenever Status holds any value, including Rejected. False only when Status is null
        /// or there is no entity.
        /// </summary>
        public bool IsStatusSelected
        {
            get
            {
                return Status.HasValue && Status.HasValue;
            }
        }

        /// <summary>
        /// Each rule returns a message when the value is invalid and null when it is valid. Neither
        /// rule fires unless Status equals CrewLOIStatus.Rejected.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => RejectReasonId, () =>
            {
                // Whitespace-only input counts as blank. With Status set to Rejected and
                // RejectReasonId set to two spaces, this returns the message. Switching to
                // Rejected through the Status setter clears both fields, so both rules fail until
                // the user fills them in.
                if (Status == CrewLOIStatus.Rejected && string.IsNullOrWhiteSpace(RejectReasonId))
                {
                    return "Reason cannot be blank.";
                }
                return null;
            });

            // Uses the same rule as the reason above, applied to the free-text note.
            AddPropertyValidation(() => RejectionNote, () =>
            {
                if (Status == CrewLOIStatus.Rejected && string.IsNullOrWhiteSpace(RejectionNote))
                {
                    return "Rejection note cannot be blank.";
                }
                return null;
            });
        }
        #endregion

        /// <summary>
        /// The setter has no equality check, so every assignment raises PropertyChanged, even when
        /// the value is unchanged.
        /// </summary>
        public bool IsOverDueVisible
        {
            get { return _isOverDueVisible; }
            set
            {
                _isOverDueVisible = value;
                RaisePropertyChanged(() => IsOverDueVisible);
            }
        }
    }
}
