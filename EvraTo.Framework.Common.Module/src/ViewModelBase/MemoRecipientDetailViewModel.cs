/*
 * Wraps a memo recipient record so a view can bind to its recipient type, names, contact mode,
 * address, identifiers, email and fax. Every property reads straight from the wrapped Entity and
 * writes straight back to it, so the view model keeps no copy of its own. Each setter follows one
 * order: do nothing when there is no entity, store the value and call AddConditionalIsDirty only
 * when it differs, then raise the change notification by property name.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MemoRecipientDetailViewModel : BaseEntityWrapper<MemoRecipientDetail>
    {
        public RecipientType TypeOfRecipient
        {
            // With no entity this returns default(RecipientType), the enum's zero value, so a
            // binding cannot tell a missing entity from a recipient whose type is that zero value.
            get { return Entity != null ? Entity.TypeOfRecipient : default(RecipientType); }
            set
            {
                // When Entity is null the assignment is dropped silently and no notification is
                // raised, so a bound control keeps showing whatever it last displayed.
                if (Entity != null)
                {
                    // The static Object.Equals accepts nulls on either side and compares enum
                    // values by value, so assigning the current type again leaves the dirty state
                    // untouched.
                    if (!Object.Equals(Entity.TypeOfRecipient, value))
                    {
                        Entity.TypeOfRecipient = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every set
                    // made while an entity exists.
                    RaisePropertyChanged(() => TypeOfRecipient);
                }
            }
        }

        public String FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content, so changing FirstName from null to an empty
                    // string counts as a change and calls AddConditionalIsDirty, while assigning a
                    // new "abc" over an existing "abc" does not.
                    if (!Object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public String LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        /// <summary>
        /// Held as free text, unlike TypeOfRecipient which is an enum, so any string is accepted
        /// and the change check is exact and case-sensitive: "Email" replacing "email" counts as a
        /// change and marks the wrapper.
        /// </summary>
        public String PreferredModeOfCommunication
        {
            get { return Entity != null ? Entity.PreferredModeOfCommunication : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PreferredModeOfCommunication, value))
                    {
                        Entity.PreferredModeOfCommunication = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreferredModeOfCommunication);
                }
            }
        }

        public String Address
        {
            get { return Entity != null ? Entity.Address : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public String UserIdentifier
        {
            get { return Entity != null ? Entity.UserIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserIdentifier, value))
                    {
                        Entity.UserIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserIdentifier);
                }
            }
        }

        public String CompanyIdentifier
        {
            get { return Entity != null ? Entity.CompanyIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyIdentifier, value))
                    {
                        Entity.CompanyIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyIdentifier);
                }
            }
        }

        public String Email
        {
            get { return Entity != null ? Entity.Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public String Fax
        {
            get { return Entity != null ? Entity.Fax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Fax);
                }
            }
        }

        /// <summary>
        /// The constructor does no null check of its own; the properties above cope with a null
        /// Entity by returning null or default and ignoring assignments.
        /// </summary>
        public MemoRecipientDetailViewModel(MemoRecipientDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
