/*
 * Handles the document and export side of the voucher data-entry tab: it resets change tracking on
 * the entry lines, deletes cloud documents attached to removed lines, opens the voucher document
 * view, and exports the lines to an xlsx file. The two cleanup methods share
 * DataEntry.DeletedList, so RemoveDocumentsOfDeletedLines must run before
 * RemoveDeletedAndChangedTrack empties that list, or no documents are found to delete. The export
 * builds a workbook in memory, passes it to the document service for download and opens the saved
 * file.
 */
using CommonServiceLocator;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.View.Shell;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Resource.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared;
using System.Diagnostics;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Marks the collection as unchanged by clearing dirty flags on every line, on each line's
        /// debit and credit account and on their auxiliaries, and by emptying the deleted list.
        /// </summary>
        private void RemoveDeletedAndChangedTrack()
        {
            if (DataEntry != null && DataEntry.Any())
            {
                // DeletedList may be null, so it is only cleared when present.
                if (DataEntry.DeletedList != null)
                    DataEntry.DeletedList.Clear();

                foreach (var match in DataEntry)
                {
                    match.ClearIsDirty();
                    if (match.DebitAccount != null)
                    {
                        match.DebitAccount.ClearIsDirty();
                        if (match.DebitAccount.Auxiliary != null)
                            match.DebitAccount.Auxiliary.ClearIsDirty();
                    }
                    if (match.CreditAccount != null)
                    {
                        match.CreditAccount.ClearIsDirty();
                        if (match.CreditAccount.Auxiliary != null)
                            match.CreditAccount.Auxiliary.ClearIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Gathers GLT ids of deleted lines that carry documents, looks up their cloud documents
        /// for the voucher's accounting company, and deletes each document found.
        /// </summary>
        private async Task RemoveDocumentsOfDeletedLines()
        {
            if (DataEntry != null && DataEntry.DeletedList != null && DataEntry.DeletedList.Any())
            {
                List<string> GltIds = new List<string>();
                foreach (GeneralLedgerVoucherDetail deletedItem in DataEntry.DeletedList)
                {
                    // Each line adds at most one id: the debit account's if it has a document,
                    // otherwise the credit account's; a line with documents on both sides adds
                    // only the debit id.
                    if (deletedItem.DebitAccount != null && deletedItem.DebitAccount.IsDocumentAttached)
                        GltIds.Add(deletedItem.DebitAccount.GLTId);
                    else if (deletedItem.CreditAccount != null && deletedItem.CreditAccount.IsDocumentAttached)
                        GltIds.Add(deletedItem.CreditAccount.GLTId);
                }

                if (GltIds != null && GltIds.Any())
                {
                    List<CloudDocumentSearchResponse> result = await LedgerDocumentCollectionViewModel.GetCloudDocumentList(GltIds, _voucher.AccountingCompanyId);
                    if (result != null)
                    {
                        foreach (CloudDocumentSearchResponse item in result)
                        {
                            // Each deletion gets its own token from CreateCurrentCancelationToken.
                            CancellationToken cancelToken = CreateCurrentCancelationToken();
                            bool response = await this.VMService.DataService.SolmeLixDocumentServiceAPI
                                .DeleteDocument(item.CloudDocumentIdentifier, cancelToken);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The pending document collection is created once and then reused, so documents added on
        /// earlier calls stay in the list handed to the header document view.
        /// </summary>
        private void AddVoucherDocument()
        {
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();
            }
            // Started without awaiting, so the view opens while CloudEntityExtensionDetails may
            // still hold its previous value.
            _ = (GetAllowedExtension(this.CreateCurrentCancelationToken()));
            VMService.ModuleNavigationService.Ledger.AddVoucherHeaderDocumentView(this.NavigationContext, _newVoucherDocList, AccountingCompanyType.Customer);
        }

        /// <summary>
        /// Documents can be added only when at least one entry line exists.
        /// </summary>
        private bool CanAddVoucherDocument()
        {
            return DataEntry != null && DataEntry.Any();
        }

        /// <summary>
        /// The busy counter is raised and always lowered in finally. Cancellation is swallowed and
        /// leaves CloudEntityExtensionDetails unchanged; other exceptions end up in the returned
        /// task, which AddVoucherDocument discards.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                this.CloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI
                    .GetAllowedExtension("GLAS00000031", null,
                        token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private bool CanExportDataEntry()
        {
            // Export is disabled while the collection is busy.
            return DataEntry != null && !DataEntry.IsBusy;
        }

        /// <summary>
        /// Runs as a command handler; when the export was started from a dialog, the dialog is
        /// closed after the export finishes, even if it failed.
        /// </summary>
        private async void ExportDataEntryList()
        {
            await ExportDataEntryListAsync(DataEntry);

            if(_IsExportFromDialog)
            {
                if(NavigationContext != null)
                    NavigationContext.Close();
            }
        }

        private async Task ExportDataEntryListAsync(EntityGeneralLedgerAddEditCollectionViewModel DataEntry)
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            string voucher = string.Empty;
            // With _isExport set, the new voucher number is used; otherwise the parameter's
            // number, or an empty string when there is no parameter.
            if (_isExport)
            {
                voucher = _newVoucherNo;
            }
            else
            {
                if (Parameter != null)
                    voucher = Parameter.VoucherNumber;
            }

            // The name carries the voucher number and the local short date plus hour, minute and
            // second, e.g. "Voucher_V100_01-02-2024 9-5-7"; a '/' or '\' in the date becomes '-'.
            string fileName = $@"Voucher_{voucher}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(DataEntry);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream after writing so the download reads the workbook from its start.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Appends the provider's first supported extension, giving a name such as
            // "Voucher_V100_01-02-2024 9-5-7.xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path = null;
            this.AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService
                    .ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // Any failure only raises an alert; path stays null, so neither the success
                // message nor the file opening follows.
                VMService.DialogService.Alert("Data export failed.");
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Message, "Data exported successfully.");
                // Opens the saved file through the shell with its default application.
                Process.Start(path);
            }
        }

    }
}
