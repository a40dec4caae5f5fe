/*
 * Drives the detail pane for one vessel sales invoice template. It loads the template type and
 * footer type lists, loads the selected template's details and then its logo, lets the user pick
 * or remove a logo, and saves the details and the logo through two separate services. Refresh
 * loads the drop-downs and then GetTemplateDetail, which reads the template id from Parameter.
 * Dirty state lives both on TemplateDetail and on this view model, and either one enables saving.
 * The logo flags and _vtdId carry state from the upload and remove actions into Save, which picks
 * its call order from them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Model.Finance;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate
{
    public class VesselSalesInvoiceTemplateStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Full path of the picked logo file; SaveTemplateLogo reads the bytes again from this path
        /// at save time, so the file must still exist then.
        /// </summary>
        private string _logoFilePath;
        ProgressIndicator _progress;
        /// <summary>
        /// Set once a valid file is decoded into TemplateLogo; cleared when the logo upload call
        /// returns or when local edits are discarded.
        /// </summary>
        private bool _isLogoUploaded;
        /// <summary>
        /// Id returned by the last successful SaveDetails; Save uses it for the logo when the
        /// loaded template had no id, and reloads only when it is set.
        /// </summary>
        private string _vtdId;
        /// <summary>
        /// Marks a pending removal that SaveTemplateLogo sends as a request with no logo bytes;
        /// RemoveCompanyLogo sets it only when a saved template id is known.
        /// </summary>
        private bool _isLogoRemoved;
        private bool _isIssuedBehalfOfVesselCompany;

        /// <summary>
        /// Looked up again from the module's security key on each read; no change notification is
        /// raised for it.
        /// </summary>
        public bool IsSaveVisible => VMService.ModuleService.GetSecurityKey("SalesInvoicing", "F3423935-873B-457C-947A-E56980D6DB1A").Permission;

        public bool IsIssuedBehalfOfVesselCompany
        {
            get => _isIssuedBehalfOfVesselCompany;
            set => Set(() => IsIssuedBehalfOfVesselCompany, ref _isIssuedBehalfOfVesselCompany, value);
        }

        private List<VesselSalesInvoiceTemplateTypeViewModel> _templateTypeList;
        public List<VesselSalesInvoiceTemplateTypeViewModel> TemplateTypeList
        {
            get => _templateTypeList;
            set => Set(() => TemplateTypeList, ref _templateTypeList, value);
        }

        private VesselSalesInvoiceTemplateTypeViewModel _selectedTemplateType;
        public VesselSalesInvoiceTemplateTypeViewModel SelectedTemplateType
        {
            get => _selectedTemplateType;
            set
            {
                // Set returns true only when the value changed, so picking the same type again
                // reloads nothing.
                if (Set(() => SelectedTemplateType, ref _selectedTemplateType, value))
                {
                    if (Parameter != null)
                    {
                        if (SelectedTemplateType is not null)
                        {
                            // The flag follows the chosen type: it is true only when the type's id
                            // equals the key of the on-behalf-of-vessel-company enum value.
                            IsIssuedBehalfOfVesselCompany = SelectedTemplateType.InvoiceTemplateID == EnumsHelper.GetKeyValue(VesselInvoiceTemplateType.IssuedOnBehalfOfVesselCompany);
                        }

                        // The returned task is not awaited, so the reload and any unsaved-changes
                        // prompt carry on after the setter returns.
                        GetTemplateDetail();
                    }
                }
            }
        }

        private bool _isHeaderDescriptionChecked;
        public bool IsHeaderDescriptionChecked
        {
            get => _isHeaderDescriptionChecked;
            set => Set(() => IsHeaderDescriptionChecked, ref _isHeaderDescriptionChecked, value);
        }

        private bool _isInitialChecked;
        public bool IsInitialChecked
        {
            get => _isInitialChecked;
            set => Set(() => IsInitialChecked, ref _isInitialChecked, value);
        }

        private string _imagePath;
        public string ImagePath
        {
            get => _imagePath;
            set => Set(() => ImagePath, ref _imagePath, value);
        }

        private List<VesselSalesInvoiceFooterTypeViewModel> _footerTypeList;
        public List<VesselSalesInvoiceFooterTypeViewModel> FooterTypeList
        {
            get => _footerTypeList;
            set => Set(() => FooterTypeList, ref _footerTypeList, value);
        }

        #region Model 
        private InvoiceTemplateDetailsViewModel _templateDetail;
        public InvoiceTemplateDetailsViewModel TemplateDetail
        {
            get => _templateDetail;
            set => Set(() => TemplateDetail, ref _templateDetail, value);
        }

        private ImageSource _templateLogo;
        public ImageSource TemplateLogo
        {
            get => _templateLogo;
            set => Set(() => TemplateLogo, ref _templateLogo, value);
        }

        #endregion

        public RelayCommand SaveCommand
        {
            get
            {
                // Commands are created lazily on first read; RaiseCommandChanges refreshes the
                // save command only once it exists, and CanSaveDetails decides whether it is
                // enabled.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSaveDetails));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        public RelayCommand UploadLogoCommand
        {
            get
            {
                return _uploadLogoCommand ?? (_uploadLogoCommand = new RelayCommand(IconUpload, CanUpload));
            }
        }

        public RelayCommand RemoveLogoCommand
        {
            get
            {
                return _removeLogoCommand ?? (_removeLogoCommand = new RelayCommand(RemoveCompanyLogo, CanRemoveLogo));
            }
        }

        private ShipSureDocumentDownloadDetailResponse _getVesselSalesTemplateLogo;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _uploadLogoCommand;
        private RelayCommand _removeLogoCommand;

        /// <summary>
        /// Designer constructor: it uses a design-time navigation context and, only in design mode,
        /// an empty type list so bindings have something to show.
        /// </summary>
        public VesselSalesInvoiceTemplateStartItemViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                TemplateTypeList = new List<VesselSalesInvoiceTemplateTypeViewModel>();
            }
        }

        public VesselSalesInvoiceTemplateStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Only a SalesInvoiceTemplateDataViewModel parameter reloads the drop-downs; every
        /// parameter is still passed to the base, and a template reload follows.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            if (parameter is SalesInvoiceTemplateDataViewModel)
            {
                // Dropping the old detail first keeps stale values off screen while the lists
                // load.
                TemplateDetail = null;
                await GetDropDownServiceData();
                // The first type is chosen only when nothing is selected yet; an existing
                // selection is left as it is.
                if (TemplateTypeList != null && SelectedTemplateType == null)
                {
                    SelectedTemplateType = TemplateTypeList.FirstOrDefault();
                }

                RaiseCommandChanges();
            }

            base.Refresh(parameter);
            await GetTemplateDetail();

        }
        /// <summary>
        /// Loads the detail and then the logo with one token under a single busy marker, and an
        /// empty id skips both. The order matters because GetTemplateLogo reads
        /// TemplateDetail.VtdId, which the first call sets.
        /// </summary>
        private async Task GetTemplateServiceData(string invoiceTemplateID)
        {
            if (!string.IsNullOrEmpty(invoiceTemplateID))
            {
                CancellationToken token = this.CreateCurrentCancelationToken();

                try
                {
                    AddIsBusy();
                    
                    await GetTemplateDetailByIds(invoiceTemplateID, token);

                    await GetTemplateLogo(token);

                }
                catch (OperationCanceledException) // ignored
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Nothing is fetched without a detail and id; a null response keeps the current
        /// TemplateLogo, and empty bytes produce a null image.
        /// </summary>
        private async Task GetTemplateLogo(CancellationToken token)
        {
            if (TemplateDetail is not null && TemplateDetail.VtdId != null)
            {
                try
                {
                    _getVesselSalesTemplateLogo = await VMService.DataService.SolmeLixDocumentServiceAPI.GetVesselSalesInvoiceTemplateLogo(TemplateDetail.VtdId, token);

                    if (_getVesselSalesTemplateLogo is not null)
                    {
                        TemplateLogo = ByteArrayToImageSource(_getVesselSalesTemplateLogo.DocumentBytes);
                    }
                }
                catch (OperationCanceledException) // ignored
                {
                }
            }
        }

        /// <summary>
        /// Reloads the template named by Parameter. With unsaved changes it asks first and reloads
        /// only on yes, while a no leaves the current detail and dirty state untouched. Both paths
        /// clear the local logo state through ClearDirtyNavigationContext before loading.
        /// </summary>
        private async Task GetTemplateDetail()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService
                    .Confirm(
                        "Are you sure you want to cancel the current operation?",
                        async obj =>
                        {
                            if (obj.HasValue && obj.Value)
                            {
                                ClearDirtyNavigationContext();
                                var companySearch = Parameter as SalesInvoiceTemplateDataViewModel;
                                if (companySearch is not null)
                                {
                                    await GetTemplateServiceData(companySearch.VTD_ID);
                                }
                                RaiseCommandChanges();
                            }
                        });
            }
            else
            {
                ClearDirtyNavigationContext();
                var companySearch = Parameter as SalesInvoiceTemplateDataViewModel;
                if (companySearch is not null)
                {
                    await GetTemplateServiceData(companySearch.VTD_ID);
                }
                RaiseCommandChanges();
            }

        }

        /// <summary>
        /// For a non-empty id, TemplateDetail is never null afterwards. A missing or cancelled
        /// result gives a detail wrapping an empty InvoiceTemplateDetails.
        /// </summary>
        private async Task GetTemplateDetailByIds(string InvoiceTemplateID, CancellationToken token)
        {
            if (!string.IsNullOrEmpty(InvoiceTemplateID))
            {
                InvoiceTemplateDetails templateDetailMain = null;
                try
                {
                    templateDetailMain = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesTemplateDetail(InvoiceTemplateID, token);
                }
                catch (OperationCanceledException) // ignored
                {
                }
                finally
                {
                }

                if (templateDetailMain is not null)
                {
                    TemplateDetail = new InvoiceTemplateDetailsViewModel(templateDetailMain, NavigationContext);
                    // The start mark is set only on a detail that came from the service.
                    TemplateDetail.SetStartMarkDirty();
                }
                else
                {
                    TemplateDetail = new InvoiceTemplateDetailsViewModel(new InvoiceTemplateDetails(), NavigationContext);
                }

                // Each new detail is subscribed so that edits re-evaluate the save command;
                // CleanupDirtyDetailsBeforeRefresh unsubscribes it before the detail is discarded.
                TemplateDetail.PropertyChanged += TemplateDetailPropertyChanged;
            }
        }

        private void TemplateDetailPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Releases any earlier token before creating one that both list loads share; the loads run
        /// in parallel under one busy marker.
        /// </summary>
        private async Task GetDropDownServiceData()
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            try
            {
                AddIsBusy();

                await Task.WhenAll(
                      GetTemplateType(token),
                      GetFooterType(token)
                    );
            }
            catch (OperationCanceledException) // ignored
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetFooterType(CancellationToken token)
        {
            List<VesselSalesInvoiceFooterType> invoiceFooterTypes = null;
            try
            {
                invoiceFooterTypes = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceFooterType(token);
            }
            catch (OperationCanceledException) // ignored
            {
            }
            finally
            {
            }

            // A null or empty result leaves the existing FooterTypeList unchanged.
            if (invoiceFooterTypes != null && invoiceFooterTypes.Any())
            {
                FooterTypeList = invoiceFooterTypes.Select(x => new VesselSalesInvoiceFooterTypeViewModel(x, NavigationContext)).ToList();
            }
        }

        private async Task GetTemplateType(CancellationToken token)
        {
            List<VesselSalesInvoiceTemplateType> invoiceTemplateTypes = null;
            try
            {
                invoiceTemplateTypes = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceTemplateType(token);
            }
            catch (OperationCanceledException) // ignored
            {
            }
            finally
            {
            }

            // As with the footer types, a null or empty result keeps the previous list.
            if (invoiceTemplateTypes != null && invoiceTemplateTypes.Any())
            {
                TemplateTypeList = invoiceTemplateTypes.Select(x => new VesselSalesInvoiceTemplateTypeViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Checks run in order: extension first, then size, then name length. Only a file that
        /// passes all three is read and becomes the pending logo that marks the view dirty.
        /// </summary>
        private void IconUpload()
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = "Select a picture.",
                Filter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|" +
                         "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|" +
                         "Portable Network Graphic (*.png)|*.png",
            };

            if (openFileDialog.ShowDialog() == true)
            {
                if (openFileDialog.FileName != null)
                {
                    string[] imageExtensions = new string[] {
                    "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp"
                    };

                    string fileExtension = Path.GetExtension(openFileDialog.FileName);

                    // The extension is lower-cased and prefixed with an asterisk to match the
                    // list. For example, LOGO.PNG gives ".png" and then "*.png", which matches,
                    // while a file with no extension gives "*" and is rejected.
                    if (imageExtensions.Any(s => s.Equals("*" + Convert.ToString(fileExtension).ToLower())))
                    {
                        long imageFileSize = new System.IO.FileInfo(openFileDialog.FileName).Length;

                        // The limit is 51200 bytes, which is 50 × 1024. A 51,201-byte file is
                        // refused, and a 51,200-byte file passes this check.
                        if (imageFileSize > 51200)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum logo size allowed is 50 KB.");
                        }
                        else if (imageFileSize == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Logo file size has to be greater than zero byte.");
                        }
                        else if (Path.GetFileName(openFileDialog.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum logo file name length (with file extension) allowed is 30.");
                        }
                        else
                        {
                            // The name here is at most 30 characters including the extension:
                            // "company-logo-large-version.png" is exactly 30 and passes. ImagePath
                            // keeps only the name for display, and _logoFilePath keeps the full
                            // path for the upload.
                            ImagePath = openFileDialog.SafeFileName;
                            try
                            {
                                byte[] imageBytes = File.ReadAllBytes(openFileDialog.FileName);

                                TemplateLogo = ByteArrayToImageSource(imageBytes);
                                _logoFilePath = openFileDialog.FileName;
                                _isLogoUploaded = true;
                                // Marking this view model dirty is what enables Save, since a new
                                // logo does not change TemplateDetail.
                                AddIsDirty();
                            }
                            catch (NotSupportedException exception)
                            {
                                // An image the decoder cannot read clears the preview and returns
                                // before the command refresh; flags from an earlier pick are left
                                // as they were.
                                TemplateLogo = null;
                                VMService.DialogService.AlertOnUI(MessageType.Warning, $"File cannot be opened. {exception.Message}.");
                                return;
                            }
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid file selected.");
                    }

                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Decodes the bytes into a frozen bitmap, or returns null for null or empty input.
        /// </summary>
        public static ImageSource ByteArrayToImageSource(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0) return null;

            var image = new BitmapImage();

            using (var stream = new MemoryStream(imageData))
            {
                image.BeginInit();
                // OnLoad makes EndInit read the whole stream at once, so disposing the
                // MemoryStream at the end of the using block does not break the image.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze(); // Important for cross-thread or long-lived WPF scenarios

            }

            return image;
        }

        private bool CanUpload()
        {
            return true;
        }

        /// <summary>
        /// Asks for confirmation; on yes it clears the preview and the pending upload, then sets
        /// the removal flag and dirty state.
        /// </summary>
        private void RemoveCompanyLogo()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Anything other than a true result, including null, counts as no and changes
                    // nothing.
                    if (Equals(value, true))
                    {
                        TemplateLogo = null;
                        _logoFilePath = null;
                        _isLogoUploaded = false;
                        // A removal is sent to the server only when a saved id is known, from this
                        // session or the loaded template; otherwise only the local state is cleared.
                        if (_vtdId != null || !string.IsNullOrEmpty(TemplateDetail?.VtdId))
                        {
                            _isLogoRemoved = true;
                        }

                        // Unless a removal is pending, this flips the dirty state rather than always
                        // setting it, so removing a freshly uploaded logo can return the view to clean.
                        if (IsDirty && !_isLogoRemoved)
                        {
                            RemoveIsDirty();
                        }
                        else
                        {
                            AddIsDirty();
                        }

                        RaiseCommandChanges();
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        private bool CanRemoveLogo()
        {
            return CanUpload();
        }

        /// <summary>
        /// Only the save command needs refreshing; the upload and remove commands are always
        /// enabled.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Picks one of three save orders from the logo flags. With an upload and an existing id,
        /// details and logo are saved in parallel. With an upload and no id, details go first so
        /// that SaveDetails can store the new id in _vtdId for the logo. Without an upload, the
        /// details are saved and any pending removal is sent with _vtdId.
        /// </summary>
        private async void Save()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                AddIsBusy();

                if (_isLogoUploaded && !String.IsNullOrEmpty(TemplateDetail.VtdId))
                {
                    // SaveDetails runs up to its first await before TemplateDetail.VtdId is read
                    // for the second argument, so the logo uses the id that SaveDetails has just
                    // taken from Parameter.
                    await Task.WhenAll(
                        SaveDetails(token),
                        SaveTemplateLogo(token, TemplateDetail.VtdId)
                        );
                }
                else if (_isLogoUploaded && String.IsNullOrEmpty(TemplateDetail.VtdId))
                {
                    await SaveDetails(token);
                    await SaveTemplateLogo(token, _vtdId);
                }
                else
                {
                    await SaveDetails(token);
                    if (_isLogoRemoved)
                    {
                        await SaveTemplateLogo(token, _vtdId);
                    }
                }

            }
            catch (OperationCanceledException) // ignored
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reloads only after a save that produced an id. The detail and logo are discarded
            // first so the reload starts clean, and the reload is not awaited.
            if (!string.IsNullOrEmpty(_vtdId))
            {
                CleanupDirtyDetailsBeforeRefresh();
                GetTemplateDetail();
            }
        }

        /// <summary>
        /// The id sent is always taken from Parameter, replacing whatever the detail held. A
        /// cancelled call or an empty result reports failure and leaves _vtdId as it was.
        /// </summary>
        private async Task SaveDetails(CancellationToken token)
        {
            TemplateDetail.VtdId = Parameter is SalesInvoiceTemplateDataViewModel ? (Parameter as SalesInvoiceTemplateDataViewModel)?.VTD_ID : null;

            UpdateResponse<string> result = null;

            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.SaveVesselSalesInvoiceTemplate(TemplateDetail.Entity, token);
            }
            catch (OperationCanceledException) // ignored
            {
            }
            finally
            {
            }

            if (result != null && !string.IsNullOrEmpty(result.Result))
            {
                _vtdId = result.Result;
                VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel sales invoice template saved successfully.");

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to save template.");
            }
        }

        private async Task SaveTemplateLogo(CancellationToken token, string vtdId)
        {
            // A request is built only for an existing picked file or a pending removal; a removal
            // sends null logo bytes even when a file was also picked.
            if (File.Exists(_logoFilePath) || _isLogoRemoved)
            {
                byte[] logoBytes = null;

                if (!_isLogoRemoved && File.Exists(_logoFilePath))
                {
                    logoBytes = File.ReadAllBytes(_logoFilePath);
                }

                VesselSalesInvoiceTemplateRequest request = new VesselSalesInvoiceTemplateRequest()
                {
                    vtdId = vtdId,
                    userId = await GetLoggedInUser(token),
                    vtlLogo = logoBytes,
                };

                try
                {
                    UploadDocumentResponse result = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadVesselSalesInvoiceTemplateLogo(request, token);
                    // The flags are cleared only when the upload call returns, so after a failure
                    // they stay set and the next Save sends the logo again.
                    _isLogoUploaded = false;
                    _isLogoRemoved = false;
                }
                catch (OperationCanceledException) // ignored
                {
                }
                catch (Exception)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to upload logo.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid file selected.");
            }
        }

        /// <summary>
        /// Returns the current user's id only when that user has a non-blank display name.
        /// Otherwise, or when cancelled, it returns null and the request goes out without a user
        /// id.
        /// </summary>
        private async Task<string> GetLoggedInUser(CancellationToken token)
        {
            User reportedBy = null;

            AddIsBusy();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (reportedBy is not null && !String.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                return reportedBy.UserId;
            }

            return null;
        }

        private bool CanSaveDetails()
        {
            // Save is enabled by either the detail's own dirty flag or this view model's flag,
            // which logo changes set.
            return (TemplateDetail is not null && TemplateDetail.IsDirty) || IsDirty;
        }

        /// <summary>
        /// When the navigation context is dirty, edits are discarded only after confirmation; then
        /// Refresh runs again with the same parameter to reload everything.
        /// </summary>
        private void Cancel()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService
                    .Confirm(
                        "Are you sure you want to cancel the current operation?",
                        obj =>
                        {
                            if (obj.HasValue && obj.Value)
                            {
                                ClearDirtyNavigationContext();
                                Refresh(Parameter);
                            }
                        });
            }
            else
            {
                ClearDirtyNavigationContext();
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Drops the pending upload and all dirty marks; the removal flag is not reset here.
        /// </summary>
        private void ClearDirtyNavigationContext()
        {
            _isLogoUploaded = false;
            _logoFilePath = null;
            
            ClearIsDirty();
            CleanupDirtyDetailsBeforeRefresh();
        }

        /// <summary>
        /// Creates the indicator only once and subscribes to its completion, which releases it
        /// through CleanupProgess.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        /// <summary>
        /// The detail is unsubscribed before its cleanup so it can no longer refresh commands. The
        /// field is cleared directly, so no TemplateDetail change is raised, while TemplateLogo
        /// goes through its setter.
        /// </summary>
        private void CleanupDirtyDetailsBeforeRefresh()
        {
            RemoveIsDirty();
            CleanupProgess();

            if (_templateDetail != null)
            {
                TemplateDetail.PropertyChanged -= TemplateDetailPropertyChanged;

                TemplateDetail.ClearIsDirty();

                _templateDetail.Cleanup();
                _templateDetail = null;
            }

            if (TemplateLogo != null)
            {
                // The navigation context's dirty state is cleared only when a logo was present.
                NavigationContext.ClearIsDirty();

                TemplateLogo = null;
            }
        }
        /// <summary>
        /// Releases the detail and logo first, then the lists, the selection and the commands,
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanupDirtyDetailsBeforeRefresh();

            if (_templateTypeList != null)
            {
                _templateTypeList.Clear();
                _templateTypeList = null;
            }

            if (_selectedTemplateType != null)
            {
                _selectedTemplateType.Cleanup();
                _selectedTemplateType = null;
            }

            if (_footerTypeList != null)
            {
                _footerTypeList.Clear();
                _footerTypeList = null;
            }

            _uploadLogoCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _removeLogoCommand = null;

            base.Cleanup();
        }
    }
}
