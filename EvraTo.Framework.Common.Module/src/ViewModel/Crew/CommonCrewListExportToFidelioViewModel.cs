/*
 * Exports a vessel's crew list as text into a file the user picks. Refresh reads the vessel id and
 * name from a dictionary parameter and resets the all-onboard flag. The export command checks the
 * date choice, asks the vessel onboard crew service for the text, writes it through a save-file
 * dialog and then opens the file. The dialog closes once the service has answered, and CanClose
 * blocks closing while a request is busy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using VSFW = EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class CommonCrewListExportToFidelioViewModel : BaseNavigationViewModel
    {
        #region Variables.

        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Holds the text returned by the export call, which is written to the file exactly as
        /// returned; a blank value is treated as a failed export.
        /// </summary>
        private string _reportRequestId;
        private DateTime? _reportFromDate;
        /// <summary>
        /// When true, the request is sent with no date and AllVessel = 1; when false, a from date
        /// is required.
        /// </summary>
        private bool _isAllOnboard;

        #endregion

        #region Commands

        private RelayCommand _exportCommand;

        public RelayCommand ExportCommand
        {
            get
            {
                // No CanExecute is given, so the checks happen inside the handler.
                return _exportCommand ?? (_exportCommand = new RelayCommand(CrewListExportToFidelio));
            }
        }
        #endregion

        #region Constructor

        public CommonCrewListExportToFidelioViewModel()
            : base("Export To Fidelio", "Export To Fidelio", new ResourceIcon(string.Empty))
        {

        }
        #endregion

        #region Private Functions.

        private async void CrewListExportToFidelio()
        {
            // Example: IsAllOnboard false with no date shows a warning, and no request is sent.
            if (this.IsAllOnboard == false && this.ReportFromDate == null)
            {
                VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Warning, "Please select from date");
                return;
            }

            // With a blank vessel id nothing happens and the dialog stays open.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.GetCurrentCancellationToken();
                try
                {

                    this._reportRequestId = await VMService.DataService.VesselOnboardCrewService.GetCsvStringForCrewListFidelioExport(new CrewListFidelioExportRequest { VesselId = this._vesselId, RunDate = this.IsAllOnboard ? null : this.ReportFromDate, AllVessel = this.IsAllOnboard ? 1 : 0 }, token);
                }
                catch (OperationCanceledException)
                {
                    // On cancellation the method returns before CloseAfterSave, so the dialog
                    // stays open; finally still releases the busy count.
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Failure, "Crew List cannot be exported to fidelio. Please try again.");
                }
                else
                {
                    this.ExportDetailsToCsv(_reportRequestId);
                }

                // Reached after both the failure alert and the file export, so the dialog closes
                // in either case.
                CloseAfterSave();
            }
        }

        private void ExportDetailsToCsv(string result)
        {
            IDialogService dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
            string customFilePath = string.Empty;
            // The path check below relies on the callback having run by the time SaveFileDialog
            // returns; a cancelled dialog leaves the path empty.
            dialogService.SaveFileDialog(
                new FileDialogParameters(true)
                {
                    Filter = string.Format("{1} files (*.{0})|*.{0}|All files (*.*)|*.*", "txt", "Text"),
                    Title = "Open",
                    FileName = "CRWMASTER_FIDELIO" + DateTime.Now.ToString("yyyyMMdd")
                },
                (res, param) =>
                {
                    if (res.HasValue && res.Value)
                    {
                        customFilePath = param.FileName;
                    }
                });

            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // The service's string is written as it comes back; any file error is logged,
                    // and no success alert appears and no file is opened.
                    File.WriteAllText(customFilePath, result);
                }
                catch (Exception ex)
                {
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error(
                        "A problem occurred exporting the crew list data.",
                        ex.Message,
                        ex);
                    customFilePath = string.Empty;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            // A path remains only if the user chose one and the write succeeded; only then is the
            // success alert shown and the file opened.
            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Success, "Data exported successfully");
                Process.Start(customFilePath);
            }
        }

        #endregion

        #region Protected Functions.

        protected override void Refresh(object parameter)
        {
            // Only a Dictionary<string, object> is read; a VesselId or VesselName value that is
            // not a string throws InvalidCastException on the cast.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> vesselInformation = parameter as Dictionary<string, object>;

                if (vesselInformation.ContainsKey("VesselId"))
                {
                    _vesselId = (string)vesselInformation["VesselId"];
                }

                if (vesselInformation.ContainsKey("VesselName"))
                {
                    _vesselName = (string)vesselInformation["VesselName"];
                }
                // Reset on every refresh, so each opening starts in from-date mode.
                this.IsAllOnboard = false;
            }

            base.Refresh(parameter);
        }

        #endregion

        #region Cleanup

        public override bool CanClose()
        {
            // Closing is refused while the export call holds the busy count.
            return !IsBusy;
        }

        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public DateTime? ReportFromDate
        {
            get { return _reportFromDate; }
            set
            {
                _reportFromDate = value;
                RaisePropertyChanged(() => ReportFromDate);
            }
        }

        public bool IsAllOnboard
        {
            get { return _isAllOnboard; }
            set
            {
                _isAllOnboard = value;
                RaisePropertyChanged(() => IsAllOnboard);
            }
        }
    }
}
