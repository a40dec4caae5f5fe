/*
 * Wraps one UserDetails record for binding. Each entity-backed property reads through to the
 * wrapped entity. On write, it copies the value into the entity, adds a dirty mark only when the
 * value really differs, and then raises a change notification. Two display flags, IsTempCrew and
 * IsEmailVisible, are not stored on the entity; OnInitialised computes them from CrewId, Email,
 * IsEmailUseForLogin and the view mode. The two-argument constructor runs OnInitialised and the
 * three-argument one does not, so the flags are snapshots that later edits to their sources leave
 * unchanged.
 */
using System;

using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserDetailsViewModel : BaseEntityWrapper<UserDetails>, IDragData
    {
        #region member variables
        /// <summary>
        /// Backs IsTempCrew and is not part of the wrapped UserDetails, so it is never written to
        /// the entity and keeps its value until IsTempCrew is set again.
        /// </summary>
        bool _isTempCrew;
        /// <summary>
        /// Backs IsEmailVisible. Like _isTempCrew it is view state only, and it stays false until
        /// OnInitialised or a caller sets it.
        /// </summary>
        private bool _isEmailVisible;
        private bool _isMapped;
        private bool _isSelected;
        #endregion

        #region properties
        /// <summary>
        /// Every string property below has the same read-through and write-through shape as this
        /// one; only the entity member differs.
        /// </summary>
        public string Identifier
        {
            get
            {
                // With no entity attached, reads return null for strings, false for flags and null
                // for dates, so bindings never throw.
                return this.Entity != null ? this.Entity.Identifier : null;
            }
            set
            {
                // Writes are silently dropped and no change notification is raised while no entity
                // is attached.
                if (this.Entity != null)
                {
                    // A dirty mark is added only when the value really differs, so re-entering the
                    // same text does not flag unsaved changes. object.Equals treats two nulls as
                    // equal.
                    if (!object.Equals(this.Entity.Identifier, value))
                    {
                        // The entity is written before the dirty mark and the notification, so any
                        // handler that reads Identifier in response already sees the new value.
                        this.Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value is unchanged, which lets a
                    // bound control resync after a no-op edit.
                    RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        /// <summary>
        /// CrewId also decides IsTempCrew, but only when OnInitialised runs; setting it here, for
        /// example to "" in the vessel view, leaves IsTempCrew as it was.
        /// </summary>
        public string CrewId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing "ab12" to
                    // "AB12" counts as a change and adds a dirty mark.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return this.Entity != null ? this.Entity.FirstName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FirstName, value))
                    {
                        this.Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    // Passing a lambda rather than a string ties the raised name to the property
                    // at compile time, so renaming FirstName cannot leave a stale name behind.
                    RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public string LastName
        {
            get
            {
                return this.Entity != null ? this.Entity.LastName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No trimming happens here: "Smith " differs from "Smith", so adding a
                    // trailing space marks the model dirty.
                    if (!object.Equals(this.Entity.LastName, value))
                    {
                        this.Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        /// <summary>
        /// Email feeds IsEmailVisible in OnInitialised. Clearing it to whitespace here does not
        /// hide the address until that method runs again.
        /// </summary>
        public string Email
        {
            get
            {
                return this.Entity != null ? this.Entity.Email : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Email, value))
                    {
                        this.Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    // Only Email is notified; no notification is raised for IsEmailVisible, so a
                    // bound visibility stays as it was.
                    RaisePropertyChanged(() => this.Email);
                }
            }
        }

        public string Title
        {
            get
            {
                return this.Entity != null ? this.Entity.Title : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Title);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given. Nothing here derives it from FirstName and LastName, so those
        /// can change without DisplayName following.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.Entity != null ? this.Entity.DisplayName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DisplayName, value))
                    {
                        this.Entity.DisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DisplayName);
                }
            }
        }

        /// <summary>
        /// LoginId has no link to Email or IsEmailUseForLogin in this code, so setting one of them
        /// does not touch the others.
        /// </summary>
        public string LoginId
        {
            get
            {
                return this.Entity != null ? this.Entity.LoginId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LoginId, value))
                    {
                        this.Entity.LoginId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LoginId);
                }
            }
        }

        public string OfficeName
        {
            get
            {
                return this.Entity != null ? this.Entity.OfficeName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfficeName, value))
                    {
                        this.Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeName);
                }
            }
        }

        /// <summary>
        /// OfficeName and OfficeId are separate entity members with separate setters. Changing one
        /// does not update the other, and each real change adds its own dirty mark.
        /// </summary>
        public string OfficeId
        {
            get
            {
                return this.Entity != null ? this.Entity.OfficeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfficeId, value))
                    {
                        this.Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeId);
                }
            }
        }

        public string DepartmentName
        {
            get
            {
                return this.Entity != null ? this.Entity.DepartmentName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        /// <summary>
        /// As with the office pair, DepartmentName and DepartmentId, like CurrentSiteName and
        /// CurrentSiteId, are kept in step only by callers.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return this.Entity != null ? this.Entity.DepartmentId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentId, value))
                    {
                        this.Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        public bool IsUserDeleted
        {
            get
            {
                // A missing entity reads as false, which cannot be told apart from a user who is
                // not deleted.
                return this.Entity != null ? this.Entity.IsUserDeleted : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both bools and compares them by value, so false against
                    // false counts as unchanged.
                    if (!object.Equals(this.Entity.IsUserDeleted, value))
                    {
                        this.Entity.IsUserDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsUserDeleted);
                }
            }
        }

        /// <summary>
        /// Treated as plain text. This setter makes no format or uniqueness check, so any string,
        /// null included, is written to the entity.
        /// </summary>
        public string PNCNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.PNCNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PNCNumber, value))
                    {
                        this.Entity.PNCNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PNCNumber);
                }
            }
        }

        public string CurrentSiteName
        {
            get
            {
                return this.Entity != null ? this.Entity.CurrentSiteName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrentSiteName, value))
                    {
                        this.Entity.CurrentSiteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentSiteName);
                }
            }
        }

        public string CurrentSiteId
        {
            get
            {
                return this.Entity != null ? this.Entity.CurrentSiteId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrentSiteId, value))
                    {
                        this.Entity.CurrentSiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentSiteId);
                }
            }
        }

        public string PrimaryRole
        {
            get
            {
                return this.Entity != null ? this.Entity.PrimaryRole : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PrimaryRole, value))
                    {
                        this.Entity.PrimaryRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PrimaryRole);
                }
            }
        }

        public DateTime? LastLoggedInDate
        {
            get
            {
                // Null here means either no entity or no recorded login. Nullable DateTime values
                // compare by value, and two nulls count as equal.
                return this.Entity != null ? this.Entity.LastLoggedInDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastLoggedInDate, value))
                    {
                        this.Entity.LastLoggedInDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastLoggedInDate);
                }
            }
        }

        public DateTime? LastPasswordChangedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LastPasswordChangedDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so a UTC value and a
                    // local value with the same ticks count as unchanged and add no dirty mark.
                    if (!object.Equals(this.Entity.LastPasswordChangedDate, value))
                    {
                        this.Entity.LastPasswordChangedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPasswordChangedDate);
                }
            }
        }

        /// <summary>
        /// UserProfileTypeCode and UserProfileTypeDesc are stored independently; setting the code
        /// does not look up or replace the description.
        /// </summary>
        public string UserProfileTypeCode
        {
            get
            {
                return this.Entity != null ? this.Entity.UserProfileTypeCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserProfileTypeCode, value))
                    {
                        this.Entity.UserProfileTypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserProfileTypeCode);
                }
            }
        }

        public string UserProfileTypeDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.UserProfileTypeDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserProfileTypeDesc, value))
                    {
                        this.Entity.UserProfileTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserProfileTypeDesc);
                }
            }
        }

        public string ClientId
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientId);
                }
            }
        }

        public string ClientName
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        public bool IsEmailUseForLogin
        {
            get
            {
                // This flag also feeds the e-mail visibility rule in OnInitialised. Changing it
                // here does not recompute IsEmailVisible.
                return this.Entity != null ? this.Entity.IsEmailUseForLogin : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsEmailUseForLogin, value))
                    {
                        this.Entity.IsEmailUseForLogin = value;
                        AddConditionalIsDirty();
                    }
                    // Only IsEmailUseForLogin is notified here. IsEmailVisible keeps its current
                    // value, so a bound e-mail field stays shown or hidden as before.
                    RaisePropertyChanged(() => this.IsEmailUseForLogin);
                }
            }
        }
        #endregion


        /// <summary>
        /// Derives both display flags from the wrapped data and the view mode. They are set once
        /// here, so later edits to CrewId, Email or IsEmailUseForLogin do not update them unless
        /// this runs again.
        /// </summary>
        private void OnInitialised()
        {
            // A user counts as temporary crew only in the vessel view and only when CrewId is
            // null, empty or whitespace. For example, CrewId "  " in the vessel view gives true,
            // and the same value outside the vessel view gives false.
            this.IsTempCrew = string.IsNullOrWhiteSpace(CrewId) && IsVesselView;
            // A blank or whitespace-only Email is never shown. Outside the vessel view any
            // non-blank Email is shown. In the vessel view it is shown only when it is also used
            // for login, so a non-blank Email with IsEmailUseForLogin false stays hidden there.
            this.IsEmailVisible = (!IsVesselView && !string.IsNullOrWhiteSpace(Email)) || (IsVesselView && this.IsEmailUseForLogin && !string.IsNullOrWhiteSpace(Email));
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check and adds no dirty
        /// mark. Every assignment raises the notification, and the value lives only in this model.
        /// </summary>
        public bool IsEmailVisible
        {
            get { return _isEmailVisible; }
            set
            {
                _isEmailVisible = value;
                RaisePropertyChanged(() => IsEmailVisible);
            }
        }

        /// <summary>
        /// Follows the same pattern as IsEmailVisible: view-only, never dirty-marking, and
        /// notifying on each set. OnInitialised writes it through this setter, so its first
        /// notification fires during construction.
        /// </summary>
        public bool IsTempCrew
        {
            get { return _isTempCrew; }
            set
            {
                _isTempCrew = value;
                RaisePropertyChanged(() => IsTempCrew);
            }
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, and its reads go through the
        /// entity-backed getters. When Entity is null those return null and false, so
        /// IsEmailVisible becomes false and IsTempCrew becomes equal to IsVesselView.
        /// </summary>
        public UserDetailsViewModel(UserDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// This overload does not call OnInitialised, so IsTempCrew and IsEmailVisible stay false
        /// until a caller sets them.
        /// </summary>
        public UserDetailsViewModel(UserDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
