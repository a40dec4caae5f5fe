/*
 * Backs an import-drill dialog. A refresh stores the vessel id and loads the vessel header and
 * current regime in parallel. Changing FromDate or ToDate recalculates TotalHours and reloads
 * DrillList for that range. Selecting a drill clears the previous drill's details and attendees,
 * then loads the new drill's history detail and participants in parallel, after which hours are
 * recalculated and the import command is re-evaluated. Importing builds a save request from the
 * vessel, regime, drill details, attendee crew ids and generated half-hour slots, and sends it.
 * The loaders share one base-class cancellation token that each operation replaces before it
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class ImportDrillDialogViewModel : BaseNavigationViewModel
    {
        #region Methods
        #region Cleanup

        /// <summary>
        /// Each child view model is cleaned up and its field nulled, so property reads after
        /// cleanup return null rather than a disposed object.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_drillList != null)
            {
                _drillList.Cleanup();
                _drillList = null;
            }


            if (_drillDetails != null)
            {
                _drillDetails.Cleanup();
                _drillDetails = null;
            }

            if (_selectedDrill != null)
            {
                _selectedDrill.Cleanup();
                _selectedDrill = null;
            }

            if (_crewAttendees != null)
            {
                _crewAttendees.Cleanup();
                _crewAttendees = null;
            }


            // Only the field is dropped; a later read of ImportDrillCommand would lazily build a
            // new command.
            _importDrillCommand = null;
            base.Cleanup();
        }

        #endregion

        #region Refresh Async

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="parameter">Vessel ID</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a string gives a null vessel id; GetCurrentRegime then makes
            // no call, while the header view model is still refreshed with a null id.
            _vesselId = parameter as string;

            //Create cancellation token for current operation.
            ReleaseCurrentCancelationToken();
            // The new token is passed only to the regime load; the header refresh takes none.
            CancellationToken token = CreateCurrentCancelationToken();
            //Load vessel detail data and regime detail and wait for it complete.
            //Load operations can be executed in parallel.
            await Task.WhenAll(new[]
            {
                GetVesselHeaderDetail(_vesselId),
                GetCurrentRegime(token)
            });
        }
        #endregion

        #region Commands

        /// <summary>
        /// The null check is needed because the command is created lazily and may not exist until
        /// the view first reads ImportDrillCommand.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_importDrillCommand != null)
                _importDrillCommand.RaiseCanExecuteChanged();
           
            // The derived command is notified first, then the base class raises its own command
            // changes.
            base.RaiseCommandChanges();
        }
        #endregion

        #endregion

        #region Constructor

        public ImportDrillDialogViewModel()
            : base("Import Drill", "Import Drill", null)
        {
            if (IsInDesignMode)
            {
            }
           
        }
        #endregion

        #region Variables

        /// <summary>
        /// Set by RefreshAsync and required, non-blank, by the drill range request, the regime
        /// load, CanImportDrill and the save request.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Filled from the regime detail loaded during refresh; it keeps its previous value when
        /// that load returns nothing.
        /// </summary>
        string _rgmId;

        #endregion

        #region Properties

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // Set returns true only when the value really changes, so assigning the same date
                // again neither recalculates hours nor reloads drills.
                if (Set(() => FromDate, ref _fromDate, value))
                    OnFromDateChanged();
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // Same rule as FromDate: only a real change triggers recalculation and a reload of
                // the drill list.
                if (Set(() => ToDate, ref _toDate, value))
                    OnToDateChanged();
            }
        }

        /// <summary>
        /// Derived by CalculateTotalHours and copied as-is into the save request; null when either
        /// bounding date is missing.
        /// </summary>
        private decimal? _totalHours;
        public decimal? TotalHours
        {
            get
            {
                return _totalHours;
            }
            set
            {
                Set(() => TotalHours, ref _totalHours, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Replaced wholesale by GetDrillBetweenDates on each date change, so bindings see a new
        /// collection rather than edits to the old one.
        /// </summary>
        SpecialisedObservableCollection<WorkAndRestDrillResponseViewModel> _drillList;
        public SpecialisedObservableCollection<WorkAndRestDrillResponseViewModel> DrillList
        {
            get { return _drillList; }
            set { Set(() => DrillList, ref _drillList, value); }

        }

        WorkAndRestDrillResponseViewModel _selectedDrill;
        public WorkAndRestDrillResponseViewModel SelectedDrill
        {
            get { return _selectedDrill; }
            set
            {
                // A changed selection discards the previous drill's details and attendees before
                // the new ones are fetched.
                if (Set(() => SelectedDrill, ref _selectedDrill, value))
                    OnSelectedDrillChanged();
            }
        }

        /// <summary>
        /// CanImportDrill depends on this being non-null, and it also decides which dates
        /// CalculateTotalHours and the save request use.
        /// </summary>
        DrillCampaignHistoryDetailViewModel _drillDetails;
        public DrillCampaignHistoryDetailViewModel DrillDetails
        {
            get { return _drillDetails; }
            set { Set(() => DrillDetails, ref _drillDetails, value); }
        }

        /// <summary>
        /// Stays null when the selected drill has no participants, in which case the save request
        /// carries a null crew list.
        /// </summary>
        SpecialisedObservableCollection<DrillCampaignCrewDetailViewModel> _crewAttendees;
        public SpecialisedObservableCollection<DrillCampaignCrewDetailViewModel> CrewAttendees
        {
            get { return _crewAttendees; }
            set { Set(() => CrewAttendees, ref _crewAttendees, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _importDrillCommand;
        public RelayCommand ImportDrillCommand
        {
            get
            {
                // Created on first read with CanImportDrill as its guard; RaiseCommandChanges
                // refreshes that guard after drill details arrive.
                return _importDrillCommand ?? (_importDrillCommand = new RelayCommand(ImportDrill, CanImportDrill)); ;
            }
        }
                
        #endregion

        #region Private Methods



        /// <summary>
        /// Loads the vessel's current regime so its id can be sent with the import request.
        /// </summary>
        async Task GetCurrentRegime(CancellationToken token)
        {
            // Busy is removed in the finally block, so the indicator is released whether the call
            // succeeds, is cancelled or throws.
            AddIsBusy();
            Contracts.Custom.WorkAndRest.RegimeDetail regime = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    regime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (regime != null)
            {
                // Only a returned regime overwrites _rgmId; a blank vessel id or a cancelled call
                // leaves the earlier value in place.
                _rgmId = regime.RegimeId;
            }
        }

        /// <summary>
        /// Fetches the reported history of the selected drill, identified by its DrillHistoryId,
        /// and wraps it in DrillDetails.
        /// </summary>
        async Task GetDCVesselReportedHistoryDetail(CancellationToken token)
        {
            AddIsBusy();
            Contracts.Custom.DrillCampaign.DrillCampaignHistoryDetail response = null;
            try
            {
                // No selection or a blank history id skips the call, leaving DrillDetails null so
                // the import stays disabled.
                if (_selectedDrill != null && !string.IsNullOrWhiteSpace(_selectedDrill.DrillHistoryId))
                {
                    response = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetDCVesselReportedHistoryDetail(_selectedDrill.DrillHistoryId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Assigned through the property, not the field, so the view and dependent bindings are
            // notified.
            if (response != null) //Initialize the detail view model
                DrillDetails = new DrillCampaignHistoryDetailViewModel(response, NavigationContext, false);
        }

        /// <summary>
        /// Fetches the crew who took part in the selected drill, using the same history id as the
        /// detail load.
        /// </summary>
        async Task GetDrillCampaignParticipents(CancellationToken token)
        {
            AddIsBusy();
            List<Contracts.Custom.DrillCampaign.DrillCampaignCrewDetail> response = null;
            try
            {
                if (_selectedDrill != null && !string.IsNullOrWhiteSpace(_selectedDrill.DrillHistoryId))
                {
                    response = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetDrillCampaignParticipents(_selectedDrill.DrillHistoryId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // An empty result leaves CrewAttendees as it was, which after CleanupDrills is null
            // rather than an empty collection.
            if (response != null && response.Any()) //Initialize the detail view model
                CrewAttendees = new SpecialisedObservableCollection<DrillCampaignCrewDetailViewModel>(NavigationContext, response.Select(x => new DrillCampaignCrewDetailViewModel(x, NavigationContext)));
        }

        /// <summary>
        /// Reloads the drills in the current date range; any exception, not just cancellation, is
        /// swallowed and treated like an empty result.
        /// </summary>
        async Task GetDrillBetweenDates()
        {
            // Clearing runs before the first await, so the old drill's details and attendees are
            // gone before the new list arrives.
            CleanupDrills();
            AddIsBusy();
            List<Framework.Common.Model.Marine.WorkAndRestHours.WorkAndRestDrillResponse> response = null;
            // Built before the token is replaced; a null request, meaning a date or the vessel id
            // is missing, skips the service call.
            Framework.Common.Model.Marine.WorkAndRestHours.WorkAndRestDrillsRequest request = GetWorkAndRestDrillsRequest();
            // This replaces the token shared with the drill selection and import loads.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineWorkAndRestAPI.GetDrillsBetweenDates(request, token);
                }
            }
            catch (Exception) { }
            finally { RemoveIsBusy(); }
            // An empty or failed response clears DrillList, so no drill of the previous range
            // stays listed.
            DrillList = (response != null && response.Any()) //Initialize the detail view model
                ? new SpecialisedObservableCollection<WorkAndRestDrillResponseViewModel>(NavigationContext, response.Select(x => new WorkAndRestDrillResponseViewModel(x, NavigationContext)))
                : null;
        }

        /// <summary>
        /// Returns null unless both dates and a non-blank vessel id are present; the range widens
        /// to cover the whole of the last day.
        /// </summary>
        Framework.Common.Model.Marine.WorkAndRestHours.WorkAndRestDrillsRequest GetWorkAndRestDrillsRequest()
        {
            // Example: a From value of 14:20 on one day becomes 00:00:00 of that day, and a To
            // value of 10:15 becomes 23:59:59 of its own day.
            if (_fromDate.HasValue && _toDate.HasValue && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new Framework.Common.Model.Marine.WorkAndRestHours.WorkAndRestDrillsRequest()
                {
                    FromDate = _fromDate.Value.Date,
                    ToDate = _toDate.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                    VesselId = _vesselId
                };
            }
            return null;
        }

        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes, only changing its
        /// vessel id before reloading.
        /// </summary>
        async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // The id is set before RefreshDetail so the reload uses the new vessel.
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Hours are recalculated synchronously, then the drill reload is started without being
        /// awaited; x only holds the task.
        /// </summary>
        private void OnFromDateChanged()
        {
             CalculateTotalHours();
            // The task is not awaited, so the drill list updates later and any error stays inside
            // GetDrillBetweenDates.
            var x = GetDrillBetweenDates();
        }
        private void OnToDateChanged()
        {
             // Same steps as OnFromDateChanged, for the end of the range.
             CalculateTotalHours();
            var x = GetDrillBetweenDates();
        }

        /// <summary>
        /// TotalHours should contain total hours considering completed date.
        /// </summary>
        private void CalculateTotalHours()
        {
            //Reset total hours
            TotalHours = null;
            // When loaded drill details have a FromDate, the drill's own start and CompletedDate
            // bound the hours; otherwise the dialog's FromDate and ToDate do.
            DateTime? fromDate = (_drillDetails == null || _drillDetails.FromDate == null) ? _fromDate : _drillDetails.FromDate;
            // If the details have a FromDate but no CompletedDate, compDate is null and TotalHours
            // stays null.
            DateTime? compDate = (_drillDetails == null || _drillDetails.FromDate == null) ? _toDate : _drillDetails.CompletedDate;
            if (fromDate.HasValue && compDate.HasValue)
            {
                // Both dates are normalised by the shared calculator before the hours between them
                // are computed, so TotalHours and the half-hour slots use the same bounds.
                DateTime completedDate = WorkAndRestDateCalculator.GetCompletedDate(compDate.Value);
                DateTime startdate = WorkAndRestDateCalculator.GetStartDate(fromDate.Value);
                TotalHours = WorkAndRestDateCalculator.GetTotalHours(startdate, completedDate);
            }
        }

        /// <summary>
        /// Clears the previous drill's data, then starts the new load without waiting for it.
        /// </summary>
        void OnSelectedDrillChanged()
        {
            CleanupDrills();
            var x = GetDrillHistoryAndParticipents();
        }

        /// <summary>
        /// Runs both loads for the selected drill in parallel, then refreshes derived state once
        /// both have finished.
        /// </summary>
        async Task GetDrillHistoryAndParticipents()
        {
            // A new token is taken here too, so a selection made while the drill list is loading
            // replaces that load's token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await Task.WhenAll(new[]
            {
                GetDCVesselReportedHistoryDetail(token),
                GetDrillCampaignParticipents(token)
            });
            // Hours are recalculated only after the details land, because the details decide which
            // dates bound the hours.
            CalculateTotalHours();
            // CanImportDrill reads _drillDetails, so the command must be re-queried now that the
            // details may have arrived.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Import is allowed once drill details are loaded and a vessel id is known; participants
        /// are not required.
        /// </summary>
        bool CanImportDrill()
        {
            return _drillDetails != null && !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// RelayCommand needs a void action, so the async import is started here without being
        /// awaited.
        /// </summary>
        void ImportDrill()
        {
            var x = ImportDrillAsync();
        }

        /// <summary>
        /// Sends the import request and reports the outcome. A null request, a cancelled call or a
        /// false result all end in the error alert.
        /// </summary>
        async Task ImportDrillAsync()
        {
            // Busy is raised before the request is built, and the finally block always removes it.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The request reads _drillDetails, _crewAttendees, _totalHours and _rgmId as they
            // stand now, so it reflects the last completed loads.
            Framework.Common.Model.Marine.WorkAndRestHours.SaveImportDrillRequest request = GetSaveImportDrillRequest();
            DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineWorkAndRestAPI.SaveImportDrill(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Success needs both a response and a true Result; only then is the dialog closed.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.SaveSuccess, "Drills imported successfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to import drills.");
            }
        }

        /// <summary>
        /// Returns null without a vessel id or drill details, which ImportDrillAsync treats as a
        /// failure.
        /// </summary>
        Framework.Common.Model.Marine.WorkAndRestHours.SaveImportDrillRequest GetSaveImportDrillRequest()
        {
            // ToDate and DrillCompletedDate follow the same fallback as CalculateTotalHours.
            // FromDate is the drill's own value, which may be null. ConsiderPreviousDay is true
            // when the start falls on an earlier calendar day than the end; a null on either side
            // makes the lifted comparison false. Example: a start at 22:00 with completion at
            // 01:00 the next day gives true, while 08:00 to 17:00 on the same day gives false.
            if (!string.IsNullOrWhiteSpace(_vesselId) && _drillDetails != null)
            {
                return new Framework.Common.Model.Marine.WorkAndRestHours.SaveImportDrillRequest()
                {
                    VesselId = _vesselId,
                   
                    CrewList = GetCrewList(),
                    DrillCompletedDate = _drillDetails.FromDate == null ? _toDate : _drillDetails.CompletedDate, //Refer drill campaign completed date
                    FromDate = _drillDetails.FromDate,
                    ToDate = _drillDetails.FromDate == null ? _toDate : _drillDetails.CompletedDate,
                    HourOfDayList = GetHoursOfDayList(),
                    TotalHours = _totalHours,
                    VdhId = _drillDetails.VdhId,
                    ConsiderPreviousDay = (_drillDetails.FromDate ?? _fromDate)?.Date < (_drillDetails.FromDate == null ? _toDate : _drillDetails.CompletedDate)?.Date,
                    RgmId = _rgmId,
                    DrillRefNo = _drillDetails.RefrenceNumber,
                    DrillTitle = _drillDetails.Title
                };
            }
            return null;
        }

        /// <summary>
        /// Maps each attendee to its crew id and id type; returns null, not an empty list, when
        /// there are no attendees.
        /// </summary>
        List<Framework.Common.Model.Marine.WorkAndRestHours.ImportDrillCrewRequest> GetCrewList()
        {
            List<Framework.Common.Model.Marine.WorkAndRestHours.ImportDrillCrewRequest> crewList = null;
            if (_crewAttendees != null && _crewAttendees.Any())
            {
                crewList = new List<Framework.Common.Model.Marine.WorkAndRestHours.ImportDrillCrewRequest>();
                // ToList takes a snapshot of the collection before the items are projected into
                // the request list.
                _crewAttendees.ToList().ForEach(c => crewList.Add(new Framework.Common.Model.Marine.WorkAndRestHours.ImportDrillCrewRequest()
                {
                    CrewId = c.CrwId,
                    CrewIdTp = c.CrwIdTp
                }));
            }
            return crewList;
        }

        /// <summary>
        /// Creates the list of hour of days based on total hrs
        /// </summary>
        /// <returns></returns>
        List<Framework.Common.Model.Marine.WorkAndRestHours.DrillHourRequest> GetHoursOfDayList()
        {
            // Uses the same choice of dates as CalculateTotalHours, so the slots span exactly the
            // hours counted in TotalHours.
            DateTime? fromDate = (_drillDetails == null || _drillDetails.FromDate == null) ? _fromDate : _drillDetails.FromDate;
            DateTime? compDate = (_drillDetails == null || _drillDetails.FromDate == null) ? _toDate : _drillDetails.CompletedDate;
            // Missing either date gives a null slot list in the save request.
            if (fromDate.HasValue && compDate.HasValue)
            {
                DateTime completedDate = WorkAndRestDateCalculator.GetCompletedDate(compDate.Value);
                DateTime startdate = WorkAndRestDateCalculator.GetStartDate(fromDate.Value);
                return CreateHoursOfDayList(startdate, completedDate);
            }
            return null;
        }

        /// <summary>
        /// Walks from startDate in 30-minute steps, including the start and excluding the end.
        /// Example: 08:00 to 09:30 yields 08:00, 08:30 and 09:00, so three slots. A start at or
        /// after the end gives an empty list.
        /// </summary>
        List<Framework.Common.Model.Marine.WorkAndRestHours.DrillHourRequest> CreateHoursOfDayList(DateTime startDate, DateTime endDate)
        {
            List<Framework.Common.Model.Marine.WorkAndRestHours.DrillHourRequest> drillHourRequests = new List<Framework.Common.Model.Marine.WorkAndRestHours.DrillHourRequest>();
            // The steps count from startDate itself, so a start at 08:10 produces 08:10, 08:40 and
            // so on.
            for(;startDate < endDate; startDate = startDate.AddMinutes(30))
            {
                drillHourRequests.Add(GetDrillHourRequest(startDate));
            }
            return drillHourRequests;
        }
        /// <summary>
        /// Maps a time of day to a half-hour HourOfDay value by checking 48 inclusive ranges in
        /// order, each running from :00 to :29 or from :30 to :59. Each range returns the value
        /// named one hour after its start. Example: 08:40 falls in 08:30–08:59 and returns
        /// _9_30_AM; 23:10 returns _12_00_AM.
        /// </summary>
        HourOfDay GetHourOfDay(DateTime startDate)
        {
            // Every range is measured from midnight, so AddTimeSpan(startTime, h, m) is simply
            // h:m.
            TimeSpan startTime = new TimeSpan(0, 0, 0);
            if (BetweeenTime(startDate.TimeOfDay, startTime, AddTimeSpan(startTime, 0, 29)))
            {
                return HourOfDay._1_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 0, 30), AddTimeSpan(startTime, 0, 59)))
            {
                return HourOfDay._1_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 1, 0), AddTimeSpan(startTime, 1, 29)))
            {
                return HourOfDay._2_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 1, 30), AddTimeSpan(startTime, 1, 59)))
            {
                return HourOfDay._2_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 2, 0), AddTimeSpan(startTime, 2, 29)))
            {
                return HourOfDay._3_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 2, 30), AddTimeSpan(startTime, 2, 59)))
            {
                return HourOfDay._3_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 3, 0), AddTimeSpan(startTime, 3, 29)))
            {
                return HourOfDay._4_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 3, 30), AddTimeSpan(startTime, 3, 59)))
            {
                return HourOfDay._4_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 4, 0), AddTimeSpan(startTime, 4, 29)))
            {
                return HourOfDay._5_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 4, 30), AddTimeSpan(startTime, 4, 59)))
            {
                return HourOfDay._5_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 5, 0), AddTimeSpan(startTime, 5, 29)))
            {
                return HourOfDay._6_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 5, 30), AddTimeSpan(startTime, 5, 59)))
            {
                return HourOfDay._6_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 6, 0), AddTimeSpan(startTime, 6, 29)))
            {
                return HourOfDay._7_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 6, 30), AddTimeSpan(startTime, 6, 59)))
            {
                return HourOfDay._7_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 7, 0), AddTimeSpan(startTime, 7, 29)))
            {
                return HourOfDay._8_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 7, 30), AddTimeSpan(startTime, 7, 59)))
            {
                return HourOfDay._8_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 8, 0), AddTimeSpan(startTime, 8, 29)))
            {
                return HourOfDay._9_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 8, 30), AddTimeSpan(startTime, 8, 59)))
            {
                return HourOfDay._9_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 9, 0), AddTimeSpan(startTime, 9, 29)))
            {
                return HourOfDay._10_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 9, 30), AddTimeSpan(startTime, 9, 59)))
            {
                return HourOfDay._10_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 10, 0), AddTimeSpan(startTime, 10, 29)))
            {
                return HourOfDay._11_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 10, 30), AddTimeSpan(startTime, 10, 59)))
            {
                return HourOfDay._11_30_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 11, 0), AddTimeSpan(startTime, 11, 29)))
            {
                return HourOfDay._12_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 11, 30), AddTimeSpan(startTime, 11, 59)))
            {
                return HourOfDay._12_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 12, 0), AddTimeSpan(startTime, 12, 29)))
            {
                return HourOfDay._1_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 12, 30), AddTimeSpan(startTime, 12, 59)))
            {
                return HourOfDay._1_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 13, 0), AddTimeSpan(startTime, 13, 29)))
            {
                return HourOfDay._2_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 13, 30), AddTimeSpan(startTime, 13, 59)))
            {
                return HourOfDay._2_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 14, 0), AddTimeSpan(startTime, 14, 29)))
            {
                return HourOfDay._3_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 14, 30), AddTimeSpan(startTime, 14, 59)))
            {
                return HourOfDay._3_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 15, 0), AddTimeSpan(startTime, 15, 29)))
            {
                return HourOfDay._4_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 15, 30), AddTimeSpan(startTime, 15, 59)))
            {
                return HourOfDay._4_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 16, 0), AddTimeSpan(startTime, 16, 29)))
            {
                return HourOfDay._5_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 16, 30), AddTimeSpan(startTime, 16, 59)))
            {
                return HourOfDay._5_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 17, 0), AddTimeSpan(startTime, 17, 29)))
            {
                return HourOfDay._6_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 17, 30), AddTimeSpan(startTime, 17, 59)))
            {
                return HourOfDay._6_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 18, 0), AddTimeSpan(startTime, 18, 29)))
            {
                return HourOfDay._7_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 18, 30), AddTimeSpan(startTime, 18, 59)))
            {
                return HourOfDay._7_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 19, 0), AddTimeSpan(startTime, 19, 29)))
            {
                return HourOfDay._8_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 19, 30), AddTimeSpan(startTime, 19, 59)))
            {
                return HourOfDay._8_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 20, 0), AddTimeSpan(startTime, 20, 29)))
            {
                return HourOfDay._9_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 20, 30), AddTimeSpan(startTime, 20, 59)))
            {
                return HourOfDay._9_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 21, 0), AddTimeSpan(startTime, 21, 29)))
            {
                return HourOfDay._10_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 21, 30), AddTimeSpan(startTime, 21, 59)))
            {
                return HourOfDay._10_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 22, 0), AddTimeSpan(startTime, 22, 29)))
            {
                return HourOfDay._11_00_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 22, 30), AddTimeSpan(startTime, 22, 59)))
            {
                return HourOfDay._11_30_PM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 23, 0), AddTimeSpan(startTime, 23, 29)))
            {
                return HourOfDay._12_00_AM;
            }
            else if (BetweeenTime(startDate.TimeOfDay, AddTimeSpan(startTime, 23, 30), AddTimeSpan(startTime, 23, 59)))
            {
                return HourOfDay._12_30_AM;
            }
            // Returned when the time matches none of the ranges above.
            return HourOfDay._1_00_AM;
        }

        /// <summary>
        /// Builds a time from the source's hours and minutes plus the additions; the source's
        /// seconds are dropped. Example: a zero source with (23, 59) gives 23:59:00.
        /// </summary>
        TimeSpan AddTimeSpan(TimeSpan source,int addHours, int addMinutes)
        {
            TimeSpan timeSpan = new TimeSpan(source.Hours + addHours, source.Minutes + addMinutes, 0);
            return timeSpan;
        }

        /// <summary>
        /// Both bounds are inclusive, so a time exactly on 00:29 still belongs to the first range.
        /// </summary>
        bool BetweeenTime(TimeSpan source, TimeSpan startTime, TimeSpan endTime)
        {
            return source >= startTime && source <= endTime;
        }

        /// <summary>
        /// One slot of the save request: the slot's date and time, its HourOfDay value, and a
        /// ValueCount fixed at 3 for every slot.
        /// </summary>
        Framework.Common.Model.Marine.WorkAndRestHours.DrillHourRequest GetDrillHourRequest(DateTime date)
        {
            return new Framework.Common.Model.Marine.WorkAndRestHours.DrillHourRequest()
            {
                HourOfDay = GetHourOfDay(date),
                ValueDate = date,
                ValueCount = 3
            };
        }

        /// <summary>
        /// Clears only the per-drill state. It writes the fields directly, so the property setters
        /// and their change notifications are bypassed, and SelectedDrill and DrillList stay as
        /// they are.
        /// </summary>
        private void CleanupDrills()
        {
            if (_crewAttendees != null)
            {
                _crewAttendees.Cleanup();
                _crewAttendees = null;
            }
            if (_drillDetails != null)
            {
                _drillDetails.Cleanup();
                _drillDetails = null;
            }
        }

        #endregion
    }
}
