/*
 * Lists a company's certificate documents and lets the user add, edit, delete and view them.
 * Refresh loads the certificates for the company id given at construction, along with the allowed
 * upload extensions. Those extensions become the filter for the add dialog and are handed on to
 * the editor. New files arrive through the open-file dialog or by drag and drop, and both paths go
 * through AddAttachments, which keeps only files that CommonDocumentViewModel.CanUploadFiles
 * accepts. A selection change fetches the thumbnail and re-evaluates each command, while
 * IsReadOnly and a non-blank company id gate the commands that change data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CommonDocumentCollectionViewModel : BaseEntityCollection<CommonDocumentViewModel>, IDropTarget
    {
        /// <summary>
        /// The company id may be blank; CanAdd then stays false, so no documents can be added for
        /// it.
        /// </summary>
        public CommonDocumentCollectionViewModel(INavigationContext navigationContext, string companyId)
            : base(navigationContext)
        {
            _companyId = companyId;
        }

        /// <summary>
        /// This is the dialog filter built by GetAllowedFileExtensions. It stays null until a fetch
        /// returns at least one extension, and while it is null ExecuteAdd falls back to its
        /// built-in filter.
        /// </summary>
        private string fileFilters;
        /// <summary>
        /// Holds the last extension list fetched, which ExecuteEdit passes to the editor dialog; a
        /// cancelled fetch leaves the previous value in place.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private string _companyId;
        private RelayCommand _viewCommand;

        /// <summary>
        /// Created on first use; OnSelectedItemChanged raises its CanExecuteChanged only once it
        /// exists.
        /// </summary>
        public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(ViewDocument, CanViewDocument));
        private bool CanViewDocument() => SelectedItem != null && SelectedItem.CanView;

        private void ViewDocument()
        {
            // The selection may have changed since CanExecute was last evaluated, so it is checked
            // again before the download.
            if (CanViewDocument())
            {
                SelectedItem.ViewFileDownload();
            }
        }

        static FileDialogParameters GetDialogParameters()
        {
            var dialogParameters = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };
            // The filter has 13 name/pattern pairs, so Split gives 26 parts and FilterIndex
            // becomes 13, the position of the last pair, All Files, counting pairs from one.
            dialogParameters.FilterIndex = dialogParameters.Filter.Split('|').Length / 2;
            return dialogParameters;
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Drag data that is not a file is ignored.
            var files = data.OfType<FileDragData>().ToList();
            var result = files.Any();

            if (result)
            {
                // The drop is accepted only when CanUploadFiles keeps at least one of the file
                // names; a null result counts as none.
                var allowedFiles = CommonDocumentViewModel.CanUploadFiles(files.Select(x => x.FileName).ToArray());
                result = result && allowedFiles != null && allowedFiles.Any();
            }

            return result;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            var files = data.OfType<FileDragData>().ToList();
            // Non-file items are dropped, and AddAttachments filters the file names again the same
            // way CanDrop did.
            AddAttachments(files.Select(x => x.FileName));
        }

        /// <summary>
        /// Adds a new document for each file that may be uploaded (see CommonDocumentViewModel.
        /// CanUploadFiles, which reports the rejected ones) and selects the last one added.
        /// </summary>
        private void AddAttachments(IEnumerable<string> fileNames)
        {
            var allowedFiles = CommonDocumentViewModel.CanUploadFiles(fileNames.ToArray());
            if (allowedFiles == null || !allowedFiles.Any())
            {
                return;
            }

            foreach (var file in allowedFiles)
            {
                // Each new document gets the company id and this list's Refresh, so the document
                // can reload the list itself.
                var document = new CommonDocumentViewModel(NavigationContext, file, _companyId, Refresh);
                Add(document);
                SelectedItem = document;
            }
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Each entry is bound to an existing command, so its enabled state follows CanEdit,
            // CanDelete and CanViewDocument.
            return new List<MenuItem>
            {
                new MenuItem{Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry"),EllipseSize = 15},
                new MenuItem{Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"),EllipseSize = 16},
                new MenuItem{Label = "View", Command = ViewCommand, Icon = new ResourceIcon("ViewGeometry")}

            };
        }

        protected override async Task Refresh(CancellationToken token)
        {
            List<CompanyCertificateDocumentDetail> companyCertificates = null;
            // Cancellation of either call is swallowed. If the certificate fetch is cancelled, the
            // extension fetch is skipped and nothing is added; if only the extension fetch is
            // cancelled, the certificates are still added.
            try
            {
                companyCertificates = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyCertificateList(this._companyId, token);

                await GetAllowedFileExtensions(token);
            }
            catch (OperationCanceledException)
            {
            }
            // Certificates are appended with AddRange; this method itself does not clear the
            // existing items.
            if (companyCertificates != null && companyCertificates.Any())
            {
               this.AddRange(companyCertificates.Select(isx=>new CommonDocumentViewModel(NavigationContext, isx, Refresh)));
            }
        }
        protected override bool CanAdd()
        {
            // A non-blank company id is required because new documents are created for that
            // company.
            return !string.IsNullOrWhiteSpace(_companyId) && !IsReadOnly;
        }

        protected override void ExecuteAdd()
        {
            if (CanAdd())
            {
                string fileFilter = null;
                // If no extensions have been loaded, or none were returned, the fixed list of file
                // types is used.
                if (string.IsNullOrWhiteSpace(fileFilters))
                {
                    fileFilter=
                        "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png";
                }
                else
                {
                    // For example, with fileFilters set to PDF|*.pdf|Word|*.docx this gives All
                    // Files|*.*|PDF|*.pdf|Word|*.docx, so All Files is listed first.
                    fileFilter = $"All Files|*.*|{fileFilters}";
                }
                var fileDialogParameters = new FileDialogParameters(true)
                {
                    Filter = fileFilter,
                    Title = "Open",
                    Multiselect = true
                };
                VMService.DialogService.OpenFileDialog(fileDialogParameters, async (result, dialogParameters) =>
                {
                    // Any result other than true, such as a cancelled dialog, adds nothing, and
                    // neither does a confirmed dialog with no file names.
                    if (result == true && dialogParameters.FileNames != null && dialogParameters.FileNames.Any())
                    {
                        AddAttachments(dialogParameters.FileNames.ToList());
                    }
                });
            }
        }

        private async Task GetAllowedFileExtensions(CancellationToken token)
        {
            try
            {
                // The extension list is requested by this fixed id and the CompanyVettingDocuments
                // name; cancellation leaves the previous list in place.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("VGRP00000036", "CompanyVettingDocuments", token);
            }
            catch (OperationCanceledException)
            {

            }

            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                // The filter is reset so each fetch rebuilds it from scratch instead of appending
                // to the last one.
                fileFilters = null;
                foreach (var item in _cloudEntityExtensionDetails)
                {
                    // For entries (PDF, .pdf) and (Word, .docx) this loop builds
                    // PDF|*.pdf|Word|*.docx|, and the Trim below drops the trailing pipe.
                    fileFilters = fileFilters + item.DetName + "|*" + item.DetExtension + "|";
                }
                fileFilters = fileFilters.Trim('|');
            }
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null && !IsReadOnly;
        }

        /// <summary>
        /// Opens the document editor for the document (a document not yet saved opens there with its
        /// file); a save there reloads this list.
        /// </summary>
        protected override void ExecuteEdit(CommonDocumentViewModel item)
        {
            // The key names must match those read by
            // CommonDocumentNavigationViewModel.RefreshAsync and
            // CommonDocumentDataViewModel.Initialise: CceId, Files, CompanyId,
            // CloudEntityExtensionDetail and Action.
            VMService.DialogService.ShowInContext("Common", "CommonDocumentsAddView", new Dictionary<string, object>
            {
                { "CceId", item.CceId },
                { "Files", new List<string> { item.FileName } },
                { "CompanyId", _companyId },
                { "CloudEntityExtensionDetail", _cloudEntityExtensionDetails },
                { "Action", new Action(Refresh) }
            }, NavigationContext);
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null && !IsReadOnly;
        }

        protected override Task ExecuteDelete(CommonDocumentViewModel item)
        {
            // The document's own Delete does the work, and its task is returned to the caller.
            return SelectedItem.Delete();
        }

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // A document's thumbnail is fetched only when it becomes selected, not when the
                // list loads.
                SelectedItem.FetchFileThumbnail();
            }

            if (this.AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (this.EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (this.DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            // The field is checked rather than the property, so a command nobody has bound yet is
            // not created just to raise the event.
            if (_viewCommand != null)
            {
                ViewCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        private bool _isReadOnly;

        /// <summary>
        /// This flag blocks add, edit and delete through CanAdd, CanEdit and CanDelete; Set raises
        /// the change notification only when the value differs.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }
    }
}
