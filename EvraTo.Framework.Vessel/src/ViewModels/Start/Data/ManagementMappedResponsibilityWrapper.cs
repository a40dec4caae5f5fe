/*
 * Wraps one vessel responsibility record so that a user can be picked for it through a user lookup
 * with department options. The constructor copies the user id, description and key-contact flag,
 * and builds one department option per Departments enum value. It preselects the option that
 * matches the given department id and, when the record already has a user, preselects that user.
 * Each later pick writes the user id back to the record and asks the owner, through
 * IsResponsibilityAssigned, whether the pick clashes. A clashing pick is rolled back, and the
 * userChanged callback then runs either way.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class ManagementMappedResponsibilityWrapper : BaseWrapper<VesselResponsibilityServiceEntityDetails>
    {
        #region Fields

        /// <summary>
        /// Returning true means the given wrapper's current user choice is rejected, and the
        /// handler then warns and undoes it.
        /// </summary>
        public delegate bool CheckResponsibilityAssigned(ManagementMappedResponsibilityWrapper currentResponsibility);

        /// <summary>
        /// This is optional and runs at the end of every selection change, including one that was
        /// rolled back, so the owner can refresh after either outcome.
        /// </summary>
        private Action _userChanged;
        /// <summary>
        /// The owner sets this public field after construction; while it is null no clash check
        /// runs and any pick is accepted.
        /// </summary>
        public CheckResponsibilityAssigned IsResponsibilityAssigned;

        #endregion

        #region Private Fields

        private bool? _isKeyContact;
        private string _departmentId;
        private UserDepartmentViewModel _selectedDepartment;
        private string _userID;
        private string _description;
        private UserLookupControlViewModel _userLookupData;

        #endregion

        #region Public properties

        public bool? IsKeyContact
        {
            get { return _isKeyContact; }
            set
            {
                Set(() => IsKeyContact, ref _isKeyContact, value);
            }
        }
        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                Set(() => DepartmentId, ref _departmentId, value);
            }
        }
        public string UserID
        {
            get { return _userID; }
            set
            {
                Set(() => UserID, ref _userID, value);
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                Set(() => Description, ref _description, value);
            }
        }
        public UserLookupControlViewModel UserLookupData
        {
            get { return _userLookupData; }
            set
            {
                Set(() => UserLookupData, ref _userLookupData, value);
            }
        }

        #endregion

        #region Ctor

        public ManagementMappedResponsibilityWrapper(VesselResponsibilityServiceEntityDetails entity, INavigationContext context, Action userChanged = null, string departmentId = null, bool? isKeyContact = null) : base(entity, context)
        {            
            IsKeyContact = isKeyContact;
            _userID = entity.UsrId;
            _userChanged = userChanged;
            if (entity != null && entity.VesselResponsibilityType != null)
            {
                Description = entity.VesselResponsibilityType.VrtDesc;                
            }

            // Blank or whitespace ids become null, so a department is only preselected from a real
            // id.
            _departmentId = !string.IsNullOrWhiteSpace(departmentId) ? departmentId : null;
            // Populate Department dropdown
            var departments = new System.Collections.Generic.List<UserDepartmentViewModel>();
            foreach (Departments department in Enum.GetValues(typeof(Departments)))
            {
                departments.Add(new UserDepartmentViewModel(department, NavigationContext));
            }
            if (departments.Any())
            {
                if (!string.IsNullOrWhiteSpace(_departmentId))
                {
                    // Matches on the option entity's key value; if no option has that key,
                    // FirstOrDefault leaves no department selected.
                    _selectedDepartment = departments.Where(x => x.Entity.GetKeyValue() == _departmentId).FirstOrDefault();
                }
                else
                {
                    _selectedDepartment = null;
                }
            }

            UserLookupData = new UserLookupControlViewModel(base.NavigationContext, departments, _selectedDepartment, UserLookupDataOnSelectionChanged);

            // Preselects the existing user, built from the record's display name and user id, so
            // the lookup shows that user without a search.
            if (UserLookupData != null && Entity != null && Entity.UserDetail != null)
            {
                UserLookupData.SelectedItem = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse { UserName = Entity.UserDetail.UsrDisplayName, UserId = Entity.UsrId });
            }
        }
        #endregion

        #region Eventshandlers / Methods
        private void UserLookupDataOnSelectionChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            // Captured before anything changes, so a rejected pick can give the record its earlier
            // user back.
            string previousUserId = Entity != null ? Entity.UsrId : null;
            if (Entity != null)
            {
                // Reads the lookup's own selection; when nothing is selected, UserID becomes an
                // empty string.
                UserID = UserLookupData.SelectedItem == null || UserLookupData.SelectedItem.Entity == null ? string.Empty : UserLookupData.SelectedItem.Entity.UserId;
                // Only a non-blank id is written to the record, so clearing the lookup leaves
                // Entity.UsrId at its old value.
                if (!string.IsNullOrWhiteSpace(UserID))
                {
                    Entity.UsrId = UserID;
                }                
            }
            if (IsResponsibilityAssigned != null)
            {
                // Runs after Entity.UsrId already holds the new id, so the checker sees the
                // candidate user on this record.
                if (CheckResponsibilityAssign())
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Responsibility has already assigned to this user.");
                    // On a rollback, UserID becomes null, the record gets previousUserId back and
                    // the lookup selection is cleared. So picking a clashing user leaves the
                    // entity with the user it had before the pick.
                    UserID = null;
                    if (Entity != null)
                    {
                        Entity.UsrId = previousUserId;
                    }
                    if (UserLookupData != null)
                    {
                        UserLookupData.SelectedItem = null;
                    }
                }
            }
            if (_userChanged != null)
            {
                _userChanged();
            }
        }
        private bool CheckResponsibilityAssign()
        {
            return IsResponsibilityAssigned(this);
        }

        /// <summary>
        /// Drops the callback and cleans the lookup before the base cleanup; afterwards
        /// UserLookupData is null.
        /// </summary>
        public override void Cleanup()
        {
            _userChanged = null;
            if (UserLookupData != null)
            {
                UserLookupData.Cleanup();
                UserLookupData = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
