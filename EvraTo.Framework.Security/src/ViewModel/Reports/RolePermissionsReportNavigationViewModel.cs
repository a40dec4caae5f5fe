/*
 * Backs a role permissions report screen that asks for one role and exports the report as an Excel
 * file. Initialise creates an empty role list, registers a rule requiring a selected role, starts
 * loading every role without waiting, and subscribes ReportCreated to queue responses from the
 * notification service. Export validates, and ExportAsync then fetches the report definition,
 * fills its role parameter, starts generation and stores the returned request id. When a queue
 * response carries that id and points to an existing file, ReportCreated passes the path to
 * Process.Start. Both async methods replace the view model's current cancellation token before
 * their service calls.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Reports
{
    class RolePermissionsReportNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Holds the id from the last completed InitiateReportRequest call. ReportCreated compares
        /// each incoming response against it, so files for other requests are ignored.
        /// </summary>
        string _reportRequestId;
        List<RoleDetails> _roleList;
        RoleDetails _selectedRole;

        RelayCommand _exportCommand;

        #endregion

        #region Public Properties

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
                // Set returns true only when the value actually changed, so the extra notification
                // is raised only in that case.
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    RaisePropertyChanged(() => SelectedRole);
                }
            }
        }

        public RelayCommand ExportCommand
        {
            get
            {
                // The command is built on first access and then cached. Cleanup sets the field to
                // null, so a later access builds a new command.
                return _exportCommand ??
                    (_exportCommand = new RelayCommand(Export));
            }
        }

        #endregion

        public RolePermissionsReportNavigationViewModel()
            : base("Role Permissions ", "Role Permissions", null)
        {
            // Sample data is used only by the designer. At runtime the list is created in
            // Initialise.
            if (IsInDesignMode)
            {
                RoleList = new List<RoleDetails>();
                RoleList.Add(new RoleDetails { RoleIdentifier = "123", RoleName = "Abc" });
                SelectedRole = new RoleDetails { RoleIdentifier = "123", RoleName = "Abc" };
            }
        }

        /// <summary>
        /// Validation rules are added after RoleList is created here, so the role rule is
        /// registered.
        /// </summary>
        protected override void Initialise()
        {
            RoleList = new List<RoleDetails>();
            // This must run after RoleList is assigned, because the rule is registered only when
            // the list is not null.
            AddValidationRules();
            // The task is not awaited, so Initialise returns while roles are still loading.
            // RoleList is replaced when the call completes.
            var loadTask = GetRoleList();

            // Cleanup removes this handler. Without that, the service's event would keep this view
            // model reachable and it would go on reacting to responses.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #region Public Method

        public void Export()
        {
            // When no role is selected, the registered rule fails and no request is made.
            if (Validate())
            {
                var exportTask = ExportAsync();
            }
        }

        #endregion

        #region Private Method

        public async Task ExportAsync()
        {
            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // A cancelled lookup leaves reportRequest null, and the user then sees the "No details
            // found" alert.
            try { reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster.RolePermissions), token); }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.Excel;
                foreach (ReportParameter p in reportRequest.ReportParameters)
                {
                    // Every parameter whose name contains "@roleId" gets a one-element list. For
                    // example, role "123" gives ["123"]; a null or blank identifier gives [""].
                    if (p.ParameterName.Contains("@roleId")) p.ValueToSet = new List<object> { (SelectedRole != null && !string.IsNullOrWhiteSpace(SelectedRole.RoleIdentifier)) ? SelectedRole.RoleIdentifier : "" };
                }
                AddIsBusy();
                // If this call is cancelled, the assignment is skipped and _reportRequestId keeps
                // its previous value.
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
            // File.Exists returns false for a null or missing path, so only an existing file for
            // the matching request is started.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId && File.Exists(reportGenerationMessage.FilePath))
            {
                Process.Start(reportGenerationMessage.FilePath);
            }
        }

        private void AddValidationRules()
        {
            if (RoleList != null)
            {
                AddPropertyValidation(() => SelectedRole,
                 () =>SelectedRole == null ? "Role is missing" : null);
            }
        }

        private async Task GetRoleList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // An empty name filter and LoadOnlyVesselRoles false are sent. If the call is
                // cancelled, RoleList stays as the empty list created in Initialise.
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

        public override void Cleanup()
        {
            if (RoleList != null)
            {
                RoleList.Clear();
                RoleList = null;
            }
            if (SelectedRole != null)
            {                
                SelectedRole = null;
            }
            _exportCommand = null;
            // This removes the subscription added in Initialise.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
        }
        #endregion
    }
}
