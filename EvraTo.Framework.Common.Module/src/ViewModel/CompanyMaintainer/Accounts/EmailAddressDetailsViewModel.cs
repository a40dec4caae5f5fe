namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    using System;
    using System.Text.RegularExpressions;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

    /// <summary>
    /// ViewModel for the Email address details from the  Company maintainer.
    /// </summary>
    public class EmailAddressDetailsViewModel : BaseEntityWrapper<EmailAddressDetails>
    {        
        public EmailAddressDetailsViewModel(EmailAddressDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OrcId.
        /// </summary>
        public string OrcId
        {
            get
            {
                // The view model property is OrcId while the entity field is OcrId; bindings and
                // validation use OrcId.
                return Entity?.OcrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OcrId, value))
                    {
                        Entity.OcrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrcId);
                }
            }
        }

        /// <summary>
        /// CompanyId.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return Entity?.CompanyId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        /// <summary>
        /// Email.
        /// </summary>
        public string Email
        {
            get
            {
                return Entity?.Email;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Email);
                }
            }
        }

        /// <summary>
        /// Type Id.
        /// </summary>
        public string TypeId
        {
            get
            {
                return Entity?.TypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TypeId);
                }
            }
        }

        /// <summary>
        /// Type Description.
        /// </summary>
        public string TypeDescription
        {
            get
            {
                return Entity?.TypeDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeDescription, value))
                    {
                        Entity.TypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TypeDescription);
                }
            }
        }

        /// <summary>
        /// IsDeleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // With no entity this reads as false, so a missing entity is treated as not
                // deleted.
                return Entity != null ? Entity.IsDeleted : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools here; the comparison still works by value, so only
                    // an actual flip marks the wrapper dirty.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// CreatedBy.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return Entity?.CreatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        /// <summary>
        /// Created On.
        /// </summary>
        public DateTime? CreatedOn
        {
            get
            {
                // With no entity this reads as null, matching an entity whose date was never set.
                return Entity == null ? default(DateTime?) : Entity.CreatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    // Equals on nullable dates compares by value, so setting the same date again
                    // does not mark the wrapper dirty.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        /// <summary>
        /// UpdatedBy.
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// UpdatedOn.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.UpdatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        
        /// <summary>
        /// E-mail regular expression expects atleast 1 [a-z0-9.] sets for username part and atleast 1 [a-z0-9.] sets for domain name part
        /// Username can contain quotes and can contain [!#$%&'`*+-/=?^_`{|}~] expressions but must not start or ends with those expressions.
        /// There could be no double quotes without backslash in username part and no single quotes without backslash in username part.
        /// Username should not end with (dot) expressions like '.Name.'.
        /// Username and Domain name aren't allowed to start or end with (dash) '-' expression.
        /// Username and Domain name aren't allowed to have two consecutive (dot) '.' expression (Like Domain..Com or Domain.com..au)
        /// Expression may not start with any expression other than [a-z0-9'"] sets
        /// Username part may contain [.-] expressions between the a-z or 0-9 text.
        /// Between the (@) expression username and domain name pats there may be no spaces or tabs allowed.
        /// There could be 1 or more assci symbols in username and domain name part.
        /// Please note ranges are in format '[0-9a-z]' and has no sacpes, E.g. [a-z]
        /// Please note assci alphabets may contain any number of assci characters like, não would contain ã and ç chars and its eligible expression.
        /// Domain names must have the pattern {name}.{tld} and contains doesn't contain any symbols expression. 
        /// Domain Name expression may contain only aphha and numeric characters with symbol (-) expression support.
        /// Domain Name can't start with a symbol (-) like -Google.com must be invalid.
        /// Domain Name tld (Top level domain name) must contain atleast 2 or maximum 24 (unicode still missing in last check) chars like .com, .org etc.
        /// Domain name can't have two consecutive (dot) '.' expressions in between (Domain Name part).
        /// Currently following obvious cases does not considers as valid email addresses in the whole expression,
        /// jhkgfjdshgkld;fjghfkdsljghfdlkshgjfdhgjlfkdshglkfjdshgljfdkhgjfdlkhgjfdhgkljfdshgldkjfhglkdshg.com@gmail.com
        /// jhkgfjdshgkld;fjghfkdsljghfdlkshgjfdhgjlfkdshglkfjdshgljfdkhgjfdlkhgjfdhgkljfdshgldkjfhglkdshg@jhkgfjdshgkld;fjghfkdsljghfdlkshgjfdhgjlfkdshglkfjdshgljfdkhgjfdlkhgjfdhgkljfdshgldkjfhglkdshg.com
        ///     Description:  Email Address.
        /// </summary>
        private readonly Regex _emailRegex = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailAddressDetailsViewModel" /> class.
        /// </summary>
        public EmailAddressDetailsViewModel(EmailAddressDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both entity constructors run OnInitialised, so whatever setup hangs off it happens
            // exactly once per instance.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailAddressDetailsViewModel" /> class.
        /// </summary>
        public EmailAddressDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EmailAddressDetails(), context, true, isStartMarkingDirty, true)
        {
            // A brand new empty entity is passed with the third base flag true, unlike the
            // constructor above, which passes false for an existing entity.
            this.OnInitialised();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailAddressDetailsViewModel" /> class.
        /// </summary>
        public EmailAddressDetailsViewModel()
        {
       
        }

        /// <summary>
        /// Add validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // The rules depend on TypeId: an Email-type entry must be non-blank and match the
            // pattern, a Domain-type entry only needs to be non-blank, and any other type accepts
            // anything including blank.
            this.AddPropertyValidation(() => this.Email, () =>
            {
                // The format check only runs for non-blank values, so a blank Email-type entry
                // reaches the "cannot be blank" message below rather than "invalid".
                if (!string.IsNullOrWhiteSpace(this.Email) &&
                    this.TypeId == EnumsHelper.GetKeyValue(EmailType.Email) &&
                    !this._emailRegex.IsMatch(this.Email))
                {
                    return "Entered email address is invalid.";
                }
                else if (string.IsNullOrWhiteSpace(this.Email) &&
                        this.TypeId == EnumsHelper.GetKeyValue(EmailType.Email))
                {
                    return "Email cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(this.Email) &&
                        this.TypeId == EnumsHelper.GetKeyValue(EmailType.Domain))
                {
                    return "Domain cannot be blank.";
                }

                // A null result means the property is valid.
                return null;
            });

            this.AddPropertyValidation(() => this.TypeDescription, () =>
            {
                // Whitespace-only text counts as blank, so "  " is rejected the same as null.
                if (String.IsNullOrWhiteSpace(this.TypeDescription))
                {
                    return "Type cannot be blank.";
                }

                return null;
            });
        }
    }
}
