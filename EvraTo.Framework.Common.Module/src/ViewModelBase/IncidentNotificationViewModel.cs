/*
 * Wraps one incident notification entity for editing: each property reads through to the entity
 * and writes back only while an entity is attached. The constructors that take a navigation
 * context register three validation rules through OnInitialised, while the parameterless one
 * registers none. Saving runs through ExecuteSave, which the base class calls with the entity and
 * a token and which hands the record to the vessel data service.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one notification record. The date advised, the comments and the name are the only
    /// required fields.
    /// </summary>
    public class IncidentNotificationViewModel : Framework.Common.ViewModel.BaseEntityWrapper<IncidentNotification>
    {
        #region Constructor

        /// <summary>
        /// Builds a notification over a new, empty entry, outside any navigation context
        /// (design-time data).
        /// </summary>
        public IncidentNotificationViewModel()
            : base(new IncidentNotification(), null, true, false)
        {
        }

        /// <summary>
        /// Starts from a new notification and passes true as the third base argument, where the
        /// existing-entity constructor passes false; unlike the parameterless constructor, it
        /// registers the validation rules.
        /// </summary>
        public IncidentNotificationViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IncidentNotification(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a caller-supplied entity, forwarding isStartMarkingDirty to the base unchanged.
        /// </summary>
        public IncidentNotificationViewModel(IncidentNotification entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion


        /// <summary>
        /// Saves the entity through the vessel data service with the given token and returns the
        /// service response unchanged.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<IncidentNotification>> ExecuteSave(IncidentNotification entity,
            CancellationToken token)
        {
            // Nothing is caught here, so a service error or a cancellation through the token
            // reaches the base class as thrown.
            return await VMService.DataService.VesselHazoccService.SaveIncidentNotification(entity, token);
        }


        /// <summary>
        /// Shared by both context constructors so they end up with the same rule set.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            // Only presence is checked, so any date passes, with no range or ordering against
            // DateClosed.
            AddPropertyValidation(() => DateAdv, () =>
            {
                if (!DateAdv.HasValue)
                {
                    return Messages.DateBlankMessage;
                }
                return string.Empty;
            });

            // Whitespace-only comments are treated as blank.
            AddPropertyValidation(() => Comments, () =>
            {
                if (string.IsNullOrWhiteSpace(Comments))
                {
                    return Messages.CommentBlankMessage;
                }
                return string.Empty;
            });

            // Only NotificationBy is required; the separate forename and surname fields carry no
            // rule.
            AddPropertyValidation(() => NotificationBy, () =>
            {
                if (string.IsNullOrWhiteSpace(NotificationBy))
                {
                    // This message is literal text, while the other two rules use shared Messages
                    // values.
                    return "Name cannot be blank.";
                }
                return string.Empty;
            });
        }

        public string Comments
        {
            get => Entity?.Comments;
            set
            {
                if (Entity != null)
                {
                    // Equals compares strings by value, so assigning the same text leaves the
                    // dirty state alone; null and an empty string differ, so going from null to
                    // empty still marks the wrapper dirty.
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string Company
        {
            // Company has no rule and may stay null or empty.
            get => Entity?.Company;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public DateTime? DateAdv
        {
            get => Entity?.DateAdv;
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable dates compare by value, so picking the same date and time
                    // again changes nothing, but the same day at a different time of day counts as
                    // a change.
                    if (!Equals(Entity.DateAdv, value))
                    {
                        Entity.DateAdv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateAdv);
                }
            }
        }

        public DateTime? DateClosed
        {
            get => Entity?.DateClosed;
            set
            {
                if (Entity != null)
                {
                    // DateClosed has no rule, so it may stay null.
                    if (!Equals(Entity.DateClosed, value))
                    {
                        Entity.DateClosed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateClosed);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing entity and an unset flag both read as null here, unlike the bool
        /// properties of the event detail.
        /// </summary>
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                if (Entity != null)
                {
                    // With bool? a null and false are unequal, so setting false on an unset flag
                    // writes it and marks the wrapper dirty.
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string InnId
        {
            get => Entity?.InnId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InnId, value))
                    {
                        Entity.InnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InnId);
                }
            }
        }

        /// <summary>
        /// This is the field the name rule checks; validation does not look at the forename and
        /// surname.
        /// </summary>
        public string NotificationBy
        {
            get => Entity?.NotificationBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotificationBy, value))
                    {
                        Entity.NotificationBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotificationBy);
                }
            }
        }

        /// <summary>
        /// Set on its own; nothing here copies it into NotificationBy or back.
        /// </summary>
        public string NotificationByForename
        {
            get => Entity?.NotificationByForename;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotificationByForename, value))
                    {
                        Entity.NotificationByForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotificationByForename);
                }
            }
        }

        /// <summary>
        /// Like the forename, kept apart from NotificationBy, so filling both name parts still
        /// leaves the required name blank.
        /// </summary>
        public string NotificationBySurname
        {
            get => Entity?.NotificationBySurname;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotificationBySurname, value))
                    {
                        Entity.NotificationBySurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotificationBySurname);
                }
            }
        }
    }
}
