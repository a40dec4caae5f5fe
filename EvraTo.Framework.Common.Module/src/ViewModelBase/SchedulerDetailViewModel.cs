/*
 * Presents one replication scheduler job and lets the user start or stop the Windows service
 * behind it. The constructor maps the job's short name to a service name, then reads whether that
 * service is installed and running, and builds a readable frequency text. The start and stop
 * commands call sc.exe to change the service's start mode and use ServiceController to start or
 * stop it. They then wait a fixed ten seconds on a UI timer before clearing the busy indicator,
 * running the owner's refresh callback and showing a success alert. The owner supplies the refresh
 * and busy callbacks, so this class never polls the service after the initial read.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.DTO.ShipSure;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using System.Diagnostics;
using System.ServiceProcess;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SchedulerDetailViewModel : BaseEntityWrapper<SchedulerDetail>
    {
        #region Properties

        /// <summary>
        /// Callbacks supplied by the owner; each is null-checked before it is invoked.
        /// </summary>
        public Action Refresh;
        public Action AddIsBusyAction;
        public Action RemoveIsBusyAction;
        string _frequency;
        bool _isInstalled;
        bool _isApplicationRunning;
        int _transportTypeId;
        /// <summary>
        /// Holds the empty string for an unknown short name, and the status and install checks then
        /// skip the service lookup.
        /// </summary>
        string _serviceName = null;
        public int SchedulerId
        {
            get { return Entity != null ? Entity.SchedulerId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SchedulerId, value))
                    {
                        Entity.SchedulerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SchedulerId);
                }
            }
        }

        public string SchedulerShortName
        {
            get { return Entity != null ? Entity.SchedulerShortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SchedulerShortName, value))
                    {
                        Entity.SchedulerShortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SchedulerShortName);
                }
            }
        }

        public string SchedulerName
        {
            get { return Entity != null ? Entity.SchedulerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SchedulerName, value))
                    {
                        Entity.SchedulerName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SchedulerName);
                }
            }
        }

        public TimeSpan? SchedulerFrequency
        {
            get { return Entity != null ? Entity.SchedulerFrequency : default(TimeSpan?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SchedulerFrequency, value))
                    {
                        Entity.SchedulerFrequency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SchedulerFrequency);
                }
            }
        }

        public DateTime? LastExecutionCompleted
        {
            get { return Entity != null ? Entity.LastExecutionCompleted : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastExecutionCompleted, value))
                    {
                        Entity.LastExecutionCompleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastExecutionCompleted);
                }
            }
        }

        public DateTime? NextExecution
        {
            get { return Entity != null ? Entity.NextExecution : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextExecution, value))
                    {
                        Entity.NextExecution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextExecution);
                }
            }
        }

        /// <summary>
        /// Created lazily on first access and reused afterwards.
        /// </summary>
        RelayCommand _startApplicationCommand;
        public RelayCommand StartApplicationCommand
        {
            get
            {
                return _startApplicationCommand
                    ?? (_startApplicationCommand = new RelayCommand(() => StartApplication()));
            }
        }

        RelayCommand _stopApplicationCommand;
        public RelayCommand StopApplicationCommand
        {
            get
            {
                return _stopApplicationCommand
                    ?? (_stopApplicationCommand = new RelayCommand(() => StopApplication()));
            }
        }
        #endregion

        /// <summary>
        /// The base constructor stores the entity first, so SchedulerShortName is readable when
        /// GetServiceName runs. The service name must be set before the install and running checks,
        /// because both depend on it.
        /// </summary>
        public SchedulerDetailViewModel(SchedulerDetail entity, int TransportTypeId, INavigationContext context, Action refreshAction, Action addIsBusyAction, Action removeIsBusyAction) : base(entity, context, false, false, false)
        {
            _transportTypeId = TransportTypeId;
            _serviceName = GetServiceName();
            Refresh = refreshAction;
            AddIsBusyAction = addIsBusyAction;
            RemoveIsBusyAction = removeIsBusyAction;

            // Computed once here and not recomputed when SchedulerFrequency is set later.
            Frequency = CalculateFrequency();
            IsServiceInstalled();
            GetApplicationStatusByName();
        }

        /// <summary>
        /// Only the Running state counts as running; pending, paused and stopped states all give
        /// false.
        /// </summary>
        private void GetApplicationStatusByName()
        {
            if (!string.IsNullOrWhiteSpace(_serviceName))
            {
                try
                {
                    using (ServiceController service = new ServiceController(_serviceName))
                    {
                        switch (service.Status)
                        {
                            case ServiceControllerStatus.Running:
                                IsApplicationRunning = true;
                                break;
                            case ServiceControllerStatus.Stopped:
                            case ServiceControllerStatus.StopPending:
                            case ServiceControllerStatus.ContinuePending:
                            case ServiceControllerStatus.Paused:
                            default:
                                IsApplicationRunning = false;
                                break;
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        private string GetServiceName()
        {
            // Short names are matched exactly and case-sensitively, and any other value returns
            // the empty string.
            switch (SchedulerShortName)
            {
                case "TRANS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.ApplicationName);
                case "ARCHIVE":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.ArchiveJob);
                case "READSTATUS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.ReadStatus);
                case "WRITESTATUS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.WriteStatus);
                case "APPSTART":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.AppStart);
                case "LOGS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.Logs);
                case "TRANSD":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.TransportDrift);
                case "TRANSS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.TransportStatus);
                case "READLOGS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.ReadLogs);
                case "WRITELOGS":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.WriteLogs);
                case "READDOC":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.ReadDoc);
                case "WRITEDOC":
                    return EnumsHelper.GetKeyValue(SchedulerApplicationName.WriteDoc);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A Windows Forms timer raises Tick through the UI message loop, so the action runs on the
        /// UI thread. The delay is given in milliseconds, and the timer stops after the first tick,
        /// so the action runs once.
        /// </summary>
        public void Delayed(int delay, Action action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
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

        /// <summary>
        /// Clears the busy state first, then runs the refresh callback. The success alert appears
        /// only for a non-blank message, so failure paths pass an empty string to skip it.
        /// </summary>
        private void RemoveIsBusyAndRefresh(string message)
        {
            if (RemoveIsBusyAction != null)
            {
                RemoveIsBusyAction();
            }

            if (Refresh != null)
            {
                Refresh();
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, message);
            }
        }

        private void UpdateApplicationStatus(string action)
        {
            try
            {

                switch (action)
                {
                    // A start request runs only when the last status read showed the service as
                    // not running; otherwise the user is told it is already running.
                    case "Start":
                        if (!IsApplicationRunning)
                        {
                            if (AddIsBusyAction != null)
                            {
                                AddIsBusyAction();
                            }

                            var isServiceEnabled = false;
                            // The AppStart job enables every service in SchedulerApplicationName.
                            // isServiceEnabled is overwritten on each pass of the loop, so it
                            // reflects only the last service enumerated.
                            if (_serviceName == EnumsHelper.GetKeyValue(SchedulerApplicationName.AppStart))
                            {
                                foreach (var item in EnumsHelper.GetValues<SchedulerApplicationName>().ToList())
                                {
                                    isServiceEnabled = EnableService(EnumsHelper.GetKeyValue(item));
                                }
                            }
                            else
                            {
                                isServiceEnabled = EnableService(_serviceName);
                            }

                            // If sc.exe does not exit within 2 seconds, the start is skipped and
                            // the busy state is cleared.
                            if (isServiceEnabled)
                            {
                                StartStopService("Start");
                            }
                            else
                            {
                                RemoveIsBusyAndRefresh("");
                            }
                        }
                        else
                        {
                            VMService.DialogService.Alert("Application already running.");
                        }
                        break;
                    case "Stop":
                        // Stopping sends the stop request first and then switches the start mode
                        // to disabled, for all services when the job is AppStart.
                        if (IsApplicationRunning)
                        {
                            if (AddIsBusyAction != null)
                            {
                                AddIsBusyAction();
                            }

                            StartStopService("Stop");
                            if (_serviceName == EnumsHelper.GetKeyValue(SchedulerApplicationName.AppStart))
                            {
                                EnumsHelper.GetValues<SchedulerApplicationName>().ToList().ForEach(x => DisableService(EnumsHelper.GetKeyValue(x)));
                            }
                            else
                            {
                                DisableService(_serviceName);
                            }
                        }
                        else
                        {
                            VMService.DialogService.Alert("Application already stopped.");
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                VMService.LoggerService.Error(ex.Message, "", ex);
                RemoveIsBusyAndRefresh("");
            }
        }

        /// <summary>
        /// The start or stop request is not awaited. A fixed 10000 ms timer then clears the busy
        /// state and refreshes, whether or not the service has reached its new state.
        /// </summary>
        private void StartStopService(string action)
        {
            string serviceError = "Access is denied";
            try
            {
                if (action == "Stop")
                {
                    using (ServiceController service = new ServiceController(_serviceName))
                    {
                        service.Stop();
                    }
                    Delayed(10000, () => RemoveIsBusyAndRefresh("Application stopped."));
                }
                else if (action == "Start")
                {
                    using (ServiceController service = new ServiceController(_serviceName))
                    {
                        service.Start();
                    }
                    Delayed(10000, () => RemoveIsBusyAndRefresh("Application started."));
                }
            }
            catch (InvalidOperationException ex)
            {
                // A permission failure is recognised by an inner exception whose message equals
                // "Access is denied", compared without regard to case. Only that case gets the
                // limited-rights alert, and the busy state is cleared on every failure.
                if (ex.InnerException != null && ex.InnerException.Message.ToLower() == serviceError.ToLower())
                {
                    VMService.DialogService.Alert(String.Format("Due to limited rights, {0} service is not able to stop/start. Perform action manually.", _serviceName));
                }
                RemoveIsBusyAndRefresh("");
            }
        }

        /// <summary>
        /// Runs "sc.exe config &lt;name&gt; start= DELAYED-AUTO" in a hidden window. The result is
        /// true only when the process exits within 2000 ms; the exit code is not checked.
        /// Exceptions are logged and give false.
        /// </summary>
        public bool EnableService(string serviceName)
        {
            bool b = false;
            try
            {
                Process proc = new Process();
                ProcessStartInfo procstart = new ProcessStartInfo();
                procstart.WindowStyle = ProcessWindowStyle.Hidden;
                procstart.FileName = "sc.exe";
                procstart.Arguments = "config \"" + serviceName + "\" start= DELAYED-AUTO";
                proc.StartInfo = procstart;
                proc.Start();
                b = proc.WaitForExit(2000);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("Failed to enable service", ex.Message, ex);
            }

            return b;
        }

        /// <summary>
        /// Sets the start mode to disabled through sc.exe without waiting for the process, so the
        /// change may still be running when this method returns.
        /// </summary>
        public void DisableService(string serviceName)
        {
            try
            {
                Process proc = new Process();
                ProcessStartInfo procstart = new ProcessStartInfo();
                procstart.WindowStyle = ProcessWindowStyle.Hidden;
                procstart.FileName = "sc.exe";
                procstart.Arguments = "config \"" + serviceName + "\" start= disabled";
                proc.StartInfo = procstart;
                proc.Start();
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("Failed to disable service", ex.Message, ex);
            }
        }

        /// <summary>
        /// Chooses a unit from the size of the interval. 30 s gives "Every 30 Seconds", and 90 s
        /// gives 1.5 minutes, "Every 1.5 Minutes". 150 min is 2.5 h, which Math.Round rounds to
        /// even, giving "Every 2 Hours". 36 h is over 24, so it gives 36 / 24 = "Every 1.5 Days". A
        /// null frequency returns "". Number formatting follows the current culture.
        /// </summary>
        private string CalculateFrequency()
        {
            if (SchedulerFrequency != null)
            {
                TimeSpan frequency = SchedulerFrequency.Value;
                string everyValue = (frequency.TotalMinutes < 1) ? string.Format("{0} Seconds", frequency.TotalSeconds.ToString()) :
                    (frequency.TotalMinutes < 60) ? string.Format("{0} Minutes", frequency.TotalMinutes.ToString()) :
                    (Math.Round(frequency.TotalMinutes / 60) <= 24) ? string.Format("{0} Hours", Math.Round(frequency.TotalMinutes / 60).ToString()) :
                    string.Format("{0} Days", (Math.Round(frequency.TotalMinutes / 60) / 24).ToString());

                return "Every " + everyValue;
            }
            return "";
        }

        public string Frequency
        {
            get { return _frequency; }
            set
            {
                _frequency = value;
                RaisePropertyChanged(() => Frequency);
            }
        }

        /// <summary>
        /// Only GetApplicationStatusByName assigns this in this class, so the value changes after a
        /// start or stop only if the status is read again.
        /// </summary>
        public bool IsApplicationRunning
        {
            get { return _isApplicationRunning; }
            set
            {
                _isApplicationRunning = value;
                RaisePropertyChanged(() => IsApplicationRunning);
            }
        }

        public bool IsInstalled
        {
            get { return _isInstalled; }
            set
            {
                _isInstalled = value;
                RaisePropertyChanged(() => IsInstalled);
            }
        }

        private void StartApplication()
        {
            // Command handlers pass the literal action names that UpdateApplicationStatus and
            // StartStopService switch on.
            UpdateApplicationStatus("Start");
        }

        private void StopApplication()
        {
            UpdateApplicationStatus("Stop");
        }

        /// <summary>
        /// The job's service counts as installed when the machine lists a service of that name.
        /// </summary>
        private void IsServiceInstalled()
        {
            // Compares against the names of all services on the local machine, using exact,
            // case-sensitive string equality.
            IsInstalled = !string.IsNullOrWhiteSpace(_serviceName) &&
                ServiceController.GetServices().Any(service => service.ServiceName == _serviceName);
        }
    }
}
