/*
 * Part of the crew work-and-rest view model that exposes the screen's commands and handles three
 * updates to the grid of day rows. Selecting a crew member stores it, publishes it and reloads the
 * rows. Applying a rank's default hours writes a daily pattern of hour states onto eligible rows
 * in the crew's service window and then recomputes the totals. Comments returned for a day are
 * matched to their rows, which sets status codes, colours and comment flags. Each row's prior
 * dirty state is kept, and command availability is raised again after every comment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Email;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using System.Windows;
using EvraTo.Framework.Resource.WorkAndRest;
using EvraTo.Framework.Resource;
using Newtonsoft.Json;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        #region -- commands --        

        /// <summary>
        /// Each command is created the first time its getter runs and cached in its backing field,
        /// so every binding shares one instance. The parameter passed at execution is the grid row
        /// the action targets.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> AddCrewSheduleCommand
        {
            get
            {
                return _addCrewSheduleCommand ?? (_addCrewSheduleCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(AddCrewShedule));
            }
        }

        public RelayCommand<CrewMonthHistoryResponseViewModel> ShowWarningCommand
        {
            get
            {
                return _showWarningCommand ?? (_showWarningCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(ShowWarning));
            }
        }

        public RelayCommand<CrewMonthHistoryResponseViewModel> ShowCommentsCommand
        {
            get
            {
                return _showCommentsCommand ?? (_showCommentsCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(ShowComments));
            }
        }

        /// <summary>
        /// CanUndo is supplied as the CanExecute predicate, so the command can only run while that
        /// predicate returns true when last queried.
        /// </summary>
        public RelayCommand UndoCommand
        {
            get
            {
                return _undoCommand ?? (_undoCommand = new RelayCommand(Undo, CanUndo));
            }
        }

        public RelayCommand PerformanceAppraisalCommand
        {
            get
            {
                return _performanceAppraisalCommand ?? (_performanceAppraisalCommand = new RelayCommand(PerformanceAppraisal));
            }
        }

        public RelayCommand RedoCommand
        {
            get
            {
                // Like undo, this command is gated by its own predicate, CanRedo.
                return _redoCommand ?? (_redoCommand = new RelayCommand(Redo, CanRedo));
            }
        }

        public RelayCommand PrintCrewILORestReportCommand
        {
            get
            {
                return _printCrewILORestReportCommand ?? (_printCrewILORestReportCommand = new RelayCommand(PrintCrewILORestReport));
            }
        }

        public RelayCommand PrintCrewILOWorkReportCommand
        {
            get
            {
                return _printCrewILOWorkReportCommand ?? (_printCrewILOWorkReportCommand = new RelayCommand(PrintCrewILOWorkReport));
            }
        }

        public RelayCommand MonthlyBlankTemplateReportCommand
        {
            get
            {
                return _monthlyBlankTemplateReportCommand ?? (_monthlyBlankTemplateReportCommand = new RelayCommand(PrintMonthlyBlankTemplateReport));
            }
        }

        public RelayCommand IndividualMonthlyHoursReportCommand
        {
            get
            {
                return _individualMonthlyHoursReportCommand ?? (_individualMonthlyHoursReportCommand = new RelayCommand(PrintCrewIndividualMonthlyHoursReport));
            }
        }

        /// <summary>
        /// This command wraps SetDefaultHors with the CanSetDefaultHors predicate. It is a separate
        /// handler from SetDefaultHours further down, which takes the chosen rank defaults as its
        /// argument.
        /// </summary>
        public RelayCommand SetDefaultHorsCommand
        {
            get
            {
                return _setDefaultHorsCommand ?? (_setDefaultHorsCommand = new RelayCommand(SetDefaultHors, CanSetDefaultHors));
            }
        }

        public RelayCommand MedicalLeaveCommand
        {
            get
            {
                return _medicalLeaveCommand ?? (_medicalLeaveCommand = new RelayCommand(MedicalLeave, CanMedicalLeave));
            }
        }

        public RelayCommand RemoveDrillHoursCommand
        {
            get
            {
                return _removeDrillHoursCommand ?? (_removeDrillHoursCommand = new RelayCommand(RemoveDrillHours, CanRemoveDrillHours));
            }
        }

        #endregion

        #region -- methods --

        /// <summary>
        /// Medical leave needs two things at once: the WorkAndRest module's security key must grant
        /// permission, and a crew member must be selected. The key lookup runs again on every
        /// CanExecute query.
        /// </summary>
        private bool CanMedicalLeave()
        {
            return VMService.ModuleService.GetSecurityKey("WorkAndRest", "969EB125-92C6-44DA-8C04-DCA3DCDB6D34").Permission && _crewDetails != null;
        }

        /// <summary>
        /// The handler also requires a selected vessel. Without one, or without crew details, it
        /// does nothing and shows no message. This view model's ID is sent as ParentId, and the
        /// crew member itself is passed along with its ids.
        /// </summary>
        private void MedicalLeave()
        {
            if (_selectedVessel != null && _crewDetails != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.NavigateMedicalLeaveDialog(NavigationContext, new RestAndWorkStartParameters
                {
                    ParentId = ID,
                    CrewId = _crewDetails.CrewId,
                    CrewIdTp = CrewDetails.CrwIdTp,
                    VesselId = _selectedVessel.VesselId,
                    WrkId = _crewDetails.WrkId,
                    CrewMemberDetail = CrewDetails
                });
            }
        }

        /// <summary>
        /// Opens the onboard crewing crew details for the selected crew member with the
        /// self-appraisal flag set. A missing start or end date is sent as default(DateTime), not
        /// null, so the target receives 0001-01-01 in that case.
        /// </summary>
        private void PerformanceAppraisal()
        {
            if (CrewDetails != null)
            {
                VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new OnboardCrewingStartParameter
                {
                    VesselId = VesselHeaderDetail.VesselId,
                    CrewId = CrewDetails.CrewId,
                    SignOnDate = CrewDetails.StartDate ?? new DateTime(),
                    SignedOffDate = CrewDetails.EndDate ?? new DateTime(),
                    IsFromSelfAppraisal = true
                });
            }
        }
        #endregion

        #region -- events --

        /// <summary>
        /// A null selection is ignored, so the previously selected crew member and rows stay in
        /// place.
        /// </summary>
        private void RefreshCreDetails(EvraTo.Contracts.Custom.WorkAndRest.VesselCrewMember selectedCrew)
        {
            if (selectedCrew != null)
            {
                // The field is set before the change notification and the row reload, so both see
                // the new crew member. The reload reads CrewDetails, which this assignment backs.
                _crewDetails = selectedCrew;
                RaisePropertyChanged(() => CrewDetails);
                IsSelfAppraisalVisible = CrewDetails != null;
                RefreshWorkAndRestDetails();
            }
        }

        /// <summary>
        /// Applies one default day pattern to every row dated from the crew's start date (date part
        /// only) to the end date. Only rows whose status is null or Compliant are touched; Warning
        /// and NonCompliant rows keep everything. A null defaultHours makes the whole call a no-op,
        /// including the totals.
        /// </summary>
        private void SetDefaultHours(RankDefaultHoursViewModel defaultHours)
        {
            if (defaultHours != null)
            {
                // ToList gives a snapshot to run ForEach over; the rows themselves are changed in
                // place.
                WorkAndRestDetailsList.ToList().ForEach(x =>
                {
                    // StartDate must have a value here because .Value is read. If EndDate is null,
                    // the lifted <= comparison is false, so no row matches. EndDate is compared
                    // without truncation, so a time part on it counts.
                    if (x.TransactionDate >= CrewDetails.StartDate.Value.Date && x.TransactionDate <= CrewDetails.EndDate
                         && (x.Status == null || x.Status == WorkAndRestStatus.Compliant))
                    {
                        // For a row with a null status the defaults always apply. For a Compliant
                        // row they apply only when OverwritePlannedHours is set; otherwise each
                        // hour keeps its current state.
                        bool canApplyDefaults = x.Status != WorkAndRestStatus.Compliant || defaultHours.OverwritePlannedHours;
                        // Each hour slot is built from two consecutive half-hour counts plus that
                        // hour's error flag. Hour n uses HourCount(2n+1) and HourCount(2n+2); for
                        // example, Hour05 uses HourCount11 and HourCount12, and Hour23 uses
                        // HourCount47 and HourCount48.
                        x.Hour00.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount1, defaultHours.HourCount2, defaultHours.Hour00.IsHourError) : x.Hour00.HourStat;
                        x.Hour01.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount3, defaultHours.HourCount4, defaultHours.Hour01.IsHourError) : x.Hour01.HourStat;
                        x.Hour02.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount5, defaultHours.HourCount6, defaultHours.Hour02.IsHourError) : x.Hour02.HourStat;
                        x.Hour03.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount7, defaultHours.HourCount8, defaultHours.Hour03.IsHourError) : x.Hour03.HourStat;
                        x.Hour04.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount9, defaultHours.HourCount10, defaultHours.Hour04.IsHourError) : x.Hour04.HourStat;
                        x.Hour05.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount11, defaultHours.HourCount12, defaultHours.Hour05.IsHourError) : x.Hour05.HourStat;
                        x.Hour06.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount13, defaultHours.HourCount14, defaultHours.Hour06.IsHourError) : x.Hour06.HourStat;
                        x.Hour07.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount15, defaultHours.HourCount16, defaultHours.Hour07.IsHourError) : x.Hour07.HourStat;
                        x.Hour08.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount17, defaultHours.HourCount18, defaultHours.Hour08.IsHourError) : x.Hour08.HourStat;
                        x.Hour09.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount19, defaultHours.HourCount20, defaultHours.Hour09.IsHourError) : x.Hour09.HourStat;
                        x.Hour10.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount21, defaultHours.HourCount22, defaultHours.Hour10.IsHourError) : x.Hour10.HourStat;
                        x.Hour11.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount23, defaultHours.HourCount24, defaultHours.Hour11.IsHourError) : x.Hour11.HourStat;
                        x.Hour12.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount25, defaultHours.HourCount26, defaultHours.Hour12.IsHourError) : x.Hour12.HourStat;
                        x.Hour13.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount27, defaultHours.HourCount28, defaultHours.Hour13.IsHourError) : x.Hour13.HourStat;
                        x.Hour14.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount29, defaultHours.HourCount30, defaultHours.Hour14.IsHourError) : x.Hour14.HourStat;
                        x.Hour15.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount31, defaultHours.HourCount32, defaultHours.Hour15.IsHourError) : x.Hour15.HourStat;
                        x.Hour16.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount33, defaultHours.HourCount34, defaultHours.Hour16.IsHourError) : x.Hour16.HourStat;
                        x.Hour17.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount35, defaultHours.HourCount36, defaultHours.Hour17.IsHourError) : x.Hour17.HourStat;
                        x.Hour18.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount37, defaultHours.HourCount38, defaultHours.Hour18.IsHourError) : x.Hour18.HourStat;
                        x.Hour19.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount39, defaultHours.HourCount40, defaultHours.Hour19.IsHourError) : x.Hour19.HourStat;
                        x.Hour20.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount41, defaultHours.HourCount42, defaultHours.Hour20.IsHourError) : x.Hour20.HourStat;
                        x.Hour21.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount43, defaultHours.HourCount44, defaultHours.Hour21.IsHourError) : x.Hour21.HourStat;
                        x.Hour22.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount45, defaultHours.HourCount46, defaultHours.Hour22.IsHourError) : x.Hour22.HourStat;
                        x.Hour23.HourStat = canApplyDefaults ? GetHourState(defaultHours.HourCount47, defaultHours.HourCount48, defaultHours.Hour23.IsHourError) : x.Hour23.HourStat;
                        // Column labels "00" to "23" are set on every matching row, even a
                        // Compliant row whose hour states were kept.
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
                        // The watch flag is copied from the defaults on every matching row, even
                        // when canApplyDefaults is false.
                        x.IsWatch = defaultHours.IsOnWatch;
                    }
                });

                // Totals are summed over the whole list, not just the changed rows. They read each
                // row's own totals after its hour states were replaced.
                TotalOverTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalOverTimeHours);
                TotalNormalTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalNormalHours);
                TotalTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalHours);
                TotalRestTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalRestHours);

                // All four flags are set to false once the defaults have been applied.
                IsThirtyMinutes = false;
                IsOverTime = false;
                IsMedicalTime = false;
                IsMixedHours = false;
            }
        }

        /// <summary>
        /// Wraps the parameterless refresh so it can be called with a bool and reload only when
        /// that bool is true.
        /// </summary>
        private void RefreshWorkAndRestDetails(bool canRefresh)
        {
            if (canRefresh)
            {
                RefreshWorkAndRestDetails();
            }
        }
        /// <summary>
        /// For each comment, finds the day row whose date equals the comment's date part and reuses
        /// the shared _selectedCell field for it. After the loop, that field holds the row of the
        /// last comment. Nothing happens for a null or empty list or when the rows are not loaded.
        /// </summary>
        private void RefreshCommentsAgainstWarning(List<TransactionComments> commentList)
        {
            if (WorkAndRestDetailsList != null && commentList != null && commentList.Any())
            {
                foreach (var item in commentList)
                {
                    _selectedCell = WorkAndRestDetailsList.FirstOrDefault(x => x.TransactionDate == item.TransactionDate.Date);
                    // The row's dirty flag is captured before any change here, so the changes made
                    // below can be undone for dirtiness when the row was clean.
                    bool isFocused = _selectedCell.IsDirty;
                    _selectedCell.WktId = item.WktId;
                    // When CheckForBlankHours returns false and the comment text is blank, the
                    // row's status, short code and comment flags are cleared and the comment is
                    // marked as ignored. The colour and description are left unchanged.
                    if (!CheckForBlankHours(_selectedCell) && string.IsNullOrWhiteSpace(item.TransactionComment))
                    {
                        _selectedCell.Status = null;                        
                        _selectedCell.WorkAndRestStatusShortCode = null;
                        _selectedCell.IsCommentRequired = false;
                        _selectedCell.Entity.CommentCount = 0;
                        _selectedCell.IsCommentAvailable = false;
                        _selectedCell.IsCommentIgnored = true;                        
                    }
                    else
                    {
                        // A null status becomes the enum's default value. The branches below then
                        // set the short code, KPI colour and description for NonCompliant (red),
                        // Warning (amber) or Compliant (green). Any other value leaves those
                        // fields unchanged.
                        _selectedCell.Status = _selectedCell.Status.GetValueOrDefault();
                        if (_selectedCell.Status == WorkAndRestStatus.NonCompliant)
                        {
                            _selectedCell.WorkAndRestStatusShortCode = WorkAndRestStatus.NonCompliant.GetKeyValue();
                            _selectedCell.WorkAndRestStatusColour = KPI.Red;
                            _selectedCell.WorkAndRestStatusDescription = WorkAndRestStatus.NonCompliant.GetDescription();                            
                        }
                        else if (_selectedCell.Status == WorkAndRestStatus.Warning)
                        {
                            _selectedCell.WorkAndRestStatusShortCode = WorkAndRestStatus.Warning.GetKeyValue();
                            _selectedCell.WorkAndRestStatusColour = KPI.Amber;
                            _selectedCell.WorkAndRestStatusDescription = WorkAndRestStatus.Warning.GetDescription();
                        }
                        else if (_selectedCell.Status == WorkAndRestStatus.Compliant)
                        {
                            _selectedCell.WorkAndRestStatusShortCode = WorkAndRestStatus.Compliant.GetKeyValue();
                            _selectedCell.WorkAndRestStatusColour = KPI.Green;
                            _selectedCell.WorkAndRestStatusDescription = WorkAndRestStatus.Compliant.GetDescription();
                        }
                    }

                    // The comment is also attached to the first row carrying its WktId, which was
                    // just copied onto _selectedCell, so this is usually the same row. That row
                    // gets the whole comment list and a count equal to the list length, not only
                    // this item. This runs after the branch above, so for a blank comment with a
                    // WktId the count zeroed there is set back to the list count.
                    if (commentList != null && commentList.Any() && item.WktId != null && WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.WktId == item.WktId))
                    {
                        var currentViewModel = WorkAndRestDetailsList.Where(x => x.WktId == item.WktId).FirstOrDefault();
                        currentViewModel.Comments = commentList.ToList();
                        // A comment is required only when this item's text is blank and the row
                        // has a week error. For example, blank text with IsWeekError false gives
                        // false.
                        currentViewModel.IsCommentRequired = string.IsNullOrWhiteSpace(item.TransactionComment) && currentViewModel.IsWeekError;
                        currentViewModel.Entity.CommentCount = commentList.Count;
                        currentViewModel.IsCommentAvailable = !string.IsNullOrWhiteSpace(item.TransactionComment);
                    }                    

                    // The row is marked clean again only if it was clean before this update, so
                    // these status and comment changes alone do not make it dirty.
                    if (!isFocused)
                    {
                        _selectedCell.ClearIsDirty();
                    }

                    // Command availability is raised once per comment item, not once after the
                    // whole list.
                    RaiseCommandChanges();
                }
            }
        }
        
        #endregion
    }
}
