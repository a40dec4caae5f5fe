/*
 * Shows the weeks of one vessel as a side list built in memory from a date range. Each Monday from
 * the first day of the from-month to the last day of the to-month, capped at today, becomes an
 * entry, and the list is ordered newest first. A date change is applied only after a confirm
 * dialog when the navigation context has unsaved edits. Picking a week sets the page URL tags,
 * loads saved minutes for that week if it has none, and sends its entity through the messenger. A
 * refresh loads the title and lookup labels together, then builds a menu whose two commands export
 * reports for the vessel and date range.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes
{
    public class WeeklyMinutesSideListViewModel : SideListViewModel<WeeklyMinutesDetailsViewModel>
    {
        #region Public Properties
        /// <summary>
        /// GetMenuName calls this with the resolved title, after Title is set. It may be left null.
        /// </summary>
        public Action<string> UpdateTitle { get; set; }
        /// <summary>
        /// The setter never writes _fromDate. OnShowAlertCompletedForFromDate stores the value, and
        /// only once the change is allowed.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                IsOpenFromDateTimePicker = false;
                // Only Local or Utc values are cut to the date. An Unspecified value passes
                // through unchanged, time of day included.
                if (value.Kind != DateTimeKind.Unspecified)
                    value = DateTime.SpecifyKind(value.Date, DateTimeKind.Unspecified);
                if (value != _fromDate)
                {
                    ShowAlertIfDirty(value, OnShowAlertCompletedForFromDate);
                }
            }
        }
        /// <summary>
        /// Mirrors FromDate. The value is stored by OnShowAlertCompletedForToDate after the dirty
        /// check.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                IsOpenToDateTimePicker = false;
                if (value.Kind != DateTimeKind.Unspecified)
                    value = DateTime.SpecifyKind(value.Date, DateTimeKind.Unspecified);
                if (value != _toDate)
                {
                    ShowAlertIfDirty(value, OnShowAlertCompletedForToDate);
                }
            }
        }
        /// <summary>
        /// Set returns true only on a real change, so assigning the same id does nothing. A blank
        /// id is stored but triggers neither command updates nor a reload.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    if (!string.IsNullOrWhiteSpace(VesselId))
                    {
                        RaiseCommandChanges();
                        Refresh();
                    }
                }

            }
        }
        public MenuItem Reports
        {
            get
            {
                return _reports;
            }
            set
            {
                Set(() => Reports, ref _reports, value);
            }
        }
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        /// <summary>
        /// Both date setters reset this to false before any check, so the picker closes even when
        /// the change is then declined.
        /// </summary>
        public bool IsOpenFromDateTimePicker
        {
            get
            { return _isOpenFromDateTimePicker; }
            set
            {
                Set(() => IsOpenFromDateTimePicker, ref _isOpenFromDateTimePicker, value);
            }
        }
        public bool IsOpenToDateTimePicker
        {
            get
            { return _isOpenToDateTimePicker; }
            set
            {
                Set(() => IsOpenToDateTimePicker, ref _isOpenToDateTimePicker, value);
            }
        }

        public string WeeklyMinutesLabel
        {
            get
            { return _weeklyMinutesLabel; }
            set
            {
                Set(() => WeeklyMinutesLabel, ref _weeklyMinutesLabel, value);
            }
        }
        /// <summary>
        /// Created lazily. Cleanup nulls the field, so the next read builds a new command.
        /// </summary>
        public RelayCommand PrintWeeklyMinutesForPeriodReportCommand
        {
            get
            {
                return _printWeeklyMinutesForPeriodReportCommand ??
                    (_printWeeklyMinutesForPeriodReportCommand = new RelayCommand(PrintWeeklyMinutesForPeriodReport, CanPrintWeeklyMinutesForPeriodReport));
            }
        }

        public RelayCommand PrintWeeklyMinutesManagersOperationalReportCommand
        {
            get
            {
                return _printWeeklyMinutesManagersOperationalReportCommand ??
                    (_printWeeklyMinutesManagersOperationalReportCommand = new RelayCommand(PrintWeeklyMinutesManagersOperationalReport, CanPrintWeeklyMinutesManagersOperationalReport));
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The fields are written directly so that no dirty prompt or refresh runs. ToDate is today
        /// and FromDate is three months earlier, so the 15th of one month gives the 15th three
        /// months before. OnRefreshComplete makes the newest week selected after each load.
        /// </summary>
        public WeeklyMinutesSideListViewModel(INavigationContext navigationContext)
            : base(navigationContext, string.Empty)
        {
            _toDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
            _fromDate = _toDate.AddMonths(-3);
            OnRefreshComplete = OnRefreshCompleted;

        }
        /// <summary>
        /// Uses a 30-day range. Because VesselId goes through its setter here, this constructor
        /// already raises the command updates and a refresh.
        /// </summary>
        public WeeklyMinutesSideListViewModel()
          : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
            _toDate = DateTime.Now.Date;
            _fromDate = ToDate.AddDays(-30);
            VesselId = "GLAS00000432";
        }
        #endregion

        #region Overides
        /// <summary>
        /// The request and parameter are ignored, and every week comes back in one result. When the
        /// context is dirty, no weeks are built and only the current selection is returned, so the
        /// unsaved item stays in the list. A null NavigationContext gives an empty list.
        /// </summary>
        protected override async Task<ScrollResult<List<WeeklyMinutesDetailsViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var dayslist = new List<WeeklyMinutesDetailsViewModel>();
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                // Widens the range to whole months. A FromDate on the 15th starts at the 1st, and
                // a ToDate in a 30-day month ends on the 30th.
                DateTime fromDate = new DateTime(FromDate.Year, FromDate.Month, 1);
                DateTime toDate = new DateTime(ToDate.Year, ToDate.Month, DateTime.DaysInMonth(ToDate.Year, ToDate.Month));
                DateTime currentDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                // The default DateTime is earlier than fromDate, so the first Monday found gets no
                // PrevWeekDate.
                DateTime prevWeekDate = new DateTime();
                // Steps one day at a time and stops at today as well as at toDate, so no future
                // week is listed.
                for (DateTime date = fromDate; date <= toDate && date <= currentDate; date = date.AddDays(1))
                {
                    if (date.DayOfWeek == DayOfWeek.Monday)
                    {
                        WeeklyMinutesDetailsViewModel day = new WeeklyMinutesDetailsViewModel(new WeeklyMinutesDetails { WeekDate = date, VesId = VesselId }, NavigationContext);
                        // Each later Monday takes the Monday seven days before it. The range check
                        // keeps the default value out.
                        if (prevWeekDate >= fromDate && prevWeekDate <= currentDate)
                        {
                            day.PrevWeekDate = prevWeekDate;
                        }
                        dayslist.Add(day);
                        prevWeekDate = date;
                    }
                }
                // Newest first, which makes the first item the latest week that OnRefreshCompleted
                // selects.
                dayslist = dayslist.OrderByDescending(x => x.WeekDate).ToList();
            }
            // On a dirty context the list is empty at this point, so the kept selection becomes
            // its only item.
            if (SelectedItem != null && NavigationContext != null && NavigationContext.IsDirty)
            {
                dayslist.Insert(0, SelectedItem);
            }
            // The title is resolved again on every fetch, using this fetch's token.
            await GetMenuName(token);
            return await Task.FromResult(new ScrollResult<List<WeeklyMinutesDetailsViewModel>>(dayslist, 1, dayslist.Count, 1, 1));
        }

        /// <summary>
        /// A details view model passed in sets the vessel, and its week becomes ToDate with
        /// FromDate three months earlier. The fields are written directly to skip the dirty prompt
        /// and the VesselId reload, and only the change notices are raised.
        /// </summary>
        public override async void Refresh(object parameter)
        {

            if (parameter != null && parameter is WeeklyMinutesDetailsViewModel)
            {
                WeeklyMinutesDetailsViewModel param = parameter as WeeklyMinutesDetailsViewModel;
                _vesselId = param.VesId;
                _toDate = param.WeekDate;
                _fromDate = _toDate.AddMonths(-3);
                RaisePropertyChanged(() => VesselId);
                RaisePropertyChanged(() => ToDate);
                RaisePropertyChanged(() => FromDate);
            }
            // GetData finishes first, so the labels and Reports menu are set before the base
            // refresh runs.
            await GetData();
            base.Refresh(parameter);
        }
        protected override async void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // An empty selection falls back to the first week, but only on a clean context, so a
            // dirty edit keeps its state.
            if (this.SelectedItem == null && this.Any() && this.NavigationContext != null && !this.NavigationContext.IsDirty)
            {
                SelectedItem = this.FirstOrDefault();
            }
            SetURL();
            // The start page shows the chosen week's date and status.
            if (SelectedItem != null)
            {
                var week = SelectedItem;
                // Runs before Send, so receivers get the saved entity when one was found.
                await LoadSavedWeek(week);
                Messenger.Default.Send(week.Entity, "SelectedWeeklyMinutesDate");
            }
        }

        /// <summary>
        /// A week not read yet takes the minutes saved for its vessel and date, when there are any.
        /// </summary>
        private async Task LoadSavedWeek(WeeklyMinutesDetailsViewModel week)
        {
            // A week whose entity already has a WmnId counts as loaded and is not fetched again.
            if (week.Entity == null || !string.IsNullOrWhiteSpace(week.Entity.WmnId))
            {
                return;
            }

            WeeklyMinutesDetails saved = null;
            AddIsBusy();
            try
            {
                // CancellationToken.None means a newer list load does not stop this read. A
                // cancellation still leaves the entity unchanged, while other exceptions pass to
                // the caller.
                saved = await VMService.DataService.VesselWeeklyMinuteService.GetVesselWeeklyMinutes(week.Entity.VesId, week.Entity.WeekDate, CancellationToken.None);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (saved != null)
            {
                week.Entity = saved;
                // An empty property name marks every property as changed, so bindings re-read all
                // values from the replaced entity.
                week.RaisePropertyChanged(string.Empty);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Drops the previous token so a stale load stops, then runs the title and lookup loads in
        /// parallel. Reports is built only after both finish, so the menu uses the new labels.
        /// </summary>
        private async Task GetData()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            await Task.WhenAll(GetMenuName(token),
                GetVesselAttributeLookup(token));
            Reports = GetReports();
        }
        #endregion

        #region Private Methods
        private async Task GetMenuName(CancellationToken token)
        {
            List<MenuDetail> menus = null;
            AddIsBusy();
            try
            {
                // A cancellation returns early and leaves the title unchanged. Other exceptions
                // reach the caller.
                menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
            }
            catch (OperationCanceledException)
            {
                // A newer load is running; it sets the title.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // The label comes from the menu entry with this fixed id, and a fixed text is used
            // when the entry is missing or the menu is null.
            if (menus != null && menus.Any(x => x.SMNId == "GLAS00000285"))
            {
                WeeklyMinutesLabel = menus.FirstOrDefault(x => x.SMNId == "GLAS00000285").MenuName;
            }
            else
            {
                WeeklyMinutesLabel = "Weekly Minutes";
            }
            // Title is set first so UpdateTitle passes on the same value.
            Title = WeeklyMinutesLabel;
            if (UpdateTitle != null)
            {
                UpdateTitle(Title);
            }
        }
        /// <summary>
        /// Puts the selected vessel and week into the navigation data and the page tags. Nothing is
        /// set when no week is selected.
        /// </summary>
        private void SetURL()
        {
            if (SelectedItem != null)
            {
                var data = new Dictionary<string, object> {
                    { "VesselId", SelectedItem.VesId } ,
                    { "StartDate", SelectedItem.WeekDate }
                };
                var pageTag = ContextDataHelper.GenerateSourceTags(new { VesselId = SelectedItem.VesId, WeekDate = SelectedItem.WeekDate });
                SetURL(new PageSourceParameters
                {
                    PageTags = pageTag,
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "Weekly Minutes or Handover Notes",
                        ViewName = "WeeklyMinutesStartView",
                        Param = data
                    }
                });
            }
        }
        /// <summary>
        /// A declined change only re-raises FromDate, so the bound picker goes back to the stored
        /// value. An accepted later date also moves ToDate up: with ToDate on the 10th, picking the
        /// 20th sets both to the 20th. The list reloads only when the value really changed.
        /// </summary>
        private void OnShowAlertCompletedForFromDate(DateTime value, bool canChanged)
        {
            if (!canChanged)
            {
                RaisePropertyChanged(() => FromDate);
            }
            else
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (value > ToDate)
                    {
                        _toDate = value;
                        RaisePropertyChanged(() => ToDate);

                    }
                    Refresh();
                }
            }
        }
        /// <summary>
        /// Mirror of the from-date callback. An accepted date before FromDate moves FromDate down
        /// to it, so the range is never inverted.
        /// </summary>
        private void OnShowAlertCompletedForToDate(DateTime value, bool canChanged)
        {
            if (!canChanged)
            {
                RaisePropertyChanged(() => ToDate);
            }
            else
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (value < FromDate)
                    {
                        _fromDate = value;
                        RaisePropertyChanged(() => FromDate);
                    }
                    Refresh();
                }
            }
        }
        /// <summary>
        /// A clean context applies the change at once. Otherwise the change waits for the dialog,
        /// and only a result equal to true counts as discard. A false or null result reverts the
        /// change instead.
        /// </summary>
        private void ShowAlertIfDirty(DateTime value, Action<DateTime, bool> onCompleted)
        {
            bool canChanged = true;
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                onCompleted?.Invoke(value, canChanged);
            }
            else
            {
                var dialogParams = new DialogParameters
                {
                    Content = "All the changes will be lost. Do you want to continue?",
                    Closed = (discard) =>
                    {
                        if (Equals(discard, true))
                        {
                            // Both dirty flags are cleared before the callback, so the reload it
                            // starts sees a clean context and rebuilds the weeks.
                            ClearIsDirty();
                            NavigationContext.ClearIsDirty();
                            onCompleted?.Invoke(value, canChanged);
                        }
                        else
                        {
                            onCompleted?.Invoke(value, !canChanged);
                        }
                    }
                };
                // Not awaited, so the setter returns before the dialog opens.
                _ = ShowDialogWithSmallDelayAsync(dialogParams);

            }
        }

        private async Task ShowDialogWithSmallDelayAsync(DialogParameters dialogParams)
        {
            // The confirm opens 100 ms later. The property change still happens only in the Closed
            // callback.
            await Task.Delay(100);
            VMService.DialogService.Confirm(dialogParams);
        }
        /// <summary>
        /// Runs after each load. On a dirty context the list holds only the kept selection, which
        /// is left as it is.
        /// </summary>
        private void OnRefreshCompleted()
        {
            if (this.Any() && this.NavigationContext != null && !this.NavigationContext.IsDirty)
            {
                SelectedItem = this.FirstOrDefault();
            }
        }
        /// <summary>
        /// One drop-down titled with WeeklyMinutesLabel holds two entries labelled from the lookup
        /// and bound to the two print commands. It is rebuilt on each GetData so the labels stay
        /// current.
        /// </summary>
        private MenuItem GetReports()
        {
            MenuItem item = new MenuItem();
            item.Items.Add(new MenuItemDropDownButton(WeeklyMinutesLabel, "PrintGeometry", new MenuItem[]
            {
                                new MenuItem(_weeklyMinutesReportLabel, _weeklyMinutesReportLabel,null,PrintWeeklyMinutesForPeriodReportCommand),
                                new MenuItem(_weeklyMinutesManagerOperationReportLabel, _weeklyMinutesManagerOperationReportLabel,null,PrintWeeklyMinutesManagersOperationalReportCommand)
            })
            {
                DisplaySize = DisplaySize.None,
                EllipseSize = 18
            });
            return item;
        }
        /// <summary>
        /// Makes a new indicator only when none exists, and hooks its completion to CleanupProgess.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += new EventHandler<EventArgs>(ProgressIndicatorOnProgressComplete);
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        /// <summary>
        /// Only commands already created need the notice, since a new command checks its CanExecute
        /// when it is bound.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_printWeeklyMinutesForPeriodReportCommand != null)
            {
                _printWeeklyMinutesForPeriodReportCommand.RaiseCanExecuteChanged();
            }
            if (_printWeeklyMinutesManagersOperationalReportCommand != null)
            {
                _printWeeklyMinutesManagersOperationalReportCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanPrintWeeklyMinutesForPeriodReport()
        {
            return !string.IsNullOrWhiteSpace(VesselId);
        }
        /// <summary>
        /// RelayCommand takes a synchronous action, so the export is started and not awaited.
        /// </summary>
        private void PrintWeeklyMinutesForPeriodReport()
        {
            _ = PrintWeeklyMinutesForPeriodReportAsync();
        }
        private async Task PrintWeeklyMinutesForPeriodReportAsync()
        {
            AddIsBusy();

            // Drops the current token first, as GetData does, then creates one for this export.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.MarineWeeklyMinutesForPeriodReport), token);
                if (reportRequest != null)
                {
                    reportRequest.FriendlyFileName = _weeklyMinutesReportLabel;
                    reportRequest.Name = _weeklyMinutesReportLabel;
                    reportRequest.ReportFormat = ReportExportTypes.None;
                    // Parameters are matched by substring, and each match gets a one-item list.
                    // Dates are sent without a time of day, and parameters that match nothing keep
                    // their values.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@dDateFROM"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate.Date };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<object> { ToDate.Date };
                        }
                    }
                    CreateProgess();
                    // The finally block clears Progress even if the export fails. If the
                    // completion event already cleared it, the second call does nothing because
                    // Progress is null.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Shown when no report matches the file name.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private bool CanPrintWeeklyMinutesManagersOperationalReport()
        {
            return !string.IsNullOrWhiteSpace(VesselId);
        }
        private void PrintWeeklyMinutesManagersOperationalReport()
        {
            _ = PrintWeeklyMinutesManagersOperationalReportAsync();
        }
        /// <summary>
        /// Same flow as the period report, but the dates go to parameters whose names contain
        /// FromDate and ToDate.
        /// </summary>
        private async Task PrintWeeklyMinutesManagersOperationalReportAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.MarineWeeklyMinutesManagersOperationalReport), token);
                if (reportRequest != null)
                {
                    reportRequest.FriendlyFileName = _weeklyMinutesManagerOperationReportLabel;
                    reportRequest.Name = _weeklyMinutesManagerOperationReportLabel;
                    reportRequest.ReportFormat = ReportExportTypes.None;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate.Date };
                        }

                        if (reportParameter.ParameterName.Contains("ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { ToDate.Date };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        /// <summary>
        /// Asks for one lookup code. Any exception is swallowed, and a null result leaves both
        /// labels as they were, which is null before the first successful lookup.
        /// </summary>
        private async Task GetVesselAttributeLookup(CancellationToken token)
        {
            AddIsBusy();
            List<string> lookupCode = new List<string> {
                   EnumsHelper.GetKeyValue(VesselAttributeLookup.WeeklyMinutesManager)
            };
            List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.VesselAttributeLookupResponse> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(lookupCode, token);
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Each label is taken from the entry with a fixed id, and a fixed text is used
                // when that entry is missing.
                _weeklyMinutesReportLabel = result.Any(x => x.VlkId == "MRAA00000117") ? result.FirstOrDefault(x => x.VlkId == "MRAA00000117").Description : "Vessel Minutes for Selected Period";
                _weeklyMinutesManagerOperationReportLabel = result.Any(x => x.VlkId == "MRAA00000118") ? result.FirstOrDefault(x => x.VlkId == "MRAA00000118").Description : "Managers Monthly Operational";
            }
        }
        /// <summary>
        /// Removing with a new delegate works because delegates compare equal on target and method.
        /// Setting Progress to null makes repeat calls do nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= new EventHandler<EventArgs>(ProgressIndicatorOnProgressComplete);
                Progress = null;
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// The commands are nulled before the base cleanup, so any later read creates new ones.
        /// </summary>
        public override void Cleanup()
        {
            _printWeeklyMinutesForPeriodReportCommand = null;
            _printWeeklyMinutesManagersOperationalReportCommand = null;
            base.Cleanup();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Both labels are filled only by GetVesselAttributeLookup, and they name the two report
        /// entries.
        /// </summary>
        private string _weeklyMinutesReportLabel;
        private string _weeklyMinutesManagerOperationReportLabel;
        /// <summary>
        /// Written directly by the constructors, Refresh(object) and the date callbacks, bypassing
        /// the setters' dirty prompt.
        /// </summary>
        private DateTime _fromDate;
        private DateTime _toDate;
        private string _vesselId;
        private MenuItem _reports;
        private ProgressIndicator _progress;
        bool _isOpenFromDateTimePicker;
        bool _isOpenToDateTimePicker;
        private string _weeklyMinutesLabel;
        private RelayCommand _printWeeklyMinutesForPeriodReportCommand;
        private RelayCommand _printWeeklyMinutesManagersOperationalReportCommand;
        #endregion
    }
}
