/*
 * Shows the audit log of a single seafarer recovery line in a grid, and supports clearing the grid
 * filters and exporting the grid to an xlsx file. Refresh reads the line's id and three display
 * values from a parameter dictionary, builds the dialog title from them and starts loading the
 * logs without awaiting. Export uses that title both as the sheet header and as the start of the
 * file name. Cleanup releases the log collection and both commands.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Helper.Data;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;

	public class SeafarerRecoveryAuditLogsDialogViewModel : BaseNavigationViewModel
	{
        /// <summary>
        /// Kept across Refresh calls, so a later Refresh without this key reloads the logs for the
        /// previous id.
        /// </summary>
        private string _seafarerRecoveryId;
        private SpecialisedObservableCollection<SeafarerRecoveriesAuditLogsResponse> _seafarerRecoveryLogs;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<VGridView> _exportCommand;

        public SpecialisedObservableCollection<SeafarerRecoveriesAuditLogsResponse> SeafarerRecoveryLogs
        {
            get => _seafarerRecoveryLogs;
            set => Set(() => SeafarerRecoveryLogs, ref _seafarerRecoveryLogs, value);
        }

        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));

		public SeafarerRecoveryAuditLogsDialogViewModel() 
			: base("Seafarer Recovery Logs", "Seafarer Recovery Logs")
        {
            
        }

        protected override void Refresh(object parameter)
        {
            string crewPcn = null;
            string recoveryCompany = null;
            string account = null;

            if (parameter != null && parameter is System.Collections.Generic.Dictionary<string, Object>) //In case a dictionary has been passed
            {
                var paramDict = parameter as System.Collections.Generic.Dictionary<string, Object>;
                {
                    if (paramDict.ContainsKey("SeafarerRecoveryId") && paramDict["SeafarerRecoveryId"] != null)
                    {
                        _seafarerRecoveryId = paramDict["SeafarerRecoveryId"].ToString();
                    }
                    if (paramDict.ContainsKey("CrewPCN") && paramDict["CrewPCN"] != null)
                    {
                        crewPcn = paramDict["CrewPCN"].ToString();
                    }
                    if (paramDict.ContainsKey("RecoveryCompany") && paramDict["RecoveryCompany"] != null)
                    {
                        recoveryCompany = paramDict["RecoveryCompany"].ToString();
                    }
                    if (paramDict.ContainsKey("Account") && paramDict["Account"] != null)
                    {
                        account = paramDict["Account"].ToString();
                    }
                }
            }

            // Example: CrewPCN "123", no company and Account "A1" give "Seafarer Recovery Logs -
            // (123 -  - A1)". A blank value leaves an empty slot and keeps the separators.
            Title = "Seafarer Recovery Logs - (" + (!string.IsNullOrWhiteSpace(crewPcn) ? crewPcn : "") + " - " + (!string.IsNullOrWhiteSpace(recoveryCompany) ? recoveryCompany : "") + " - " + (!string.IsNullOrWhiteSpace(account) ? account : "") + ")";

            // The load is not awaited, so Refresh returns at once and the grid fills when the call
            // completes.
            var task = GetAuditLogs();
        }

        private async Task GetAuditLogs()
        {
            // Without an id nothing is loaded, and any earlier logs stay in the grid.
            if (!string.IsNullOrWhiteSpace(_seafarerRecoveryId))
            {
                List<SeafarerRecoveriesAuditLogsResponse> auditLogs = null;
             
                AddIsBusy();
                var cancellationToken = CreateCurrentCancelationToken();
                try
                {
                    // A cancelled call leaves auditLogs null, so the current collection is kept.
                    auditLogs = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryAuditLogsByFcrId(_seafarerRecoveryId, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // An empty result replaces the previous collection, so the grid is cleared.
                if (auditLogs != null)
                {
                    SeafarerRecoveryLogs = new SpecialisedObservableCollection<SeafarerRecoveriesAuditLogsResponse>(auditLogs);
                }
            }
        }

        private void ClearFilters(VGridView dataGrid)
		{
			if (dataGrid != null && dataGrid.FilterDescriptors != null)
			{
				// Notifications are suspended while each column's filters are cleared and resumed
				// afterwards, so the grid is not refiltered once per column.
				dataGrid.FilterDescriptors.SuspendNotifications();

				foreach (var item in dataGrid.Columns)
				{
					item.ClearFilters();
				}

				dataGrid.FilterDescriptors.ResumeNotifications();
			}
		}

		private async void Export(VGridView gridView)
		{
			// Export is skipped while the log collection is missing or still busy.
			if (SeafarerRecoveryLogs != null && !SeafarerRecoveryLogs.IsBusy)
			{
				await ExportAsync(gridView);
			}
		}

		private async Task ExportAsync(VGridView gridView)
		{
			// The name is the title, then the short date with slashes and backslashes turned into
			// dashes, then the hour, minute and second without padding. For example, 9:05:07
			// appends "957". The title's own characters are not changed.
			string fileName = string.Format("{0}_{1}{2}{3}{4}", Title, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
			var header = Title;

			Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

			// The workbook is written to memory and the stream is rewound to the start, so the
			// download service reads it from its first byte.
			Stream stream = new MemoryStream();
			var workbook = ExportGridHelper.CreateWorkbook(gridView, header, false, false);
			formatProvider.Export(workbook, stream);
			stream.Seek(0, SeekOrigin.Begin);

			ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
			response.ByteStream = stream;
			// The extension is the first one the xlsx provider reports.
			response.Identifier = fileName + formatProvider.SupportedExtensions.First();

			AddIsBusy();

			string path = null;
			try
			{
				path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest()
				{
					HideDownloadedDocumentOnUI = false
				});
			}
			catch (OperationCanceledException) { }
			finally { RemoveIsBusy(); }

			// A cancelled download or an empty path shows nothing. Otherwise the saved file is
			// opened with Process.Start.
			if (!String.IsNullOrWhiteSpace(path))
			{
				VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
				Process.Start(path);
			}
		}

		/// <summary>
		/// Cleans up the collection before dropping it, then clears the lazily created commands.
		/// </summary>
		public override void Cleanup()
        {
			if (SeafarerRecoveryLogs != null)
			{
				SeafarerRecoveryLogs.Cleanup();
				SeafarerRecoveryLogs = null;
			}

			_clearFilterCommand = null;
			_exportCommand = null;

			base.Cleanup();
        }
    }
}
