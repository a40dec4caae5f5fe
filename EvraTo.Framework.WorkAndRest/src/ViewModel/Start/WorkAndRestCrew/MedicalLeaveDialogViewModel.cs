/*
 * Drives a dialog that records medical leave for one crew member on one vessel. RefreshAsync
 * copies identifiers from the navigation parameter, then loads three things in parallel: the
 * vessel header, the vessel's MedicalManager attribute and the current regime. The MedicalManager
 * attribute sets HaveIllness, the mode in which leave is tied to an illness report. Editing
 * FromDate or ToDate recalculates TotalHours and, in illness mode, reloads the illness reports;
 * choosing a report loads its summary. Save checks validation, then posts a request that splits
 * the period into half-hour slots, alerts the user, and closes the dialog on success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Contracts = EvraTo.Contracts.Custom.Common;
using ContractsWR = EvraTo.Contracts.Custom.WorkAndRest;
using HazOccCon = EvraTo.Contracts.Custom.HazardousOccurrences;
using ModuleNavigation = EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    /// <summary>
    /// Title and description passed to the base are fixed strings. The backing fields below are
    /// read directly by the validation rules, CanSave and the request builders rather than through
    /// the properties, so they always see the latest assigned values.
    /// </summary>
    public class MedicalLeaveDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// ExtractParameters copies the vessel, work and crew identifiers from the start
        /// parameters, and both the illness-report query and the save request send them. A blank
        /// _vesselId makes the regime, access, report and save paths skip their service calls.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _wrkId;
        private string _crewId;
        private string _crewIdTp;
        /// <summary>
        /// Regime id taken from GetCurrentRegime. It stays null when no regime came back, and is
        /// then sent as null in the save request.
        /// </summary>
        private string _rgmId;
        private ContractsWR.VesselCrewMember _crewDetails;
        /// <summary>
        /// Selects between the two save modes. When true, saving needs a selected illness report;
        /// when false, it needs both dates. GetVesselAccessList sets it from the vessel's
        /// MedicalManager attribute.
        /// </summary>
        private bool _haveIllness;
        /// <summary>
        /// Both dates feed TotalHours, the illness-report query and the half-hour slots built for
        /// the save request.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _remarks;
        /// <summary>
        /// Derived by CalculateTotalHours from the two dates. It is null whenever either date is
        /// missing.
        /// </summary>
        private decimal? _totalHours;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Reports returned for the current date range. A successful reload replaces the whole
        /// collection rather than editing it.
        /// </summary>
        private SpecialisedObservableCollection<MedicalLeaveResponsVieweModel> _illnessList;
        private MedicalLeaveResponsVieweModel _selectedIllness;
        /// <summary>
        /// Summary of the selected report. It is replaced on each selection change, with an empty
        /// summary when nothing is selected or the lookup returns nothing.
        /// </summary>
        private IllnessReportSummaryViewModel _illnessDetails;

        #endregion Private Variables

        #region Public Bindings

        public ContractsWR.VesselCrewMember CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }

        public bool HaveIllness
        {
            get { return _haveIllness; }
            set { Set(() => HaveIllness, ref _haveIllness, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            // Set reports whether the value changed, so re-entering the same date neither
            // recalculates hours nor refetches reports.
            set { if (Set(() => FromDate, ref _fromDate, value)) { OnFromDateChanged(); } }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { if (Set(() => ToDate, ref _toDate, value)) { OnToDateChanged(); } }
        }

        public string Remarks
        {
            get { return _remarks; }
            // Remarks edits do not touch hours or reports; they only mark the view model dirty and
            // refresh the save command.
            set { if (Set(() => Remarks, ref _remarks, value)) { OnRemarksChanged(); } }
        }

        public decimal? TotalHours
        {
            get { return _totalHours; }
            set { Set(() => TotalHours, ref _totalHours, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SpecialisedObservableCollection<MedicalLeaveResponsVieweModel> IllnessList
        {
            get { return _illnessList; }
            set { Set(() => IllnessList, ref _illnessList, value); }
        }

        public MedicalLeaveResponsVieweModel SelectedIllness
        {
            get { return _selectedIllness; }
            // Any real change of selection runs the handler, including the reset to null after a
            // report reload, and so triggers a summary load.
            set { if (Set(() => SelectedIllness, ref _selectedIllness, value)) { OnSelectedIllnessChanged(); } }
        }

        public IllnessReportSummaryViewModel IllnessDetails
        {
            get { return _illnessDetails; }
            set { Set(() => IllnessDetails, ref _illnessDetails, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first access with CanSave as its guard. RaiseCommandChanges asks it to
            // re-evaluate CanSave after dates, selection or remarks change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Public Bindings

        #region Constructor

        public MedicalLeaveDialogViewModel() : base("Medical Leave", "Medical Leave Dialog")
        {
            // Rules are registered before any property is assigned, including the design-time
            // values below.
            CreateValidations();

            if (IsInDesignMode)
            {
                // Assigning through the properties runs OnFromDateChanged and OnToDateChanged, so
                // the designer also shows a calculated TotalHours. HaveIllness is still false
                // here, so no report request is made.
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now.Date;

                var context = Default.NavigationContext.DesignContext();

                CrewDetails = new ContractsWR.VesselCrewMember
                {
                    WrkId = "GLAS00000020",
                    CrewPersonalDetailId = null,
                    CrewId = "MANI00016458",
                    FirstName = "SAMPLE",
                    MiddleName = "CREW",
                    Surname = "MEMBER",
                    Gender = "Male",
                    DateOfBirth = new DateTime(1974, 02, 18),
                    RnkId = "VSHP00000071",
                    NatId = "PHL",
                    IsSyncedCrewMember = true,
                    StartDate = new DateTime(2017, 04, 01),
                    EndDate = new DateTime(2017, 12, 31)
                };
            }
        }
        #endregion

        #region Public Overrides

        //Method for retrieving any model data after the view model has been intiatilised.
        public async override Task RefreshAsync(object parameter)
        {
            // Must run before the loads below, because they read _vesselId, which only
            // ExtractParameters assigns.
            ExtractParameters(parameter);

            // Replaces the shared token before the parallel loads. The header load takes no token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The three loads run concurrently, and RefreshAsync finishes when all of them have.
            // The regime and access loads swallow OperationCanceledException, so cancelling them
            // does not fail the refresh.
            await Task.WhenAll(
                GetVesselHeaderDetail(_vesselId),
                GetVesselAccessList(token),
                GetCurrentRegime(token));
        }

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so there is nothing to notify before SaveCommand is
            // first read.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion Public Overrides

        #region Private Async Methods

        private async Task GetCurrentRegime(CancellationToken token)
        {
            AddIsBusy();

            ContractsWR.RegimeDetail regime = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Only called with a non-blank vessel id; otherwise regime stays null.
                    regime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null regime, a blank vessel id or a cancelled call leaves _rgmId at its previous
            // value.
            if (regime != null)
            {
                _rgmId = regime.RegimeId;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Each rule returns an empty string when valid and its message otherwise. Dates and
        /// remarks are always required. The illness report is required only when HaveIllness is
        /// true, so without illness mode a null selection passes.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => FromDate, () => (!_fromDate.HasValue ? "From date cannot be blank." : string.Empty));
            AddPropertyValidation(() => ToDate, () => (!_toDate.HasValue ? "To date cannot be blank." : string.Empty));
            AddPropertyValidation(() => SelectedIllness, () => (_haveIllness && _selectedIllness == null) ? "Illness report cannot be blank." : string.Empty);
            AddPropertyValidation(() => Remarks, () => (string.IsNullOrWhiteSpace(_remarks) ? "Remark cannot be blank." : string.Empty));
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every identifier at its previous value. On a first
            // refresh that means the loads that check _vesselId skip their calls.
            if (parameter is ModuleNavigation.RestAndWorkStartParameters)
            {
                var startParameters = parameter as ModuleNavigation.RestAndWorkStartParameters;
                if (startParameters != null)
                {
                    _vesselId = startParameters.VesselId;
                    _parentId = startParameters.ParentId;
                    _wrkId = startParameters.WrkId;
                    _crewId = startParameters.CrewId;
                    _crewIdTp = startParameters.CrewIdTp;

                    if (startParameters.CrewMemberDetail != null && startParameters.CrewMemberDetail != null)
                    {
                        // CrewDetails is replaced only when the parameters carry a crew member.
                        // Otherwise the previous value, such as the design-time sample, stays.
                        CrewDetails = startParameters.CrewMemberDetail;
                    }
                }
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused across refreshes. Only its VesselId
            // is updated before each reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// With HaveIllness, a selected report alone enables saving; without it, both dates are
        /// needed. Remarks are not checked here: the validation rules and
        /// GetSaveMedicalLeaveRequest, which returns null for blank remarks, enforce them instead.
        /// </summary>
        private bool CanSave()
        {
            return (_haveIllness && _selectedIllness != null) || (!_haveIllness && _fromDate.HasValue && _toDate.HasValue);
        }
        private void Save()
        {
            // Nothing is sent unless validation passes. SaveAsync is started without being
            // awaited, so Save returns before the request completes.
            if (this.Validate())
            {
                SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            // A null request skips the service call and falls through to the error alert below.
            // That happens when the vessel id, work id or remarks are blank.
            var request = GetSaveMedicalLeaveRequest();

            UpdateResponse<bool> result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineWorkAndRestAPI.SaveMedicalLeave(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Only a non-null response whose Result is true counts as success. A skipped call, a
            // cancelled call or a false result all show the error alert and leave the dialog open.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Medical leave saved successfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save medical leave.");
            }
        }

        private SaveMedicalLeaveRequest GetSaveMedicalLeaveRequest()
        {
            // Returns null unless the vessel id, work id and remarks are all present; SaveAsync
            // treats null as a failed save.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_wrkId) && !string.IsNullOrWhiteSpace(_remarks))
            {
                // The end date serves both as IllnessReportDate and for HasMultipleDays, which
                // compares date parts only. From day 3 22:00 to day 3 23:30 gives false; to day 4
                // 01:00 gives true.
                var toDate = _toDate.Value;
                // ImrId falls back to null when no illness is selected, and RankId when no crew
                // details were passed. HourOfDayList is null if either date is missing.
                var saveMedicalLeaveRequest = new SaveMedicalLeaveRequest
                {
                    CrewId = _crewId,
                    CrewIdTp = _crewIdTp,
                    VesselId = _vesselId,
                    ImrId = _selectedIllness != null ? _selectedIllness.ImrId : null,
                    FromDate = _fromDate.Value,
                    IllnessReportDate = toDate,
                    WrkId = _wrkId,
                    Remark = _remarks,
                    HourOfDayList = GetHoursOfDayList(),
                    HasMultipleDays = _fromDate.Value.Date != toDate.Date,
                    TotalHours = _totalHours,
                    RgmId = _rgmId,
                    RankId = _crewDetails != null ? _crewDetails.RnkId : null
                };
                return saveMedicalLeaveRequest;
            }
            return null;
        }

        /// <summary>
        /// Uses the same GetStartDate and GetCompletedDate adjustment as CalculateTotalHours, so
        /// the slots span the same bounds that TotalHours is computed over. Returns null when
        /// either date is missing.
        /// </summary>
        private List<DrillHourRequest> GetHoursOfDayList()
        {
            if (_fromDate.HasValue && _toDate.HasValue)
            {
                var endDate = WorkAndRestDateCalculator.GetCompletedDate(_toDate.Value);
                var startDate = WorkAndRestDateCalculator.GetStartDate(_fromDate.Value);
                var hoursOfDayList = CreateHoursOfDayList(startDate, endDate);
                return hoursOfDayList;
            }
            return null;
        }

        private DateTime SubtractMinutesFromStartTime(DateTime startTime)
        {
            if (startTime.Minute != 00 && startTime.Minute != 30)
            {
                var additonalMinute = startTime.Minute;
                if (additonalMinute > 30)
                {
                    additonalMinute = additonalMinute - 30;
                }
                if (additonalMinute > 00)
                {
                    startTime = startTime.AddMinutes(-additonalMinute);
                }
            }
            return startTime;
        }

        private DateTime AddMinutesToEndTime(DateTime endTime)
        {
            if (endTime.Minute != 00 && endTime.Minute != 30)
            {
                var additonalMinute = endTime.Minute;
                additonalMinute = additonalMinute > 30 ? 60 - additonalMinute : 30 - additonalMinute;
                if (additonalMinute > 00)
                {
                    endTime = endTime.AddMinutes(additonalMinute);
                }
            }
            return endTime;
        }

        /// <summary>
        /// Adds one entry per 30-minute step from startDate up to, but not including, endDate. For
        /// example, 08:00 to 10:00 gives entries at 08:00, 08:30, 09:00 and 09:30. A start at or
        /// after the end gives an empty list. Steps keep the start's minute offset, so 08:10 yields
        /// 08:10, 08:40 and so on, each mapped to the slot containing it.
        /// </summary>
        private List<DrillHourRequest> CreateHoursOfDayList(DateTime startDate, DateTime endDate)
        {
            var hoursOfDayList = new List<DrillHourRequest>();
            while (startDate < endDate)
            {
                hoursOfDayList.Add(GetDrillHourRequest(startDate));
                startDate = startDate.AddMinutes(30);
            }
            return hoursOfDayList;
        }

        /// <summary>
        /// Each entry carries its timestamp, its half-hour slot from GetHourOfDay and the same
        /// fixed ValueCount.
        /// </summary>
        private DrillHourRequest GetDrillHourRequest(DateTime date)
        {
            var request = new DrillHourRequest
            {
                HourOfDay = GetHourOfDay(date),
                ValueDate = date,
                ValueCount = 4
            };
            return request;
        }

        /// <summary>
        /// Maps a time of day, ignoring the date, to one of 48 half-hour slots. It checks inclusive
        /// minute ranges in order, from 00:00–00:29 up to 23:30–23:59. For example, 13:45 falls in
        /// 13:30–13:59 and returns ThirteenHalf. Zero is returned both for the first range and when
        /// nothing matches.
        /// </summary>
        private HourOfDay GetHourOfDay(DateTime startDate)
        {
            TimeSpan startTime = new TimeSpan(00, 00, 00);
            if (BetweeenTime(startDate.TimeOfDay, startTime, AddTimeSpan(startTime, 00, 29)))
            {
                return HourOfDay.Zero;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 0, 30), AddTimeSpan(startTime, 00, 59)))
            {
                return HourOfDay.Half;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 01, 00), AddTimeSpan(startTime, 01, 29)))
            {
                return HourOfDay.One;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 01, 30), AddTimeSpan(startTime, 01, 59)))
            {
                return HourOfDay.OneHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 02, 00), AddTimeSpan(startTime, 02, 29)))
            {
                return HourOfDay.Two;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 02, 30), AddTimeSpan(startTime, 02, 59)))
            {
                return HourOfDay.TwoHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 03, 00), AddTimeSpan(startTime, 03, 29)))
            {
                return HourOfDay.Three;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 03, 30), AddTimeSpan(startTime, 03, 59)))
            {
                return HourOfDay.ThreeHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 04, 00), AddTimeSpan(startTime, 04, 29)))
            {
                return HourOfDay.Four;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 04, 30), AddTimeSpan(startTime, 04, 59)))
            {
                return HourOfDay.FourHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 05, 00), AddTimeSpan(startTime, 05, 29)))
            {
                return HourOfDay.Five;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 05, 30), AddTimeSpan(startTime, 05, 59)))
            {
                return HourOfDay.FiveHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 06, 00), AddTimeSpan(startTime, 06, 29)))
            {
                return HourOfDay.Six;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 06, 30), AddTimeSpan(startTime, 06, 59)))
            {
                return HourOfDay.SixHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 07, 00), AddTimeSpan(startTime, 07, 29)))
            {
                return HourOfDay.Seven;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 07, 30), AddTimeSpan(startTime, 07, 59)))
            {
                return HourOfDay.SevenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 08, 00), AddTimeSpan(startTime, 08, 29)))
            {
                return HourOfDay.Eight;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 08, 30), AddTimeSpan(startTime, 08, 59)))
            {
                return HourOfDay.EightHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 09, 00), AddTimeSpan(startTime, 09, 29)))
            {
                return HourOfDay.Nine;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 09, 30), AddTimeSpan(startTime, 09, 59)))
            {
                return HourOfDay.NineHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 10, 00), AddTimeSpan(startTime, 10, 29)))
            {
                return HourOfDay.Ten;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 10, 30), AddTimeSpan(startTime, 10, 59)))
            {
                return HourOfDay.TenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 11, 00), AddTimeSpan(startTime, 11, 29)))
            {
                return HourOfDay.Eleven;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 11, 30), AddTimeSpan(startTime, 11, 59)))
            {
                return HourOfDay.ElevenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 12, 00), AddTimeSpan(startTime, 12, 29)))
            {
                return HourOfDay.Twelve;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 12, 30), AddTimeSpan(startTime, 12, 59)))
            {
                return HourOfDay.TwelveHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 13, 00), AddTimeSpan(startTime, 13, 29)))
            {
                return HourOfDay.Thirteen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 13, 30), AddTimeSpan(startTime, 13, 59)))
            {
                return HourOfDay.ThirteenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 14, 00), AddTimeSpan(startTime, 14, 29)))
            {
                return HourOfDay.Fourteen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 14, 30), AddTimeSpan(startTime, 14, 59)))
            {
                return HourOfDay.FourteenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 15, 00), AddTimeSpan(startTime, 15, 29)))
            {
                return HourOfDay.Fifteen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 15, 30), AddTimeSpan(startTime, 15, 59)))
            {
                return HourOfDay.FifteenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 16, 00), AddTimeSpan(startTime, 16, 29)))
            {
                return HourOfDay.Sixteen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 16, 30), AddTimeSpan(startTime, 16, 59)))
            {
                return HourOfDay.SixteenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 17, 00), AddTimeSpan(startTime, 17, 29)))
            {
                return HourOfDay.Seventeen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 17, 30), AddTimeSpan(startTime, 17, 59)))
            {
                return HourOfDay.SeventeenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 18, 00), AddTimeSpan(startTime, 18, 29)))
            {
                return HourOfDay.Eighteen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 18, 30), AddTimeSpan(startTime, 18, 59)))
            {
                return HourOfDay.EighteenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 19, 00), AddTimeSpan(startTime, 19, 29)))
            {
                return HourOfDay.Nineteen;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 19, 30), AddTimeSpan(startTime, 19, 59)))
            {
                return HourOfDay.NineteenHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 20, 00), AddTimeSpan(startTime, 20, 29)))
            {
                return HourOfDay.Twenty;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 20, 30), AddTimeSpan(startTime, 20, 59)))
            {
                return HourOfDay.TwentyHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 21, 00), AddTimeSpan(startTime, 21, 29)))
            {
                return HourOfDay.TwentyOne;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 21, 30), AddTimeSpan(startTime, 21, 59)))
            {
                return HourOfDay.TwentyOneHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 22, 00), AddTimeSpan(startTime, 22, 29)))
            {
                return HourOfDay.TwentyTwo;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 22, 30), AddTimeSpan(startTime, 22, 59)))
            {
                return HourOfDay.TwentyTwoHalf;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 23, 00), AddTimeSpan(startTime, 23, 29)))
            {
                return HourOfDay.TwentyThree;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 23, 30), AddTimeSpan(startTime, 23, 59)))
            {
                return HourOfDay.TwentyThreeHalf;
            }
            return HourOfDay.Zero;
        }

        /// <summary>
        /// Rebuilds a TimeSpan from the hours and minutes of source plus the offsets, dropping
        /// seconds and days. With the zero start used above, AddTimeSpan(start, 1, 30) is exactly
        /// 01:30:00.
        /// </summary>
        private TimeSpan AddTimeSpan(TimeSpan source, int addHours, int addMinutes)
        {
            TimeSpan newTimeSpan = new TimeSpan(source.Hours + addHours, source.Minutes + addMinutes, 00);
            return newTimeSpan;
        }

        /// <summary>
        /// Both bounds are inclusive, so 01:29:00 still matches the 01:00–01:29 range.
        /// </summary>
        private bool BetweeenTime(TimeSpan source, TimeSpan startTime, TimeSpan endTime)
        {
            return source >= startTime && source <= endTime;
        }

        /// <summary>
        /// Recalculates hours first, then refreshes command state. In illness mode the report list
        /// is reloaded for the new range without being awaited; that reload skips its call until
        /// both dates and a vessel id are set.
        /// </summary>
        private void OnFromDateChanged()
        {
            CalculateTotalHours();
            RaiseCommandChanges();
            if (_haveIllness)
            {
                GetIllnessReports();
            }
        }

        /// <summary>
        /// Same sequence as OnFromDateChanged, run when the end of the range changes.
        /// </summary>
        private void OnToDateChanged()
        {
            CalculateTotalHours();
            RaiseCommandChanges();
            if (_haveIllness)
            {
                GetIllnessReports();
            }
        }

        /// <summary>
        /// Queries illness reports for the current date range and crew member, replacing the shared
        /// cancellation token before the call.
        /// </summary>
        private async Task GetIllnessReports()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = GetMedicalLeaveRequest();
            List<MedicalLeaveResponse> result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineWorkAndRestAPI.GetIllnessReports(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A failed or cancelled result keeps the previous IllnessList; any other result,
            // including an empty one, replaces the list and clears the selection.
            if (result != null)
            {
                // Each response is wrapped in its own view model. If a report was selected,
                // clearing the selection runs OnSelectedIllnessChanged; its summary load finds no
                // selection and sets an empty IllnessDetails.
                IllnessList = new SpecialisedObservableCollection<MedicalLeaveResponsVieweModel>(NavigationContext, result.Select(i => new MedicalLeaveResponsVieweModel(i, NavigationContext)));
                SelectedIllness = null;

            }
        }

        /// <summary>
        /// Returns null until both dates and a vessel id are present. GetIllnessReports then skips
        /// its call and keeps the current list.
        /// </summary>
        private MedicalLeaveRequest GetMedicalLeaveRequest()
        {
            if (_fromDate.HasValue && _toDate.HasValue && !string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new MedicalLeaveRequest
                {
                    FromDate = _fromDate.Value,
                    ToDate = _toDate.Value,
                    VesselId = _vesselId,
                    WrkId = _wrkId,
                    CrewId = _crewId,
                    CrewIdTp = _crewIdTp
                };
                return request;
            }
            return null;
        }
        /// <summary>
        /// Resets TotalHours to null first, so clearing either date also clears the total.
        /// Otherwise the calculator computes the total over the adjusted start and completed dates.
        /// </summary>
        private void CalculateTotalHours()
        {
            TotalHours = null;
            if (_fromDate.HasValue && _toDate.HasValue)
            {
                var endDate = WorkAndRestDateCalculator.GetCompletedDate(_toDate.Value);
                var startDate = WorkAndRestDateCalculator.GetStartDate(_fromDate.Value);

                TotalHours = WorkAndRestDateCalculator.GetTotalHours(startDate, endDate);
            }
        }

        /// <summary>
        /// Refreshes command state, recalculates hours and starts a summary load for the new
        /// selection without awaiting it.
        /// </summary>
        private void OnSelectedIllnessChanged()
        {
            RaiseCommandChanges();
            CalculateTotalHours();
            GetIllnessReportSummary();

        }

        #endregion Private Methods
        #region Private Async Methods

        private async Task GetIncidentTypes(CancellationToken token)
        {
            AddIsBusy();
            List<HazOccCon.HazOccReport> incidentTypes = null;
            try
            {
                incidentTypes = await VMService.DataService.VesselHazoccService.GetHazoccReportTypes(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            HaveIllness = incidentTypes != null && incidentTypes.Any(i => i.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.IllnessReport));
        }

        /// <summary>
        /// Reads the vessel's MedicalManager attribute and uses its boolean value as HaveIllness,
        /// which switches the dialog into illness-report mode. If the call is skipped or cancelled,
        /// or no such attribute comes back, HaveIllness keeps its current value.
        /// </summary>
        private async Task GetVesselAccessList(CancellationToken token)
        {
            AddIsBusy();
            var permissionList = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.MedicalManager };
            List<Contracts.Custom.Common.VesselSpecificAttribute> attributeList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Requests only the MedicalManager attribute type for this vessel.
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = permissionList }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Any and FirstOrDefault use the same predicate, so medicalManager is non-null inside
            // this branch. A missing AttributeDetail yields false.
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MedicalManager)))
            {
                var medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MedicalManager));
                HaveIllness = medicalManager != null && medicalManager.AttributeDetail != null ? medicalManager.AttributeDetail.AttributeBoolValue : false;
            }
        }

        /// <summary>
        /// Loads the summary for the selected report's ImrId. A null selection, a blank ImrId or a
        /// cancelled call still replaces IllnessDetails, with an empty summary view model, so
        /// details from the previous selection are not left in place.
        /// </summary>
        private async Task GetIllnessReportSummary()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            HazOccCon.IllnessReportSummary result = null;
            try
            {
                if (_selectedIllness != null && !string.IsNullOrWhiteSpace(_selectedIllness.ImrId))
                {
                    result = await VMService.DataService.VesselHazoccService.GetIllnessReportSummary(_selectedIllness.ImrId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null)
            {
                IllnessDetails = new IllnessReportSummaryViewModel(result, NavigationContext);
            }
            else
            {
                IllnessDetails = new IllnessReportSummaryViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Every remarks edit marks the view model dirty and re-evaluates the save command.
        /// </summary>
        private void OnRemarksChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }
        #endregion Private Async Methods

        /// <summary>
        /// Cleans up the child view models and clears fields directly rather than through the
        /// properties, so no change notifications or handlers such as OnSelectedIllnessChanged run
        /// during teardown. Clearing _saveCommand means a later SaveCommand read builds a new
        /// command.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_illnessList != null)
            {
                _illnessList.Cleanup();
                _illnessList = null;
            }

            if (_selectedIllness != null)
            {
                _selectedIllness.Cleanup();
                _selectedIllness = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
