/*
 * Loads the spare parts, components or locations of one vessel for a chosen QR code type, shows
 * summary counts and a vessel header, and then renders, saves and uploads a QR image for each
 * loaded item. RefreshAsync reads the vessel and the type from a parameter dictionary and runs the
 * stats, header and item loads at the same time, each one counted in the busy indicator. The print
 * command is enabled only once the collection for the current type holds items. Printing renders
 * each pending item through a QR control held in a static field, which an attached property fills.
 * It saves the image as a JPEG and uploads the images in batches of up to 100. That static field
 * is shared by every instance and must be attached before a save, and Cleanup clears it along with
 * the collections.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.QRCode
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Media.Imaging;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.BaseContracts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Marine.PMSInventory;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

    /// <summary>
    /// The generate QR code view model.
    /// </summary>
    public class GenerateQRCodeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the parent identifier.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Holds the QR code functionality type.
        /// </summary>
        private QrCodeType _qrCodeFunctionalityType;

        /// <summary>
        /// Holds the vessel identifier.
        /// </summary>
        private string _vesselId;

        #region QRCode
        /// <summary>
        /// The QR code property.
        /// </summary>
        public static readonly DependencyProperty QRCodeProperty = DependencyProperty.RegisterAttached("QRCode", typeof(RadBarcodeQR), typeof(GenerateQRCodeViewModel), new FrameworkPropertyMetadata(OnQRCodeChanged));

        /// <summary>
        /// Sets the QR code.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetQRCode(DependencyObject element, RadBarcodeQR value)
        {
            // Setting the attached property raises OnQRCodeChanged with this element as its first
            // argument, not with the value being set.
            element.SetValue(QRCodeProperty, value);
        }

        /// <summary>
        /// Gets the QR code.
        /// </summary>
        /// <param name="element">The element.</param>
        public static RadBarcodeQR GetQRCode(DependencyObject element)
        {
            // Returns null when the property was never set on the element, because casting a null
            // value yields null.
            return (RadBarcodeQR)element.GetValue(QRCodeProperty);
        }

        /// <summary>
        /// Called when the QR code changes.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public static void OnQRCodeChanged(DependencyObject selectedItem, DependencyPropertyChangedEventArgs args)
        {
            // The element carrying the attached property is kept, not the new value, and the field
            // ends up null unless that element is itself a RadBarcodeQR. The field is static, so
            // the last attachment from any instance wins, and SaveQrCode does nothing while the
            // field is null.
            qRCode = selectedItem as RadBarcodeQR;
        }

        /// <summary>
        /// Holds the QR code.
        /// </summary>
        private static RadBarcodeQR qRCode = null;
        #endregion

        #region Barcode
        /// <summary>
        /// The barcode property.
        /// </summary>
        public static readonly DependencyProperty BarcodeProperty = DependencyProperty.RegisterAttached("Barcode", typeof(RadBarcodeQR), typeof(GenerateQRCodeViewModel), new FrameworkPropertyMetadata(OnBarcodeChanged));

        /// <summary>
        /// Sets the barcode.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetBarcode(DependencyObject element, RadBarcode128 value)
        {
            // Stores the value under BarcodeProperty on the element, which raises OnBarcodeChanged
            // for that element.
            element.SetValue(BarcodeProperty, value);
        }

        /// <summary>
        /// Gets the barcode.
        /// </summary>
        /// <param name="element">The element.</param>
        public static RadBarcode128 GetBarcode(DependencyObject element)
        {
            // Casts whatever is stored under BarcodeProperty, and returns null when nothing was
            // set.
            return (RadBarcode128)element.GetValue(BarcodeProperty);
        }

        /// <summary>
        /// Called when the barcode changes.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public static void OnBarcodeChanged(DependencyObject selectedItem, DependencyPropertyChangedEventArgs args)
        {
            // Keeps the element carrying the property, as OnQRCodeChanged does, and the field
            // becomes null when that element is not a RadBarcode128.
            barcode = selectedItem as RadBarcode128;
        }

        /// <summary>
        /// Holds the barcode.
        /// </summary>
        private static RadBarcode128 barcode = null;
        #endregion

        #region QrCodeFunctionalityType

        /// <summary>
        /// QrCodeFunctionalityType Property.
        /// </summary>
        public QrCodeType QrCodeFunctionalityType
        {
            get
            {
                return this._qrCodeFunctionalityType;
            }

            set
            {
                // MvvmLight's Set assigns the value and raises PropertyChanged only when it
                // differs. The type decides which collection GetDetails fills, which collection
                // CanPrintBulkbrcode checks and which save routine SaveQrCode runs.
                Set(() => this.QrCodeFunctionalityType, ref this._qrCodeFunctionalityType, value);
            }
        }

        #endregion

        #region BarcodeText

        /// <summary>
        /// Holds the barcode text.
        /// </summary>
        private string _barcodeText;

        /// <summary>
        /// Gets or sets the barcode text.
        /// </summary>
        /// <value>
        /// The barcode text.
        /// </value>
        public string BarcodeText
        {
            get
            {
                return this._barcodeText;
            }

            set
            {
                // Each save pass overwrites this with the text of the item about to be rendered,
                // just before the QR control is laid out and exported.
                Set(() => this.BarcodeText, ref this._barcodeText, value);
            }
        }
        #endregion

        #region IsBarcode

        /// <summary>
        /// Holds the is barcode.
        /// </summary>
        private bool _isBarcode;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is barcode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is barcode; otherwise, <c>false</c>.
        /// </value>
        public bool IsBarcode
        {
            get
            {
                return this._isBarcode;
            }

            set
            {
                // RefreshAsync sets this to true only for spare items, whose code text is a single
                // short string rather than a multi-line label.
                Set(() => this.IsBarcode, ref this._isBarcode, value);
            }
        }
        #endregion

        #region QrCodeStats

        /// <summary>
        /// Holds the QR code stats.
        /// </summary>
        private QRCodeStatResponseViewModel _qrCodeStats;

        /// <summary>
        /// Gets or sets the QR code stats.
        /// </summary>
        /// <value>
        /// The QR code stats.
        /// </value>
        public QRCodeStatResponseViewModel QrCodeStats
        {
            get
            {
                return this._qrCodeStats;
            }

            set
            {
                // GetQrCodeStats replaces this on every refresh. The save routines then change its
                // pending and generated counts in place after each successful batch.
                Set(() => this.QrCodeStats, ref this._qrCodeStats, value);
            }
        }
        #endregion

        #region VesselHeaderDetail
        /// <summary>
        /// Holds the vessel header detail.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }

            set
            {
                // GetVesselHeaderDetail creates this once, and later refreshes reuse it with a new
                // vessel id.
                Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        #endregion

        #region SparesItems

        /// <summary>
        /// Holds the spares items.
        /// </summary>
        private SpecialisedObservableCollection<QRCodeResponseViewModel<FindSpareResponseViewModel>> _sparesItems;

        #endregion

        #region ComponentItems

        /// <summary>
        /// Holds the components.
        /// </summary>
        private SpecialisedObservableCollection<QRCodeResponseViewModel<ComponentSearchResponseViewModel>> _components;

        #endregion

        #region LocationGroupTree

        /// <summary>
        /// Holds the locations.
        /// </summary>
        private SpecialisedObservableCollection<QRCodeResponseViewModel<LocationGroupTreeViewModel>> _locations;

        #endregion

        #region Commands

        /// <summary>
        /// Holds the print bulk barcode command.
        /// </summary>
        private RelayCommand _printBulkBarcodeCommand;

        /// <summary>
        /// Gets the print bulk barcode command.
        /// </summary>
        /// <value>
        /// The print bulk barcode command.
        /// </value>
        public RelayCommand PrintBulkBarcodeCommand
        {
            get
            {
                // The command is created on first access and cached until Cleanup nulls it, after
                // which the next access builds a new one.
                return this._printBulkBarcodeCommand ??
                       (this._printBulkBarcodeCommand = new RelayCommand(this.PrintBulkBarcode, this.CanPrintBulkbrcode));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateQRCodeViewModel" /> class.
        /// </summary>
        public GenerateQRCodeViewModel() : base("Generate Barcode", "Generate Barcode")
        {
            // In design mode, fixed sample values let a designer show a location label with stats,
            // and no data service is called.
            if (this.IsInDesignMode)
            {
                this.QrCodeFunctionalityType = QrCodeType.Location;
                this.IsBarcode = true;
                this.BarcodeText = "SPKGLAS00008683";
                this.QrCodeStats = new QRCodeStatResponseViewModel(new Contracts.Custom.PlannedMaintenance.QRCodeStatResponse { TotalRecords = 36556, GeneratedQRCodeCount = 656, PendingQRCodeCount = 35900 }, Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion

        #region RefreshAsync

        /// <summary>
        /// Refresh the model.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a Dictionary<string, object> makes the refresh do nothing,
            // leaving the earlier data in place.
            var qrCodeParameter = parameter as Dictionary<string, object>;
            if (qrCodeParameter != null)
            {
                // The dictionary indexer throws KeyNotFoundException if VesselId, ParentId or
                // QrCodeType is missing, and Convert.ToString turns a null value into an empty
                // string.
                this._vesselId = Convert.ToString(qrCodeParameter["VesselId"]);
                this._parentId = Convert.ToString(qrCodeParameter["ParentId"]);
                // The type is set before the loads start because GetDetails and GetQrCodeStats
                // read it to choose what to request.
                this.QrCodeFunctionalityType = (QrCodeType)qrCodeParameter["QrCodeType"];
                this.IsBarcode = this.QrCodeFunctionalityType == QrCodeType.SpareItem;

                // The previous token is released and a new one is created, so the stats load and
                // the item load of this refresh share one token.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // The three loads run at the same time, and the header load takes no token. An
                // exception from GetQrCodeStats or from the header load surfaces here once all
                // three finish, while GetDetails swallows its own exceptions.
                await Task.WhenAll(this.GetQrCodeStats(token), this.GetVesselHeaderDetail(), this.GetDetails(token));
            }
        }

        /// <summary>
        /// Gets the details.
        /// </summary>
        private async Task GetDetails(CancellationToken token)
        {
            // totalPages stays null until the first successful page reports it. The loop treats
            // null as "keep going", so page 1 is requested unless the token is already cancelled.
            int? totalPages = null;
            var pageRequest = new PagedRequest { PageNumber = 1 };

            // Every collection that already exists goes through CleanupItems before loading, not
            // only the one for the current type.
            if (this._sparesItems != null)
            {
                this._sparesItems.CleanupItems();
            }

            if (this._components != null)
            {
                this._components.CleanupItems();
            }

            if (this._locations != null)
            {
                this._locations.CleanupItems();
            }

            // The busy counter is raised once for the whole paging loop, and finally lowers it
            // even when a page request throws.
            base.AddIsBusy();
            try
            {
                if (this._qrCodeFunctionalityType == QrCodeType.SpareItem)
                {
                    // Collections are created once and then reused, so a later refresh adds to the
                    // same instance.
                    if (this._sparesItems == null)
                    {
                        this._sparesItems = new SpecialisedObservableCollection<QRCodeResponseViewModel<FindSpareResponseViewModel>>();
                    }

                    // Spare pages ask for 5000 rows, while component and location pages keep
                    // whatever size PagedRequest starts with.
                    pageRequest.PageSize = 5000;
                    // Example: if the first response reports TotalPages 3, pages 1, 2 and 3 are
                    // fetched, and the loop stops when PageNumber reaches 4. A cancelled token
                    // stops the loop between pages, and the pages already added stay in the
                    // collection.
                    while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                    {
                        var corePagedRequest = new CorePagedRequest<string>(pageRequest, this._vesselId);
                        var result = await this.VMService.DataService.VesselServiceCoreAPI.GetSparePartsQRDetailPaged(corePagedRequest, token);
                        if (result != null && result.Result != null)
                        {
                            this._sparesItems.AddRange(result.Result.Select(x => new QRCodeResponseViewModel<FindSpareResponseViewModel>(new FindSpareResponseViewModel(x, this.NavigationContext), this.NavigationContext)));
                            if (!totalPages.HasValue)
                            {
                                // Only the first successful page sets the page count and the total
                                // records, so later responses cannot change the loop bound.
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            // A null response or a null result list sets the bound to 0. Since
                            // PageNumber is at least 1, the next check ends the loop.
                            totalPages = 0;
                        }

                        pageRequest.PageNumber++;
                    }
                }
                else if (this._qrCodeFunctionalityType == QrCodeType.Component)
                {
                    if (this._components == null)
                    {
                        this._components = new SpecialisedObservableCollection<QRCodeResponseViewModel<ComponentSearchResponseViewModel>>();
                    }

                    // Pages through the component endpoint with the same bound and stop rules as
                    // the spare loop.
                    while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                    {
                        var corePagedRequest = new CorePagedRequest<string>(pageRequest, this._vesselId);
                        var result = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentQRDetailPaged(corePagedRequest, token);
                        if (result != null && result.Result != null)
                        {
                            this._components.AddRange(result.Result.Select(x => new QRCodeResponseViewModel<ComponentSearchResponseViewModel>(new ComponentSearchResponseViewModel(x, this.NavigationContext), this.NavigationContext)));
                            if (!totalPages.HasValue)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }

                        pageRequest.PageNumber++;
                    }
                }
                else if (this._qrCodeFunctionalityType == QrCodeType.Location)
                {
                    if (this._locations == null)
                    {
                        this._locations = new SpecialisedObservableCollection<QRCodeResponseViewModel<LocationGroupTreeViewModel>>();
                    }

                    // The location endpoint takes its own request type, so the page fields are
                    // copied into it on each pass. TotalRecords is the default on the first pass
                    // and the first response's total after that.
                    var request = new LocationQRDetailRequest { VesselId = this._vesselId };
                    while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                    {
                        request.PageSize = pageRequest.PageSize;
                        request.PageNumber = pageRequest.PageNumber;
                        request.TotalRecords = pageRequest.TotalRecords;

                        var result = await this.VMService.DataService.SSMarinePMSInventoryAPI.GetLocationQRDetailPaged(request, token);
                        if (result != null && result.Result != null)
                        {
                            this._locations.AddRange(result.Result.Select(x => new QRCodeResponseViewModel<LocationGroupTreeViewModel>(new LocationGroupTreeViewModel(x, this.NavigationContext), this.NavigationContext)));
                            if (!totalPages.HasValue)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }

                        pageRequest.PageNumber++;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // Raised after loading so the print command checks CanPrintBulkbrcode again against
            // the filled collection. This is skipped if the command was never accessed.
            if (this._printBulkBarcodeCommand != null)
            {
                _printBulkBarcodeCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the QR code stats.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetQrCodeStats(CancellationToken token)
        {
            // Only cancellation is caught below. Any other exception still lowers the busy counter
            // in finally and then propagates to RefreshAsync.
            QRCodeStatResponse qrCodeStat = null;
            this.AddIsBusy();
            try
            {
                // The stats request carries the same vessel and type as the item load, so the
                // counts describe the same set of records.
                var request = new GetQRCodeSummaryStatsRequest() { VesselId = this._vesselId, CodeType = this._qrCodeFunctionalityType };
                qrCodeStat = await this.VMService.DataService.VesselServiceCoreAPI.GetQRCodeSummaryStats(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled request leaves qrCodeStat null, and the stats then become an empty view
            // model rather than keeping the figures from the previous refresh.
            if (qrCodeStat != null)
            {
                this.QrCodeStats = new QRCodeStatResponseViewModel(qrCodeStat, this.NavigationContext);
            }
            else
            {
                this.QrCodeStats = new QRCodeStatResponseViewModel(this.NavigationContext);
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is built once, with this view model's ID, and reused on later
            // refreshes.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            // The vessel id is assigned before RefreshDetail so the header loads the vessel of the
            // current refresh.
            this.VesselHeaderDetail.VesselId = this._vesselId;
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Determines whether this instance [can print bulkbrcode].
        /// </summary>
        /// <returns></returns>
        private bool CanPrintBulkbrcode()
        {
            // True only when the collection for the current type exists and holds at least one
            // item. For example, a Component refresh that loaded nothing keeps printing disabled
            // even if spares were loaded before.
            return (this.QrCodeFunctionalityType == QrCodeType.SpareItem && this._sparesItems != null && this._sparesItems.Any())
                || (this.QrCodeFunctionalityType == QrCodeType.Component && this._components != null && this._components.Any())
                || (this.QrCodeFunctionalityType == QrCodeType.Location && this._locations != null && this._locations.Any());
        }

        /// <summary>
        /// Prints the bulk barcode.
        /// </summary>
        private void PrintBulkBarcode()
        {
            // The returned task is discarded, so the command returns at SaveQrCode's first await.
            // Work and errors after that point are handled inside SaveQrCode.
            var result = this.SaveQrCode();
        }

        /// <summary>
        /// Save QR code.
        /// </summary>
        private async Task SaveQrCode()
        {
            // While no QR control is attached, the command does nothing and shows no message.
            if (qRCode != null)
            {
                var isSuccess = false;
                // The Windows Downloads folder is used when it exists. Otherwise a Documents
                // folder under the local directory is used.
                var directory = Directories.GetWindowsDefaultDownloadsDirectory();
                this.AddIsBusy();
                try
                {
                    if (!Directory.Exists(directory))
                    {
                        directory = Path.Combine(Directories.GetLocalDirectory(), "Shipsure", "Documents");
                    }

                    // Images are written to a GenerateBarcode subfolder, which is created if it is
                    // missing.
                    directory = Path.Combine(directory, "GenerateBarcode");
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // One save routine runs, chosen by the backing field of the current type, and
                    // any other type saves nothing.
                    if (this._qrCodeFunctionalityType == QrCodeType.SpareItem)
                    {
                        isSuccess = await this.SaveSpareQrCode(directory);
                    }
                    else if (this._qrCodeFunctionalityType == QrCodeType.Component)
                    {
                        isSuccess = await this.SaveComponentQrCode(directory);
                    }
                    else if (this._qrCodeFunctionalityType == QrCodeType.Location)
                    {
                        isSuccess = await this.SaveLocationQrCode(directory);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // isSuccess stays false when no item was pending, when the last upload failed, or
                // when an exception was caught. In each of those cases the view stays open and no
                // message is shown.
                if (isSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Barcode generated successfully.");
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Save location qr code.
        /// </summary>
        /// <param name="directory"></param>
        private async Task<bool> SaveLocationQrCode(string directory)
        {
            var isSuccess = false;
            // The loop runs until every loaded location is marked as generated or an upload fails.
            // Each pass takes the next 100 pending items in load order and one upload request
            // covers at most 100 labels.
            while (this._locations.Any(x => !x.IsQrCodeGenerated))
            {
                var qrCodes = new List<QrCodeUploadRequest>();
                var batch = new List<QRCodeResponseViewModel<LocationGroupTreeViewModel>>();
                foreach (var location in this._locations.Where(x => !x.IsQrCodeGenerated).Take(100))
                {
                    StringBuilder qRCodeText = new StringBuilder();
                    // The label has four lines: location name, breadcrumb, the type's key value
                    // and PltId.
                    qRCodeText.Append("Location Name:" + location.Entity.LocationName);
                    // The breadcrumb joins the group description to the name with ">". For
                    // example, "Engine Room" and "Store A" give "Engine Room>Store A", and a blank
                    // group description leaves just "Breadcrumb:".
                    qRCodeText.Append(Environment.NewLine + "Breadcrumb:" + (!string.IsNullOrWhiteSpace(location.Entity.GroupDescription) ? location.Entity.GroupDescription + ">" + location.Entity.LocationName : null));
                    qRCodeText.Append(Environment.NewLine + "Type:" + this._qrCodeFunctionalityType.GetKeyValue());
                    qRCodeText.Append(Environment.NewLine + "ID:" + location.Entity.PltId);

                    QrCodeUploadRequest qrCodeItem = new QrCodeUploadRequest();
                    qrCodeItem.VesselId = this._vesselId;
                    qrCodeItem.Identifier = location.Entity.PltId;
                    qrCodeItem.Title = location.Entity.LocationName;
                    qrCodeItem.QrType = this._qrCodeFunctionalityType;
                    // BarcodeText is assigned for this item before the control is laid out and
                    // exported.
                    BarcodeText = qRCodeText.ToString();

                    // UpdateLayout forces a measure and arrange pass at once, so the export below
                    // reads the control's current layout.
                    qRCode.UpdateLayout();
                    // The whole parent Grid is exported, not only the QR control. If there is no
                    // Grid ancestor, this item is not added to the batch and stays pending.
                    var qRCodeGrid = qRCode.ParentOfType<System.Windows.Controls.Grid>();
                    if (qRCodeGrid != null)
                    {
                        // The file is named after PltId, or "Code" when PltId is blank.
                        // GetNextFileName adds a numbered suffix rather than overwriting an
                        // existing file.
                        var filename = this.GetNextFileName(Path.Combine(directory, (!string.IsNullOrWhiteSpace(location.Entity.PltId) ? location.Entity.PltId : "Code") + ".jpeg"));
                        qRCodeGrid.ExportToImage(filename, new JpegBitmapEncoder());
                        // The saved JPEG is reopened to read its bytes back for the upload, and
                        // ReadStream closes this stream after copying.
                        FileStream fileStream1 = File.OpenRead(filename);
                        qrCodeItem.Mimetypestring = "image/jpeg";
                        // FileSize is the byte length as an int, and Convert.ToInt32 throws
                        // OverflowException above int.MaxValue.
                        qrCodeItem.FileSize = Convert.ToInt32(fileStream1.Length);
                        qrCodeItem.ByteStream = this.ReadStream(fileStream1);
                        // Blocks the calling thread for 20 ms per item, which is about 2 seconds
                        // for a full batch of 100.
                        Thread.Sleep(20);
                        // The item is marked before the upload so the next Where/Take pass skips
                        // it. The failure branch below marks it pending again.
                        location.IsQrCodeGenerated = true;
                        batch.Add(location);
                        qrCodes.Add(qrCodeItem);
                    }
                }

                if (qrCodes != null && qrCodes.Any())
                {
                    // Each batch replaces the current token, so every upload gets a token created
                    // just for it.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    isSuccess = await this.VMService.DataService.DocumentService.UploadQrCodes(qrCodes, token);
                    if (isSuccess)
                    {
                        if (this.QrCodeStats != null && this._locations != null && this._locations.Any())
                        {
                            // Example: with TotalRecords 250 and all 250 loaded, after the first
                            // batch of 100 succeeds, pending is 150 and generated is 100. Pending
                            // counts only loaded items, so the generated figure is the server
                            // total minus the loaded items still pending.
                            this.QrCodeStats.PendingQRCodeCount = this._locations.Count(x => !x.IsQrCodeGenerated);
                            this.QrCodeStats.GeneratedQRCodeCount = this.QrCodeStats.TotalRecords - this.QrCodeStats.PendingQRCodeCount;
                        }
                    }
                    else
                    {
                        // Only the items of this batch are reverted. Earlier successful batches
                        // stay marked, and their image files stay on disk.
                        foreach (var failed in batch)
                        {
                            failed.IsQrCodeGenerated = false;
                        }

                        break;
                    }
                }
            }

            // The loop stops at the first failed batch and its items stay pending, so a failure
            // is returned rather than hidden by later batches.
            return isSuccess;
        }

        /// <summary>
        /// Save component qr code.
        /// </summary>
        /// <param name="directory"></param>
        private async Task<bool> SaveComponentQrCode(string directory)
        {
            // Mirrors SaveLocationQrCode: batches of up to 100 pending components, each rendered,
            // saved, read back and uploaded, stopping at the first failed upload.
            var isSuccess = false;
            while (this._components.Any(x => !x.IsQrCodeGenerated))
            {
                var qrCodes = new List<QrCodeUploadRequest>();
                var batch = new List<QRCodeResponseViewModel<ComponentSearchResponseViewModel>>();
                foreach (var component in this._components.Where(x => !x.IsQrCodeGenerated).Take(100))
                {
                    StringBuilder qRCodeText = new StringBuilder();
                    // The label has nine lines: name, designer, maker, model, serial number,
                    // position, system area, the type's key value and ComponentId. A null field
                    // leaves only its caption on the line, because string concatenation treats
                    // null as empty.
                    qRCodeText.Append("Component Name:" + component.Entity.ComponentName);
                    qRCodeText.Append(Environment.NewLine + "Designer:" + component.Entity.Designer);
                    qRCodeText.Append(Environment.NewLine + "Maker:" + component.Entity.MakerName);
                    qRCodeText.Append(Environment.NewLine + "Model:" + component.Entity.Model);
                    qRCodeText.Append(Environment.NewLine + "Serial No.:" + component.Entity.SerialNo);
                    qRCodeText.Append(Environment.NewLine + "Position:" + component.Entity.ComponentPosition);
                    qRCodeText.Append(Environment.NewLine + "System Area:" + component.Entity.SystemAreaName);
                    qRCodeText.Append(Environment.NewLine + "Type:" + this._qrCodeFunctionalityType.GetKeyValue());
                    qRCodeText.Append(Environment.NewLine + "ID:" + component.Entity.ComponentId);

                    QrCodeUploadRequest qrCodeItem = new QrCodeUploadRequest();
                    qrCodeItem.VesselId = this._vesselId;
                    // ComponentId identifies the uploaded image, and ComponentName becomes its
                    // title.
                    qrCodeItem.Identifier = component.Entity.ComponentId;
                    qrCodeItem.Title = component.Entity.ComponentName;
                    qrCodeItem.QrType = this._qrCodeFunctionalityType;
                    BarcodeText = qRCodeText.ToString();

                    qRCode.UpdateLayout();
                    var qRCodeGrid = qRCode.ParentOfType<System.Windows.Controls.Grid>();
                    if (qRCodeGrid != null)
                    {
                        // The file is named after ComponentId, or "Code" when ComponentId is
                        // blank, and numbered if the name is taken.
                        var filename = this.GetNextFileName(Path.Combine(directory, (!string.IsNullOrWhiteSpace(component.Entity.ComponentId) ? component.Entity.ComponentId : "Code") + ".jpeg"));
                        qRCodeGrid.ExportToImage(filename, new JpegBitmapEncoder());
                        FileStream fileStream1 = File.OpenRead(filename);
                        qrCodeItem.Mimetypestring = "image/jpeg";
                        qrCodeItem.FileSize = Convert.ToInt32(fileStream1.Length);
                        qrCodeItem.ByteStream = this.ReadStream(fileStream1);
                        Thread.Sleep(20);
                        component.IsQrCodeGenerated = true;
                        batch.Add(component);
                        qrCodes.Add(qrCodeItem);
                    }
                }

                if (qrCodes != null && qrCodes.Any())
                {
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    // A failed upload reverts this batch and breaks out, as in the location
                    // routine.
                    isSuccess = await this.VMService.DataService.DocumentService.UploadQrCodes(qrCodes, token);
                    if (isSuccess)
                    {
                        if (this.QrCodeStats != null && this._components != null && this._components.Any())
                        {
                            this.QrCodeStats.PendingQRCodeCount = this._components.Count(x => !x.IsQrCodeGenerated);
                            this.QrCodeStats.GeneratedQRCodeCount = this.QrCodeStats.TotalRecords - this.QrCodeStats.PendingQRCodeCount;
                        }
                    }
                    else
                    {
                        foreach (var failed in batch)
                        {
                            failed.IsQrCodeGenerated = false;
                        }

                        break;
                    }
                }
            }

            // Returns the result of the last upload attempt, or false when no component was
            // pending.
            return isSuccess;
        }

        /// <summary>
        /// Save spare qr code.
        /// </summary>
        /// <param name="directory"></param>
        private async Task<bool> SaveSpareQrCode(string directory)
        {
            // Same batch loop as the other save routines, applied to the loaded spare items.
            var isSuccess = false;
            while (this._sparesItems.Any(x => !x.IsQrCodeGenerated))
            {
                var qrCodes = new List<QrCodeUploadRequest>();
                var batch = new List<QRCodeResponseViewModel<FindSpareResponseViewModel>>();
                foreach (var spareItem in this._sparesItems.Where(x => !x.IsQrCodeGenerated).Take(100))
                {
                    StringBuilder qRCodeText = new StringBuilder();
                    // The spare code is a single string: the literal prefix followed by
                    // VesselInventoryId, so 123 gives SPK123.
                    qRCodeText.Append("SPK" + spareItem.Entity.VesselInventoryId);

                    QrCodeUploadRequest qrCodeItem = new QrCodeUploadRequest();
                    qrCodeItem.VesselId = this._vesselId;
                    // VesselInventoryId identifies the uploaded image, and PartName becomes its
                    // title.
                    qrCodeItem.Identifier = spareItem.Entity.VesselInventoryId;
                    qrCodeItem.Title = spareItem.Entity.PartName;
                    qrCodeItem.QrType = this._qrCodeFunctionalityType;
                    BarcodeText = qRCodeText.ToString();

                    qRCode.UpdateLayout();
                    var qRCodeGrid = qRCode.ParentOfType<System.Windows.Controls.Grid>();
                    if (qRCodeGrid != null)
                    {
                        // The file is named after VesselInventoryId, or "Code" when it is blank,
                        // and numbered if the name is taken.
                        var filename = this.GetNextFileName(Path.Combine(directory, (!string.IsNullOrWhiteSpace(spareItem.Entity.VesselInventoryId) ? spareItem.Entity.VesselInventoryId : "Code") + ".jpeg"));
                        qRCodeGrid.ExportToImage(filename, new JpegBitmapEncoder());
                        FileStream fileStream1 = File.OpenRead(filename);
                        qrCodeItem.Mimetypestring = "image/jpeg";
                        qrCodeItem.FileSize = Convert.ToInt32(fileStream1.Length);
                        qrCodeItem.ByteStream = this.ReadStream(fileStream1);
                        Thread.Sleep(20);
                        spareItem.IsQrCodeGenerated = true;
                        batch.Add(spareItem);
                        qrCodes.Add(qrCodeItem);
                    }
                }

                if (qrCodes != null && qrCodes.Any())
                {
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    // A failed upload reverts this batch and ends the loop, leaving those spares
                    // pending for the next print.
                    isSuccess = await this.VMService.DataService.DocumentService.UploadQrCodes(qrCodes, token);
                    if (isSuccess)
                    {
                        if (this.QrCodeStats != null && this._sparesItems != null && this._sparesItems.Any())
                        {
                            this.QrCodeStats.PendingQRCodeCount = this._sparesItems.Count(x => !x.IsQrCodeGenerated);
                            this.QrCodeStats.GeneratedQRCodeCount = this.QrCodeStats.TotalRecords - this.QrCodeStats.PendingQRCodeCount;
                        }
                    }
                    else
                    {
                        foreach (var failed in batch)
                        {
                            failed.IsQrCodeGenerated = false;
                        }

                        break;
                    }
                }
            }

            // Returns the result of the last upload attempt, or false when no spare was pending.
            return isSuccess;
        }

        /// <summary>
        /// Reads the stream.
        /// </summary>
        /// <param name="bytesStream">The bytes stream.</param>
        /// <returns></returns>
        private byte[] ReadStream(Stream bytesStream)
        {
            // Copies the whole stream into memory and returns it as a byte array.
            MemoryStream memoryStream = new MemoryStream();

            using (memoryStream)
            {
                byte[] _byteArray = new byte[4096];
                int i;

                // Reads chunks of up to 4096 bytes until Read returns 0, and writes only the i
                // bytes actually read, so a short last chunk adds no padding.
                while ((i = bytesStream.Read(_byteArray, 0, 4096)) > 0)
                {
                    memoryStream.Write(_byteArray, 0, i);
                }

                // MemoryStream.ToArray still works after Close, so the bytes are returned intact.
                // Closing bytesStream here releases the file handle the caller opened.
                memoryStream.Close();
                bytesStream.Close();

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Gets the next name of the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private string GetNextFileName(string fileName)
        {
            // Searches for an unused path by adding a counter before the extension.
            string extension = Path.GetExtension(fileName);
            int counter = 0;

            // Example: if ABC.jpeg exists, ABC(1).jpeg is tried next. If that exists too,
            // "(1).jpeg" is replaced with "(2).jpeg", and so on until no file has that name.
            while (File.Exists(fileName))
            {
                if (counter == 0)
                {
                    fileName = fileName.Replace(extension, "(" + ++counter + ")" + extension);
                }
                else
                {
                    fileName = fileName.Replace("(" + counter + ")" + extension,
                        "(" + ++counter + ")" + extension);
                }
            }

            return fileName;
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each child view model and collection is cleaned and then nulled, so a later refresh
            // or save starts from newly created objects.
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            if (this._sparesItems != null)
            {
                this._sparesItems.Cleanup();
                this._sparesItems = null;
            }

            if (this._components != null)
            {
                this._components.Cleanup();
                this._components = null;
            }

            if (this._locations != null)
            {
                this._locations.Cleanup();
                this._locations = null;
            }

            if (this._qrCodeStats != null)
            {
                this._qrCodeStats.Cleanup();
                this._qrCodeStats = null;
            }

            if (this._printBulkBarcodeCommand != null)
            {
                // Nulling the command makes the next PrintBulkBarcodeCommand access build a new
                // RelayCommand.
                this._printBulkBarcodeCommand = null;
            }

            // qRCode and barcode are static, so cleaning up any instance clears them for all
            // instances. A save afterwards does nothing until the attached property is set again.
            if (qRCode != null)
            {
                qRCode = null;
            }

            if (barcode != null)
            {
                barcode = null;
            }

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
