/*
 * Loads pages of user records from the shared API into a scrolling collection and exposes commands
 * that act on the selected user: editing, role and vetting category mapping, site changes,
 * password and temporary PIN resets, activation, and export to Excel. SetFilters builds the search
 * request that GetItems sends with every page request, and the edit screens reached through
 * navigation get RefreshParentAfterSave as their callback so they can re-run the search. In vessel
 * mode the constructor starts loading the current site, which later limits mapping and lets a user
 * be moved to that site directly. Export takes the grid registered through an attached property,
 * switches the thread culture to the grid's, writes an xlsx workbook and then restores the
 * culture.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.WorkAndRest;
using SiteInfo = EvraTo.Contracts.Custom.Common.SiteInfo;

namespace EvraTo.Framework.Security.ViewModel.User
{
    /// <summary>
    /// Paged user list for the security screens, built on the base scroll collection, which calls
    /// GetItems for each page and tracks SelectedItem.
    /// </summary>
    public class UserCollectionViewModel : BaseScrollCollection<UserDetailsViewModel>
    {
        private string selectedExportFormat;
        private const int WidthOfIndentColumns = 25;
        private CultureInfo cultureToRestore;
        private static CellBorder borderWhite;
        private static CellBorder borderBlack;
        private static CellBorder borderBlackDotted;
        /// <summary>
        /// Every command property below creates its RelayCommand on first read and caches it in its
        /// backing field, and Cleanup sets the fields back to null. The optional second delegate
        /// decides whether the command is enabled, and OnSelectedItemChanged re-evaluates it.
        /// </summary>
        private RelayCommand _mapRolesCommand;
        public RelayCommand MapRolesCommand
        {
            get { return _mapRolesCommand ?? (_mapRolesCommand = new RelayCommand(MapRole, CanMapRole)); }
        }

        private RelayCommand _editUserPcnCommand;
        public RelayCommand EditUserPcnCommand
        {
            get { return _editUserPcnCommand ?? (_editUserPcnCommand = new RelayCommand(EditUserPcn, CanEditUserPcn)); }
        }

        private RelayCommand _addUserCommand;
        public RelayCommand AddUserCommand
        {
            get { return _addUserCommand ?? (_addUserCommand = new RelayCommand(AddUser)); }
        }

        private RelayCommand _addVesselUserCommand;
        public RelayCommand AddVesselUserCommand
        {
            get { return _addVesselUserCommand ?? (_addVesselUserCommand = new RelayCommand(AddVesselUser)); }
        }

        private RelayCommand _exportUserListCommand;
        public RelayCommand ExportUserListCommand
        {
            // Export is enabled only while the collection holds items. OnCollectionChanged
            // re-evaluates this whenever items are added or removed.
            get { return _exportUserListCommand ?? (_exportUserListCommand = new RelayCommand(ExportCertificate, CanExportCertificate)); }
        }

        private RelayCommand _editUserCommand;
        public RelayCommand EditUserCommand
        {
            get { return _editUserCommand ?? (_editUserCommand = new RelayCommand(EditUser, CanEditUser)); }
        }

        private RelayCommand _editVesselUserCommand;
        public RelayCommand EditVesselUserCommand
        {
            get { return _editVesselUserCommand ?? (_editVesselUserCommand = new RelayCommand(EditVesselUser, CanEditVesselUser)); }
        }

        private RelayCommand _editUserSiteDetailCommand;
        public RelayCommand EditUserSiteDetailCommand
        {
            get { return _editUserSiteDetailCommand ?? (_editUserSiteDetailCommand = new RelayCommand(EditUserSiteDetail, CanEditUserSiteDetail)); }
        }

        private RelayCommand _resetPasswordCommand;
        public RelayCommand ResetPasswordCommand
        {
            get { return _resetPasswordCommand ?? (_resetPasswordCommand = new RelayCommand(ResetPassword, CanResetPassword)); }
        }

        private RelayCommand _resetTemPinCommand;
        public RelayCommand ResetTemPinCommand
        {
            get { return _resetTemPinCommand ?? (_resetTemPinCommand = new RelayCommand(ResetTempPin, CanResetTempPin)); }
        }

        private RelayCommand _activateUserCommand;
        public RelayCommand ActivateUserCommand
        {
            get { return _activateUserCommand ?? (_activateUserCommand = new RelayCommand(ActivateUser, CanActivateUser)); }
        }

        private RelayCommand _deactivateUserCommand;
        public RelayCommand DeactivateUserCommand
        {
            get { return _deactivateUserCommand ?? (_deactivateUserCommand = new RelayCommand(DeactivateUser, CanDeactivateUser)); }
        }

        private RelayCommand _mapVettingCategoryCommand;
        public RelayCommand MapVettingCategoryCommand
        {
            get { return _mapVettingCategoryCommand ?? (_mapVettingCategoryCommand = new RelayCommand(MapVettingCategory, CanMapCategory)); }
        }

        /// <summary>
        /// Attached property registered under the name "DataGrid", so XAML can set it through the
        /// SetDataGrid and GetDataGrid accessors. Its change callback records the grid that export
        /// reads.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
                DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(UserCollectionViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }
        /// <summary>
        /// Static, so it is shared by every instance of this view model and holds the grid whose
        /// attached value changed most recently. SetCulture and both export methods read it without
        /// a null check.
        /// </summary>
        static VGridView dataGrid = null;
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The 'as' cast stores null when the property is attached to an element that is not a
            // VGridView.
            dataGrid = obj as VGridView;
        }

        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            // The menu is built once, on first read, so any permission it depends on, including
            // ResetTempPinPermission, must be set before this property is first read.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        /// <summary>
        /// Stays null until SetFilters runs. GetItems sends whatever value is here, and
        /// CanRefreshParentAfterSave treats null as having no filter.
        /// </summary>
        private UserSearchRequest userRequest;
        private bool _isVesselApplication;
        private SiteInfo _siteInfo;

        private bool _resetTempPinPermission;
        private VesselCrewMember _crewMemberDetail;

        public bool ResetTempPinPermission
        {
            get { return _resetTempPinPermission; }
            // Set raises property change notification. It does not re-evaluate ResetTemPinCommand,
            // and it does not add or remove the menu item once ContextMenu has been built.
            set { Set(() => ResetTempPinPermission, ref _resetTempPinPermission, value); }
        }

        public UserCollectionViewModel(INavigationContext navigationContext, bool isVesselApplication)
            : base(navigationContext, false)
        {
            // AutoPage is turned on here, turned off by Reset and turned back on by Refresh.
            AutoPage = true;
            this._isVesselApplication = isVesselApplication;
            if (_isVesselApplication)
            {
                // Started without being awaited, so _siteInfo stays null until the call completes.
                // Until then the site checks in MapRole, MapVettingCategory and EditUserSiteDetail
                // treat the site as unknown.
                var task = GetSiteInfo();
            }
        }
        #region Overridden Methods
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            // Reading the property creates the command if it does not exist yet, so this check
            // always passes. It re-evaluates CanExportCertificate as the item count changes.
            if (ExportUserListCommand != null)
            {
                ExportUserListCommand.RaiseCanExecuteChanged();
            }
            base.OnCollectionChanged(eventArgs);
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

        public override void Refresh()
        {
            AutoPage = true;
            base.Refresh();
        }

        protected async override Task<ScrollResult<List<UserDetailsViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest pageRequest, CancellationToken token)
        {
            // The same userRequest from the last SetFilters call goes with every page request, and
            // only the paging details change from one call to the next.
            var data = await VMService.DataService.SSSharedAPI.GetUserDetailsPaged(new GetUserDetailsPagedRequest() { UserSearchRequest = userRequest, PageRequest = pageRequest }, token);


            // A null response, a null result or an empty page all end in EmptyResult, so the base
            // collection gets one signal for no more data.
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each record is wrapped in its own detail view model that shares this
                // collection's navigation context.
                var vms = data.Result.Select(x => new UserDetailsViewModel(x, this.NavigationContext,false)).ToList();
                // The paging totals from the server are passed through unchanged so the base class
                // can decide whether to fetch more pages.
                return new ScrollResult<List<UserDetailsViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            else
            {
                return ScrollResult<List<UserDetailsViewModel>>.EmptyResult();
            }
        }

        protected override void OnSelectedItemChanged()
        {

            // A new selection changes whether every selection-based command may run, so each one
            // is re-evaluated here before the base handler runs.
            if (ExportUserListCommand != null)
            {
                ExportUserListCommand.RaiseCanExecuteChanged();
            }

            if (ActivateUserCommand != null)
            {
                ActivateUserCommand.RaiseCanExecuteChanged();
            }

            if (DeactivateUserCommand != null)
            {
                DeactivateUserCommand.RaiseCanExecuteChanged();
            }

            if (MapRolesCommand != null)
            {
                MapRolesCommand.RaiseCanExecuteChanged();
            }

            if (EditUserPcnCommand != null)
            {
                EditUserPcnCommand.RaiseCanExecuteChanged();
            }

            if (ResetPasswordCommand != null)
            {
                ResetPasswordCommand.RaiseCanExecuteChanged();
            }
            if (EditUserSiteDetailCommand != null)
            {
                EditUserSiteDetailCommand.RaiseCanExecuteChanged();
            }

            if (EditUserCommand != null)
            {
                EditUserCommand.RaiseCanExecuteChanged();
            }

            if (EditVesselUserCommand != null)
            {
                EditVesselUserCommand.RaiseCanExecuteChanged();
            }
            if (MapVettingCategoryCommand != null)
            {
                MapVettingCategoryCommand.RaiseCanExecuteChanged();
            }

            if (ResetTemPinCommand != null)
            {
                ResetTemPinCommand.RaiseCanExecuteChanged();
            }

            base.OnSelectedItemChanged();
        }

        #endregion

        #region Methods
        private bool CanActivateUser()
        {
            // Activate is offered only for users marked deleted, and Deactivate only for users who
            // are not, so at most one of the two is enabled for a given selection.
            return SelectedItem != null && SelectedItem.IsUserDeleted;
        }
        private bool CanDeactivateUser()
        {
            return SelectedItem != null && !SelectedItem.IsUserDeleted;
        }

        private void ActivateUser()
        {
            var task = UpdatedUserActiveStatus(true);
        }

        private void DeactivateUser()
        {
            // Users linked to a crew member, that is with a non-blank CrewId, cannot be
            // deactivated here. This branch is also taken when nothing is selected, so that case
            // shows the crew error as well.
            if ((SelectedItem != null) && string.IsNullOrWhiteSpace(SelectedItem.CrewId))
            {
                // The status update starts only after the user confirms. Closing the dialog
                // without an answer leaves result without a value and does nothing.
                VMService.DialogService.Confirm("Are you sure you want to deactivate selected user?", (result) =>
                {
                    if (result.HasValue && result.Value)
                    {
                        var task = UpdatedUserActiveStatus(false);
                    }
                });
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot deactivate the user which is mapped to a crew member, please use the Sign Off functionality.");
            }
        }

        /// <summary>
        /// Reads SelectedItem.Identifier when the request is built, so the selection must still be
        /// set when the task starts. Only a true result shows a message, and a cancelled call
        /// leaves result null, so it ends silently.
        /// </summary>
        private async Task UpdatedUserActiveStatus(bool activeStatus)
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {

                result = await VMService.DataService.SSSharedAPI.UpdateUserActiveStatus(new UpdateUserActiveStatusRequest { UserId = SelectedItem.Identifier, ActiveStatus = activeStatus }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy counter is released in finally, so a cancelled or failed call does not
                // leave the screen marked busy.
                RemoveIsBusy();
            }
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, (activeStatus ? "User activated successfully." : "User deactivated successfully."));
                // Refresh is called directly, not RefreshParentAfterSave, so the list reloads
                // after a status change even when no filter is set.
                Refresh();
            }
        }

        private bool CanExportUserList()
        {
            return this.Items != null && this.Items.Any();
        }

        private void ExportCertificate()
        {
            // The culture is switched before the workbook is built so that values written as text
            // follow the grid's culture. RestoreCulture below switches it back.
            SetCulture();
            var workbookForamt = new XlsxFormatProvider();
            var sf = new System.Windows.Forms.SaveFileDialog();
            // Example: if the short date format gives 3/7/2024 and the time is 14:05:09, the
            // slashes become dashes and the name is "UserList_3-7-2024 14-5-9". Hour, minute and
            // second are not zero-padded.
            sf.FileName = string.Format("UserList_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The extension comes from the first extension the xlsx provider lists, and the label
            // uses selectedExportFormat as it stands.
            sf.Filter = string.Format("{0} Excel Files|*{1}", selectedExportFormat, workbookForamt.SupportedExtensions.First());
            if (sf.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                // The file stream is closed when the using block ends, before the file is opened
                // below, so the spreadsheet program does not find it still held.
                using (var stream = sf.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(UserCollectionViewModel.dataGrid);
                    workbookForamt.Export(workbook, stream);
                }
            }
            else
            { sf.FileName = string.Empty; }
            RestoreCulture();


            if (sf != null && !string.IsNullOrEmpty(sf.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Process.Start with a file path opens the file in the program associated with its
                // extension.
                System.Diagnostics.Process.Start(sf.FileName);
            }
        }
        private void RefreshParentAfterSave()
        {
            // Navigation callbacks come here, so a save reloads the list only when the current
            // search has some filter value or the app runs in vessel mode.
            if (CanRefreshParentAfterSave())
            {
                Refresh();
            }
        }

        private bool CanRefreshParentAfterSave()
        {
            // Example: a request with only SiteId and ClientId set in the office app has no
            // LoginId, names, OfficeId, PCN or departments, so this returns false and the list is
            // not reloaded. SiteId, ProfileType, ClientId and IsDeleted never make this true.
            return userRequest != null && (!(string.IsNullOrWhiteSpace(userRequest.LoginId)) ||
                                                !(string.IsNullOrWhiteSpace(userRequest.FirstName)) ||
                                                    !(string.IsNullOrWhiteSpace(userRequest.LastName)) ||
                                                        !(string.IsNullOrWhiteSpace(userRequest.OfficeId)) ||
                                                            !(string.IsNullOrWhiteSpace(userRequest.PCNNumber)) ||
                                                               (userRequest.DepartmentList != null && userRequest.DepartmentList.Any()) || this._isVesselApplication);
        }

        private async Task GetSiteInfo()
        {
            AddIsBusy();
            // Any earlier operation's token is released before a new current token is created for
            // this load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            SiteInfo siteInfo = null;
            try
            {
                siteInfo = await VMService.UserSessionData.GetCurrentSiteInfo();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or failed load leaves any earlier _siteInfo in place instead of clearing
            // it.
            if (siteInfo != null)
            {
                _siteInfo = siteInfo;
            }
        }

        private SpecialisedObservableCollection<MenuItem> InitialiseContextMenu()
        {
            var result = new SpecialisedObservableCollection<MenuItem>();

            // Each of the first four items appears only if the module service grants the
            // permission stored under that key in the Security module.
            if (VMService.ModuleService.GetSecurityKey("Security", "B8D9F414-3240-4B5C-AE72-6C54A1F87E21").Permission)
            {
                result.Add(new MenuItem() { Label = "Edit User", Command = EditUserCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
            }
            if (VMService.ModuleService.GetSecurityKey("Security", "839D6144-B7AA-48C4-A155-14ABC0F595AD").Permission)
            {
                result.Add(new MenuItem() { Label = "Map Roles Rights", Command = MapRolesCommand, Icon = new ResourceIcon("MapGeometry") });
            }
            if (VMService.ModuleService.GetSecurityKey("Security", "3EE7BB4F-C625-46A1-B310-1F6F37ACABF2").Permission)
            {
                result.Add(new MenuItem() { Label = "Change Site Detail", Command = EditUserSiteDetailCommand, Icon = new ResourceIcon("ChangeSiteGeometry") });
            }
            if (VMService.ModuleService.GetSecurityKey("Security", "5ABDB29B-FBEB-42CA-98AF-5BCB4506049E").Permission)
            {
                result.Add(new MenuItem() { Label = "Reset Vessel Password", Command = ResetPasswordCommand, Icon = new ResourceIcon("ResetPasswordGeometry") });
            }

            // Unlike the four items above, this one depends on the view model's own flag as it
            // stands when the menu is first built.
            if (ResetTempPinPermission)
            {
                result.Add(new MenuItem() { Label = "Reset Temporary Pin", Command = ResetTemPinCommand, Icon = new ResourceIcon("ResetPasswordGeometry") });
            }
            // Activate and Deactivate are always added, and their enabled state comes from the
            // selected user's deleted flag.
            result.Add(new MenuItem() { Label = "Activate User", Command = ActivateUserCommand, Icon = new ResourceIcon("MarkAsPreferredGeometry") });
            result.Add(new MenuItem() { Label = "Deactivate User", Command = DeactivateUserCommand, Icon = new ResourceIcon("UnmarkAsPreferredGeometry") });
            return result;
        }


        public void SetFilters(string loginId, string firstName, string lastName, string officeId, string departmentId, bool? isDeleted, string sitId
          , string userProfile, string clientId)
        {
            // A new request replaces the old one each time, so a field passed as null or empty is
            // cleared and not kept from an earlier search. The new filters take effect on the next
            // GetItems call, which this method does not start.
            userRequest = new UserSearchRequest();
            userRequest.LoginId = loginId;
            userRequest.FirstName = firstName;
            userRequest.LastName = lastName;
            userRequest.OfficeId = officeId;
            // In vessel mode with a non-blank vessel id, the vessel's id is used as the site and
            // the sitId argument is ignored. Otherwise sitId is used as given.
            userRequest.SiteId = this._isVesselApplication && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId) ? VMService.ModuleService.VesselDetails.VesselId : sitId;
            userRequest.ProfileType = userProfile;
            userRequest.ClientId = clientId;

            if (!string.IsNullOrWhiteSpace(departmentId))
            {
                // The department key is mapped to an enum member name, then parsed into the
                // Departments value. An unknown key gives an empty name and leaves DepartmentList
                // null, so no department filter is applied.
                string department = DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(Departments), departmentId);
                if (!string.IsNullOrEmpty(department))
                {
                    userRequest.DepartmentList = new List<Departments>();
                    userRequest.DepartmentList.Add((Departments)Enum.Parse(typeof(Departments), department));
                }
            }
            userRequest.IsDeleted = isDeleted;
        }

        private bool CanMapRole()
        {
            return SelectedItem != null;
        }

        private bool CanMapCategory()
        {
            return SelectedItem != null;
        }

        private bool CanEditUserPcn()
        {
            return SelectedItem != null;
        }

        private bool CanEditUserSiteDetail()
        {
            return SelectedItem != null;
        }

        private bool CanResetPassword()
        {
            return SelectedItem != null;
        }

        private bool CanEditUser()
        {
            return SelectedItem != null;
        }

        private bool CanEditVesselUser()
        {
            return SelectedItem != null;
        }

        private void MapRole()
        {
            if (SelectedItem != null)
            {
                // In vessel mode with a known site, roles can be mapped only for users whose
                // current site is this site. When the site has not loaded yet the check is
                // skipped.
                if (_isVesselApplication && _siteInfo != null && _siteInfo.SITID != SelectedItem.CurrentSiteId)
                {
                    this.VMService.DialogService.Alert(String.Format("You can only map role for {0} user", _siteInfo.SITName));
                }
                else
                {
                    // The role mapping view gets RefreshParentAfterSave as its callback, so the
                    // list can reload after a save.
                    VMService.ModuleNavigationService.Security.SecurityNavigateMapRolesToUser(NavigationContext, SelectedItem.Identifier, SelectedItem.LoginId, () => RefreshParentAfterSave());
                }
            }
        }

        private void MapVettingCategory()
        {
            if (SelectedItem != null)
            {
                // The same current-site restriction as MapRole is applied, with the same message
                // text.
                if (_isVesselApplication && _siteInfo != null && _siteInfo.SITID != SelectedItem.CurrentSiteId)
                {
                    this.VMService.DialogService.Alert(String.Format("You can only map role for {0} user", _siteInfo.SITName));
                }
                else
                {
                    VMService.ModuleNavigationService.Security.NavigateMapVettingCategory(NavigationContext, SelectedItem.Identifier, () => RefreshParentAfterSave());
                }
            }
        }

        private void EditUser()
        {
            // Reads SelectedItem.Identifier with no null check. It relies on CanEditUser keeping
            // the command disabled when nothing is selected.
            VMService.ModuleNavigationService.Security.NavigateAddEditUserNavigationView(NavigationContext, SelectedItem.Identifier, () => RefreshParentAfterSave());
        }

        private void AddUser()
        {
            // An empty identifier opens the same add and edit view as a new user. AddVesselUser
            // uses the vessel detail view in the same way.
            VMService.ModuleNavigationService.Security.NavigateAddEditUserNavigationView(NavigationContext, "", () => RefreshParentAfterSave());
        }

        private void AddVesselUser()
        {
            VMService.ModuleNavigationService.Security.SecurityNavigateAddEditUserDetail(NavigationContext, "", () => RefreshParentAfterSave());
        }

        private void EditVesselUser()
        {
            VMService.ModuleNavigationService.Security.SecurityNavigateAddEditUserDetail(NavigationContext, SelectedItem.Identifier, () => RefreshParentAfterSave());
        }


        private void EditUserPcn()
        {
            VMService.ModuleNavigationService.Security.SecurityNavigateEditUserPcnNumber(NavigationContext, SelectedItem.Identifier, () => RefreshParentAfterSave());
        }

        private void EditUserSiteDetail()
        {
            if (SelectedItem != null)
            {
                // In vessel mode with a known site, the selected user is moved straight to this
                // site after confirmation. Otherwise the site editor opens so a site can be
                // chosen.
                if (_isVesselApplication && _siteInfo != null)
                {
                    VMService.DialogService.Confirm("Are you sure you want to change user site?", (confirmed) =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            var task = SaveUserSiteDetails();
                        }
                    });
                }
                else
                {
                    VMService.ModuleNavigationService.Security.SecurityNavigateEditUserSiteDetail(NavigationContext, SelectedItem.Identifier, () => RefreshParentAfterSave());
                }
            }
        }

        private async Task SaveUserSiteDetails()
        {
            // Starts as false, not null. A cancellation caught below keeps the value that was last
            // assigned, and a false result shows the failure warning.
            bool? result = false;
            if (_siteInfo != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // Unlike GetSiteInfo, this gets the current token instead of creating a new one
                // after the release.
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    result = await VMService.DataService.SSSharedAPI.UpdateUserSite(new UpdateUserSiteRequest { UserId = SelectedItem.Identifier, SiteId = _siteInfo.SITID }, token).WithCatchCancellation();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Success reloads the list through RefreshParentAfterSave. On either outcome with
                // a value, the dirty flag is cleared afterwards.
                if (result.HasValue)
                {
                    if (result == true)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Site detail changed successfully.");
                        RefreshParentAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Site changed failed.");
                    }
                    ClearIsDirty();
                }
            }
        }

        private void ResetPassword()
        {
            // The account whose login id is exactly "VesselAdmin" is blocked from password reset,
            // and the check is case-sensitive. Any other selection, or none, goes on to the
            // confirmation.
            if (SelectedItem != null && SelectedItem.LoginId != null && SelectedItem.LoginId == "VesselAdmin")
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Password for Vessel Admin can not be changed or reset.");
            }
            else
            {
                VMService.DialogService.Confirm("Are you sure you want to reset user password?", (confirmed) =>
                {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        var task = ResetPasswordAsync();
                    }
                });
            }
        }

        private async Task ResetPasswordAsync()
        {
            if (SelectedItem != null)
            {
                // Stays null if the call is cancelled, and then no message is shown, the dirty
                // flag is not cleared and the list is not reloaded.
                bool? result = null;

                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    result = await VMService.DataService.SSSharedAPI.ResetUserPassword(SelectedItem.Identifier, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result.HasValue)
                {
                    if (result == true)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Password updated successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Password updation failed.");
                    }
                    ClearIsDirty();
                    RefreshParentAfterSave();
                }
            }
        }

        private bool CanResetTempPin()
        {
            // Needs the permission flag, a selection and a non-blank CrewId, so the temporary PIN
            // can be reset only for users linked to crew members.
            return _resetTempPinPermission && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId);
        }

        private void ResetTempPin()
        {
            if (SelectedItem != null)
            {
                // This confirm overload takes dialog parameters, with Yes and No labels and
                // OnConfirmationClosed as the handler when the dialog closes.
                DialogParameters parameters = new DialogParameters()
                {
                    Closed = OnConfirmationClosed,
                    Content = string.Format(string.Format("Are you sure you want to reset temporary PIN for {0}?", SelectedItem.DisplayName)),
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes"
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        private void OnConfirmationClosed(bool? userResponse)
        {
            // A value of null, which happens when the dialog closes without an answer, and false
            // both leave the PIN unchanged.
            if (userResponse.HasValue && userResponse == true)
            {
                var task = ResetTempPinTaskAsync();
            }
        }

        private async Task ResetTempPinTaskAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            // The request is null when the selected user has no identifier. Then the API is not
            // called, response stays null and the failure warning is shown.
            ResetUserPinRequest request = GetResetUserPinRequest();
            DataServices.Shared.Contracts.UpdateResponse<ResetUserPinResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.CrewOnboardAPI.ResetUserPin(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs a response with a result body. The generated PIN is then shown in a
            // separate dialog built from that result and the current selection.
            if (response != null && response.Result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Temporary PIN is generated successfully.");
                VMService.ModuleNavigationService.Common.NavigateResetTemporaryPinDialogView(NavigationContext, CreateResetTempPinResponseViewModel(response.Result));
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to generate temporary PIN.");
            }
        }

        private ResetTempPinResponseViewModel CreateResetTempPinResponseViewModel(ResetUserPinResponse response)
        {
            // If the response or the selection is missing, an empty view model is returned, so the
            // dialog still opens but shows no crew or PIN details.
            if (response != null && SelectedItem != null)
            {
                ResetTempPinResponseViewModel vm = new ResetTempPinResponseViewModel(NavigationContext, false)
                {
                    CrewName = SelectedItem.DisplayName,
                    CrewId = SelectedItem.CrewId,
                    DepartmentName = SelectedItem.DepartmentName,
                    PcnNumber = SelectedItem.PNCNumber,
                    TempPin = response.TempPin,
                    UserPinId = response.UserPinId
                };

                return vm;
            }
            return new ResetTempPinResponseViewModel(NavigationContext, false);
        }

        private ResetUserPinRequest GetResetUserPinRequest()
        {
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.Identifier))
            {
                return new ResetUserPinRequest()
                {
                    UserId = SelectedItem.Identifier
                };
            }
            return null;
        }

        private bool CanExportCertificate()
        {
            return this.Items != null && this.Items.Any();
        }

        private void ExportUserList()
        {
            SetCulture();
            var workbookForamt = new XlsxFormatProvider();
            var sf = new System.Windows.Forms.SaveFileDialog();
            sf.FileName = string.Format("UserList_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            sf.Filter = string.Format("{0} Excel Files|*{1}", selectedExportFormat, workbookForamt.SupportedExtensions.First());
            if (sf.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (var stream = sf.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(UserCollectionViewModel.dataGrid);
                    workbookForamt.Export(workbook, stream);
                }
            }
            else
            { sf.FileName = string.Empty; }
            RestoreCulture();


            if (sf != null && !string.IsNullOrEmpty(sf.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                System.Diagnostics.Process.Start(sf.FileName);
            }
        }

        private void SetCulture()
        {
            // Only when the grid respects its localization language and its specific culture
            // differs by name, ignoring case, is the thread culture switched and the old one
            // saved. RestoreCulture does nothing when nothing was saved.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo gridCulture = null;
                gridCulture = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, gridCulture.Name,
                    StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = gridCulture;
                }
            }
        }

        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                // Clearing the saved culture keeps a second RestoreCulture call from restoring a
                // culture that is out of date.
                cultureToRestore = null;
            }
        }

        private byte[] ReadStream(FileStream fileStream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = fileStream.Read(buffer, 0, 4096)) > 0)
                {
                    ms.Write(buffer, 0, bytesRead);
                }
                return ms.ToArray();
            }


        }
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();

            // Add sheet to workbook.
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off so that building the sheet cell by cell is not recorded
            // as undoable changes.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in their on-screen order by DisplayIndex and not
            // their declaration order. Template or unbound columns are left out.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            //FORMAT FOR COLUMNS
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            int startRowindex = 0;
            // With headers shown, startRowindex becomes 1, which moves the data rows down by one
            // so they start below the header row.
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, 0, columns);
                startRowindex = 1;
            }
            // Called after the helper header, widths and formats are set up, so its fixed heights
            // for rows 4 to 9 replace any heights the helpers set there.
            SetHeaderDetail(worksheet, startRowindex, 0, grid.Items, columns);
            this.AddDataRows(workbook, worksheet, startRowindex, 0, grid.Items, columns);

            return workbook;
        }
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            //Set Height of rows
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            //Set Width
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(96.36), false));

            // The title spans row index 4, the fifth sheet row, from column 0 to column Count
            // minus 3. Example: with 8 bound columns, cells 0 to 5 of that row are merged and hold
            // "USER LIST".
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 3)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 3)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 3)].SetValue("USER LIST");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

        }
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The caller passes 0, so headers start in the first column. The header text always
            // goes to row index 6, whatever startRowIndex is.
            var i = numberOfGroupDescriptors;
            worksheet.Rows[10].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // Add custom headerstyle
            CellStyle gridHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);

            // The named style is registered in the workbook so that each header cell can refer to
            // it by name in the loop below.
            gridHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderStyle);

            for (int j = 0; j < columns.Count; j++)
            {
                // A header that is a TextBlock gives its Text. Any other header falls back to
                // ToString, which gives the type name for objects that do not override it.
                if (columns[j].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[6, i + j].SetValue((columns[j].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[6, i + j].SetValue(columns[j].Header.ToString());
                }
                worksheet.Cells[6, i + j].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Registers the data style once, so every data cell below can refer to it by name.
            CellStyle gridDataStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataStyle);

            for (var index = 0; index < items.Count; index++)
            {
                worksheet.Rows[5 + index].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (var i = 0; i < columns.Count; i++)
                {
                    // Takes each cell value through the column's own binding, so each cell matches
                    // what the grid binds for that item.
                    var value = columns[i].GetValueForItem(items[index]);

                    // Data starts at row index 6 plus startRowIndex. Example: with headers shown
                    // startRowIndex is 1, so item 0 goes to row 7 and item 2 to row 9, just below
                    // the header row at 6.
                    var rowIndex = startRowIndex + index + 6;
                    var colIndex = startColumnIndex + i;
                    // Every value is written as text, and null becomes an empty cell. The column
                    // number formats set earlier act on those text values.
                    worksheet.Cells[rowIndex, colIndex].SetValue(value != null ? value.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, colIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private double PointToPixelConverter(double point)
        {
            // One point is 0.75 pixels at 96 DPI, so dividing by 0.75 turns points into pixels.
            // Example: 15 points gives 20 pixels, and 20.75 points gives about 27.67.
            return point / 0.75d;
        }

        public override void Cleanup()
        {

            if (_exportUserListCommand != null)
            {
                _exportUserListCommand = null;
            }

            // Reading ContextMenu builds the menu if it has not been built yet, and then cleans it
            // up straight away before dropping it.
            if (ContextMenu != null)
            {
                ContextMenu.Cleanup();
                _contextMenu = null;
            }

            // With the fields cleared, any later read of a command property creates a new command
            // rather than reusing one released here.
            _mapRolesCommand = null;
            _editUserPcnCommand = null;
            _resetPasswordCommand = null;
            _editUserSiteDetailCommand = null;
            _addUserCommand = null;

            _editUserCommand = null;
            _crewMemberDetail = null;

            _addVesselUserCommand = null;

            _editVesselUserCommand = null;
            _activateUserCommand = null;
            _deactivateUserCommand = null;
            _mapVettingCategoryCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
