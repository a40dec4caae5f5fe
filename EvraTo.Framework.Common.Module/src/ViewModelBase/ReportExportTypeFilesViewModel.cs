/*
 * Wraps a report export-type file entity for binding and lets the user pick a .rpt file and upload
 * it to the server. The four string properties forward to the entity, mark the wrapper dirty only
 * on a real change, and raise change notification on every set while an entity exists. Picking a
 * file runs through these steps: command, then file dialog, then an optional overwrite
 * confirmation, then the upload. The chosen path is carried in _sourceFile, and ReportId names the
 * target report. Busy state is held for the length of the upload, and the outcome is shown through
 * alerts.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportExportTypeFilesViewModel : BaseEntityWrapper<ReportExportTypeFiles>, IDragData
    {
        public ReportExportTypeFilesViewModel(ReportExportTypeFiles entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Full local path of the chosen file. It is assigned just before UploadFile runs, because
        /// UploadFile takes its path from here.
        /// </summary>
        private string _sourceFile;
        /// <summary>
        /// A public field rather than a property, so assigning it raises no change notification.
        /// Its value at upload time picks the report that receives the file.
        /// </summary>
        public string ReportId;
        public string Identifier
        {
            get { return Entity == null ? null : Entity.Identifier; }
            set
            {
                if (Entity != null)
                {
                    // The Equals check keeps an unchanged value from marking the wrapper dirty.
                    // For example, setting "A" over "A" still raises PropertyChanged but adds no
                    // dirty state.
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        public string ExportTypeIdentifier
        {
            get { return Entity == null ? null : Entity.ExportTypeIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExportTypeIdentifier, value))
                    {
                        Entity.ExportTypeIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExportTypeIdentifier);
                }
            }
        }
        public string ExportType
        {
            get { return Entity == null ? null : Entity.ExportType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExportType, value))
                    {
                        Entity.ExportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExportType);
                }
            }
        }
        public string FileName
        {
            get { return Entity == null ? null : Entity.FileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        private RelayCommand _selectReportFileNameCommand;
        public RelayCommand SelectReportFileNameCommand
        {
            get
            {
                // The command is created on first access and then cached, so every binding gets
                // the same instance.
                return _selectReportFileNameCommand ?? (_selectReportFileNameCommand = new RelayCommand(SelectReportFileName));
            }
        }

        private void SelectReportFileName()
        {
            // Passing null leaves InitialDirectory unset, so the dialog opens at its default
            // location.
            OpenFilePath(null);
        }

        private void OpenFilePath(string filePath)
        {
            var parameter = new FileDialogParameters(true)
            {
                Filter = "Report Files (*.rpt)|*.rpt",
                Title = "Open",
                Multiselect = false
            };

            // Whitespace-only paths are ignored in the same way as null.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                parameter.InitialDirectory = filePath;
            }

            // ConfirmUpload is called back with the dialog result and the parameters, which carry
            // the chosen file name.
            VMService.DialogService.OpenFileDialog(parameter, ConfirmUpload);
        }

        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            // Only an explicit true continues. Both false and null end the flow without changing
            // anything.
            if (confirm == true)
            {
                var content = new DialogParameters()
                {
                    Content = $"Are you sure you want to upload selected file?\r\nIt will overwrite existing file on server.This action cannot be undone.",
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    IconContent = "ExclamationGeometry",
                    Header = "Confirmation",

                    Closed = value =>
                    {
                        // The closed callback receives an untyped value, and only a value equal to
                        // true (the Yes button) starts the upload.
                        if (Equals(value, true))
                        {
                            if (confirm == true)
                            {
                                // FileName keeps just the file name, so "C:\r\a.rpt" becomes
                                // "a.rpt". _sourceFile keeps the full path that the upload needs.
                                FileName = Path.GetFileName(parameters.FileName);
                                _sourceFile = parameters.FileName;
                                UploadFile();
                            }
                        }
                    },
                };

                // Confirmation is asked only when a file name is already recorded, meaning a
                // server file would be overwritten. With no name, the upload starts at once.
                if (!string.IsNullOrWhiteSpace(FileName))
                {
                    VMService.DialogService.Confirm(content);
                }
                else if (confirm == true)
                {
                    FileName = Path.GetFileName(parameters.FileName);
                    _sourceFile = parameters.FileName;
                    UploadFile();
                }
            }
        }

        private void UploadFile()
        {
            // The task is not awaited, so this returns right away while the upload runs. Errors
            // are handled inside UploadReportAsync.
            var upload = UploadReportAsync(_sourceFile, ReportId);
        }

        private async Task UploadReportAsync(string filePath,string reportId)
        {
            try
            {
                // Paired with RemoveIsBusy in finally, so the busy state is released on success,
                // failure and cancellation alike.
                AddIsBusy();
                var result = await VMService.DataService.DocumentService.UploadReportFile(reportId, filePath, new ProgressIndicator(), CreateCurrentCancelationToken());
                // A null result and a result without IsPrimaryReportUploaded get the same warning.
                // The server's error text is logged only when one is present.
                if (result == null || (result != null && !result.IsPrimaryReportUploaded))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to upload file. Please try again.");
                    if (result != null && !string.IsNullOrWhiteSpace(result.PrimaryReportError))
                    {
                        VMService.LoggerService.ErrorWithoutAlert(result.PrimaryReportError, null);
                    }
                }
                // Success is checked separately and gets its own information alert.
                if (result != null && result.IsPrimaryReportUploaded)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "File uploaded successfully.");

                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Cancellation is caught by the earlier handler and stays silent. Any other
                // exception shows the same warning as a failed result and logs the full exception.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to upload file. Please try again.");
                VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
            }
            finally
            {
                RemoveIsBusy();
            }
        }
    }
}
