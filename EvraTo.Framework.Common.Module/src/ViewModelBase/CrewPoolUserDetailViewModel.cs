/*
 * Wraps a CrewPoolUserDetail entity for binding, using the same read-through, compare, mark-dirty
 * and notify pattern on every entity-backed property. Construction runs OnInitialised, which
 * builds MemberRoleList from a static attribute list shared by all instances, picks
 * SelectedMemberRole from the entity's MemberRole, and adds a rule that AssignedBy must be set.
 * That static list has to be loaded by InitUserRolesPersistanceAsync before wrappers are built, or
 * their role lists stay empty. CleanupUserRolesPersistance releases the shared list, and Cleanup
 * releases each instance's selection state before the base class cleans up.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPoolUserDetailViewModel : BaseEntityWrapper<CrewPoolUserDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPoolUserDetailViewModel(CrewPoolUserDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPoolUserDetailViewModel(CrewPoolUserDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once the base constructor has the entity, so the role lookup uses the entity's
            // stored MemberRole.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewPoolUserDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Static and shared by every instance; filled by InitUserRolesPersistanceAsync and emptied
        /// by CleanupUserRolesPersistance. Each instance copies it into its own MemberRoleList
        /// during construction.
        /// </summary>
        private static List<TableAttribute> _userRolesPersistance;
        /// <summary>
        /// Set through AssignedBy, checked by the validation rule, and cleaned up and nulled in
        /// Cleanup.
        /// </summary>
        private BaseScrollItem<UserSearchResponse> _assignedBy;
        private List<Lookup> _memberRoleList;
        /// <summary>
        /// Chosen once at construction. Setting it does not write MemberRole or mark the wrapper
        /// dirty, and changing MemberRole later does not move it.
        /// </summary>
        private Lookup _selectedMemberRole;
        private bool _isForHobGroup;

        #region Properties

        /// <summary>
        /// Every entity-backed property follows one pattern. With no entity the getter returns null
        /// or false and the setter does nothing. Otherwise the value is stored and
        /// AddConditionalIsDirty is called only when object.Equals sees a change, while
        /// PropertyChanged is raised in both cases.
        /// </summary>
        public string CrewPoolTeamId
        {
            get
            {
                return Entity != null ? Entity.CrewPoolTeamId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolTeamId, value))
                    {
                        Entity.CrewPoolTeamId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolTeamId);
                }
            }
        }
        public string UserId
        {
            get
            {
                return Entity != null ? Entity.UserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string CrewPoolDescription
        {
            get
            {
                return Entity != null ? Entity.CrewPoolDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }
        public string UserDisplayName
        {
            get
            {
                return Entity != null ? Entity.UserDisplayName : null;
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
        public string JobTitle
        {
            get
            {
                return Entity != null ? Entity.JobTitle : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTitle, value))
                    {
                        Entity.JobTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTitle);
                }
            }
        }
        /// <summary>
        /// Read through Entity?., so the getter returns null both for a missing entity and for an
        /// entity holding null. object.Equals treats null over null as no change, so nothing is
        /// marked dirty.
        /// </summary>
        public bool? IsPotDefault
        {
            get
            {
                return Entity?.IsPotDefault;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPotDefault, value))
                    {
                        Entity.IsPotDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPotDefault);
                }
            }
        }
        public bool? IsPotManager
        {
            get
            {
                return Entity?.IsPotManager;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPotManager, value))
                    {
                        Entity.IsPotManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPotManager);
                }
            }
        }
        /// <summary>
        /// Compared as decimal text with the Identifier of each lookup when SelectedMemberRole is
        /// chosen at construction. A value of 4 matches the lookup whose Identifier is "4".
        /// </summary>
        public int? MemberRole
        {
            get
            {
                return Entity?.MemberRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MemberRole, value))
                    {
                        Entity.MemberRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemberRole);
                }
            }
        }
        /// <summary>
        /// Held separately from MemberRole and not refreshed when MemberRole or SelectedMemberRole
        /// changes.
        /// </summary>
        public string MemberRoleDesc
        {
            get
            {
                return Entity != null ? Entity.MemberRoleDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MemberRoleDesc, value))
                    {
                        Entity.MemberRoleDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemberRoleDesc);
                }
            }
        }
        public bool? IsPotCancelled
        {
            get
            {
                return Entity?.IsPotCancelled;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPotCancelled, value))
                    {
                        Entity.IsPotCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPotCancelled);
                }
            }
        }
        /// <summary>
        /// Written by GetUserHobRolesDetailsAsync through this setter, so a loaded value that
        /// differs from the stored one marks the wrapper dirty.
        /// </summary>
        public string UserRoles
        {
            get
            {
                return Entity != null ? Entity.UserRoles : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRoles, value))
                    {
                        Entity.UserRoles = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRoles);
                }
            }
        }
        public bool isDisplayAsContact
        {
            get
            {
                return Entity != null ? Entity.isDisplayAsContact : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.isDisplayAsContact, value))
                    {
                        Entity.isDisplayAsContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isDisplayAsContact);
                }
            }
        }
        public bool isUserEmailAvailable
        {
            get
            {
                return Entity != null ? Entity.isUserEmailAvailable : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.isUserEmailAvailable, value))
                    {
                        Entity.isUserEmailAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isUserEmailAvailable);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// For a fresh entity whose MemberRole has no value, SelectedMemberRole becomes the first
        /// lookup, if any were loaded.
        /// </summary>
        public CrewPoolUserDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewPoolUserDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Methods
        private void OnInitialised()
        {
            // Starts as an empty list so bindings get a non-null list when the shared attribute
            // list is null or empty.
            MemberRoleList = new List<Lookup>();
            GetCrewPoolMemberRoles();
            CreateValidationRules();
        }
        /// <summary>
        /// Marks the wrapper itself busy and releases any earlier token before creating one for
        /// this call. On cancellation the exception is swallowed and UserRoles keeps its old value;
        /// finally removes the busy mark in every case.
        /// </summary>
        private async Task GetUserHobRolesDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                UserRoles = await VMService.DataService.CrewingDataserviceAPI.GetHobUserRolesById(UserId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void CreateValidationRules()
        {
            // The rule returns the message while AssignedBy is null and the empty string for any
            // other value. It is registered once per instance, from OnInitialised.
            AddPropertyValidation<BaseScrollItem<UserSearchResponse>>(() => AssignedBy, () =>
            {
                if (AssignedBy == null)
                {
                    return "User cannot be blank.";
                }
                else
                {
                    return string.Empty;
                }
            });
        }
        private void GetCrewPoolMemberRoles()
        {
            // With no loaded attributes, MemberRoleList stays the empty list from OnInitialised
            // and SelectedMemberRole stays null.
            if (_userRolesPersistance != null && _userRolesPersistance.Any())
            {
                // Each attribute becomes a new Lookup, with BitValue as text for Identifier and
                // AttributeDescription for Description, in the attribute list's order. Because
                // this is a copy, the instance is unaffected when the shared list is later
                // cleared.
                MemberRoleList = _userRolesPersistance.Select(x => new Lookup { Identifier = x.BitValue.ToString(), Description = x.AttributeDescription }).ToList();
                if (MemberRoleList != null && MemberRoleList.Any())
                {
                    if (MemberRole.HasValue)
                    {
                        // No matching Identifier leaves SelectedMemberRole null; with duplicates,
                        // the first in list order wins.
                        SelectedMemberRole = MemberRoleList.Where(x => x.Identifier == MemberRole.ToString()).FirstOrDefault();
                    }
                    else
                    {
                        // With no stored role, the first lookup is selected.
                        SelectedMemberRole = MemberRoleList.FirstOrDefault();
                    }
                }
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Replaces the shared list for wrappers built afterwards; wrappers already built keep
        /// their own copies. Cancellation is swallowed and leaves the previous list, or null, in
        /// place, while other exceptions reach the caller.
        /// </summary>
        public static async Task InitUserRolesPersistanceAsync(string tableName, IViewModelService viewModelService, CancellationToken token)
        {
            try
            {
                _userRolesPersistance = await viewModelService.DataService.SSSharedAPI.GetTableAttributesByName(tableName, token);
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Clears the shared list before dropping it. Instance lists were built with ToList and are
        /// separate objects, so they are untouched.
        /// </summary>
        public static void CleanupUserRolesPersistance()
        {
            if (_userRolesPersistance != null)
            {
                _userRolesPersistance.Clear();
                _userRolesPersistance = null;
            }
        }
        /// <summary>
        /// _assignedBy is released through the field, so no PropertyChanged is raised for
        /// AssignedBy. MemberRoleList and SelectedMemberRole go through their setters and do
        /// notify, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_assignedBy != null)
            {
                _assignedBy.Cleanup();
                _assignedBy = null;
            }
            if (MemberRoleList != null)
            {
                MemberRoleList.Clear();
                MemberRoleList = null;
            }
            if (SelectedMemberRole != null)
            {
                SelectedMemberRole = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Wrapper-only value: setting it raises PropertyChanged but never marks the wrapper dirty.
        /// </summary>
        public BaseScrollItem<UserSearchResponse> AssignedBy
        {
            get { return _assignedBy; }
            set
            {
                _assignedBy = value;
                RaisePropertyChanged(() => AssignedBy);
            }
        }

        public bool IsForHobGroup
        {
            get { return _isForHobGroup; }
            set
            {
                _isForHobGroup = value;
                RaisePropertyChanged(() => IsForHobGroup);
            }
        }

        /// <summary>
        /// Replaced, not edited, by GetCrewPoolMemberRoles. A plain List raises no notice for added
        /// or removed items, only for a new list set through this setter.
        /// </summary>
        public List<Lookup> MemberRoleList
        {
            get { return _memberRoleList; }
            set
            {
                _memberRoleList = value;
                RaisePropertyChanged(() => MemberRoleList);
            }
        }

        public Lookup SelectedMemberRole
        {
            get { return _selectedMemberRole; }
            set
            {
                _selectedMemberRole = value;
                RaisePropertyChanged(() => SelectedMemberRole);
            }
        }
    }
}
