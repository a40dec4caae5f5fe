/*
 * Edits one fund request contact row, wrapping a new FundRequestContactDetails and pairing it with
 * a user lookup that fills the row's user fields. The constructor calls OnInitialised, which
 * builds the lookup from every Departments value and registers required-field rules for the user
 * id and name. When the lookup's selection changes, UserLookupControl_SelectedItemChanged writes
 * the chosen user's id, name and email through the ordinary property setters, so those edits mark
 * the wrapper dirty and notify bindings just like manual input. Cleanup releases the lookup before
 * handing off to the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel class for <see cref="FundRequestContactDetails" /> class
    /// </summary>
    public partial class FundRequestContactDetailsViewModel : BaseEntityWrapper<FundRequestContactDetails>
    {
        #region Fields

        /// <summary>
        /// available Contacts lookup
        /// </summary>
        private UserLookupControlViewModel _availableContactsLookup;

        /// <summary>
        /// Attribute Level Details
        /// </summary>
        private SpecialisedObservableCollection<FNAttributeLookupCodeDetails> _levelDetails = null;

        #endregion

        /// <summary>
        /// Handles a change of the selected user in the contacts lookup.
        /// </summary>
        /// <param name="selectedUser">Selected User.</param>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedUser)
        {
            // Both the scroll item and its wrapped entity must be present; an item without an
            // entity is handled like no selection.
            if ((selectedUser != null) && (selectedUser.Entity != null))
            {
                // Going through the setters instead of the entity means each changed field is
                // marked dirty and raises its own notification.
                this.UsrId = selectedUser.Entity.UserId;
                this.UserName = selectedUser.Entity.UserName;
                this.UserEmail = selectedUser.Entity.UserEmail;
            }
            else
            {
                // Clearing the selection resets only the name; UsrId and UserEmail keep the
                // previous user's values, so the row still carries the old id while the name rule
                // reports "Name is missing.".
                this.UserName = null;
            }
        }

        /// <summary>
        /// Performs cleanup of resources and event subscriptions used by this instance. 
        /// </summary>
        public override void Cleanup()
        {
            // The lookup is cleaned and released only when it has a view; a lookup without one
            // stays referenced by this field.
            if ((_availableContactsLookup != null) && (this._availableContactsLookup.View != null))
            {
                _availableContactsLookup.Cleanup();
                _availableContactsLookup = null;
            }
            // Base cleanup runs last, after the lookup has been detached.
            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// Gets or sets FrcId. 
        /// </summary>
        public string FrcId
        {
            get => Entity != null ? Entity.FrcId : null;
            set
            {
                if (Entity != null)
                {
                    // Value comparison means reassigning the same id does not mark the row dirty,
                    // though the notification still fires.
                    if (!Equals(Entity.FrcId, value))
                    {
                        Entity.FrcId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FrcId);
                }
            }
        }

        /// <summary>
        /// Gets or sets FctId. 
        /// </summary>
        public string FctId
        {
            get => Entity != null ? Entity.FctId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FctId, value))
                    {
                        Entity.FctId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FctId);
                }
            }
        }

        /// <summary>
        /// Gets or sets FctDescription. 
        /// </summary>
        public string FctDescription
        {
            get => Entity != null ? Entity.FctDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FctDescription, value))
                    {
                        Entity.FctDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FctDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets UsrId. 
        /// </summary>
        public string UsrId
        {
            get => Entity != null ? Entity.UsrId : null;
            set
            {
                if (Entity != null)
                {
                    // UsrId is also what OnInitialised checks to seed the lookup, but setting it
                    // here does not touch the lookup's current selection.
                    if (!Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UsrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets FltId. 
        /// </summary>
        public string FltId
        {
            get => Entity != null ? Entity.FltId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FltId, value))
                    {
                        Entity.FltId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FltId);
                }
            }
        }

        /// <summary>
        /// Gets or sets userName. 
        /// </summary>
        public string UserName
        {
            get => Entity != null ? Entity.UserName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserName);
                }
            }
        }

        /// <summary>
        /// Gets or sets userEmail. 
        /// </summary>
        public string UserEmail
        {
            get => Entity != null ? Entity.UserEmail : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserEmail, value))
                    {
                        Entity.UserEmail = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserEmail);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsFrcDeleted.
        /// </summary>
        /// <value>The company IsFrcDeleted flag.</value>
        public bool IsFrcDeleted
        {
            
            // Falls back to false with no entity, so the flag never reads as unset.
            get => Entity != null ? Entity.IsFrcDeleted : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFrcDeleted, value))
                    {
                        Entity.IsFrcDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsFrcDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets FlnId. 
        /// </summary>
        public string FlnId
        {
            get => Entity != null ? Entity.FlnId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FlnId, value))
                    {
                        Entity.FlnId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FlnId);
                }
            }
        }

        /// <summary>
        /// Gets or sets FlnDescription. 
        /// </summary>
        public string FlnDescription
        {
            get => Entity != null ? Entity.FlnDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FlnDescription, value))
                    {
                        Entity.FlnDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FlnDescription);
                }
            }
        }
        #endregion

        #region Methods

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FundRequestContactDetailsViewModel" /> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public FundRequestContactDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundRequestContactDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        
        /// <summary>
        /// Performs OnInitialised tasks.
        /// </summary>
        private void OnInitialised()
        {
            // Orders the department values by their description text rather than their declaration
            // order before each one is wrapped for the lookup.
            var userDepartmentslist = EnumsHelper.GetValues<Departments>().OrderBy(x => x.GetDescription()).ToList();
            var userDepartments = new List<UserDepartmentViewModel>();
            userDepartmentslist.ForEach(x => userDepartments.Add(new UserDepartmentViewModel(x, NavigationContext)));

            // The last argument wires lookup selections to UserLookupControl_SelectedItemChanged,
            // which is the only path in this class from the lookup into the row.
            AvailableContactsLookup = new UserLookupControlViewModel(NavigationContext, userDepartments, null, UserLookupControl_SelectedItemChanged);
            // Seeds the lookup with the row's current user only when the lookup has no selection
            // of its own and UsrId holds non-blank text.
            if(AvailableContactsLookup.SelectedItem == null && !string.IsNullOrWhiteSpace(UsrId))
            {
                // The seeded item is built from the row's own id, name and email, not from a user
                // search result.
                AvailableContactsLookup.SelectedItem = new BaseScrollItem<UserSearchResponse>
                {
                    Entity = new UserSearchResponse
                    {
                        UserId = UsrId,
                        UserName = UserName,
                        UserEmail = UserEmail,
                    }
                };
            }
                
            // Both rules treat whitespace as missing and return null when valid; the email has no
            // rule, so a contact can validate without one.
            AddPropertyValidation(() => UsrId, () => string.IsNullOrWhiteSpace(UsrId) ? "User Id is missing." : null);
            AddPropertyValidation(() => UserName, () => string.IsNullOrWhiteSpace(UserName) ? "Name is missing." : null);
           
           
        }

        #endregion
        #endregion

        /// <summary>
        /// Assigned in OnInitialised and set back to null by Cleanup through the field, which
        /// bypasses this setter and its notification.
        /// </summary>
        public UserLookupControlViewModel AvailableContactsLookup
        {
            get { return _availableContactsLookup; }
            set
            {
                // No equality check and no cleanup of a previous lookup: each assignment replaces
                // the reference and raises a notification.
                _availableContactsLookup = value;
                RaisePropertyChanged(() => AvailableContactsLookup);
            }
        }
    }
}
