/*
 * Adds a new user or edits an existing one. RefreshAsync is the entry point: it reads a dictionary
 * holding "SelectedId" and "Action", and it treats a blank id as add mode and anything else as
 * edit mode. It then creates an empty user model or loads one from the shared API, and after that
 * it loads the department and role lists. Changes to UserDetails re-evaluate SaveCommand. Save
 * validates this model and UserDetails, and when both pass it starts SaveUserDetails without
 * awaiting it. SaveUserDetails reports the outcome, calls the caller's refresh callback on
 * success, clears the dirty state and closes the screen. Cancelled API calls are swallowed.
 */
namespace EvraTo.Framework.Security.ViewModel.User
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.DataServices.WebApiServices;
    using EvraTo.Framework.Common.Extensions;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// AddEditUserViewModel
    /// </summary>
    public class AddEditUserViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Stays false until the first Save attempt. After that, search-text changes re-run
        /// Validate so that errors update live instead of appearing only on save.
        /// </summary>
        private bool _isValidated;

        private string _selectedUserId;
        private bool _isEdit;
        private bool _isLoadComplete;
        private string _selectedOffice;
        private VesselUserMainViewModel _userDetails;
        private List<Lookup> _departmentList;
        private List<RoleDetails> _roleList;
        private RelayCommand _saveCommand;
        private RelayCommand _generatePasswordCommand;
        /// <summary>
        /// Taken from the "Action" entry of the RefreshAsync parameter. It is invoked only after a
        /// save that returns true, so the calling list can reload.
        /// </summary>
        private Action _refreshParentAfterSave;
        #endregion Private Variables

        #region Public Methods

        /// <summary>
        /// To cleanup the objects of the module
        /// </summary>
        public override void Cleanup()
        {
            // Each owned object is cleaned up or emptied before its reference is dropped, and
            // base.Cleanup runs last so the base class tears down after this model's state.
            if (UserDetails != null)
            {
                UserDetails.Cleanup();
                UserDetails = null;
            }
            if (DepartmentList != null) 
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (RoleList != null) 
            {
                RoleList.Clear();
                RoleList = null;
            }

            _refreshParentAfterSave = null;
            _saveCommand = null;
            _generatePasswordCommand = null;
            base.Cleanup();
        }
        #endregion Public Methods

        #region Properties

        /// <summary>
        /// To identify whether its an edit
        /// </summary>
        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }
            set
            {
                Set(() => IsEdit, ref _isEdit, value);
            }
        }
        
        /// <summary>
        /// Load completed of lookup list
        /// </summary>
        public bool IsLoadComplete 
        { 
            get 
            {
                return _isLoadComplete;            
            }
            set
            {
                Set(() => IsLoadComplete, ref _isLoadComplete, value);
            }
        }

        /// <summary>
        /// The selected office navigation
        /// </summary>
        public string SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                Set(() => SelectedOffice, ref _selectedOffice, value);
            }
        }

        /// <summary>
        /// Gets or sets The selected user discription
        /// </summary>
        public VesselUserMainViewModel UserDetails
        {
            get
            {
                return _userDetails;
            }
            set
            {
                Set(() => UserDetails, ref _userDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the _departmentList
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the _roleList
        /// </summary>
        public List<RoleDetails> RoleList
        {
            get
            {
                return _roleList;
            }
            set
            {
                Set(() => RoleList, ref _roleList, value);
            }
        }

        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        /// <summary>
        /// Gets the GeneratePasswordCommand
        /// </summary>
        public RelayCommand GeneratePasswordCommand => _generatePasswordCommand ?? (_generatePasswordCommand = new RelayCommand(GeneratePassword));
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditUserViewModel"/> class.
        /// </summary>
        public AddEditUserViewModel() :
            base("", "", null)
        {
            // Design mode has no navigation data, so a sample user with a fixed title is created
            // to give the designer something to bind to.
            if (IsInDesignMode)
            {
                UserDetails = new VesselUserMainViewModel(new VesselUserMain(), this.NavigationContext);
                UserDetails.UsrTitle =  "Master";
            }
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// Generate password for new user.
        /// </summary>
        private void GeneratePassword()
        {
            // Does nothing when no user is loaded; otherwise it overwrites Password with 9
            // characters drawn from the 36-character upper-case alphabet and digits.
            var passwordLength = 9;
            if (UserDetails != null)
            {
                using (var random = RandomNumberGenerator.Create())
                {
                    var buffer = new byte[4];
                    UserDetails.Password = new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", passwordLength).Select(s =>
                    {
                        random.GetBytes(buffer);
                        // Each character uses 4 fresh bytes from the cryptographic generator, read
                        // as an unsigned int and reduced modulo 36. For example, a value of 100
                        // gives 100 % 36 = 28, which selects '2', because A–Z fill indexes 0–25
                        // and '0' is at index 26.
                        return s[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)s.Length)];
                    }).ToArray());
                }
            }
        }

        /// <summary>
        /// Marks the screen dirty on any search text change. When the text is cleared, it
        /// re-announces SelectedOffice so the bound display refreshes.
        /// </summary>
        private void OnLookupCurrentSearchTextChanged(string text)
        {
            AddIsDirty();
            if (string.IsNullOrWhiteSpace(text))
            {
                RaisePropertyChanged(() => SelectedOffice);
            }

            RaiseCommandChanges();

            // Validation runs only once a save has been attempted.
            if (_isValidated)
                Validate();
        }

        private async Task GetUserDetils(CancellationToken token)
        {
            VesselUserMain userDetail = null;

            try
            {
                userDetail = await this.VMService.DataService.SSSharedAPI.GetVesselUserDetailById(_selectedUserId, token);
            }
            catch (OperationCanceledException)
            {
                // nothing to do here - just navigating away from the screen
            }

            // On cancellation userDetail stays null, so UserDetails keeps its previous value and
            // no handler is attached.
            if (userDetail != null)
            {
                UserDetails = new VesselUserMainViewModel(userDetail, this.NavigationContext, true);
                // Subscribing here lets each edit to the user re-query CanSave.
                UserDetails.PropertyChanged += UserDetails_PropertyChanged;
            }
        }

        private void UserDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Saving is allowed when either the user model or this view model is dirty. For
            // example, a clean UserDetails plus a changed office search text still enables Save.
            return (UserDetails != null && UserDetails.IsDirty) || IsDirty;
        }

        private void Save()
        {
            _isValidated = true;
            // Both validations run before the check so that each one can report its own errors,
            // even if the other fails.
            var itemLaterlValid = Validate();
            var itemInvMatlValid = UserDetails.Validate();

            if (UserDetails.Entity != null && itemInvMatlValid && itemLaterlValid)
                _ = SaveUserDetails();
        }

        private async Task SaveUserDetails()
        {
            // The result starts as false, so a caught cancellation leads to the failure branch
            // below. Only a null result skips the message and leaves the screen open.
            bool? result = false;

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            
            try
            {
                result = await VMService.DataService.SSSharedAPI.SaveUserDetail(UserDetails.Entity, token).WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is removed in finally so that the busy indicator is cleared even when the
                // call throws.
                this.RemoveIsBusy();
            }

            if (result.HasValue)
            {
                if (result ?? false)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "User saved successfully.");
                    _refreshParentAfterSave?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "User saved failed.");
                }

                // The dirty state is cleared and the screen closed after either message, whether
                // the save succeeded or failed.
                ClearIsDirty();
                this.CloseAfterSave();
            }
        }
        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A null selection or entity clears the office id to null and the displayed name to an
            // empty string. UserDetails must already exist here.
            UserDetails.UsrOffice = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyId : null;
            SelectedOffice = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyName : "";
        }

        private async Task GetRoleAndDepartmentList(CancellationToken token)
        {
           // Only active, non-deleted departments are requested.
           var filter = new DepartmentFilter
            {
                IsActive = true,
                ExcludeDeleted = true
            };
            try
            {
                this.DepartmentList = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(filter, false, token);
                // Roles load after departments, so a cancellation between the two calls can leave
                // DepartmentList updated while RoleList keeps its old value. An empty RoleName and
                // the IsVesselView flag limit roles to vessel ones when this is a vessel view.
                this.RoleList = await this.VMService.DataService.SSSharedAPI.GetAllRoleList(new GetRoleListRequest()
                {
                    RoleName = string.Empty,
                    LoadOnlyVesselRoles = this.IsVesselView
                }, token);
            }
            catch (OperationCanceledException)
            {
                // nothing to do here - just navigating away from the screen
            }
        }

        /// <summary>
        /// Initialize the lookups
        /// </summary>
        protected override void Initialise()
        {
            // Company lookup parameters allow the Both and Office company types, with currency
            // shown and credit hidden.
            var companyLookupParameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                {
                    CompanyTypeEnum.Both,
                    CompanyTypeEnum.Office

                },
                ShowCurrency = true,
                ShowCredit = false,
            };
        }
        #endregion Lookups

        #region Management

        /// <summary>
        /// Raise the command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Makes bound controls re-query CanSave after state changes.
            if (this.SaveCommand != null)
                this.SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Refresh the screen data
        /// </summary>
        /// <param name="parameter">Passed parameter from another view model</param>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            this.AddIsBusy();
            // A parameter that is not a string-to-object dictionary skips the add/edit setup; only
            // the lookup lists are loaded.
            var input = parameter as Dictionary<string, object>;
            this.ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            if (input != null)
            {
                // A missing "SelectedId" key throws here. A blank id such as "" makes IsEdit false
                // and sets the title to "Add User".
                _selectedUserId = input["SelectedId"].ToString();
                _refreshParentAfterSave = input["Action"] as Action;
                IsEdit = !string.IsNullOrWhiteSpace(_selectedUserId);
                Title = IsEdit ? "Edit User" : "Add User";
                Description = IsEdit ? "Edit User" : "Add User";
                
                // Add mode starts from an empty user entity that carries the same change handler
                // as a loaded one.
                if (IsEdit == false)
                {
                    UserDetails = new VesselUserMainViewModel(new VesselUserMain(), this.NavigationContext, true);
                    UserDetails.PropertyChanged += UserDetails_PropertyChanged;
                    UserDetails.SetStartMarkDirty();
                }
                else
                {
                    await GetUserDetils(token);
                }
            }

            // Lookup lists are loaded in both modes, and IsLoadComplete is set only once they have
            // been awaited.
            await GetRoleAndDepartmentList(token);

            IsLoadComplete = true;
            this.RemoveIsBusy();
        }
        #endregion Management
    }
}
