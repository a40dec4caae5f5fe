/*
 * Lets the user pick a logo image, preview it, give it a name and upload it through the finance
 * API. Refresh stores an optional callback from the navigation parameter. The upload command
 * checks the chosen file, shows it as a preview, marks the dialog dirty and keeps its path. The
 * save command is enabled only while the navigation context is dirty. Save validates the name,
 * reads the kept file into bytes and sends them with a cancellation token. It then alerts the
 * user, closes on success and runs the callback. Removing the logo clears both the preview and the
 * kept path after the user confirms.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.UploadLogo
{
    public class UploadLogoDialogViewModel : BaseNavigationViewModel
    {
        #region Fields.

        private string _logoName;
        private ImageSource _companyLogo;
        private string _logoFilePath;
        private AddInvLogoRequest _addInvLogoRequest;
        private Action _refreshOnChange; // Method to be called to refresh searched data grid after saving.
        private RelayCommand _saveCommand;
        private RelayCommand _uploadLogoCommand;
        private RelayCommand _removeLogoCommand;

        #endregion

        #region Properties.

        public string LogoName
        {
            get => _logoName;
            set
            {
                // After the value is stored, Save's can-execute state is re-evaluated and
                // validation runs, so a missing-name error shows as soon as the name is cleared.
                Set(() => LogoName, ref _logoName, value);
                RaiseCommandChanges();
                Validate();
            }
        }

        public ImageSource CompanyLogo
        {
            get => _companyLogo;
            set
            {
                Set(ref _companyLogo, value);
            }
        }

        #endregion

        #region Commands.

        /// <summary>
        /// Each command is built lazily on first access; Cleanup nulls these fields, so a later
        /// access builds a new instance.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand UploadLogoCommand => _uploadLogoCommand ?? (_uploadLogoCommand = new RelayCommand(IconUpload, CanUpload));

        public RelayCommand RemoveLogoCommand => _removeLogoCommand ?? (_removeLogoCommand = new RelayCommand(RemoveCompanyLogo, CanRemoveLogo));

        #endregion

        #region Constructors.

        public UploadLogoDialogViewModel() : base("Upload Logo", "Upload Logo", new ResourceIcon("PlusGeometry"))
        {
            // In design mode no validation rules are registered, so Validate has nothing to check.
            if (IsInDesignMode)
                return;

            AddValidationRules();
        }


        #endregion

        #region Basics.

        /// <summary>
        /// Only a dictionary parameter holding the "RefreshOnChange" key replaces the callback, and
        /// its value must cast to Action or the cast throws; any other parameter leaves the earlier
        /// callback in place.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> items)
            {
                if (items.ContainsKey("RefreshOnChange"))
                {
                    _refreshOnChange = (Action)items["RefreshOnChange"];
                }
            }
            base.Refresh(parameter);
        }

        private bool CanSave()
        {
            // Dirty state is set by AddIsDirty when IconUpload accepts a file, so Save stays
            // disabled until a file has passed every check there.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            if (Validate())
            {
                // With no file kept (null after removal) or a file that no longer exists,
                // File.Exists is false and Save returns without calling the API or alerting.
                if (File.Exists(_logoFilePath))
                {
                    // The current cancellation token is released and a fresh one is created for
                    // this API call.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // The whole file is copied into memory and sent as a byte array; IconUpload
                    // only keeps files of 1 to 51200 bytes.
                    FileStream fs = new FileStream(_logoFilePath, FileMode.Open, FileAccess.Read);
                    MemoryStream ms = new MemoryStream();
                    fs.CopyTo(ms);
                    fs.Dispose();

                    _addInvLogoRequest = new AddInvLogoRequest()
                    {
                        DocumentStream = ms.ToArray(),
                        InvLogoName = LogoName,
                        RefetchAfterSave = true
                    };

                    // The response stays null if the call is cancelled, so a cancelled call falls
                    // through to the error alert below.
                    AddInvLogoResponse data = null;
                    AddIsBusy();
                    try
                    {
                        data = await VMService.DataService.SSFinanceAPI.AddInvLogo(_addInvLogoRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        // The busy indicator is removed in finally, so it is cleared whether the
                        // call returns, is cancelled or throws.
                        RemoveIsBusy();
                    }
                    if (data != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Logo uploaded successfully.");
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid file selected.");
                    }

                    // After saving, trigger method to refresh the searching datagrid.
                    if (_refreshOnChange != null)
                    {
                        // The callback runs after either alert, so the caller refreshes on both
                        // success and failure.
                        _refreshOnChange();
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Only the save command needs refreshing here, because the upload and remove commands can
        /// always execute.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void IconUpload()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = "Select a picture.";
            openFileDialog.Filter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|" +
                                  "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|" +
                                  "Portable Network Graphic (*.png)|*.png";
            // ShowDialog returns a nullable bool, so comparing with true skips both Cancel and a
            // null result.
            if (openFileDialog.ShowDialog() == true)
            {
                if (openFileDialog.FileName != null)
                {
                    // The extension is matched with a case-sensitive Equals after prefixing "*",
                    // so only all-lower or all-upper forms pass; for "logo.Png", "*.Png" matches
                    // nothing and the file is rejected. The list also takes .bmp, which the filter
                    // above does not offer.
                    string[] graphicsTypes = { "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp", "*.JPG", "*.JPEG", "*.PNG", "*.GIF", "*.BMP" };
                    string fileExtension = Path.GetExtension(openFileDialog.FileName);

                    if (graphicsTypes.Any(s => s.Equals("*" + fileExtension)))
                    {
                        long fileSize = new FileInfo(openFileDialog.FileName).Length;

                        // Checks run in order: too large, empty, then name length including the
                        // extension; "company_logo_final_version.png" has 30 characters and
                        // passes, while one more character fails.
                        if (fileSize > 51200) //51200 bytes =  50 KBs
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum logo size allowed is 50 KB.");
                        }
                        else if (fileSize == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Logo file size has to be greater than zero byte.");
                        }
                        else if (Path.GetFileName(openFileDialog.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum logo file name length (with file extension) allowed is 30.");
                        }
                        else
                        {
                            // The dirty mark is set before decoding, so it stays even when the
                            // decode below fails.
                            AddIsDirty();

                            try
                            {
                                // BitmapImage decodes the file from its URI; a format it cannot
                                // read throws NotSupportedException, which alerts and returns
                                // before the path is kept.
                                CompanyLogo = new System.Windows.Media.Imaging.BitmapImage(new Uri(openFileDialog.FileName));
                            }
                            catch (NotSupportedException ex)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, $"File cannot be opened. {ex.Message}.");
                                return;
                            }

                            // The path is kept only once the file has passed every check and
                            // decoded, so Save uploads it.
                            _logoFilePath = openFileDialog.FileName;
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid file selected.");
                    }
                }
            }

            // This runs on every path except a decode failure, so Save's enabled state follows the
            // new dirty state.
            RaiseCommandChanges();
        }

        private bool CanUpload()
        {
            return true;
        }

        private bool CanRemoveLogo()
        {
            return true;
        }

        private void RemoveCompanyLogo()
        {
            // The Closed callback receives the dialog result, and only an exact true clears the
            // preview and the kept path; afterwards Save finds no file and does nothing.
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (Equals(value, true))
                    {
                        CompanyLogo = null;
                        _logoFilePath = null;
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        #endregion

        #region Validations.

        // Adding data validation methods.
        private void AddValidationRules()
        {
            // The rule returns an error message for a null or empty name and null when valid; Save
            // checks the result of Validate before doing anything.
            AddPropertyValidation(() => LogoName, () =>
            {
                if (string.IsNullOrEmpty(LogoName))
                {
                    return "Logo name is missing.";
                }

                return null;
            });
        }

        #endregion

        /// <summary>
        /// Nulling the command fields makes the getters build new commands on next use; the preview
        /// and callback are dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _uploadLogoCommand = null;
            _saveCommand = null;
            _uploadLogoCommand = null;
            _removeLogoCommand = null;
            CompanyLogo = null;
            _refreshOnChange = null;

            base.Cleanup();
        }
    }
}
