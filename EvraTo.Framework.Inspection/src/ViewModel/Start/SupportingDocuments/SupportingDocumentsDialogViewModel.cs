/*
 * Dialog for choosing one supporting document from disk. Picking a file opens a file dialog whose
 * result is checked for extension and size before it is stored in FileName, which in turn fills
 * FileTitle with the bare file name. Save only checks that the chosen path exists, reports success
 * or error, and closes the dialog either way. A static helper applies the same extension and size
 * rules to a batch of paths and warns through the globally resolved dialog service.
 */
using System;
using System.IO;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SupportingDocuments
{
    [Obsolete("This class is not used anymore.")]
    public class SupportingDocumentsDialogViewModel : BaseDialogViewModel
    {
        private string _fileName;
        private string _fileTitle;
        private ProgressIndicator _progress;
        private MessageType? _status;

        #region Properties
        public string FileName
        {
            get { return _fileName; }
            set
            {      
                // Set returns true only when the value actually changes, so assigning the same
                // path again does not recompute the title.
                if (Set(() => FileName, ref _fileName, value))
                {
                    OnFileNameChanged();
                }
            }
        }
        public string FileTitle
        {
            get { return _fileTitle; }
            set
            {
                // Commands are re-queried only on a real change of title.
                if (Set(() => FileTitle, ref _fileTitle, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set { Set(() => ProgressIndicator, ref _progress, value); }
        }
        public MessageType? Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        #endregion

        #region Commands
        private RelayCommand _openFileCommand;
        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ??
                       (_openFileCommand =
                           new RelayCommand(OpenFile, CanOpenFile));
            }
        }

        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ??
                       (_viewFileCommand =
                           new RelayCommand(ViewFile));
            }
        }

        private void ViewFile()
        {
            VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add document. File does not exist.");
        }
        #endregion

        #region Constructors
        public SupportingDocumentsDialogViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            // Setting FileName here runs OnFileNameChanged, so FileTitle also starts as
            // "OrederItem".
            FileName = "OrederItem";
        }
        public SupportingDocumentsDialogViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                FileName = "OrederItem";
            }
        }
        #endregion

        #region Overrides
        protected override void Save()
        {
            // Only existence is checked here; the extension and size rules are applied when the
            // file is picked.
            if (File.Exists(FileName))
            {
                // The progress indicator is created and cleared again in the same call, around the
                // success alert.
                CreateProgess();
                Status = MessageType.Success;
                VMService.DialogService.AlertOnUI(MessageType.Success, "Document saved successfully.");
                CleanupProgess();              
            }
            else
            {
                Status = MessageType.Error;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add document. File does not exist.");
            }
            // Runs on both branches, so the dialog closes even after the error alert.
            Close();
        }

        #endregion
        #region Utility
        private bool CanOpenFile()
        {
            return true;
        }

        private void OpenFile()
        {
            VMService.DialogService.OpenFileDialog(GetDialogParameters(), ConfirmUpload);
        }

        private static FileDialogParameters GetDialogParameters()
        {
            // The constructor argument is passed straight through to FileDialogParameters; the
            // single-file choice comes from Multiselect.
            var dialogParameters = new FileDialogParameters(true)
            {
                Filter =
                    "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = false
            };

            // The filter has 13 description and pattern pairs, giving 26 pieces when split on '|',
            // so the index is 13: the position of the final combined "All Files" entry, given an
            // index that counts from 1 as in standard file dialogs.
            dialogParameters.FilterIndex = dialogParameters.Filter.Split('|').Length / 2;
            return dialogParameters;
        }


        /// <summary>
        /// Static, so it cannot use the instance VMService and resolves the dialog service through
        /// the service locator instead.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            var dialogParameters = GetDialogParameters();
            dialogParameters.FileNames = files;

            var result = true;
            string message = "";
            // Every file is checked, with no early exit, so a single warning lists all failures,
            // and one file can add both an extension message and a size message.
            foreach (var file in files)
            {
                dialogParameters.FileName = file;
                if (!dialogParameters.ValidateSelectedFileForExtension())
                {
                    message += $"File {file} is not a acceptable type!";
                    result = false;
                }
                // FileInfo.Length throws for a path that does not exist, so a missing file raises
                // an exception instead of adding a message.
                double imageSize = new FileInfo(file).Length;
                // Bytes are converted to megabytes; for example, 3,145,728 bytes gives 3.0, which
                // is over the 2 MB limit.
                imageSize = imageSize / 1024.0 / 1024.0;

                if (imageSize > 2)
                {
                    message += $"File {file} is greater than 2 MB!" + Environment.NewLine ;
                    result = false;
                }
                else if(imageSize <=0 )
                {
                    message += $"File {file} is a 0 byte file!" + Environment.NewLine;
                    result = false;
                }
            }
            if(!result)
            {
                // Trim removes the trailing newline left by the last size message.
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning,message.Trim());
            }
            return result;            
        }
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            // The dialog result is a nullable bool; a cancelled or dismissed dialog gives false or
            // null, and nothing changes.
            if (confirm == true)
            {
                if (parameters.ValidateSelectedFileForExtension() &&
                    parameters.ValidateSelectedFilesForExtension())
                {
                    // Uses the same megabyte conversion and 2 MB limit as CanUploadFiles, but
                    // reports each problem with a separate alert.
                    double imageSize = new FileInfo(parameters.FileName).Length;
                    imageSize = imageSize / 1024.0 / 1024.0;

                    if (imageSize > 2)
                    {
                        VMService.DialogService.Alert("Select file with size less than 2 MB");
                    }
                    else if (imageSize <= 0)
                    {
                        VMService.DialogService.Alert("Cannot upload 0 byte file.");
                    }
                    else
                    {
                        // Only a file that passes every check reaches FileName, which also updates
                        // FileTitle through the setter.
                        FileName = parameters.FileName;                    
                    }                    
                }
                else
                {
                    VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    // Setting an empty name leaves FileTitle as it was, because OnFileNameChanged
                    // skips blank names.
                    FileName = "";
                }
            }
        }

        private void OnFileNameChanged()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                // For example, "C:\docs\report.pdf" becomes "report".
                FileTitle = Path.GetFileNameWithoutExtension(FileName);                
            }
            // Runs even for a blank name, so the command state follows the cleared file.
            RaiseCommandChanges();
        }
        private void CreateProgess()
        {
            // Guarding on null keeps the ProgressComplete handler from being attached twice.
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }
        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                // The handler is detached before the reference is dropped so the indicator does
                // not keep this dialog reachable.
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }
        
        #endregion

        public override void Cleanup()
        {            
            if (Status != null) Status = null;
            CleanupProgess();
            base.Cleanup();
        }
    }
}
