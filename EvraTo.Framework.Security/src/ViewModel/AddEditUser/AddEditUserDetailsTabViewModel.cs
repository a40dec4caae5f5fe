/*
 * Backs a user details tab that edits a shared UserDetailMainViewModel. InitialiseData builds
 * three lookups for company/office, site and owner/client, whose selection callbacks copy ids and
 * names onto the shared object, and it starts a background load of departments and user profiles.
 * Choosing a profile writes its identifier to the shared object; the Site profile disables the
 * company lookup and mirrors the chosen site into it. Every property change on the shared object
 * calls the _raise callback and may refresh IsTabValid, and Cleanup detaches these handlers and
 * releases the lookups and the shared object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback run on every PropertyChanged of the shared object, before validity is
        /// rechecked; Cleanup sets it to null.
        /// </summary>
        public System.Action _raise;

        #region Fields
        private bool _isEdit;
        private UserDetailMainViewModel _sharedObject;
        private CompanyLookupControlViewModel _companyLookupControl;
        private SiteDetailLookupControlViewModel _siteListLookupControl;
        private string _selectedOffice;
        private string _selectedClient;
        private List<Lookup> _departmentList;
        private List<Lookup> _profileList;
        private CompanyLookupControlViewModel _ownerLookup;
        private Lookup _selectedUserProfile;
        /// <summary>
        /// True while the shared object's profile type equals the Site key, as computed in
        /// OnSelectedUserProfileChanged.
        /// </summary>
        private bool _isCompanyLooupDisabled;
        #endregion

        #region Properties

        #region Public Properties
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
        public UserDetailMainViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        public CompanyLookupControlViewModel CompanyLookupControl
        {
            get
            {
                return _companyLookupControl;
            }

            set
            {
                Set(() => CompanyLookupControl, ref _companyLookupControl, value);
            }
        }

        public SiteDetailLookupControlViewModel SiteListLookupControl
        {
            get
            {
                return _siteListLookupControl;
            }

            set
            {
                Set(() => SiteListLookupControl, ref _siteListLookupControl, value);
            }
        }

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

        public string SelectedClient
        {
            get
            {
                return _selectedClient;
            }

            set
            {
                Set(() => SelectedClient, ref _selectedClient, value);
            }
        }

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

        public List<Lookup> ProfileList
        {
            get
            {
                return _profileList;
            }

            set
            {
                Set(() => ProfileList, ref _profileList, value);
            }
        }

        public CompanyLookupControlViewModel OwnerLookupControl
        {
            get
            {
                return _ownerLookup;
            }

            set
            {
                Set(() => OwnerLookupControl, ref _ownerLookup, value);
            }
        }

        public Lookup SelectedUserProfile
        {
            get
            {
                return _selectedUserProfile;
            }

            set
            {
                // Set returns true only when the value actually changes, so choosing the profile
                // already selected does nothing.
                if (Set(() => SelectedUserProfile, ref _selectedUserProfile, value))
                {
                    // A null selection is stored but leaves the shared object's profile type and
                    // the lookup state as they were.
                    if (value != null)
                    {
                        // Comparing first avoids writing, and raising a change on the shared
                        // object, when it already holds this identifier.
                        if (SharedObject != null && !Object.Equals(SharedObject.UserProfileType, value.Identifier))
                        {
                            SharedObject.UserProfileType = value.Identifier;
                        }
                        OnSelectedUserProfileChanged();
                    }
                }
            }
        }

        public bool IsCompanyLookupDisabled
        {
            get
            {
                return _isCompanyLooupDisabled;
            }

            set
            {
                Set(() => IsCompanyLookupDisabled, ref _isCompanyLooupDisabled, value);
            }
        }

        #endregion


        #endregion

        #region Command
        private RelayCommand _generatePasswordCommand;
        public RelayCommand GeneratePasswordCommand
        {
            get
            {
                // Created on first access and then reused; Cleanup drops it, so a later access
                // builds a new command.
                return _generatePasswordCommand ?? (_generatePasswordCommand = new RelayCommand(GeneratePassword));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The handler is attached before InitialiseData builds the lookups. Edit mode means the
        /// shared object has a non-blank UserId, and in that mode the lookups are seeded from the
        /// stored values.
        /// </summary>
        public AddEditUserDetailsTabViewModel(INavigationContext navigationContext, UserDetailMainViewModel sharedObject) : base(navigationContext, "USER DETAILS", true, true)
        {
            SharedObject = sharedObject;
            SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            InitialiseData();
            IsEdit = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.UserId);
            if (IsEdit)
            {
                // A company entry is built only when both id and name are non-blank; otherwise the
                // selection is null. The owner lookup on the next line follows the same rule.
                CompanyLookupControl.SelectedItem = !string.IsNullOrWhiteSpace(SharedObject.OfficeId) && !string.IsNullOrWhiteSpace(SharedObject.OfficeName) ? new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = SharedObject.OfficeId, CompanyName = SharedObject.OfficeName }) : null;
                OwnerLookupControl.SelectedItem = !string.IsNullOrWhiteSpace(SharedObject.ClientId) && !string.IsNullOrWhiteSpace(SharedObject.ClientName) ? new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = SharedObject.ClientId, CompanyName = SharedObject.ClientName }) : null;

                // In edit mode the site lookup is always given an item built from the entity's
                // site id, name and location code, even when those are empty.
                SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteInfoViewModel>(new SiteInfoViewModel(new SiteInfo() { SITID = SharedObject.Entity.SiteId, SITName = SharedObject.Entity.SiteName, SITLocCode = SharedObject.Entity.SiteLocCode }, NavigationContext, false));
            }
        }

        /// <summary>
        /// Design-time constructor: sample data is built only when IsInDesignMode is true, and its
        /// lookups get no selection callbacks, so selections there write nothing back.
        /// </summary>
        public AddEditUserDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "USER DETAILS", false)
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                DepartmentList = new List<Lookup>();
                DepartmentList.Add(new Lookup() { Identifier = "1", Description = "Department" });

                SharedObject = new UserDetailMainViewModel(navigationContext)
                {
                    Title = "Master",
                    FirstName = "Jane",
                    LastName = "Doe",
                    LoginIdOrPCN = "jdoe",
                    UserPassword = "<password>",
                    DisplayName = "Jane Doe",
                    EmailId = "jane.doe@mail.example",
                    DepId = "1"
                };

                CompanyLookupParameters CompanyLookupParameters = new CompanyLookupParameters()
                {
                    CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum>() { CompanyTypeEnum.Client, CompanyTypeEnum.Office },
                    ShowCurrency = true,
                    ShowCredit = false
                };

                CompanyLookupControl = new CompanyLookupControlViewModel(navigationContext, CompanyLookupParameters, null, false);
                CompanyLookupControl.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = "123", CompanyName = "Sample.Office.Glasgow" });
                SiteListLookupControl = new SiteDetailLookupControlViewModel(navigationContext, null);
                SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteInfoViewModel>(new SiteInfoViewModel(new SiteInfo() { SITName = "Mumbai" }, navigationContext, false));
            }
        }

        #endregion

        #region Override/Implementation
        /// <summary>
        /// Runs InitialiseData again, which replaces all three lookups with new instances and
        /// restarts the department and profile load, so selections held by the earlier lookups are
        /// no longer shown.
        /// </summary>
        public override void Initialise()
        {
            InitialiseData();
        }

        /// <summary>
        /// Validity comes entirely from the shared object; the result is also cached in IsTabValid
        /// for the tab host.
        /// </summary>
        public override bool Validate()
        {
            IsTabValid = SharedObject.Validate();
            return IsTabValid;
        }
        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// Method executes on shared object property change
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="eventArgs">Property Changed Event Arguments</param>
        private void SharedObject_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (_raise != null)
            {
                _raise();
            }
            // IsTabValid is refreshed only after the shared object has been validated once, and
            // only for properties that have a validation rule; a change to any other property
            // leaves the flag as it was.
            if (SharedObject != null && SharedObject.IsValidated && SharedObject.ValidationRules != null && SharedObject.ValidationRules.Keys.Contains(eventArgs.PropertyName))
            {
                IsTabValid = SharedObject.IsValid;
            }
        }

        /// <summary>
        /// Initialises the lookups and the dropdown data.
        /// </summary>
        private void InitialiseData()
        {
            // The office lookup searches Client and Office companies and shows currency but not
            // credit.
            CompanyLookupParameters CompanyLookupParameters = new CompanyLookupParameters()
            {
                CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum>() { CompanyTypeEnum.Client, CompanyTypeEnum.Office },
                ShowCurrency = true,
                ShowCredit = false
            };

            // Its callback copies the chosen company into the shared object's Office fields.
            CompanyLookupControl = new CompanyLookupControlViewModel(NavigationContext, CompanyLookupParameters, CompanyLookupOnSelectedItemChanged, false);
            // Editing the search text marks the tab dirty.
            CompanyLookupControl.OnCurrentSearchTextChanged += OnLookupCurrentSearchTextChanged;
            SiteListLookupControl = new SiteDetailLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            // The owner lookup searches only Owner companies; its callback fills the Client
            // fields.
            CompanyLookupParameters companyLookupOwnerParameters = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.Owner,
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Owner }
            };
            OwnerLookupControl = new CompanyLookupControlViewModel(NavigationContext, companyLookupOwnerParameters, OwnerLookupValueChange, false);

            // Sets the initial disabled state from the current profile type, before the profile
            // list has loaded.
            OnSelectedUserProfileChanged();
            // Not awaited: InitialiseData returns at once, and the lists and selected profile
            // arrive later.
            Task task = GetDepartmentListAsync();
        }

        private void OnSelectedUserProfileChanged()
        {
            // Keeps the earlier disabled state so a change away from the Site profile can be
            // detected.
            bool WasCompanyLookupDisabled = false;
            if (IsCompanyLookupDisabled)
            {
                WasCompanyLookupDisabled = true;
            }
            IsCompanyLookupDisabled = SharedObject != null && Object.Equals(SharedObject.UserProfileType, EnumsHelper.GetKeyValue(UserProfileType.Site));

            if (SharedObject != null)
            {
                // Leaving the Site profile (disabled to enabled) resets the site lookup to an
                // empty site.
                if (WasCompanyLookupDisabled && !IsCompanyLookupDisabled)
                {
                    SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteInfoViewModel>(new SiteInfoViewModel());
                }
                else if (IsCompanyLookupDisabled)
                {
                    // While the Site profile is chosen, the company lookup shows the site's id and
                    // name as its company entry.
                    CompanyLookupControl.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = SharedObject.SiteId, CompanyName = SharedObject.SiteName });
                }
            }
        }

        /// <summary>
        /// Method to be executed on site lookup value change
        /// </summary>
        /// <param name="selectedSite">Selected Value</param>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteInfoViewModel> selectedSite)
        {
            // A null selection or a selection with no entity sets all three site fields to null.
            SharedObject.SiteId = selectedSite != null && selectedSite.Entity != null ? selectedSite.Entity.SITID : null;
            SharedObject.SiteLocCode = selectedSite != null && selectedSite.Entity != null ? selectedSite.Entity.SITLocCode : null;
            SharedObject.SiteName = selectedSite != null && selectedSite.Entity != null ? selectedSite.Entity.SITName : null;
            // For the Site profile the company lookup follows the site, matching what
            // OnSelectedUserProfileChanged sets.
            if (SharedObject != null && Object.Equals(SharedObject.UserProfileType, EnumsHelper.GetKeyValue(UserProfileType.Site)))
            {
                CompanyLookupControl.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = SharedObject.SiteId, CompanyName = SharedObject.SiteName });
            }
        }


        /// <summary>
        /// Gets the list of departments and user profiles.
        /// </summary>
        private async Task GetDepartmentListAsync()
        {
            List<Lookup> CurrenciesList = null;
            var filter = new DepartmentFilter() { IsActive = true, ExcludeDeleted = true };
            // Marks the view model busy; the finally block below undoes it even if a call throws.
            AddIsBusy();
            // Releases any earlier token before creating the one shared by both calls below.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Only active, non-deleted departments are requested.
                this.DepartmentList = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(filter, false, token);
                // Profiles load after departments. Cancellation during either call is swallowed,
                // leaving whatever was already assigned; other exceptions are not caught here.
                this.ProfileList = await this.VMService.DataService.SSSharedAPI.GetAllUserProfileList(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (CurrenciesList != null && CurrenciesList.Any())
            {
                this.DepartmentList = CurrenciesList;
            }

            if (this.ProfileList != null && SharedObject != null)
            {
                // Writes the backing field directly so the setter's side effects (writing to the
                // shared object and recomputing the lookup state) do not run; the result is null
                // when no profile's identifier matches.
                _selectedUserProfile = ProfileList.FirstOrDefault(x => object.Equals(x.Identifier, SharedObject.UserProfileType));
                // Raised by hand because the setter was bypassed, so the view still shows the
                // matching profile.
                RaisePropertyChanged(() => SelectedUserProfile);
            }
        }

        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (SharedObject != null)
            {
                // A null selection or entity clears both Office fields to null.
                SharedObject.OfficeId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyId : null;
                SharedObject.OfficeName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyName : null;
                // SelectedOffice gets an empty string rather than null when nothing is selected.
                SelectedOffice = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyName : "";
            }
        }

        private void OwnerLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (SharedObject != null)
            {
                // Same rule for the Client fields: a null selection or entity clears both.
                SharedObject.ClientId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyId : null;
                SharedObject.ClientName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyName : null;
                // Only the display value is trimmed, e.g. " North " becomes "North"; the shared
                // object keeps the untrimmed name.
                SelectedClient = selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.CompanyName != null ? selectedItem.Entity.CompanyName.Trim() : "";
            }
        }



        /// <summary>
        /// Lookups the On current search text changed.
        /// </summary>
        /// <param name="text">The text.</param>
        private void OnLookupCurrentSearchTextChanged(string text)
        {
            // Every search text change marks the tab dirty, whatever the text.
            AddIsDirty();
            if (string.IsNullOrWhiteSpace(text))
            {
                // When the text is cleared, SelectedOffice is re-announced so the view reads it
                // again.
                RaisePropertyChanged(() => SelectedOffice);
            }
        }

        /// <summary>
        /// Builds a nine-character password from 36 upper-case letters and digits and stores it on
        /// the shared object; nothing happens when there is no shared object.
        /// </summary>
        private void GeneratePassword()
        {
            var chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            int length = 9;
            if (SharedObject != null)
            {
                // Four random bytes per character, 36 bytes in all.
                var bytes = new byte[length * 4];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(bytes);
                }
                // Each character reads one 4-byte unsigned value and takes it modulo 36 as an
                // index into chars; for example 1000 % 36 = 28, which selects '2', since A to Z
                // fill indexes 0 to 25 and the digits fill 26 to 35.
                SharedObject.UserPassword = new string(Enumerable.Range(0, length).Select(i => chars[(int)(BitConverter.ToUInt32(bytes, i * 4) % (uint)chars.Length)]).ToArray());
            }

        }
        #endregion
        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                var debrief = SharedObject.Entity;
            }
        }

        /// <summary>
        /// Releases what the tab set up: handlers are detached before each object is cleaned up and
        /// its reference dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_raise != null)
                _raise = null;

            if (SharedObject != null)
            {
                SharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                // The shared object is cleaned up by this tab as well, not only detached from it.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (CompanyLookupControl != null)
            {
                CompanyLookupControl.OnCurrentSearchTextChanged -= OnLookupCurrentSearchTextChanged;
                CompanyLookupControl.Cleanup();
                CompanyLookupControl = null;
            }

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.OnCurrentSearchTextChanged -= OnLookupCurrentSearchTextChanged;
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            if (DepartmentList != null)
            {
                // The department list is emptied before its reference is dropped.
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (OwnerLookupControl != null)
            {
                OwnerLookupControl.Cleanup();
                OwnerLookupControl = null;
            }

            _generatePasswordCommand = null;

            // The base cleanup runs last, after this tab's own references are released.
            base.Cleanup();
        }
    }
}
