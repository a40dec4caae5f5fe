/*
 * Wraps a VesselUserMain entity so a screen can bind to, edit and validate one user record. Each
 * property reads from Entity and returns null, false or an empty default when no entity is
 * attached. Each setter writes through only when the value differs by object.Equals, calls
 * AddConditionalIsDirty on that change, and raises PropertyChanged on every assignment to an
 * attached entity. The forename and surname setters also call partial hooks, and UpdateDisplayName
 * builds a display name from the two names through the normal setter. CreateValidationRules
 * registers one rule per property, and the RoleId, EmailId and Password rules depend on other
 * fields or on exceptions.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>  
    /// This class is a wrapper class for VesselUserMain entity class. It contains Model object for VesselUserMain entity with respect 
    /// to its getter and setter properties portraying the screen layout. 
    /// 
    /// Validation rules are also put here to implement data validations on entities properties if any  
    /// </summary>
    public partial class VesselUserMainViewModel : BaseEntityWrapper<VesselUserMain>
    {
        #region VARCHAR PROPERTY

        /// <summary>
        /// Screen wrapper for a user account. Field setters mark the record dirty and raise change
        /// notifications, and the validation rules below check the mandatory fields, the email and
        /// the password length.
        /// </summary>
        public string DepartmentName
        {
            get
            {
                // Returning null when no entity is attached lets bindings read the property before
                // an entity exists, without a null reference error.
                return Entity == null ? null : Entity.DepartmentName;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning the same text again
                    // leaves the dirty state alone. Null and an empty string count as different,
                    // so switching between them marks the record dirty.
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        // This is reached only when the stored text actually changed. Re-assigning
                        // the current value never calls it.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged. When Entity is null, the whole
                    // block is skipped, so the write is lost and no notification is raised.
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string SiteName
        {
            get
            {
                // This setter stores only the name. SiteId is written by its own setter, so
                // nothing here keeps the name and the identifier in step.
                return Entity == null ? null : Entity.SiteName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteName, value))
                    {
                        Entity.SiteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteName);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string OfficeName
        {
            get
            {
                return Entity == null ? null : Entity.OfficeName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string RoleId
        {
            get
            {
                // The emptiness of this value feeds the "Primary role" rule, which also reads
                // UsrId.
                return Entity == null ? null : Entity.RoleId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string RoleName
        {
            get
            {
                // Set independently of RoleId. Validation checks only RoleId, so a name with no
                // identifier still fails while UsrId is blank.
                return Entity == null ? null : Entity.RoleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        #endregion

        #region STRING PROPERTY

        public string CrewId
        {
            get
            {
                return Entity == null ? null : Entity.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string RankId
        {
            get
            {
                return Entity == null ? null : Entity.RankId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        // Stored independently of RankDescription and EquivalentRankId. Changing
                        // one never updates the others.
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        #endregion

        #region BIT PROPERTY

        /// <summary>
        /// Nullable. Null is a separate state from false, so moving between the two marks the
        /// record dirty.
        /// </summary>
        public bool? IsHOD
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsHOD;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed bool? values, so null equals null and true equals true.
                    // Only a real change, including null to false, dirties the record.
                    if (!object.Equals(Entity.IsHOD, value))
                    {
                        Entity.IsHOD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHOD);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string EquivalentRankId
        {
            get
            {
                return Entity == null ? null : Entity.EquivalentRankId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquivalentRankId, value))
                    {
                        Entity.EquivalentRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquivalentRankId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string CrwIdTp
        {
            get
            {
                return Entity == null ? null : Entity.CrwIdTp;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }

        #endregion

        #region BIT PROPERTY

        /// <summary>
        /// Turning this on makes EmailId mandatory in validation. The EmailId rule is not
        /// re-evaluated here, so its message can stay stale until EmailId is next checked.
        /// </summary>
        public bool IsEmailUsedforLogin
        {
            get
            {
                // With no entity attached this reads false, and that also switches off the
                // blank-email check in the EmailId rule.
                return Entity == null ? false : Entity.IsEmailUsedforLogin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEmailUsedforLogin, value))
                    {
                        Entity.IsEmailUsedforLogin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsEmailUsedforLogin);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string RankDescription
        {
            get
            {
                return Entity == null ? null : Entity.RankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string DepId
        {
            get
            {
                // This identifier is what the Department rule checks, not DepartmentName. A record
                // with only DepartmentName filled in still fails that rule.
                return Entity == null ? null : Entity.DepId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string EmailId
        {
            get
            {
                // Stored exactly as typed, with no trimming. Leading or trailing spaces stay in
                // the value and are seen by the "@" check.
                return Entity == null ? null : Entity.EmailId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmailId, value))
                    {
                        Entity.EmailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmailId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string OfficeLoginId
        {
            get
            {
                return Entity == null ? null : Entity.OfficeLoginId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeLoginId, value))
                    {
                        Entity.OfficeLoginId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeLoginId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        /// <summary>
        /// Held in the entity exactly as entered. The only check is the minimum length in the
        /// validation rules below.
        /// </summary>
        public string Password
        {
            get
            {
                return Entity == null ? null : Entity.Password;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting the same password text again does not mark the record dirty, because
                    // the comparison is by value.
                    if (!object.Equals(Entity.Password, value))
                    {
                        Entity.Password = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Password);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string Pcnnumber
        {
            get
            {
                return Entity == null ? null : Entity.Pcnnumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Pcnnumber, value))
                    {
                        Entity.Pcnnumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Pcnnumber);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string SiteId
        {
            get
            {
                return Entity == null ? null : Entity.SiteId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string SitLocCode
        {
            get
            {
                return Entity == null ? null : Entity.SitLocCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SitLocCode, value))
                    {
                        Entity.SitLocCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SitLocCode);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string UserDisplayName
        {
            get
            {
                // UpdateDisplayName reads this value and, when it is blank, writes a generated
                // name back through this same setter.
                return Entity == null ? null : Entity.UserDisplayName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string UsrForename
        {
            get
            {
                return Entity == null ? null : Entity.UsrForename;
            }

            set
            {
                if (Entity != null)
                {
                    // Compared exactly, so changing " " to "" counts as a change and calls the
                    // hook, although validation treats both as blank.
                    if (!object.Equals(Entity.UsrForename, value))
                    {
                        Entity.UsrForename = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and after the entity is updated, so a handler
                        // sees the new forename.
                        OnUsrForenameChanged();
                    }
                    RaisePropertyChanged(() => UsrForename);
                }
            }
        }

        #endregion

        #region STRING PROPERTY

        public string UsrId
        {
            get
            {
                // Reads null when no entity is attached. The RoleId rule treats that as a record
                // without a UsrId, so RoleId becomes mandatory.
                return Entity == null ? null : Entity.UsrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                    }
                    // Only the UsrId notification is raised here. Nothing in this setter re-checks
                    // the RoleId rule, which also reads UsrId.
                    RaisePropertyChanged(() => UsrId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string UsrOffice
        {
            get
            {
                return Entity == null ? null : Entity.UsrOffice;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsrOffice, value))
                    {
                        Entity.UsrOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsrOffice);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string UsrSurname
        {
            get
            {
                return Entity == null ? null : Entity.UsrSurname;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsrSurname, value))
                    {
                        Entity.UsrSurname = value;
                        AddConditionalIsDirty();
                        // Same ordering as the forename: the handler runs after the new surname is
                        // stored.
                        OnUsrSurnameChanged();
                    }
                    RaisePropertyChanged(() => UsrSurname);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string UsrTitle
        {
            get
            {
                return Entity == null ? null : Entity.UsrTitle;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsrTitle, value))
                    {
                        Entity.UsrTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsrTitle);
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills in the display name only for a record with no UsrId yet, only when both names are
        /// present, and only when the display name is still blank. A name the user typed is never
        /// overwritten. Example: forename "Ann" and surname "Lee" give "Ann Lee".
        /// </summary>
        private void UpdateDisplayName()
        {
            // Example: UsrId "U1" skips the whole method, whatever the names are. UsrId "" with
            // surname "Lee" and forename " " also does nothing, because a whitespace forename
            // counts as missing.
            if (string.IsNullOrWhiteSpace(UsrId)
                && !string.IsNullOrWhiteSpace(UsrSurname) && !string.IsNullOrWhiteSpace(UsrForename))
            {
                // A display name made only of spaces counts as blank. So "   " is replaced, and
                // forename "Ann" with surname "Lee" gives "Ann Lee".
                if (string.IsNullOrWhiteSpace(UserDisplayName))
                {
                    // Goes through the property setter, so this marks the record dirty and raises
                    // the change notification like a user edit would.
                    UserDisplayName = UsrForename + " " + UsrSurname;
                }
            }
        }

        /// <summary>
        /// Each rule returns an error message, or null when the value is valid. A whitespace-only
        /// value counts as blank in every check.
        /// </summary>
        void CreateValidationRules()
        {
            // A primary role is required only while UsrId is blank. Once a user has a UsrId, an
            // empty RoleId passes.
            this.AddPropertyValidation(() => RoleId, () =>
            {
                // Example: UsrId null and RoleId "" give the message. UsrId "U7" with RoleId null
                // returns null, so the rule passes.
                return (string.IsNullOrWhiteSpace(UsrId) && string.IsNullOrWhiteSpace(RoleId)) ? "Primary role is mandatory." : null;
            });

            this.AddPropertyValidation(() => UsrSurname, () =>
            {
                return string.IsNullOrWhiteSpace(UsrSurname) ? "Last Name is mandatory." : null;
            });

            this.AddPropertyValidation(() => UsrForename, () =>
            {
                return string.IsNullOrWhiteSpace(UsrForename) ? "First Name is mandatory." : null;
            });

            this.AddPropertyValidation(() => OfficeLoginId, () =>
            {
                // Required in every case, whatever IsEmailUsedforLogin says, so a user who logs in
                // by email still needs this value.
                return string.IsNullOrWhiteSpace(OfficeLoginId) ? "Login Id is mandatory." : null;
            });
            this.AddPropertyValidation(() => UsrTitle, () =>
            {
                return string.IsNullOrWhiteSpace(UsrTitle) ? "Title is mandatory." : null;
            });

            this.AddPropertyValidation(() => UserDisplayName, () =>
            {
                // Mandatory for every record. For a record with no UsrId, UpdateDisplayName can
                // fill it once both names are present.
                return string.IsNullOrWhiteSpace(UserDisplayName) ? "Display Name is mandatory." : null;
            });

            this.AddPropertyValidation(() => DepId, () =>
            {
                // Checks DepId, the identifier, rather than the department name shown on screen.
                return string.IsNullOrWhiteSpace(DepId) ? "Department is mandatory." : null;
            });

            this.AddPropertyValidation(() => EmailId, () =>
            {
                // A blank email fails only when it is used for login. When it is not, a blank
                // email is valid.
                if (IsEmailUsedforLogin && string.IsNullOrWhiteSpace(EmailId))
                {
                    // string.Format produces the text "Email Id cannot be blank."
                    return string.Format("{0} cannot be blank.", "Email Id");
                }
                else
                {
                    // Reached when email is not used for login, and also when it is used and the
                    // value is not blank. Both cases share the format check below.
                    if (!string.IsNullOrWhiteSpace(EmailId))
                    {
                        // The only format check is the presence of "@", so "a@" passes and
                        // "user.example" fails.
                        if ((!EmailId.Contains("@")))
                        {
                            // The check is an ordinal search for "@" anywhere in the value, so
                            // "@x" and "x@" both pass.
                            return "Enter valid email id.";
                        }
                    }
                    // Null tells the validation machinery that the value is valid.
                    return null;
                }
            });

            this.AddPropertyValidation(() => Password, () =>
            {
                // Blank passes, so an existing password can be left untouched. Any other value
                // needs at least 8 characters: 7 fails and 8 passes, even though the message says
                // "greater than".
                if (!string.IsNullOrWhiteSpace(Password) && Password.Length < 8)
                {
                    // Length counts every character, including spaces. So "  abc   " is 8
                    // characters long and passes, even though it has only three visible letters.
                    return "Password should be greater than eight character.";
                }
                else
                    return null;
            });
        }
        /// <summary>
        /// This hook is called by the UsrForename setter after a real change. As a partial void
        /// method it does nothing unless the partial class gives it a body.
        /// </summary>
        partial void OnUsrForenameChanged();
        /// <summary>
        /// The counterpart hook for surname changes. It is called from the UsrSurname setter only
        /// when the stored value really changed.
        /// </summary>
        partial void OnUsrSurnameChanged();

        #region Constructors

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public VesselUserMainViewModel(VesselUserMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument. The new-record
        /// constructor below passes true instead.
        /// </summary>
        public VesselUserMainViewModel(VesselUserMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselUserMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh VesselUserMain and passes true as the third base argument. Apart from
        /// where the entity comes from, this is the only difference from the entity-taking
        /// constructor.
        /// </summary>
        public VesselUserMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselUserMain(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Attaches no entity itself. Until one is set, every getter returns its default and every
        /// setter ignores writes.
        /// </summary>
        public VesselUserMainViewModel()
        {
        }

        #endregion
    }
}
