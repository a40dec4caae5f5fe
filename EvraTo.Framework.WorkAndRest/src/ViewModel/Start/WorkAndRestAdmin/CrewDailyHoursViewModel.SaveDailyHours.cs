/*
 * Saves edited crew daily work and rest rows and reloads those rows for a chosen day.
 * GetCrewDailyHoursRecords builds a request from the selected vessel, day, department and team,
 * clears the shared CrewDailyHoursList and refreshes it, with BindCrewDailyHoursRecord hooked to
 * run when the refresh completes. SaveDailyHours reads the same list, moves qualifying dirty rows
 * to Saved, maps every dirty row into a CrewMonthHistoryResponse and hands that batch to
 * ClearAndSaveWorkAndRest. CheckForBlankHours is used by the save mapping to tell whether any of a
 * row's 24 hourly cells holds an entry.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.WorkAndRest;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Command Functions
        /// <summary>
        /// Sends only the rows the user changed, so unchanged crew rows for the day are never
        /// resubmitted. Status is adjusted on the row view models first, and the payload is built
        /// after that, so the new status is what gets sent.
        /// </summary>
        private async System.Threading.Tasks.Task SaveDailyHours()
        {
            // Acts as a reentry gate: while the flag is false, a second save request returns at
            // once without touching the list.
            if (!_CanSave)
            {
                return;
            }
            // The flag is cleared before the first await, so a click that arrives while the save
            // is running sees false and stops. This method never sets the flag back to true.
            _CanSave = false;

            // With a null list or no dirty rows, nothing is sent and no message is shown.
            if (CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
            {
                // Only enabled, dirty rows whose status is Approved or unset become Saved. Rows in
                // any other status keep it, and disabled dirty rows are not promoted. The outer
                // ToList iterates over a snapshot of the collection.
                CrewDailyHoursList
                        .ToList().Where(x => (x.CrewHoursStatHistory.IsRowEnable && x.CrewHoursStatHistory.IsDirty) && (x.CrewHoursStatHistory.Status == WorkAndRestStatus.Approved || !x.CrewHoursStatHistory.Status.HasValue))
                        .ToList()
                        .ForEach(x => { x.CrewHoursStatHistory.Status = WorkAndRestStatus.Saved; });

                var saveCrewWorkHours = new List<CrewMonthHistoryResponse>();
                // Every dirty row goes into the payload, including disabled ones. For example, a
                // row with all 24 hour cells Blank and an empty comment gets Status null and
                // IsClearGrid true. If Hour05 holds an entry, CheckForBlankHours returns true, so
                // Status keeps the row's value and IsClearGrid is false. A missing VesId falls
                // back to the selected vessel. Convert.ToByte requires TotalRestHours to fit in 0
                // to 255 and throws otherwise.
                saveCrewWorkHours = CrewDailyHoursList.ToList().Where(x => x.CrewHoursStatHistory.IsDirty).Select(x => new CrewMonthHistoryResponse()
                {
                    ApprovedDate = x.CrewHoursStatHistory.ApprovedDate,
                    Comment = x.CrewHoursStatHistory.Comment,
                    Comments = null,
                    CrewErrors = x.CrewHoursStatHistory.Entity.CrewErrors,
                    HourCount1 = x.CrewHoursStatHistory.HourCount1,
                    HourCount2 = x.CrewHoursStatHistory.HourCount2,
                    HourCount3 = x.CrewHoursStatHistory.HourCount3,
                    HourCount4 = x.CrewHoursStatHistory.HourCount4,
                    HourCount5 = x.CrewHoursStatHistory.HourCount5,
                    HourCount6 = x.CrewHoursStatHistory.HourCount6,
                    HourCount7 = x.CrewHoursStatHistory.HourCount7,
                    HourCount8 = x.CrewHoursStatHistory.HourCount8,
                    HourCount9 = x.CrewHoursStatHistory.HourCount9,
                    HourCount10 = x.CrewHoursStatHistory.HourCount10,
                    HourCount11 = x.CrewHoursStatHistory.HourCount11,
                    HourCount12 = x.CrewHoursStatHistory.HourCount12,
                    HourCount13 = x.CrewHoursStatHistory.HourCount13,
                    HourCount14 = x.CrewHoursStatHistory.HourCount14,
                    HourCount15 = x.CrewHoursStatHistory.HourCount15,
                    HourCount16 = x.CrewHoursStatHistory.HourCount16,
                    HourCount17 = x.CrewHoursStatHistory.HourCount17,
                    HourCount18 = x.CrewHoursStatHistory.HourCount18,
                    HourCount19 = x.CrewHoursStatHistory.HourCount19,
                    HourCount20 = x.CrewHoursStatHistory.HourCount20,
                    HourCount21 = x.CrewHoursStatHistory.HourCount21,
                    HourCount22 = x.CrewHoursStatHistory.HourCount22,
                    HourCount23 = x.CrewHoursStatHistory.HourCount23,
                    HourCount24 = x.CrewHoursStatHistory.HourCount24,
                    HourCount25 = x.CrewHoursStatHistory.HourCount25,
                    HourCount26 = x.CrewHoursStatHistory.HourCount26,
                    HourCount27 = x.CrewHoursStatHistory.HourCount27,
                    HourCount28 = x.CrewHoursStatHistory.HourCount28,
                    HourCount29 = x.CrewHoursStatHistory.HourCount29,
                    HourCount30 = x.CrewHoursStatHistory.HourCount30,
                    HourCount31 = x.CrewHoursStatHistory.HourCount31,
                    HourCount32 = x.CrewHoursStatHistory.HourCount32,
                    HourCount33 = x.CrewHoursStatHistory.HourCount33,
                    HourCount34 = x.CrewHoursStatHistory.HourCount34,
                    HourCount35 = x.CrewHoursStatHistory.HourCount35,
                    HourCount36 = x.CrewHoursStatHistory.HourCount36,
                    HourCount37 = x.CrewHoursStatHistory.HourCount37,
                    HourCount38 = x.CrewHoursStatHistory.HourCount38,
                    HourCount39 = x.CrewHoursStatHistory.HourCount39,
                    HourCount40 = x.CrewHoursStatHistory.HourCount40,
                    HourCount41 = x.CrewHoursStatHistory.HourCount41,
                    HourCount42 = x.CrewHoursStatHistory.HourCount42,
                    HourCount43 = x.CrewHoursStatHistory.HourCount43,
                    HourCount44 = x.CrewHoursStatHistory.HourCount44,
                    HourCount45 = x.CrewHoursStatHistory.HourCount45,
                    HourCount46 = x.CrewHoursStatHistory.HourCount46,
                    HourCount47 = x.CrewHoursStatHistory.HourCount47,
                    HourCount48 = x.CrewHoursStatHistory.HourCount48,
                    IsWatch = x.CrewHoursStatHistory.IsWatch,
                    RestCount = Convert.ToByte(x.CrewHoursStatHistory.TotalRestHours),
                    Status = !CheckForBlankHours(x.CrewHoursStatHistory) && string.IsNullOrWhiteSpace(x.CrewHoursStatHistory.Comment) ? null : x.CrewHoursStatHistory.Status,
                    TransactionDate = SelectedMonth.Date,
                    RgmId = x.RgmId,
                    VesId = x.CrewHoursStatHistory.VesId == null ? SelectedVesselPosition.VesselId : x.CrewHoursStatHistory.VesId,
                    WktId = x.CrewHoursStatHistory.WktId,
                    WrkId = x.WrkId,
                    IsClearGrid = !CheckForBlankHours(x.CrewHoursStatHistory),
                }).ToList();

                // Guards the service call so an empty batch is never posted.
                if (saveCrewWorkHours.Any())
                {
                    // The two strings are the success and failure texts passed to the shared
                    // clear-and-save routine.
                    await ClearAndSaveWorkAndRest(saveCrewWorkHours, "Crew Hours saved successfully.", "Crew Hours saved failed!.");
                }
            }
        }

        /// <summary>
        /// Despite its name, returns true when at least one of Hour00 to Hour23 is not Blank, and
        /// false only when all 24 cells are Blank. The save mapping negates it, so a fully blank
        /// row sends a cleared grid.
        /// </summary>
        private bool CheckForBlankHours(CrewMonthHistoryResponseViewModel selectedHours)
        {
            // The conjunction short-circuits at the first non-blank hour, and the outer negation
            // turns that into true.
            return !(selectedHours.Hour00.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour01.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour02.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour03.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour04.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour05.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour06.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour07.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour08.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour09.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour10.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour11.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour12.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour13.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour14.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour15.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour16.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour17.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour18.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour19.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour20.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour21.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour22.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank &&
                                            selectedHours.Hour23.HourStat == Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Blank);
        }

        #endregion

        #region Other Functions
        /// <summary>
        /// Reloads the day's rows into CrewDailyHoursList. The load is asynchronous: Refresh starts
        /// it, and BindCrewDailyHoursRecord runs through OnRefreshComplete once it finishes.
        /// </summary>
        private void GetCrewDailyHoursRecords()
        {
            // The collection is created only on the first call. Later calls reuse it, so the
            // record-updated callback is wired once.
            if (CrewDailyHoursList == null)
            {
                CrewDailyHoursList = new CrewMonthHistoryResponseCollectionViewModel(NavigationContext)
                {
                    OnWorkAndRestRecordUpdated = OnIsWorkAndRestRecordUpdated
                };
            }

            // Clearing first means stale rows from the previous vessel, day or team are not shown
            // while the new load runs.
            CrewDailyHoursList.Clear();
            // The handler is attached before Refresh so the completion event is not missed.
            CrewDailyHoursList.OnRefreshComplete += new Action(BindCrewDailyHoursRecord);
            // From and To are the same calendar day, so exactly one day is requested. A null
            // department, or one whose description is "All", sends a null DepId, which leaves the
            // department unfiltered.
            CrewDailyHoursList.RequestParameter = new CrewWorkHistoryResquest()
            {
                DepId = (SelectedDepartment != null && (SelectedDepartment.Description != "All")) ? SelectedDepartment.Identifier : null,
                VesId = SelectedVesselPosition.VesselId,
                FromDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, SelectedMonth.Day),
                ToDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, SelectedMonth.Day)
            };

            // Team filters are added only when a team is selected and the crew team structure is
            // accessible. Otherwise these request fields keep their defaults.
            if (SelectedTeam != null && IsCrewTeamsStructureAccessible)
            {
                CrewDailyHoursList.RequestParameter.IsCrewTeamStructureApplicable = IsCrewTeamsStructureAccessible;
                CrewDailyHoursList.RequestParameter.IsShowSelectedTeam = ShowSelected;
                CrewDailyHoursList.RequestParameter.CthId = SelectedTeam.CthId;
                // A team without a parent whose name equals the vessel's display text is treated
                // as the root node of the team tree.
                if (SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == SelectedVessel.DisplayText)
                {
                    CrewDailyHoursList.RequestParameter.IsParentNodeSelected = true;
                }
                else
                {
                    CrewDailyHoursList.RequestParameter.IsParentNodeSelected = false;
                }

                // The literal CthId "Unassigned" marks the pseudo-team that requests crew with no
                // team assignment.
                CrewDailyHoursList.RequestParameter.IsShowUnassignedCrew = SelectedTeam.CthId == "Unassigned" ? true : false;
            }

            // Busy is raised before the load starts so the view shows progress during the
            // asynchronous refresh.
            AddIsBusy();
            // Starts the load with the request built above. Results arrive later through
            // OnRefreshComplete.
            CrewDailyHoursList.Refresh();
        }

        #endregion
    }
}
