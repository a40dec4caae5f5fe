/*
 * Wraps an Appointment entity for binding. The four text properties read through to the entity,
 * fall back to an empty string when there is none, and write back only when an entity is present,
 * flagging the object dirty on a real change. The start and end dates are copied into private
 * fields at construction and edited there. The two validations the constructor registers check
 * those fields. TrimAll pushes trimmed text back through the same setters.
 */
using System;
using EvraTo.Contracts.Custom.UserTask.DataTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class AppointmentViewModel : BaseEntityWrapper<Appointment>
    {
        #region Field(s)
        /// <summary>
        /// These hold the dates for editing. They start as copies of the entity's values, and the
        /// setters below change only these fields, not the entity.
        /// </summary>
        private Nullable<DateTime> _startDateUTC;
        private Nullable<DateTime> _endDateUTC;

        public ContactDetailsViewModel _contactDetails;
        #endregion

        #region Property(s)
        /// <summary>
        /// The appointment's contact block.
        /// </summary>
        public ContactDetailsViewModel ContactDetails
        {
            get { return _contactDetails; }
            set { Set(() => ContactDetails, ref _contactDetails, value); }
        }

        public String Sender
        {
            get
            {
                // With no entity the getter returns an empty string, and the setter ignores the
                // value without raising any notification.
                return this.Entity != null ? this.Entity.Sender : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Dirty is flagged only when the text really changes, but the notification is
                    // raised on every assignment, including one with the same value.
                    if (!Object.Equals(this.Entity.Sender, value))
                    {
                        this.Entity.Sender = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Sender);
                }
            }
        }

        public String Subject
        {
            get
            {
                return this.Entity != null ? this.Entity.Subject : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Subject, value))
                    {
                        this.Entity.Subject = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Subject);
                }
            }
        }

        public String Text
        {
            get
            {
                return this.Entity != null ? this.Entity.Text : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Text, value))
                    {
                        this.Entity.Text = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Text);
                }
            }
        }

        public String Url
        {
            get
            {
                return this.Entity != null ? this.Entity.Url : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Url, value))
                    {
                        this.Entity.Url = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Url);
                }
            }
        }

        #endregion

        #region Constructor(s)
        /// <summary>
        /// entity must not be null, because its ContactDetails is read directly.
        /// </summary>
        public AppointmentViewModel(Appointment entity, INavigationContext context) : base(entity, context, true, true)
        {
            // A missing contact block is replaced by a fresh one, so ContactDetails is never null
            // after construction; the new object is attached back to entity.
            ContactDetails = new ContactDetailsViewModel(entity.ContactDetails ?? (entity.ContactDetails = new ContactDetails()), context);
            // Dates are copied once here, so later changes to the entity's dates are not seen by
            // StartDateUTC or EndDateUTC.
            _startDateUTC = entity.StartDateUTC;
            _endDateUTC = entity.EndDateUTC;
            // Registered last, once the date fields already hold the entity's values.
            AddValidations();
        }
        #endregion

        private void AddValidations()
        {
            // Each rule returns an empty string when valid and DateBlankMessage when the date is
            // null. For example, an entity with no StartDateUTC is reported blank until a date is
            // set.
            AddPropertyValidation(() => StartDateUTC, () =>
            {
                var message = string.Empty;
                if (!StartDateUTC.HasValue)
                {
                    message = Messages.DateBlankMessage;
                }
                return message;
            });

            AddPropertyValidation(() => EndDateUTC, () =>
            {
                var message = string.Empty;
                if (!EndDateUTC.HasValue)
                {
                    message = Messages.DateBlankMessage;
                }
                return message;
            });
        }
        public void TrimAll()
        {
            // Each assignment goes through the property setter. A value like "  Hi " becomes "Hi"
            // and flags dirty, while already-trimmed text only raises a notification; ?. keeps a
            // null value null.
            this.Sender = this.Sender?.Trim();
            this.Subject = this.Subject?.Trim();
            this.Text = this.Text?.Trim();
            this.Url = this.Url?.Trim();
        }

        public Nullable<DateTime> StartDateUTC
        {
            get { return _startDateUTC; }
            set
            {
                // No dirty flag is set and the entity is not written, so date edits are visible
                // only through this property.
                _startDateUTC = value;
                RaisePropertyChanged(() => StartDateUTC);
            }
        }

        public Nullable<DateTime> EndDateUTC
        {
            get { return _endDateUTC; }
            set
            {
                _endDateUTC = value;
                RaisePropertyChanged(() => EndDateUTC);
            }
        }
    }
}
