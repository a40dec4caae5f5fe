/*
 * Exposes the contact fields of a ContactDetails entity as bindable properties that read from and
 * write straight to that entity, keeping no copies of their own. Each setter compares the new
 * value with the stored one, writes it and flags the wrapper dirty only when they differ, then
 * raises a change notification for any assignment made while an entity is present. TrimAll sends
 * every field back through these setters, so trimming takes the same dirty and notification path
 * as a user edit. The appointment wrapper builds one of these around its contact block, which it
 * creates first if the appointment has none.
 */
using System;
using EvraTo.Contracts.Custom.UserTask.DataTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wraps the contact part of a record; every text field reads as empty when no entity is
    /// present.
    /// </summary>
    public class ContactDetailsViewModel : BaseEntityWrapper<ContactDetails>
    {
        /// <summary>
        /// Adds nothing beyond the base call: no validations are registered and no state is copied,
        /// so every property reads the entity live.
        /// </summary>
        public ContactDetailsViewModel(ContactDetails entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        public string Text
        {
            get
            {
                // A present entity whose Text is null returns null, not the empty string; only a
                // missing entity gives empty.
                return this.Entity != null ? this.Entity.Text : string.Empty;
            }
            set
            {
                // With no entity the assignment is dropped, and no change notification is raised
                // either.
                if (this.Entity != null)
                {
                    // Plain ordinal comparison, so a case-only edit counts as a change and marks
                    // the wrapper dirty.
                    if (!Object.Equals(this.Entity.Text, value))
                    {
                        this.Entity.Text = value;

                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so assigning the same text still
                    // notifies listeners.
                    this.RaisePropertyChanged(() => Text);
                }
            }
        }

        public string Firstname
        {
            get
            {
                return this.Entity != null ? this.Entity.Firstname : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Example: assigning "Ann" over a stored "Ann" leaves the dirty state
                    // untouched but still raises Firstname changed; assigning "ann" writes and
                    // flags dirty.
                    if (!Object.Equals(this.Entity.Firstname, value))
                    {
                        this.Entity.Firstname = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Firstname);
                }
            }
        }

        public string Surname
        {
            get
            {
                return this.Entity != null ? this.Entity.Surname : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Surname, value))
                    {
                        this.Entity.Surname = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string Address
        {
            get
            {
                return this.Entity != null ? this.Entity.Address : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Address, value))
                    {
                        this.Entity.Address = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Address);
                }
            }
        }

        public string Number
        {
            get
            {
                return this.Entity != null ? this.Entity.Number : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Number, value))
                    {
                        this.Entity.Number = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Number);
                }
            }
        }

        public string AlternateNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.AlternateNumber : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AlternateNumber, value))
                    {
                        this.Entity.AlternateNumber = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AlternateNumber);
                }
            }
        }

        public string EmailAddress
        {
            get
            {
                return this.Entity != null ? this.Entity.EmailAddress : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EmailAddress, value))
                    {
                        this.Entity.EmailAddress = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EmailAddress);
                }
            }
        }

        /// <summary>
        /// Each field goes through its setter, so trimming marks the wrapper dirty only when
        /// whitespace was actually removed, and raises one notification per field. Null fields are
        /// left null rather than turned into empty strings.
        /// </summary>
        public void TrimAll()
        {
            // Example: " Ann " trims to "Ann", which differs, so it is written and flagged dirty;
            // "Ann" trims to itself and only raises a notification.
            this.Text = this.Text?.Trim();
            this.Firstname = this.Firstname?.Trim();
            this.Surname = this.Surname?.Trim();
            this.Address = this.Address?.Trim();
            this.Number = this.Number?.Trim();
            this.AlternateNumber = this.AlternateNumber?.Trim();
            // With no entity every getter gives the empty string, which trims to empty and is then
            // ignored by the setter, so the whole method changes nothing.
            this.EmailAddress = this.EmailAddress?.Trim();
        }
    }
}
