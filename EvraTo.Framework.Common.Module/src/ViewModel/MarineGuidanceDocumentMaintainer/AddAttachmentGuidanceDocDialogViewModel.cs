/*
 * Lets the user pick one file, checks it against the allowed extensions and size limits from the
 * navigation parameter, and stages it as a document that can then be saved. Refresh hands a
 * MarineDocumentMaintainerNavigationParameter to ExtractNavigationParameters, which fills the
 * private fields that every later step reads. Browse opens the file dialog, SaveAttachment builds
 * the path, and CheckFileSize validates it before a DocumentDetailViewModel is created. Save is
 * enabled only once that document exists; it starts the save and closes the dialog, and Cleanup
 * releases the child view models and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.DocumentAPI;
using CommonServiceLocator;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.IO;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer
{
    public partial class AddAttachmentGuidanceDocDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only by ExtractNavigationParameters; until Refresh receives a matching parameter
        /// these stay null, so Browse is disabled.
        /// </summary>
        private string _fileFilters;
        private string _parentId;
        private string _dctId;
        private string _userName;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        #region properties

        private string _filePathUrl;
        public string FilePathUrl
        {
            get
            {
                return _filePathUrl;
            }
            set
            {
                Set(() => FilePathUrl, ref _filePathUrl, value);
            }
        }

        private DocumentDetailViewModel _document;
        public DocumentDetailViewModel Document
        {
            get
            {
                return _document;
            }
            set
            {
                Set(() => Document, ref _document, value);
            }
        }

        private MarineDocumentMaintainerResponseViewModel _documentCategoryHeader;
        public MarineDocumentMaintainerResponseViewModel DocumentCategoryHeader
        {
            get
            {
                return _documentCategoryHeader;
            }
            set
            {
                Set(() => DocumentCategoryHeader, ref _documentCategoryHeader, value);
            }
        }


        #endregion

        #region Relay Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access, which is why RaiseCommandChanges and Cleanup have to
                // allow for a null field.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _browseCommand;
        public RelayCommand BrowseCommand
        {
            get
            {
                return _browseCommand ?? (_browseCommand = new RelayCommand(AddDocument, CanBrowse));
            }
        }

        #endregion

        #region Dialog Properties and Setup

        /// <summary>
        /// Passes the dialog title, header and icon to the navigation base class.
        /// </summary>
        public AddAttachmentGuidanceDocDialogViewModel()
            : base("Add Attachment", "Add Attachment", new ResourceIcon("AlertGeometry"))
        {
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type is ignored, so the dialog keeps its earlier state.
            if (parameter != null && parameter is MarineDocumentMaintainerNavigationParameter)
            {
                ExtractNavigationParameters(parameter as MarineDocumentMaintainerNavigationParameter);
            }
        }

        private void ExtractNavigationParameters(MarineDocumentMaintainerNavigationParameter parameter)
        {
            _parentId = parameter.ParentId;
            _fileFilters = parameter.FileFilter;
            _dctId = parameter.DocumentCategoryTypeId;
            _userName = parameter.UserName;
            _cloudEntityExtensionDetails = parameter.CloudEntityExtensionDetails;
            if (parameter.DocumentCategoryHeader != null)
            {
                DocumentCategoryHeader = new MarineDocumentMaintainerResponseViewModel(parameter.DocumentCategoryHeader, NavigationContext);
            }
            // Browse depends on the extension list just stored, so its enabled state is refreshed
            // here.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_browseCommand != null)
            {
                _browseCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Bind Methods
        private bool CanBrowse()
        {
            // Browsing needs at least one extension entry, because CheckFileSize accepts only
            // files whose extension appears in this list.
            return _cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any();
        }

        private void AddDocument()
        {
            FileDialogParameters parameters = GetDialogParameters();
            VMService.DialogService.OpenFileDialog(parameters, (b, result) =>
            {
                // The dialog result arrives through the callback; a cancelled dialog or a blank
                // file name stages nothing.
                if (b == true && !string.IsNullOrWhiteSpace(result.FileName))
                {
                    SaveAttachment(result.FileName, parameters);
                }
            });
        }

        private FileDialogParameters GetDialogParameters()
        {
            FileDialogParameters parameters = new FileDialogParameters(true)
            {
                Filter = _fileFilters,
                Title = "Open",
                Multiselect = false
            };
            // Selects the filter at the count of description and pattern pairs, for example
            // "Word|*.docx|PDF|*.pdf" splits into 4 parts and gives 2.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;

            return parameters;
        }

        private void SaveAttachment(string fileName, FileDialogParameters parameters)
        {
            if (parameters != null)
            {
                var dir = Path.GetTempPath();
                // If the dialog returns a rooted path, Path.Combine returns that path unchanged
                // rather than placing it under the temp folder.
                FilePathUrl = Path.Combine(dir, fileName);
                if (!string.IsNullOrWhiteSpace(FilePathUrl) && CheckFileSize(FilePathUrl, parameters))
                {
                    // The attachment settings are fixed here; only the category type id, parent id
                    // and user name come from the navigation parameter.
                    Document = new DocumentDetailViewModel(NavigationContext, new AttachmentParameters
                    {
                        DocumentSubModule = SubModule.VesselInventoryMaintainer,
                        EtxId = "GLAS00000129",
                        Category = DocumentCategory.VesselInventoryDocument,
                        DctId = _dctId,
                        MaxUploadFileCount = 1,
                        IsFinalSave = false,
                        ShowSuccessMessage = false
                    }, FilePathUrl, _parentId, false) { CreatedBy = _userName, CreatedOn = DateTime.UtcNow };
                    // Marks the new document and this dialog as dirty, then refreshes commands so
                    // CanSave sees the new Document and Save becomes enabled.
                    Document.SetDocumentFileType();
                    Document.SetStartMarkDirty();
                    AddIsDirty();
                    RaiseCommandChanges();
                }
                else
                {
                    // A rejected file clears both values, so CanSave returns false for any earlier
                    // selection.
                    FilePathUrl = null;
                    Document = null;
                }
            }
        }
        /// <summary>
        /// Returns true only when the file is not in use, passes the dialog extension check,
        /// matches an extension detail, and is larger than zero bytes but within the limit; each
        /// failure adds a line to one error alert.
        /// </summary>
        private bool CheckFileSize(string filePath, FileDialogParameters parameters)
        {
            // Busy is raised for the whole check and removed just before returning, along every
            // path.
            AddIsBusy();
            bool isAcceptableFile = false;
            string errorMessage = "";
            // An empty result means the file is not in use; any text is treated as the error to
            // show.
            string v = parameters.IsFileinUse();
            if (string.IsNullOrWhiteSpace(v))
            {
                if (!parameters.ValidateSelectedFileForExtension())
                {
                    v = v + String.Format("Sorry! File {0} is not an acceptable type.", filePath) + Environment.NewLine;
                    errorMessage += v;
                    isAcceptableFile = false;
                }
                else if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails
                    .Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(filePath).Extension.ToLower()))
                {

                    double attachmentMaxSize = VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                    // Length is converted from bytes to megabytes, for example 3,145,728 bytes
                    // gives 3.0.
                    double fileLength = new FileInfo(filePath).Length / (1024.0 * 1024.0);
                    //Get file extension if exist change defalut attchment max size
                    var cloudEntityExtension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null &&
                                              x.DetExtension.ToLower() == new FileInfo(filePath).Extension.ToLower());
                    // Because the Any check above already matched, this lookup finds an entry, and
                    // its byte limit replaces the default; a limit of 5,242,880 bytes becomes 5
                    // MB.
                    if (cloudEntityExtension != null)
                    {
                        attachmentMaxSize = cloudEntityExtension.CteMaxUploadSize / (1024.0 * 1024.0);
                    }
                    // The file is accepted when its size equals the limit; only a larger file is
                    // rejected.
                    if (fileLength > attachmentMaxSize)
                    {
                        errorMessage += String.Format("File '{0}' is greater than {1} MB!", filePath, attachmentMaxSize) + Environment.NewLine;
                        isAcceptableFile = false;
                    }
                    else if (fileLength <= 0)
                    {
                        errorMessage += String.Format("File '{0}' is a 0 byte file!", filePath) + Environment.NewLine;
                        isAcceptableFile = false;
                    }
                    else
                        isAcceptableFile = true;
                }
            }
            else
            {
                errorMessage += v;
                isAcceptableFile = false;
            }
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                // Trim drops the trailing newline left after the last message line.
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, errorMessage.Trim());
            }
            RemoveIsBusy();
            return isAcceptableFile;
        }

        private bool CanSave()
        {
            return Document != null;
        }

        private void Save()
        {
            if (Document != null)
            {
                // The returned value is kept only in a local, and the dialog closes straight after
                // the call without waiting on it.
                var attachmentSaveTask = Document.Save();
                CloseAfterSave();
            }
        }
        #endregion

        /// <summary>
        /// Each child view model is cleaned up before its reference is dropped; nulling the
        /// commands means the getters would build new ones if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_document != null)
            {
                _document.Cleanup();
                _document = null;
            }
            if (_documentCategoryHeader != null)
            {
                _documentCategoryHeader.Cleanup();
                _documentCategoryHeader = null;
            }
            if (_cloudEntityExtensionDetails != null)
                _cloudEntityExtensionDetails = null;
            _saveCommand = null;
            _browseCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the properties above, the setter raises the change notification even when the
        /// value is unchanged.
        /// </summary>
        public string DctId
        {
            get { return _dctId; }
            set
            {
                _dctId = value;
                RaisePropertyChanged(() => DctId);
            }
        }
    }
}
