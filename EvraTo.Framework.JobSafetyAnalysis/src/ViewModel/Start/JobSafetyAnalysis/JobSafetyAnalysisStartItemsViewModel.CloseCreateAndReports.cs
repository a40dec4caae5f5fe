/*
 * Handles the selected JSA's close, create, copy, search, filter-reset, report, library and menu
 * commands for this partial side-list view model, and releases its state on cleanup. Close, copy
 * and the report actions read SelectedItem, and create, copy, search, reports and the library pass
 * along the vessel fields _vesselId and _vesselName. The Can... predicates gate their commands on
 * a security key permission, a non-blank vessel id, a selected item, or a mix of these. Each of
 * the three report methods marks the model busy, replaces the current cancellation token, looks up
 * report metadata by file name, fills the vessel and job parameters, and exports through a
 * progress indicator that CreateProgess attaches and CleanupProgess detaches. Cleanup unregisters
 * messenger handlers, drops filter and configuration state and nulls the command fields before the
 * base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using System.Windows;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using Enumerations = EvraTo.DataServices.Shared.Enumerations.Vessel;
using Unity;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.ViewModel.Security;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using Newtonsoft.Json;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {
        /// <summary>
        /// Validates in a fixed order: an unapproved permit is reported first and alone, even if
        /// crew or task checks would also fail. Only if the permit check passes are crew
        /// acknowledgement and open tasks checked. Only when all checks pass does it navigate to
        /// the close view.
        /// </summary>
        private void CloseJobSafetyAnalysis()
        {
            if (SelectedItem != null)
            {

                // An unset delegate yields null, which counts as valid, so a job without a permit
                // check never blocks on this step.
                string permitValidityStatus = SelectedItem.CheckPermitValidity != null ? SelectedItem.CheckPermitValidity() : null;

                if (!string.IsNullOrWhiteSpace(permitValidityStatus))
                {
                    DialogParameters parameter = new DialogParameters()
                    {
                        Content = "Permit linked to JSA is not approved. Approve Permit before closing JSA.\n\n" + permitValidityStatus,

                        Closed = response =>
                        {
                            // This callback runs when the alert is dismissed, later than the check
                            // above, so SelectedItem and the delegate are tested again before
                            // moving the detail to the permit section.
                            if (SelectedItem != null && SelectedItem.SetPermitAndLinksSection != null)
                                SelectedItem.SetPermitAndLinksSection();
                        }
                    };
                    VMService.DialogService.Alert(parameter);
                }
                else if (!CheckCrewAcknowledge() || CheckIfTaskIsOpen())
                {

                    // The closed callback re-runs both checks at dismissal time. It opens the crew
                    // list if acknowledgement is still missing, and opens the task breakdown only
                    // when crew is fine but a task is open.
                    DialogParameters parameter = new DialogParameters()
                    {
                        Closed = response =>
                        {
                            if (!CheckCrewAcknowledge())
                            {
                                if (SelectedItem != null && SelectedItem.SetCrewListSection != null)
                                    SelectedItem.SetCrewListSection();
                            }
                            else if (CheckIfTaskIsOpen())
                            {
                                if (SelectedItem != null && SelectedItem.SetTaskBreakdownSection != null)
                                    SelectedItem.SetTaskBreakdownSection();
                            }

                        }
                    };

                    // Content starts null. When both checks fail, the text becomes the crew line,
                    // a newline, then the task line. When only tasks are open, null plus a string
                    // gives just the task line.
                    if (!CheckCrewAcknowledge())
                    {
                        parameter.Content = "Crew Acknowledgement is mandatory to complete JSA." + "\n";
                    }

                    if (CheckIfTaskIsOpen())
                    {
                        parameter.Content = parameter.Content + "All tasks should be completed.";

                    }

                    VMService.DialogService.Alert(parameter);
                }
                else
                {
                    // All checks passed; the selected item itself is handed to the close
                    // navigation together with the current context.
                    VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCloseJobSafetyAnalysis(NavigationContext, SelectedItem);

                }

            }
        }

        /// <summary>
        /// An unset delegate returns false, so a missing crew check blocks closing. SelectedItem is
        /// read without a null test, so it must be set.
        /// </summary>
        bool CheckCrewAcknowledge()
        {

            return SelectedItem.CheckAllCrewAcknowledge != null ? SelectedItem.CheckAllCrewAcknowledge() : false;
        }


        /// <summary>
        /// An unset delegate returns false here, meaning no open task, so unlike the crew check a
        /// missing delegate does not block closing.
        /// </summary>
        bool CheckIfTaskIsOpen()
        {
            return SelectedItem.CheckIfTaskIsOpen != null ? SelectedItem.CheckIfTaskIsOpen() : false;


        }


        /// <summary>
        /// Needs the permission from this security key and a non-blank vessel id. CanCopyJob and
        /// CanCreateJsaFromLibrary test the same key.
        /// </summary>
        private bool CanCreateJob()
        {
           
            return VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis", "AB47C153-B5C7-48E9-81AC-FD621BD7C165").Permission && !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void CreateJob()
        {
            // A null JobId with IsInEditMode false asks the wizard for a new job on the current
            // vessel.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, new JSANavigationParameter()
            {
                vesselId = _vesselId,
                JobId = null,
                vesselName = _vesselName,
                IsInEditMode = false
            });
        }


        /// <summary>
        /// Copy needs a selected job instead of a vessel id; the permission key matches the create
        /// check.
        /// </summary>
        private bool CanCopyJob()
        {
            return VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis", "AB47C153-B5C7-48E9-81AC-FD621BD7C165").Permission && SelectedItem != null;
        }

        private void CopyJob()
        {
            // Same navigation as CreateJob except JobId carries the selected job's id, with
            // IsInEditMode still false.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, new JSANavigationParameter()
            {
                vesselId = _vesselId,
                JobId = SelectedItem.JobId,
                vesselName = _vesselName,
                IsInEditMode = false
            });
        }


        /// <summary>
        /// Search is allowed for any non-blank vessel id, with no permission check.
        /// </summary>
        private bool CanOpenSearchJob()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void OpenSearchJob()
        {
            // Passes this view model's ID along with the vessel, in addition to the context.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateSearchJobs(NavigationContext, _vesselId, _vesselName, ID);
        }


        /// <summary>
        /// Does nothing when no start parameter exists. Otherwise every search and status choice is
        /// cleared and the list is refreshed.
        /// </summary>
        private void ResetFilter()
        {
            if (_startParameter != null)
            {

                _startParameter.IsSelectAllStatus = null;
                _startParameter.JsaSearchText = null;
                // Clearing the dashboard flag and SelectedJobId prevents the refresh from
                // re-applying a job pre-selected from the dashboard.
                _startParameter.IsFromVesselDashboard = false;
                _startParameter.SelectedJobId = null;
                _startParameter.SelectedJSAStatus = null;
                _startParameter.SelectedJSAStatusList = null;

                // SelectedVessel is rebuilt from the stored vessel id and name, so the reset list
                // stays on the same vessel.
                _startParameter.SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName
                };
                // The side filter's text is cleared before the reference is dropped.
                if (_sideFilter != null)
                {
                    _sideFilter.SearchText = null;
                    _sideFilter = null;
                }


                // Refresh reuses the same parameter object, now holding only the vessel selection.
                Refresh(_startParameter);
            }
        }

        /// <summary>
        /// Creates the indicator only when none exists, so repeated exports don't stack handlers.
        /// The completion subscription lets the indicator clean itself up when it finishes.
        /// </summary>
        void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Completion releases the indicator through the same path the report methods' finally
        /// block uses.
        /// </summary>
        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        #region Print Job Safety Analysis Overview Report
        /// <summary>
        /// A report needs both a vessel id and a selected job, because both fill report parameters.
        /// </summary>
        private bool CanPrintJobSafetyAnalysisOverviewReport() =>
        !string.IsNullOrWhiteSpace(_vesselId) && SelectedItem != null;

        /// <summary>
        /// Starts the export without awaiting it; the command returns at once while the async
        /// method runs.
        /// </summary>
        private void PrintJobSafetyAnalysisOverviewReport()
        {
            var task = this.PrintJobSafetyAnalysisOverviewReportAsync();
        }

        /// <summary>
        /// AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count drops even
        /// on failure or cancellation.
        /// </summary>
        private async Task PrintJobSafetyAnalysisOverviewReportAsync()
        {
            AddIsBusy();
            // The previous token is released before a new one is made. The new token is passed to
            // both the metadata lookup and the export.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Get the ReportLight for your specific report
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                EnumsHelper.GetKeyValue(ReportMaster.JobSafetyAnalysisOverview), token);
                // A null lookup result means no report metadata was found; a warning is shown
                // instead of exporting.
                if (reportRequest != null)
                {
                    // The format is set to 0 before any parameters are filled.
                    reportRequest.ReportFormat = 0;
                    // Modify the ReportParameters as needed
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains, not equality, so any parameter whose name
                        // includes the marker gets the value. A name holding both markers ends
                        // with the job id, because the second test runs later.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@JJD_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.JobId };
                        }
                    }
                    // The indicator is created right before the export that reports into it.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // CleanupProgess is a no-op if the completion event already cleared the indicator,
                // so this second call is harmless.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion END Print Job Safety Analysis Overview Report

        #region Job Safety Analysis Report
        /// <summary>
        /// Same gating as the overview report: vessel id and selected job.
        /// </summary>
        private bool CanJobSafetyAnalysisReport() =>
        !string.IsNullOrWhiteSpace(_vesselId) && SelectedItem != null;

        private void JobSafetyAnalysisReport()
        {
            var task = this.JobSafetyAnalysisReportAsync();
        }

        /// <summary>
        /// Same flow as the overview report, but it looks up a different report entry; the
        /// parameter filling and export are identical.
        /// </summary>
        private async Task JobSafetyAnalysisReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Get the ReportLight for your specific report
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                EnumsHelper.GetKeyValue(ReportMaster.JSAReportSignature), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = 0;
                    // Modify the ReportParameters as needed
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Any parameter whose name contains the marker receives the vessel id, so
                        // several parameters may match.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@JJD_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.JobId };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion END Job Safety Analysis Report

        #region MarineToolBox Job Safety Analysis Report
        /// <summary>
        /// Uses IsNullOrEmpty, so a whitespace-only vessel id passes here, while the other two
        /// report predicates reject it.
        /// </summary>
        private bool CanMarineToolboxJobSafetyAnalysisReport() =>
            !string.IsNullOrEmpty(_vesselId) && SelectedItem != null;

        private void MarineToolboxJobSafetyAnalysisReport()
        {
            var task = this.MarineToolboxJobSafetyAnalysisReportAsync();
        }

        /// <summary>
        /// Same lookup, fill and export sequence as the two report methods above, for a third
        /// report entry.
        /// </summary>
        private async Task MarineToolboxJobSafetyAnalysisReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Get the ReportLight for your specific report
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                EnumsHelper.GetKeyValue(ReportMaster.JSAReportForContractorsAndMarinersSignature), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = 0;
                    // Modify the ReportParameters as needed
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@JJD_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.JobId };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion End MarineToolBox Job Safety Analysis Report
        /// <summary>
        /// Only the permission is checked; a blank vessel id does not disable this command.
        /// </summary>
        private bool CanCreateJsaFromLibrary() =>
      VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis", "AB47C153-B5C7-48E9-81AC-FD621BD7C165").Permission;

        private void CreateJsaFromLibrary()
        {
            // No JobId is set, so only the vessel identity reaches the library dialog.
            var navigationData = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                vesselName = _vesselName
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToCreateJsaFromLibraryDialog(NavigationContext, navigationData);
        }
        /// <summary>
        /// Builds one container whose children are the create dropdown, copy and search, added in
        /// that order. Each child is bound to a command whose Can... predicate sets its enabled
        /// state.
        /// </summary>
        private MenuItem GetCreateJsaAction()
        {
            MenuItem parent = new MenuItem();
            // The dropdown groups the two create commands, plain and from library, under one
            // icon-only button.
            MenuItemDropDownButton create = new MenuItemDropDownButton("JSA", "PlusGeometry", new MenuItem[]
            {
                new MenuItem("Create JSA", "Create JSA", null, CreateJobCommand, null),
                new MenuItem("Create JSA From Library", "Create JSA From Library", null, CreateJsaFromLibraryCommand,null)
            })
            {
                DisplaySize = DisplaySize.IconOnly,
                EllipseSize = 18
            };
            MenuItem copyItem = new MenuItem("Copy JSA", "Copy JSA", "CopyGeometry", CopyJobCommand)
            {
                DisplaySize = DisplaySize.IconOnly,

            };
            MenuItem searchItem = new MenuItem("JSA Search", "JSA Search", "SearchGeometry", OpenSearchJobCommand)
            {
                DisplaySize = DisplaySize.IconOnly,

            };
            parent.Items.Add(create);
            parent.Items.Add(copyItem);
            parent.Items.Add(searchItem);
            return parent;
        }

        /// <summary>
        /// Library viewing is gated by a different security key from the create, copy and
        /// from-library actions.
        /// </summary>
        private bool CanViewLibrary() =>
      VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis", "FE33E1F0-4109-43CB-9457-935135634822").Permission;
        private void ViewLibrary()
        {
            var navigationData = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                vesselName = _vesselName
            };
            // Unlike the other navigations here, this call passes no NavigationContext.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToViewLibraryStartView(navigationData);
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the indicator no longer holds a delegate
        /// to this view model. The null check makes repeated calls safe.
        /// </summary>
        void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #region Cleanup
        /// <summary>
        /// Unregistersd registerd messages in the Messenger-Instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each Unregister must use the same message type and token used at registration, or
            // the handler stays registered.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<JobCreationChangeMessage>(this, OnJobDetailChangeRefreshCollection);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, "JobApproved", JobApproved);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<bool>(this, "RefreshDetails", RefreshJob);
            // The start parameter gets its own Cleanup before the reference is dropped;
            // ResetFilter and Refresh do nothing useful afterwards.
            if (_startParameter != null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }

            // The SideFilter property is used here, while ResetFilter works on the _sideFilter
            // field.
            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }

            if (_vesselConfigurationDetails != null)
            {
                _vesselConfigurationDetails = null;
            }

            // Clearing every command field drops the delegates that reference this view model's
            // methods.
            _deleteJobCommand = null;
            _createJobCommand = null;
            _copyJobCommand = null;
            _closeJobCommand = null;
            _rejectJobCommand = null;
            _reopenJobCommand = null;
            _cancelJobCommand = null;
            _approveCommand = null;
            _submitCommand = null;
            _sentOfficeCommand = null;
            _editCommand = null;
            _openSearchJobCommand = null;
            _jobSafetyAnalysisReportCommand = null;
            _printJobSafetyAnalysisOverviewReportCommand = null; 
            _marineToolboxJobSafetyAnalysisReportCommand = null;
            _createJsaFromLibraryCommand = null;
            _viewLibraryCommand = null;

            // Base cleanup runs last, after this class has released its own messenger
            // registrations and state.
            base.Cleanup();
        }
        #endregion

    }
}
