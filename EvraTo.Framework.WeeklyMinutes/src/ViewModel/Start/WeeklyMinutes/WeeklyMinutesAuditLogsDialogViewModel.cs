/*
 * Loads the vessel header and the audit log entries of one weekly minutes record each time the
 * dialog is refreshed. Refresh reads a vessel id and a weekly minutes id from a dictionary
 * parameter and replaces the current cancellation token. It then runs the header load and the log
 * load concurrently. Both loads raise the busy state while they wait. The log list is replaced
 * only when the service returns data, so a blank id or a cancelled request leaves the earlier
 * entries in place.
 */
namespace EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes
{
    using GalaSoft.MvvmLight.Command;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Threading;
    using Common.Module;
    using Common.ViewModel;
    using Contracts.Custom.WeeklyMinutes;
    using Common.Module.ViewModelBase;
    using Common.Module.ViewModel.Marine;

    public class WeeklyMinutesAuditLogsDialogViewModel : BaseNavigationViewModel
    {
        #region Default Constructor
        public WeeklyMinutesAuditLogsDialogViewModel()
            : base(
                  "Logs",
                  "Logs",
                  null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Both ids persist between refreshes, so a refresh whose parameter is not a dictionary
        /// reloads the same vessel and record.
        /// </summary>
        private string _vesselId;
        private string _wmnId;
        #endregion

        #region Public Get Setters
        private SpecialisedObservableCollection<WeeklyMinuteAuditLogViewModel> _weeklyMinutesLogs;
        public SpecialisedObservableCollection<WeeklyMinuteAuditLogViewModel> WeeklyMinutesLogs
        {
            get { return _weeklyMinutesLogs; }
            set { Set(() => WeeklyMinutesLogs, ref _weeklyMinutesLogs, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        #endregion

        protected override async void Refresh(object parameter)
        {
            // A dictionary that lacks either key sets that id to null, while a non-dictionary
            // parameter keeps both ids from the previous refresh.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> refreshParamter = parameter as Dictionary<string, object>;
                _vesselId = refreshParamter != null && refreshParamter.ContainsKey("VesselId") ? Convert.ToString(refreshParamter["VesselId"]) : null;
                _wmnId = refreshParamter != null && refreshParamter.ContainsKey("WeeklyMinutesId") ? Convert.ToString(refreshParamter["WeeklyMinutesId"]) : null;
            }

            // The new token goes only to the log request; the header load takes no token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                this.GetVesselHeaderDetail(_vesselId),
                this.GetWeeklyMinutesAuditlLogs(token));
        }

        #region Task Methods

        private async Task GetVesselHeaderDetail(string vesselId)
        {

            // The header view model is created once and reused; later refreshes only change its
            // VesselId before reloading it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetWeeklyMinutesAuditlLogs(CancellationToken token)
        {
            List<WeeklyMinuteAuditLog> data = null;

            AddIsBusy();
            // A cancelled request is swallowed here, which leaves data null so the displayed list
            // is not touched.
            try
            {
                // A blank or whitespace id skips the service call, so data stays null.
                if (!string.IsNullOrWhiteSpace(_wmnId))
                {
                    data = await VMService.DataService.VesselWeeklyMinuteService.GetWeeklyMinutesAuditlLogs(_wmnId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // The collection is created even when no data arrived, so the view binds to an empty
            // list rather than null.
            if (WeeklyMinutesLogs == null)
            {
                WeeklyMinutesLogs = new SpecialisedObservableCollection<WeeklyMinuteAuditLogViewModel>();
            }

            // Only a non-null result replaces the contents, and an empty list clears them. For
            // example, after 3 entries are shown, a cancelled reload still shows those 3.
            if (data != null)
            {
                WeeklyMinutesLogs.Clear();
                WeeklyMinutesLogs.AddRange(data.Select(x => new WeeklyMinuteAuditLogViewModel(x, NavigationContext)));
            }
        }

        #endregion

        #region Clean Up
        /// <summary>
        /// Child view models are cleaned up and set to null before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();

                VesselHeaderDetail = null;
            }

            if (WeeklyMinutesLogs != null)
            {
                WeeklyMinutesLogs.Cleanup();

                WeeklyMinutesLogs = null;
            }

            base.Cleanup();
        }
        #endregion


    }
}
