/*
 * Backs a user permissions report that is filtered either by office or by role. Initialise creates
 * empty office and role lists, registers the validation rules, starts loading offices and then
 * roles without waiting, limits TypeList to OfficeWise and RoleWise, selects OfficeWise, and
 * subscribes to queue responses. Changing SelectedType calls SetDropDownVisibility, which switches
 * IsOffice and IsRole so that only one filter is active. Those flags then decide which validation
 * rule can fail and which identifier ExportAsync sends; the inactive filter's parameter gets an
 * empty string. ReportCreated passes the finished file to Process.Start when the response id
 * matches the stored request id.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Security.ViewModel.Reports
{
    class UserPermissionsReportNavigationViewModel : BaseNavigationViewModel
    {
        #region Private
        /// <summary>
        /// Holds the id from the last completed InitiateReportRequest call, which ReportCreated
        /// matches against incoming responses.
        /// </summary>
        string _reportRequestId;
        IEnumerable<KeyValuePair<UserRoleDetailReportEnum, string>> _typeList;
        /// <summary>
        /// This is nullable, and a null value makes the "Type is missing" rule fail.
        /// </summary>
        UserRoleDetailReportEnum? _selectedType;
        /// <summary>
        /// IsOffice and IsRole are only ever set as a pair by SetDropDownVisibility. Together they
        /// gate both the office and role rules and the parameter values in ExportAsync.
        /// </summary>
        bool _isOffice;
        bool _isRole;
        List<RoleDetails> _roleList;
        RoleDetails _selectedRole;
        List<LookupViewModel> _officeList;
        LookupViewModel _selectedOffice;
        RelayCommand _exportCommand;
        #endregion
        #region Public
        public IEnumerable<KeyValuePair<UserRoleDetailReportEnum, string>> TypeList
        {
            get
            {
                return _typeList;
            }
            set
            {
                Set(() => TypeList, ref _typeList, value);
            }
        }
        public UserRoleDetailReportEnum? SelectedType
        {
            get
            {
                return _selectedType;
            }
            set
            {
                // The visibility update runs only when the type really changes, so re-selecting
                // the current type keeps the selections. The method receives the field's new
                // value.
                if (Set(() => SelectedType, ref _selectedType, value))
                    SetDropDownVisibility(_selectedType);
            }
        }
        public bool IsOffice
        {
            get
            {
                return _isOffice;
            }
            set
            {
                Set(() => IsOffice, ref _isOffice, value);
            }
        }
        public bool IsRole
        {
            get
            {
                return _isRole;
            }
            set
            {
                Set(() => IsRole, ref _isRole, value);
            }
        }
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
        public RoleDetails SelectedRole
        {
            get
            {
                return _selectedRole;
            }
            set
            {
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    RaisePropertyChanged(() => SelectedRole);
                }
            }
        }
        public List<LookupViewModel> OfficeList
        {
            get
            {
                return _officeList;
            }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }
        public LookupViewModel SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    RaisePropertyChanged(() => SelectedOffice);
                }
            }
        }

        public RelayCommand ExportCommand
        {
            get
            {
                // The command is created lazily and cached. Cleanup nulls the field, so a later
                // access rebuilds it.
                return _exportCommand ??
                    (_exportCommand = new RelayCommand(Export));
            }
        }

        #endregion

        public UserPermissionsReportNavigationViewModel()
            : base("User Permissions", "User Permissions", null)
        {
            // These sample values are used only by the designer. At runtime Initialise creates the
            // lists.
            if (IsInDesignMode)
            {
                IsOffice = true;
                OfficeList = new List<LookupViewModel>();
                OfficeList.Add(new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = "123", Description = "Abc" }, NavigationContext));
                SelectedOffice = new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = "123", Description = "Abc" }, NavigationContext);
                RoleList = new List<RoleDetails>();
                RoleList.Add(new RoleDetails { RoleIdentifier = "123", RoleName = "Abc" });
                SelectedRole = new RoleDetails { RoleIdentifier = "123", RoleName = "Abc" };
            }
        }

        /// <summary>
        /// Validation rules are registered after the lists are created, so their null checks see
        /// the lists created in Initialise.
        /// </summary>
        protected override void Initialise()
        {
            OfficeList = new List<LookupViewModel>();
            RoleList = new List<RoleDetails>();
            // Rules are added after both lists exist, so their null checks pass and the office and
            // role rules are registered.
            AddValidationRules();
            // The task is not awaited. TypeList and SelectedType below are set while the office
            // and role lists may still be loading.
            var loadTask = FillDropdownsAsync();
            // Only the OfficeWise and RoleWise pairs are kept from the enum's key and description
            // list.
            TypeList = EnumsHelper.GetEnumDataSource<UserRoleDetailReportEnum>().Where(x => x.Key == UserRoleDetailReportEnum.OfficeWise || x.Key == UserRoleDetailReportEnum.RoleWise);
            // _selectedType starts as null, so this assignment counts as a change. It runs
            // SetDropDownVisibility, which sets IsOffice true and IsRole false.
            SelectedType = UserRoleDetailReportEnum.OfficeWise;

            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #region Public Methods

        public void Export()
        {
            if (Validate())
            {
                var exportTask = ExportAsync();
            }
        }

        #endregion

        #region Private Methods

        public async Task ExportAsync()
        {
            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // A cancelled lookup leaves reportRequest null, and the user then sees the "No details
            // found" alert.
            try { reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster.UserPermissions), token); }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.Excel;
                foreach (ReportParameter p in reportRequest.ReportParameters)
                {
                    // A parameter receives the identifier only when its filter is active. For
                    // example, in RoleWise mode with role "R1", @officeId gets [""] and @roleId
                    // gets ["R1"].
                    if (p.ParameterName.Contains("@officeId")) p.ValueToSet = new List<object> { (IsOffice && SelectedOffice != null && !string.IsNullOrWhiteSpace(SelectedOffice.Identifier)) ? SelectedOffice.Identifier : "" };
                    if (p.ParameterName.Contains("@roleId")) p.ValueToSet = new List<object> { (IsRole && SelectedRole != null && !string.IsNullOrWhiteSpace(SelectedRole.RoleIdentifier)) ? SelectedRole.RoleIdentifier : "" };
                }
                AddIsBusy();
                // If this call is cancelled, the assignment is skipped and _reportRequestId keeps
                // its earlier value.
                try { _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token); }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Could not generate report.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
            }
        }

        void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // File.Exists is false for a null or missing path, so only an existing file for the
            // current request is started.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId && File.Exists(reportGenerationMessage.FilePath))
            {
                Process.Start(reportGenerationMessage.FilePath);
            }
        }

        private void AddValidationRules()
        {
            // The type rule is registered unconditionally.
            AddPropertyValidation(() => SelectedType, () => !SelectedType.HasValue ? "Type is missing" : null);
            if (OfficeList != null)
            {
                // The office rule fails only while IsOffice is true, so a missing office is
                // accepted in RoleWise mode. The role rule below works the same way with IsRole.
                AddPropertyValidation(() => SelectedOffice, () => IsOffice && SelectedOffice == null ? "Office is missing" : null);
            }
            if (RoleList != null)
            {
                AddPropertyValidation(() => SelectedRole, () => IsRole && SelectedRole == null ? "Role is missing" : null);
            }
        }

        /// <summary>
        /// The parameter shadows the property of the same name, and the switch reads the parameter.
        /// A null type matches the default case and leaves the flags and selections unchanged.
        /// </summary>
        public void SetDropDownVisibility(UserRoleDetailReportEnum? SelectedType)
        {
            switch (SelectedType)
            {
                case UserRoleDetailReportEnum.OfficeWise:
                    IsOffice = true;
                    IsRole = false;
                    // Switching to OfficeWise clears any office chosen earlier, but leaves
                    // SelectedRole in place. RoleWise does the reverse.
                    if (SelectedOffice != null)
                    {
                        SelectedOffice = null;
                        RaisePropertyChanged(() => SelectedOffice);
                    }
                    break;
                case UserRoleDetailReportEnum.RoleWise:
                    IsOffice = false;
                    IsRole = true;
                    if (SelectedRole != null)
                    {
                        SelectedRole = null;
                        RaisePropertyChanged(() => SelectedRole);
                    }
                    break;
                default:
                    break;
            }
        }

        public async Task FillDropdownsAsync()
        {
            // The calls run one after the other. Roles start loading only after the office call
            // finishes or is cancelled.
            await OfficeListAsync();
            await GetRoleList();
        }
        private async Task GetRoleList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(new GetRoleListRequest()
                {
                    RoleName = String.Empty,
                    LoadOnlyVesselRoles = false
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task OfficeListAsync()
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> result = null;
            AddIsBusy();
            // This replaces the current cancellation token, which GetRoleList replaces again once
            // it starts.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Offices are requested for management and technical company types together.
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.ManagementCompany, CompanyTypeEnum.TechnicalCompany }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call leaves result null, and OfficeList is then left unchanged.
            if (result != null)
            {
                // Results are appended to the current offices in a new list, so the bound view is
                // notified of the change.
                OfficeList = OfficeList.Concat(result.Select(x => new LookupViewModel(x, NavigationContext))).ToList();
            }
        }

        public override void Cleanup()
        {
            if (TypeList != null)
            {
                TypeList = null;
            }
            if (RoleList != null)
            {
                RoleList.Clear();
                RoleList = null;
            }
            if (SelectedRole != null)
            {
                SelectedRole = null;
            }
            if (OfficeList != null)
            {
                // Each office lookup view model is cleaned up before the list is cleared and
                // released.
                OfficeList.ForEach(x => x.Cleanup());
                OfficeList.Clear();
                OfficeList = null;
            }
            if (SelectedOffice != null)
            {
                // The selected office is cleaned up separately from the list before it is set to
                // null.
                SelectedOffice.Cleanup();
                SelectedOffice = null;
            }
            _exportCommand = null;
            // This removes the handler added in Initialise.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
        }
        #endregion
    }
}
