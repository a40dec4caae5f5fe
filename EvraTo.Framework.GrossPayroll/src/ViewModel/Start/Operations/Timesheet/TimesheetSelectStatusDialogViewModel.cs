/*
 * Lets the user choose which crew planning statuses to include, then asks the gross payroll
 * service to generate a timesheet Excel template for the selected vessel trackers. Refresh reads
 * the trackers, the view-only flag and a callback from a parameter dictionary. Initialise creates
 * the status list and seeds it from the checkbox flags, where only Approved starts ticked. The
 * selection command rebuilds that list on each change, and the send command starts generation,
 * closes the dialog at once and later passes the returned request id to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class TimesheetSelectStatusDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Shared by the selection command, which rebuilds it, and the send request, which passes
        /// it to the service; it is null before Initialise and after Cleanup.
        /// </summary>
        private List<CrewPlanningStatus> _statuses;
        private string _requestId;
        /// <summary>
        /// Starts true, so the first rebuild in Initialise yields a list holding only Approved.
        /// </summary>
        private bool _isApproved = true;
        private List<TimesheetTrackerSearchResponseViewModel> _timesheetTrackers;
        /// <summary>
        /// Callback taken from the caller's parameters; it receives the request id returned when
        /// generation is started.
        /// </summary>
        private Action<string> _setRequestId;
        private bool _isPlanned;
        private bool _isProposed;
        private bool _isPlanProposed;
        #endregion Private Fields

        #region Properties

        public bool IsApproved
        {
            get
            {
                return _isApproved;
            }
            set
            {
                Set(() => IsApproved, ref _isApproved, value);
            }
        }


        public bool IsPlanned
        {
            get
            {
                return _isPlanned;
            }
            set
            {
                Set(() => IsPlanned, ref _isPlanned, value);
            }
        }

        public bool IsProposed
        {
            get
            {
                return _isProposed;
            }
            set
            {
                Set(() => IsProposed, ref _isProposed, value);
            }
        }

        public bool IsPlanProposed
        {
            get
            {
                return _isPlanProposed;
            }
            set
            {
                Set(() => IsPlanProposed, ref _isPlanProposed, value);
            }
        }

        private bool _isViewOnly;

        public bool IsViewOnly
        {
            get
            {
                return _isViewOnly;
            }
            set
            {
                Set(() => IsViewOnly, ref _isViewOnly, value);
            }
        }

        private RelayCommand _crewPlanningStatusSelectionCommand;
        public RelayCommand CrewPlanningStatusSelectionCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later access would build
                // a new command.
                return _crewPlanningStatusSelectionCommand ?? (_crewPlanningStatusSelectionCommand = new RelayCommand(CrewPlanningStatusSelectionChanged));
            }
        }

        private RelayCommand _sendCommand;

        public RelayCommand SendCommand
        {
            get
            {
                return _sendCommand ?? (_sendCommand = new RelayCommand(Send));
            }
        }

        #endregion Properties

        #region Consturctor

        public TimesheetSelectStatusDialogViewModel() : base("Planning Status", "Planning Satus", null)
        {
        }
        #endregion

        #region Private Methods
        private void CrewPlanningStatusSelectionChanged()
        {
            // The list is cleared and rebuilt from all four flags each time, so its order is fixed
            // regardless of click order; e.g. Proposed and Approved ticked gives [Approved,
            // Proposed].
            _statuses.Clear();

            if (IsApproved)
            {
                _statuses.Add(CrewPlanningStatus.Approved);
            }

            if (IsPlanned)
            {
                _statuses.Add(CrewPlanningStatus.Planned);
            }

            if (IsPlanProposed)
            {
                _statuses.Add(CrewPlanningStatus.PlanProposed);
            }

            if (IsProposed)
            {
                _statuses.Add(CrewPlanningStatus.Proposed);
            }
        }

        private void Send()
        {
            // The send task is not awaited and the dialog closes immediately, so the busy state,
            // callback and alert in SendTimesheetAsync run after the dialog has closed.
            var ct = GetCurrentCancellationToken();
            SendTimesheetAsync(ct);
            CloseAfterSave();

        }
        /// <summary>
        /// Sends the timesheet asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task SendTimesheetAsync(CancellationToken token)
        {
            var request = new List<Contracts.Custom.GrossPayroll.TimesheetExcelTemplateRequest>();
            // One template entry per selected tracker, each carrying the dialog's view-only flag;
            // with no trackers an empty list is sent.
            if (_timesheetTrackers != null && _timesheetTrackers.Any())
            {
                _timesheetTrackers.ForEach(x =>
                {
                    request.Add(new Contracts.Custom.GrossPayroll.TimesheetExcelTemplateRequest()
                    {
                        PayId = x.PayId,
                        VesselId = x.VesId,
                        IsViewOnly = _isViewOnly
                    });
                });
            }

            AddIsBusy();
            try
            {
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GenerateTimesheetExcelTemplate(new GenerateTimesheetExcelTemplateRequest
                {
                    TimesheetExcelTemplate = request,
                    IncludedPlanningStatus = _statuses
                }, token);

                _requestId = result;
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after the try block even when the call was cancelled; then _requestId still
            // holds its earlier value, null on first use, and the alert is still shown.
            _setRequestId(_requestId);
            VMService.DialogService.AlertOnUI(MessageType.Information, "Timesheet generation is initiated.");
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;


                if (parameters != null)
                {
                    _setRequestId = parameters["Action"] as Action<string>;
                    // IsViewOnly must be present and boxed as a bool or the direct cast throws;
                    // Action and SelectedVessels must be present but become null if they hold
                    // another type.
                    IsViewOnly = (bool)parameters["IsViewOnly"];
                    _timesheetTrackers = parameters["SelectedVessels"] as List<TimesheetTrackerSearchResponseViewModel>;
                }
            }
        }
        #endregion Private Methods

        #region BaseViewModel events
        protected override void Initialise()
        {
            _statuses = new List<CrewPlanningStatus>();
            // Runs the rebuild once so the list matches the default flags before any checkbox is
            // touched.
            CrewPlanningStatusSelectionChanged();
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        public override void Cleanup()
        {
            _crewPlanningStatusSelectionCommand = null;
            _sendCommand = null;
            _statuses = null;
        }
        #endregion
    }
}
