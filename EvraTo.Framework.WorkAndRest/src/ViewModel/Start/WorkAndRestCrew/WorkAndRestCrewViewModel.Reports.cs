/*
 * Builds the function and report menus for the Work & Rest crew screen and produces its PDF
 * reports. Each print command starts an async method and does not await it. The method works out
 * dates from SelectedMonth, swaps the shared cancellation token, and looks up a report definition
 * by file name. It then fills that report's parameters by matching their names and exports it
 * through a lazily created ProgressIndicator. Busy state is raised before each try block and
 * lowered in its finally block, and MonthChanged uses the same token slot when it reloads records.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Resource;
using EvraTo.Framework.Resource.Resource.Common;
using DataEnumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Common;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        private async Task MonthChanged()
        {
            // cancel previous request if running
            ReleaseCurrentCancelationToken();
            // The token is stored in the same shared slot the print methods use, so whichever of a
            // month change or a report print starts later replaces it.
            var token = CreateCurrentCancelationToken();

            await GetWorkAndRestRecords(token);
        }

        private MenuItem CreateFunctionItemsAction()
        {
            // The returned item is only a container; callers use its Items collection.
            var demo = new MenuItem();

            // A single collapsed entry bound to SetDefaultHorsCommand; the label also serves as
            // its tooltip text.
            var USER_MGMT = new MenuItem("Set Default Hours", "Set Default Hours", "HistoryGeometry", SetDefaultHorsCommand)
            {
                DisplaySize = DisplaySize.Collapsed
            };
            demo.Items.Add(USER_MGMT);
            return demo;
        }

        private MenuItem CreateReportGroup()
        {
            var demo = new MenuItem();

            // One drop-down holds all four report commands, and each command leads to one of the
            // print methods below.
            var demo3b = new MenuItemDropDownButton("Work & Rest", "PrintGeometry",
                new MenuItem() { Command = IndividualMonthlyHoursReportCommand, Label = "Individual Monthly Hours" },
                new MenuItem() { Command = MonthlyBlankTemplateReportCommand, Label = "Monthly Blank Template" },
                new MenuItem() { Command = PrintCrewILORestReportCommand, Label = "Crew ILO Rest" },
                new MenuItem() { Command = PrintCrewILOWorkReportCommand, Label = "Crew ILO Work" })
            {
                DisplaySize = DisplaySize.Collapsed,
                EllipseSize = 18
            };

            demo.Items.Add(demo3b);
            return demo;
        }

        private void PrintCrewILORestReport()
        {
            // The task is stored and never awaited, so the command returns at once; true selects
            // the rest variant of the ILO report.
            var TaskRun = PrintCrewILORestOrWorkReportAsync(true);
        }

        private void PrintCrewILOWorkReport()
        {
            var TaskRun = PrintCrewILORestOrWorkReportAsync(false);
        }

        /// <summary>
        /// isRestOrWork true means rest and false means work; both variants use the same Crew_ILO
        /// report definition and differ only in the WorkORRest parameter and the friendly name.
        /// </summary>
        private async Task PrintCrewILORestOrWorkReportAsync(bool isRestOrWork)
        {
            var FromDate = new DateTime(SelectedMonth.Year
            , SelectedMonth.Month, 1);
            // ToDate is midnight at the start of the month's last day; for a February in a leap
            // year, FromDate is the 1st and ToDate the 29th.
            var ToDate = FromDate.AddMonths(1).AddDays(-1);

            // This is called before the try block so that the RemoveIsBusy call in finally always
            // has a matching increment.
            AddIsBusy();

            // cancel previous request if running
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is fetched by a key derived from the enum value, and the
                // fresh token is passed so that a later print can replace it.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(DataEnumerations.Crew_ILO), token);

                if (null != reportRequest)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    reportRequest.FriendlyFileName = isRestOrWork ? "Crew ILO Rest Report" : "Crew ILO Work Report";
                    // Names are matched with Contains, so a name only has to include the key (for
                    // example "@VES_ID" also matches a longer name that contains it); parameters
                    // that match no key keep their existing ValueToSet.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            // Every value is wrapped in a one-item list, which is the shape
                            // ValueToSet is given throughout this file.
                            reportParameter.ValueToSet = new List<object>() { _selectedVessel.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                        {
                            // Department and rank receive a list holding a single null rather than
                            // an empty list.
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            // The report is limited to the WrkId of the crew record currently
                            // shown.
                            reportParameter.ValueToSet = new List<object>() { CrewDetails.WrkId };
                        }
                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }
                        // Unlike the other keys, this one has no "@" prefix.
                        if (reportParameter.ParameterName.Contains("WorkORRest"))
                        {
                            reportParameter.ValueToSet = new List<object>() { isRestOrWork ? "REST" : "WORK" };
                        }
                    }
					// The indicator must exist before the export, because Progress is passed to
					// it.
					CreateProgess();
                    // Cancelling the token ends up in the OperationCanceledException handler
                    // below, which swallows it silently.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // When no report definition is found, a warning is shown and nothing is
                    // exported.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                // The finally block runs after success, cancellation or any other exception; other
                // exceptions still fault the task, which no caller awaits.
                RemoveIsBusy();
				// Cleanup can run both here and from the ProgressComplete handler for the same
				// export.
				CleanupProgess();
            }

        }

        private void PrintMonthlyBlankTemplateReport()
        {
            var TaskRun = PrintMonthlyBlankTemplateReportAsync();
        }

        private async Task PrintMonthlyBlankTemplateReportAsync()
        {
            // This template needs only the first day of the selected month, not a range.
            var Date = new DateTime(SelectedMonth.Year
            , SelectedMonth.Month, 1);

            AddIsBusy();

            // cancel previous request if running
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(DataEnumerations.Monthly_Blank_Template_WorkAndRest), token);

                if (null != reportRequest)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Vessel name is matched without the "@" prefix.
                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            reportParameter.ValueToSet = new List<object>() { VesselName };
                        }
                        if (reportParameter.ParameterName.Contains("@Date"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Date };
                        }
                    }
					CreateProgess();
                    // The export uses the same shared Progress and the same cancellation path as
                    // the ILO report.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                RemoveIsBusy();
				CleanupProgess();
            }

        }

        private void PrintCrewIndividualMonthlyHoursReport()
        {
            var TaskRun = PrintCrewIndividualMonthlyHoursReportAsync();
        }

        private async Task PrintCrewIndividualMonthlyHoursReportAsync()
        {
            var FromDate = new DateTime(SelectedMonth.Year
            , SelectedMonth.Month, 1);
            // The date range is built the same way as for the ILO report: from the first day of
            // the selected month to the start of its last day.
            var ToDate = FromDate.AddMonths(1).AddDays(-1);
            AddIsBusy();

            // cancel previous request if running
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // Besides the vessel, crew and date parameters shared with the ILO report, this
                // report also sets the crew-team parameters below.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(DataEnumerations.WorkAndRest_Individual_Monthly_Hours_Report), token);

                if (null != reportRequest)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _selectedVessel.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { CrewDetails.WrkId };
                        }
                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }
                        if (reportParameter.ParameterName.Contains("@IsCrewTeamStructureApplicable"))
                        {
                            // All four team flags are set to false and CrewTeam is set to null, so
                            // no team option is turned on for this report.
                            reportParameter.ValueToSet = new List<object>() { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsParentNodeSelected"))
                        {
                            reportParameter.ValueToSet = new List<object>() { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsShowSelectedTeam"))
                        {
                            reportParameter.ValueToSet = new List<object>() { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsShowUnassignedCrew"))
                        {
                            reportParameter.ValueToSet = new List<object>() { false };
                        }
                        if (reportParameter.ParameterName.Contains("@CrewTeam"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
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
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                RemoveIsBusy();
				CleanupProgess();
            }
        }

        #region Report generetion code

        /// <summary>
        /// Progress is created lazily, and the completion handler is attached only when a new
        /// indicator is created, so repeated calls neither make a second indicator nor subscribe
        /// twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Raised by the indicator when it finishes; it runs the same cleanup that the print
        /// methods call in their finally blocks.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }		
		
		#endregion Report generetion file
    }
}
