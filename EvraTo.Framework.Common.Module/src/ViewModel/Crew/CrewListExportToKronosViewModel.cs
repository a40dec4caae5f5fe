/*
 * Exports a vessel's crew list for a date range to a text file the user picks.
 * ExportCrewListDataToKronosAsync checks the vessel fields and asks the crewing data service for
 * the export lines for VesselId between FromDate and ToDate. It passes any lines it gets to
 * EportDetailsToCSV. That method asks for a path through a save-file dialog, writes the lines
 * there, reports success and opens the file. VesselId and VesselName must be set before the export
 * runs, while FromDate and ToDate may be null.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VSFW = EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class CrewListExportToKronosViewModel : BaseViewModel
    {
        private string _vesselId;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;

        /// <summary>
        /// Gets or sets the vessel whose crew list is exported.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Only checked as a precondition for the export; the name is not sent in the request.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Gets or sets the start of the period exported.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// Gets or sets the end of the period exported; like FromDate, a null value is sent to the
        /// service as it stands.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        #region Private Functions.

        public async Task ExportCrewListDataToKronosAsync()
        {
            // Both the vessel id and the vessel name are needed; if either is missing the call
            // returns silently.
            if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(VesselName))
            {
                // The busy count covers only the service call and is released in the finally block
                // before the save dialog opens.
                this.AddIsBusy();
                List<string> result = null;

                try
                {
                    // Only the vessel fields are checked above, so null dates reach the service
                    // unchanged.
                    result = await VMService.DataService.CrewingDataserviceAPI.GetCrewListDetailsForExportToKronos(new EvraTo.DataServices.Shared.Contracts.Crew.CrewListRequest { VesselId = VesselId, FromDate = FromDate, ToDate = ToDate }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A cancelled request leaves result null, which also shows the no-data warning.
                if (result != null && result.Any())
                {
                    this.EportDetailsToCSV(result);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Warning, "Sorry! No data to export.");
                }
            }
        }
        private void EportDetailsToCSV(List<string> result)
        {
            IDialogService dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
            string customFilePath = string.Empty;
            // The suggested file name is CRWMASTER followed by today's date as eight digits. The
            // callback sets customFilePath, and the check below reads it straight after this call,
            // so it relies on the callback having run by then.
            dialogService.SaveFileDialog(
                new FileDialogParameters(true)
                {
                    Filter = string.Format("{1} files (*.{0})|*.{0}|All files (*.*)|*.*", "txt", "Text"),
                    Title = "Open",
                    FileName = "CRWMASTER" + DateTime.Now.ToString("yyyyMMdd")
                },
                (res, param) =>
                {
                    // A cancelled or dismissed dialog leaves the path empty, so nothing is written
                    // and no alert appears.
                    if (res.HasValue && res.Value)
                    {
                        customFilePath = param.FileName;
                    }
                });

            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // The lines are joined with a bare newline, not CRLF. For example, ["a","b"]
                    // is written as "a\nb" with no trailing newline.
                    File.WriteAllText(customFilePath, string.Join("\n", result));
                }
                catch (Exception ex)
                {
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error(
                        "A problem occurred exporting the crew list data.",
                        ex.Message,
                        ex);
                    // On a write failure the error is only logged, with no alert to the user, and
                    // the success message and file opening are skipped.
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            // Reaching this point with a path means the file was written successfully.
            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Success, "Data exported successfully");
                // Opens the written file with whatever program the shell has registered for its
                // extension.
                Process.Start(customFilePath);
            }
        }
        #endregion
    }
}
