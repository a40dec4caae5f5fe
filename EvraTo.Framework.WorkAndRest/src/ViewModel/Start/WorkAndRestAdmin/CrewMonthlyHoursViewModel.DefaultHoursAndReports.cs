/*
 * Holds the part of the crew monthly hours screen that fills a crew member's days with a rank's
 * default hours, opens the set-default-hours and comment views, and exports PDF reports for the
 * selected month. SetDefaultHours writes the default hour states into the editable rows of
 * WorkAndRestDetailsList and then recomputes the screen totals. The three print paths share one
 * pattern: mark busy, swap the cancellation token, fetch a report definition, fill its parameters,
 * export with a progress indicator, and clear busy and progress in finally. CrewDetails, the
 * selected month and the selected vessel are shared state that most methods read.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.DtoClasses;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using System.Threading.Tasks;
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Copies the 24 hourly states of a default-hours template onto each row whose date lies
        /// within the crew member's start and end dates and that has no status or is only Planned.
        /// A null template leaves the rows, totals and flags untouched.
        /// </summary>
        private void SetDefaultHours(RankDefaultHoursViewModel defaultHours)
        {
            if (defaultHours != null)
            {
                // ForEach is a List<T> method, so the rows are first gathered into a list; the
                // assignments inside act on the row objects that list holds.
                WorkAndRestDetailsList.ToList().ForEach(x =>
                {
                    // StartDate.Value needs StartDate to be set. It is reduced to its date so a
                    // start time later than midnight does not exclude the first day. A null
                    // EndDate makes the second comparison false, so no row is changed. Rows with
                    // any status other than null or Planned are never touched.
                    if (x.TransactionDate >= CrewDetails.StartDate.Value.Date && x.TransactionDate <= CrewDetails.EndDate
                        && (x.Status == null || x.Status == WorkAndRestStatus.Planned))
                    {
                        // Within the rows that pass the filter, rows with no status are always
                        // overwritten. Planned rows are overwritten only when the template sets
                        // OverwritePlannedHours; otherwise each hour keeps its current state.
                        bool blOverwritePlannedHours = !(x.Status == WorkAndRestStatus.Planned) || defaultHours.OverwritePlannedHours;

                        // Hour n takes template counts 2n+1 and 2n+2 plus the template's error
                        // flag for that hour. For example, Hour05 uses HourCount11 and
                        // HourCount12, and Hour23 uses HourCount47 and HourCount48. This gives 48
                        // counts for 24 hours.
                        x.Hour00.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount1, defaultHours.HourCount2, defaultHours.Hour00.IsHourError) : x.Hour00.HourStat;
                        x.Hour01.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount3, defaultHours.HourCount4, defaultHours.Hour01.IsHourError) : x.Hour01.HourStat;
                        x.Hour02.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount5, defaultHours.HourCount6, defaultHours.Hour02.IsHourError) : x.Hour02.HourStat;
                        x.Hour03.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount7, defaultHours.HourCount8, defaultHours.Hour03.IsHourError) : x.Hour03.HourStat;
                        x.Hour04.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount9, defaultHours.HourCount10, defaultHours.Hour04.IsHourError) : x.Hour04.HourStat;
                        x.Hour05.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount11, defaultHours.HourCount12, defaultHours.Hour05.IsHourError) : x.Hour05.HourStat;
                        x.Hour06.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount13, defaultHours.HourCount14, defaultHours.Hour06.IsHourError) : x.Hour06.HourStat;
                        x.Hour07.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount15, defaultHours.HourCount16, defaultHours.Hour07.IsHourError) : x.Hour07.HourStat;
                        x.Hour08.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount17, defaultHours.HourCount18, defaultHours.Hour08.IsHourError) : x.Hour08.HourStat;
                        x.Hour09.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount19, defaultHours.HourCount20, defaultHours.Hour09.IsHourError) : x.Hour09.HourStat;
                        x.Hour10.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount21, defaultHours.HourCount22, defaultHours.Hour10.IsHourError) : x.Hour10.HourStat;
                        x.Hour11.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount23, defaultHours.HourCount24, defaultHours.Hour11.IsHourError) : x.Hour11.HourStat;
                        x.Hour12.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount25, defaultHours.HourCount26, defaultHours.Hour12.IsHourError) : x.Hour12.HourStat;
                        x.Hour13.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount27, defaultHours.HourCount28, defaultHours.Hour13.IsHourError) : x.Hour13.HourStat;
                        x.Hour14.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount29, defaultHours.HourCount30, defaultHours.Hour14.IsHourError) : x.Hour14.HourStat;
                        x.Hour15.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount31, defaultHours.HourCount32, defaultHours.Hour15.IsHourError) : x.Hour15.HourStat;
                        x.Hour16.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount33, defaultHours.HourCount34, defaultHours.Hour16.IsHourError) : x.Hour16.HourStat;
                        x.Hour17.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount35, defaultHours.HourCount36, defaultHours.Hour17.IsHourError) : x.Hour17.HourStat;
                        x.Hour18.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount37, defaultHours.HourCount38, defaultHours.Hour18.IsHourError) : x.Hour18.HourStat;
                        x.Hour19.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount39, defaultHours.HourCount40, defaultHours.Hour19.IsHourError) : x.Hour19.HourStat;
                        x.Hour20.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount41, defaultHours.HourCount42, defaultHours.Hour20.IsHourError) : x.Hour20.HourStat;
                        x.Hour21.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount43, defaultHours.HourCount44, defaultHours.Hour21.IsHourError) : x.Hour21.HourStat;
                        x.Hour22.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount45, defaultHours.HourCount46, defaultHours.Hour22.IsHourError) : x.Hour22.HourStat;
                        x.Hour23.HourStat = blOverwritePlannedHours ? GetHourState(defaultHours.HourCount47, defaultHours.HourCount48, defaultHours.Hour23.IsHourError) : x.Hour23.HourStat;

                        // Column names are set on every row that passes the filter, including
                        // Planned rows whose states were kept. The two-digit text matches the
                        // HourNN property for that hour.
                        x.Hour00.HourColumnName = "00";
                        x.Hour01.HourColumnName = "01";
                        x.Hour02.HourColumnName = "02";
                        x.Hour03.HourColumnName = "03";
                        x.Hour04.HourColumnName = "04";
                        x.Hour05.HourColumnName = "05";
                        x.Hour06.HourColumnName = "06";
                        x.Hour07.HourColumnName = "07";
                        x.Hour08.HourColumnName = "08";
                        x.Hour09.HourColumnName = "09";
                        x.Hour10.HourColumnName = "10";
                        x.Hour11.HourColumnName = "11";
                        x.Hour12.HourColumnName = "12";
                        x.Hour13.HourColumnName = "13";
                        x.Hour14.HourColumnName = "14";
                        x.Hour15.HourColumnName = "15";
                        x.Hour16.HourColumnName = "16";
                        x.Hour17.HourColumnName = "17";
                        x.Hour18.HourColumnName = "18";
                        x.Hour19.HourColumnName = "19";
                        x.Hour20.HourColumnName = "20";
                        x.Hour21.HourColumnName = "21";
                        x.Hour22.HourColumnName = "22";
                        x.Hour23.HourColumnName = "23";

                        // The watch flag comes from the template whether or not the hour states
                        // were overwritten.
                        x.IsWatch = defaultHours.IsOnWatch;
                    }
                });

                // The four totals add up every row in the list, not only the rows changed above,
                // so days outside the crew dates still count.
                TotalOverTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalOverTimeHours);
                TotalNormalTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalNormalHours);
                TotalTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalHours);
                TotalRestTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalRestHours);

                // All five entry-mode flags are cleared once the template has been applied.
                IsThirtyMinutes = false;
                IsOverTime = false;
                IsDrillTime = false;
                IsMedicalTime = false;
                IsMixedHours = false;
            }
        }

        /// <summary>
        /// Enabled only when the first day of the selected month falls within the crew member's
        /// dates. A missing start or end becomes DateTime.MinValue: a missing start always passes,
        /// and a missing end always fails. For example, if the crew member starts on the 10th of
        /// the selected month, the 1st is earlier than the start, so the command is disabled even
        /// though part of the month is on board.
        /// </summary>
        private bool CanSetDefaultHors()
        {
            return CrewDetails != null && (new DateTime(_selectedMonth.Year, _selectedMonth.Month, 1).Date >= CrewDetails.StartDate.GetValueOrDefault().Date && new DateTime(_selectedMonth.Year, _selectedMonth.Month, 1).Date <= CrewDetails.EndDate.GetValueOrDefault().Date);
        }

        /// <summary>
        /// The rank chosen in the crew selector is written back to CrewDetails first, so the copied
        /// member below carries that rank.
        /// </summary>
        private void SetDefaultHors()
        {
            if (CrewDetails != null && (SelectedCrew != null))
            {
                CrewDetails.RnkId = SelectedCrew.RnkId;
            }

            // A new VesselCrewMember is built field by field from CrewDetails, so the target view
            // gets a separate object rather than the view model's own instance. Only the listed
            // fields are carried across.
            VesselCrewMember vesselCrewMember = new VesselCrewMember()
            {
                Address = CrewDetails.Address,
                CrewId = CrewDetails.CrewId,
                CrewPersonalDetailId = CrewDetails.CrewPersonalDetailId,
                DateOfBirth = CrewDetails.DateOfBirth,
                DepartmentName = CrewDetails.DepartmentName,
                DepId = CrewDetails.DepId,
                Designation = CrewDetails.Designation,
                EndDate = CrewDetails.EndDate,
                FirstName = CrewDetails.FirstName,
                Gender = CrewDetails.Gender,
                IsActive = CrewDetails.IsActive,
                IsSyncedCrewMember = CrewDetails.IsSyncedCrewMember,
                MiddleName = CrewDetails.MiddleName,
                NatId = CrewDetails.NatId,
                NationDescription = CrewDetails.NationDescription,
                PassPortNo = CrewDetails.PassPortNo,
                PCNNumber = CrewDetails.PCNNumber,
                RegimeName = CrewDetails.RegimeName,
                RgmId = CrewDetails.RgmId,
                RnkId = CrewDetails.RnkId,
                StartDate = CrewDetails.StartDate,
                Surname = CrewDetails.Surname,
                WatchKeeping = CrewDetails.WatchKeeping,
                WrkId = CrewDetails.WrkId
            };

            // The vessel id and the selected month's date go with the member so the target view
            // can work on the same vessel and month.
            VMService.ModuleNavigationService.WorkAndRest.NavigatToSetDefaultHoursView(NavigationContext, vesselCrewMember, _selectedVessel.VesselId, SelectedMonth.Date);
        }

        /// <summary>
        /// Builds the record-actions group with a single "Set Default Hours" entry bound to
        /// SetDefaultHorsCommand, shown only at large display size.
        /// </summary>
        private MenuItem CreateFunctionItemsAction()
        {
            var recordActions = new MenuItem();

            var rSetDefault = new MenuItem("Set Default Hours", "Set Default Hours", "HistoryGeometry", SetDefaultHorsCommand, null)
            {
                DisplaySize = DisplaySize.LargeOnly
            };

            recordActions.Items.Add(rSetDefault);

            return recordActions;
        }

        /// <summary>
        /// Builds a Work &amp; Rest dropdown whose four entries each bind to one report command.
        /// The ILO Rest and ILO Work entries both lead to PrintCrewILORestOrWorkReportAsync.
        /// </summary>
        private MenuItem CreateReportGroup()
        {
            var reportsGroup = new MenuItem();

            var viewReports = new MenuItemDropDownButton("Work & Rest", "PrintGeometry",
                new MenuItem { Command = IndividualMonthlyHoursReportCommand, Label = "Individual Monthly Hours" },
                new MenuItem { Command = MonthlyBlankTemplateReportCommand, Label = "Monthly Blank Template" },
                new MenuItem { Command = PrintCrewILORestReportCommand, Label = "Crew ILO Rest" },
                new MenuItem { Command = PrintCrewILOWorkReportCommand, Label = "Crew ILO Work" }
                )
            { DisplaySize = DisplaySize.LargeOnly, EllipseSize = 18 };

            reportsGroup.Items.Add(viewReports);

            return reportsGroup;
        }

        /// <summary>
        /// Starts the export without awaiting it, so the command returns at once; the task is kept
        /// only in a local.
        /// </summary>
        private void PrintMonthlyBlankTemplateReport()
        {
            Task t = PrintMonthlyBlankTemplateReportAsync();
        }

        /// <summary>
        /// Exports the blank monthly template for the selected month as a PDF. It looks up the
        /// report definition by the file name key of MonthlyMusterBlankTemplate. If no definition
        /// is found, it shows an information alert instead of exporting.
        /// </summary>
        private async Task PrintMonthlyBlankTemplateReportAsync()
        {
            // Always the first day of the selected month, whatever day SelectedMonth holds.
            var Date = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1);
            // Busy is added before any await and removed in finally, so every exit path balances
            // it: success, no report, or cancellation.
            AddIsBusy();

            // The previous token is released before a new one is created, so each export runs with
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.MonthlyMusterBlankTemplate), token);

                if (reportRequest != null)
                {
                    // The format is forced to PDF on the fetched definition before export.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Matching uses Contains, not equality, so any parameter whose name includes
                    // the text is filled. "VesselName" is matched without the "@" prefix.
                    // Parameters that match neither test keep their existing values.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            reportParameter.ValueToSet = new List<object> { VesselName };
                        }
                        if (reportParameter.ParameterName.Contains("@Date"))
                        {
                            reportParameter.ValueToSet = new List<object> { Date };
                        }
                    }

                    // The progress indicator is created only now, after a definition was found,
                    // and the export reports through it.
                    CreateProgess();
                    await (new VesselReportServices()).ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
                // Progress is cleaned up here as well as in the completion handler, so it is
                // released even when the export is cancelled or never starts.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Fire-and-forget entry for the individual monthly hours report, in the same way as the
        /// blank template.
        /// </summary>
        private void PrintCrewIndividualMonthlyHoursReport()
        {
            Task t = PrintCrewIndividualMonthlyHoursReportAsync();
        }

        /// <summary>
        /// Exports the current crew member's hours for the whole selected month as a PDF. The crew
        /// member is identified by CrewDetails.WrkId.
        /// </summary>
        private async Task PrintCrewIndividualMonthlyHoursReportAsync()
        {
            var FromDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1);
            // This gives the last day of the month. For a leap-year February, the first of March
            // minus one day is the 29th; for April, it is the 30th.
            var ToDate = FromDate.AddMonths(1).AddDays(-1);
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.WorkAndRestIndividualMonthlyHours), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Each test is independent and uses Contains, so a name that matched two
                    // patterns would get the later value. "@CrewTeam" does not match
                    // "@IsCrewTeamStructureApplicable" because the "@" there is followed by "Is".
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _selectedVessel.VesselId };
                        }
                        // Department and rank are passed as a list holding a single null rather
                        // than an empty list.
                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { CrewDetails.WrkId };
                        }
                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        }
                        // The four team-structure switches are all false and the team is null, so
                        // no crew-team selection is applied to this report.
                        if (reportParameter.ParameterName.Contains("@IsCrewTeamStructureApplicable"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsParentNodeSelected"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsShowSelectedTeam"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsShowUnassignedCrew"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@CrewTeam"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }

                    }

                    CreateProgess();
                    await (new VesselReportServices()).ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// The rest and work reports share one method; only the flag differs.
        /// </summary>
        private void PrintCrewILORestReport()
        {
            Task t = PrintCrewILORestOrWorkReportAsync(true);
        }

        private void PrintCrewILOWorkReport()
        {
            Task t = PrintCrewILORestOrWorkReportAsync(false);
        }

        /// <summary>
        /// Both ILO variants use the same CrewHoursILO definition. The flag sets the export file
        /// name and the value of the WorkORRest parameter; everything else matches the individual
        /// report.
        /// </summary>
        private async Task PrintCrewILORestOrWorkReportAsync(bool isCrewILORest)
        {
            var FromDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1);
            // This is the same last-day calculation as the individual report: the first of the
            // next month minus one day.
            var ToDate = FromDate.AddMonths(1).AddDays(-1);
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.CrewHoursILO), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // The friendly file name is what tells the two exports apart, since they share
                    // one report definition.
                    reportRequest.FriendlyFileName = isCrewILORest ? "Crew ILO Rest Report" : "Crew ILO Work Report";

                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _selectedVessel.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { CrewDetails.WrkId };
                        }
                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        }
                        // Matched without the "@" prefix. It receives the upper-case text "REST"
                        // or "WORK".
                        if (reportParameter.ParameterName.Contains("WorkORRest"))
                        {
                            reportParameter.ValueToSet = new List<object> { isCrewILORest ? "REST" : "WORK" };
                        }
                    }

                    CreateProgess();
                    await (new VesselReportServices()).ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates the indicator only when none exists, so a second export while one is live reuses
        /// it. Because the handler is subscribed only at creation, each indicator is subscribed
        /// once.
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
        /// When the indicator reports completion, it is cleaned up just as the finally blocks do.
        /// This means cleanup can run twice for one export.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// A null regime is ignored. Otherwise the reload starts without being awaited.
        /// </summary>
        private void UpdateRegime(RegimeDetail newRegimeDetails)
        {
            if (newRegimeDetails != null)
            {
                Task t = GetCurrentRegime(newRegimeDetails);
            }
        }

        /// <summary>
        /// Reloads the vessel's regime for the VesselId of the given detail and copies its name and
        /// id into CrewDetails. Unlike the print methods, it takes the token from
        /// GetCurrentCancellationToken after releasing, instead of creating one.
        /// </summary>
        private async Task GetCurrentRegime(RegimeDetail newRegimeDetails)
        {
            // Starts as an empty object, not null. If the call is cancelled, this empty object
            // remains and the update below still runs with its default name and id. If the service
            // returns null, nothing is updated.
            RegimeDetail CurrentRegime = new RegimeDetail();

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                CurrentRegime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(newRegimeDetails.VesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is cleared before the result is applied, so the grid refresh below runs
                // outside the busy section.
                RemoveIsBusy();
            }

            if (CurrentRegime != null && CrewDetails != null)
            {
                CrewDetails.RegimeName = CurrentRegime.RegimeName;
                CrewDetails.RgmId = CurrentRegime.RegimeId;
                RegimeName = CrewDetails.RegimeName;

                // Both the view model and the navigation context are marked clean, so a regime
                // change alone does not count as unsaved work.
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                RefreshGridView();
            }
        }
        
        /// <summary>
        /// Replaces the crew details with the updated member and redraws the grid; a null member
        /// changes nothing.
        /// </summary>
        private void RefreshMonthlyHours(VesselCrewMember crewUpdated)
        {
            if (crewUpdated != null)
            {
                CrewDetails = crewUpdated;

                RefreshGridView();
            }
        }
        /// <summary>
        /// Search is enabled only when both a department and a crew member are selected.
        /// </summary>
        private bool CanSearch()
        {
            return _selectedDepartment != null && _selectedCrew != null;
        }
        /// <summary>
        /// Builds a new CrewDetails from the department and crew selectors and then reloads the
        /// grid. Fields not listed, such as CrewId or WatchKeeping, are left at their defaults on
        /// the new object.
        /// </summary>
        private void Search()
        {
            // The object initializer is evaluated before the assignment, so RegimeName and RgmId
            // are read from the previous CrewDetails and carried over. CrewDetails must therefore
            // already be set when Search runs.
            CrewDetails = new VesselCrewMember
            {
                DepartmentName = _selectedDepartment.Description,
                DepId = _selectedDepartment.Identifier,
                Designation = SelectedCrew.RankDescription,
                EndDate = SelectedCrew.EndDate,
                FirstName = SelectedCrew.FirstName,
                MiddleName = SelectedCrew.MiddleName,
                RegimeName = CrewDetails.RegimeName,
                RgmId = CrewDetails.RgmId,
                RnkId = SelectedCrew.RnkId,
                StartDate = SelectedCrew.StartDate,
                Surname = SelectedCrew.LastName,
                WrkId = SelectedCrew.WrkId
            };

            RefreshGridView();
        }

        /// <summary>
        /// Opens the hours variance view for the clicked cell only when no row has unsaved edits. A
        /// null cell or a null list also leads to the same save-or-cancel warning.
        /// </summary>
        private void ShowWarning(CrewMonthHistoryResponseViewModel selectedCell)
        {
            if (selectedCell != null && WorkAndRestDetailsList != null && !WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestHoursVarianceReport(NavigationContext, CrewName, selectedCell.Entity);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        /// <summary>
        /// Requires the same conditions as ShowWarning. Before navigating, it stamps the cell with
        /// the crew's regime, rank, vessel and work id so the comment view has that context.
        /// </summary>
        private void ShowComments(CrewMonthHistoryResponseViewModel selectedCell)
        {
            if (selectedCell != null && WorkAndRestDetailsList != null && !WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                // The stored field refers to the same object as the argument, so the values set
                // below are also seen through selectedCell.
                _selectedCell = selectedCell;
                _selectedCell.RegimeName = CrewDetails.RegimeName;
                // The cell keeps its own regime id and falls back to the crew's only when the
                // cell's id is null, empty or whitespace.
                _selectedCell.RgmId = string.IsNullOrWhiteSpace(selectedCell.RgmId) ? CrewDetails.RgmId : selectedCell.RgmId;
                _selectedCell.RankDescription = CrewDetails.Designation;
                // The vessel id comes from the header's vessel detail when both are present,
                // otherwise from the selected vessel, and is an empty string if neither exists.
                _selectedCell.VesId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : _selectedVessel != null ? _selectedVessel.VesselId : string.Empty;
                _selectedCell.WrkId = CrewDetails.WrkId;

                // Only selectedCell.Entity is passed to the comment view, together with the crew
                // name and a true flag.
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewAddComment(NavigationContext, CrewName, selectedCell.Entity, true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }
    }
}
