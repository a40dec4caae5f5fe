/*
 * Runs the scheduler Windows services listed in the constructor through start or stop, using
 * sc.exe to change each service's startup type and ServiceController to send the start or stop
 * request. StartApplication and StopApplication loop over the list, store each name in
 * _serviceName and call UpdateApplicationStatus, which in turn calls EnableService or
 * DisableService and StartStopService. The owning view supplies the busy and refresh callbacks:
 * busy is added as each service begins, then removed together with a refresh about ten seconds
 * after the request is sent, or at once on failure. The outcome is reported through the shared
 * _result field.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DatabaseReplication
{
    [Obsolete]
    public class StartStopReplicationServiceViewModel : BaseViewModel
    {
        #region Members

        /// <summary>
        /// Callbacks set by the owning view. AddIsBusyAction runs once for each service as its
        /// start or stop begins, and RemoveIsBusyAndRefresh pairs each one with RemoveIsBusyAction
        /// and Refresh. Each callback is null-checked before use and nulled in Cleanup.
        /// </summary>
        public Action Refresh;
        public Action AddIsBusyAction;
        public Action RemoveIsBusyAction;

        private List<string> _services;
        /// <summary>
        /// StartStopService reads this field rather than taking the name as a parameter, so the
        /// loops must assign it before each UpdateApplicationStatus call.
        /// </summary>
        private string _serviceName;
        private bool _isApplicationRunning;
        /// <summary>
        /// StartStopService resets this to true on every call and sets it false only when access is
        /// denied.
        /// </summary>
        private bool _result;

        #endregion Members

        #region Construtor and Funtionality

        /// <summary>
        /// Initialize parameterized constructor
        /// </summary>
        /// <param name="context"></param>
        public StartStopReplicationServiceViewModel(INavigationContext context) : base(context)
        {

            // Not awaited, so the constructor returns while scheduler details are still loading;
            // the service list below is filled synchronously.
            var task = IsApplicationRunningAsync();
            _services = new List<string>();
            _services.Add(SchedulerApplicationName.IntouchSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.CentraSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.TutumSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.CrewSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.IotHubSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.IotSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.LogDestinationGateway.GetKeyValue());
            _services.Add(SchedulerApplicationName.LogSchedularService.GetKeyValue());
            _services.Add(SchedulerApplicationName.CargoSmartSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.FrictionSchedular.GetKeyValue());
            _services.Add(SchedulerApplicationName.TimeSeriesSchedular.GetKeyValue());
        }

        /// <summary>
        /// Load the scheduler details
        /// </summary>
        private async Task IsApplicationRunningAsync()
        {
            List<SchedulerDetail> schedulerList = new List<SchedulerDetail>();
            AddIsBusy();
            try
            {
                // Cancellation is swallowed, and finally always pairs RemoveIsBusy with the
                // AddIsBusy above.
                schedulerList = await VMService.DataService.ReplicationCoreAPI.GetSchedulerDetailList(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public bool StopApplication()
        {
            // Stop acts only when the flag is true, and Start only when it is false; otherwise
            // each returns _result unchanged.
            if (_isApplicationRunning)
            {


                foreach (var item in _services)
                {
                    _serviceName = item;
                    UpdateApplicationStatus("Stop", _serviceName);
                }

            }

            // Because _result is reset for every service, this is the value left by the last
            // StartStopService call; an access-denied failure on an earlier service is overwritten
            // if a later one succeeds.
            return _result;
        }

        public bool StartApplication()
        {

            if (!_isApplicationRunning)
            {
                foreach (var item in _services)
                {
                    _serviceName = item;
                    UpdateApplicationStatus("Start", _serviceName);
                }

            }
            return _result;
        }


        /// <summary>
        /// Update replication service status
        /// </summary>
        /// <param name="action"></param>
        private void UpdateApplicationStatus(string action, string service)
        {
            try
            {
                // Any action string other than "Start" or "Stop" does nothing.
                switch (action)
                {
                    case "Start":

                        if (AddIsBusyAction != null)
                        {
                            AddIsBusyAction();
                        }

                        // The startup type is changed before the start request. A false result
                        // (sc.exe failed to run, or did not exit within 2 seconds) skips the start
                        // and clears busy at once.
                        bool result = EnableService(service);
                        if (result)
                        {
                            StartStopService("Start");
                        }
                        else
                        {
                            RemoveIsBusyAndRefresh();
                        }
                        break;
                    case "Stop":
                        if (AddIsBusyAction != null)
                        {
                            AddIsBusyAction();
                        }

                        // The stop request is sent before the startup type is set to disabled;
                        // DisableService does not wait for sc.exe to finish.
                        StartStopService("Stop");
                        DisableService(service);
                        break;
                }
            }
            catch (InvalidOperationException exception)
            {
                // Only InvalidOperationException is caught here; busy is still cleared so the view
                // does not stay busy.
                VMService.LoggerService.Error(exception.Message, "", exception, false, "");
                RemoveIsBusyAndRefresh();
            }
        }

        /// <summary>
        /// Enable Start replication service
        /// </summary>
        /// <param name="serviceName"></param>
        public bool EnableService(string serviceName)
        {
            bool result = false;
            try
            {
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName = "sc.exe";
                // Double quotes are stripped and null becomes empty, so the name stays a single
                // quoted argument. sc.exe needs the space after "start=".
                startInfo.Arguments = "config \"" + (serviceName ?? string.Empty).Replace("\"", string.Empty) + "\" start= DELAYED-AUTO";
                process.StartInfo = startInfo;
                process.Start();
                // WaitForExit(2000) returns true only if sc.exe exits within 2000 ms; its exit
                // code is not read.
                result = process.WaitForExit(2000);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("Failed to enable service", ex.Message, ex, false, "");
            }
            return result;
        }

        /// <summary>
        /// Start/ Stop Replication service using Service controller class
        /// </summary>
        /// <param name="action"></param>
        private void StartStopService(string action)
        {
            _result = true;
            string targetStringErrorMassagetoCheckAccess = "Access is denied";

            try
            {
                if (action == "Stop")
                {
                    // Stop and Start only send the request and return. Busy is cleared on a fixed
                    // 10000 ms timer rather than when the service reaches its new state.
                    using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(_serviceName))
                    {
                        sc.Stop();
                    }
                    Delayed(10000, () => RemoveIsBusyAndRefresh());
                }
                else if (action == "Start")
                {
                    using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(_serviceName))
                    {
                        sc.Start();
                    }
                    Delayed(10000, () => RemoveIsBusyAndRefresh());
                }
            }
            catch (InvalidOperationException exception)
            {
                // An access-denied failure is recognised only by a case-insensitive match on the
                // inner exception's message. Any other InvalidOperationException leaves _result
                // true but still clears busy.
                if (exception.InnerException != null && exception.InnerException.Message.ToLower() == targetStringErrorMassagetoCheckAccess.ToLower())
                {
                    _result = false;
                }
                RemoveIsBusyAndRefresh();
            }
        }

        /// <summary>
        /// Disable Start replication service
        /// </summary>
        /// <param name="serviceName"></param>
        public void DisableService(string serviceName)
        {
            try
            {
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName = "sc.exe";
                // Uses the same quoting as EnableService but does not wait for sc.exe, so nothing
                // reports whether the change took effect.
                startInfo.Arguments = "config \"" + (serviceName ?? string.Empty).Replace("\"", string.Empty) + "\" start= disabled";
                process.StartInfo = startInfo;
                process.Start();
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("Failed to disable service", ex.Message, ex, false, "");
            }
        }

        public void Delayed(int delay, Action action)
        {
            // With System.Windows.Forms imported, this is the Forms timer, whose Tick is raised
            // through the UI message loop. The handler runs the action and then stops the timer,
            // so a delay of 10000 fires once, after about 10 seconds.
            Timer timer = new Timer();
            timer.Interval = delay;

            if (action != null)
            {
                timer.Tick += (s, e) =>
                {
                    action();
                    timer.Stop();
                };
            }

            timer.Start();
        }

        private void RemoveIsBusyAndRefresh()
        {
            // Busy is removed before Refresh runs.
            if (RemoveIsBusyAction != null)
            {
                RemoveIsBusyAction();
            }

            {
                if (Refresh != null)
                    Refresh();
            }

        }

        #endregion Construtor and Funtionality

        #region Cleanup

        /// <summary>
        /// Nulls the view's callbacks so that a pending Delayed timer finds nothing to call, then
        /// empties the service list.
        /// </summary>
        public override void Cleanup()
        {
            Refresh = null;
            AddIsBusyAction = null;
            RemoveIsBusyAction = null;
            if (_services != null && _services.Any())
            {
                _services.Clear();
                _services = null;
            }


            base.Cleanup();
        }

        #endregion Cleanup

    }
}
