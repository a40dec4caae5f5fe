/*
 * Wraps a CatalogueItemDetailsResponse entity so a WPF view can bind to it and edit it. Each
 * entity field is exposed as a property that writes through to the entity, calls
 * AddConditionalIsDirty only when the value really changes, and raises change notification.
 * Construction splits the comma-separated UnitCost into a list of supplier prices and takes the
 * cheapest as the base cost. A change to RequiredQuantity then recomputes QuantityRequired and
 * EstimatedCostValue and calls back to whoever set RaiseQuantityRequiredChanged. Commands download
 * and open an attachment, launch the product image URL, fetch part detail once, or navigate to a
 * spare image view, and Cleanup releases what the instance holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Catalogue;

public partial class CatalogueItemDetailsResponseViewModel : BaseEntityWrapper<CatalogueItemDetailsResponse>
{
    /// <summary>
    /// Callback that OnRequiredQuantityChanged invokes with this instance after a real change
    /// through the RequiredQuantity setter. SetRequiredQuantity does not invoke it, and Cleanup
    /// sets it to null.
    /// </summary>
    public Action<CatalogueItemDetailsResponseViewModel> RaiseQuantityRequiredChanged;
    /// <summary>
    /// Backing field for Progress. CreateProgess fills it only when it is null, and CleanupProgess
    /// sets it back to null.
    /// </summary>
    private ProgressIndicator _progress;
    private decimal? _estimatedCostValue;
    private decimal? _baseSupplierUnitCost;
    /// <summary>
    /// Filled once from UnitCost in OnInitialised, and cleared and set to null in Cleanup.
    /// </summary>
    private List<decimal> _supplierUnitCosts;

    private int _orderLineNumber = 0;

    private bool _isSelected;

    private bool _isSorted;
    private string _orderLineId;

    private DocumentDetailCollectionViewModel _attachments;

    private DocumentDetailViewModel _imageAttachment;
    private bool _isBelvitoProductImageAvailable;
    private PartDetailViewModel _partDetail;
    private bool _isItemNotValidatedWithMarketPlace;
    private bool _itemNotFoundInMarketPlace;
    /// <summary>
    /// Backing field for QuantityRequired. SetRequiredQuantity and OnRequiredQuantityChanged copy
    /// RequiredQuantity into it and map null to 0.
    /// </summary>
    private int _quantityRequired;
    private bool _hasImage;
    private string _vesselId;

    /// <summary>
    /// True only when UnitCost held two or more prices. For example, "10,12" gives a count of 2 and
    /// so true, while "10" or an empty UnitCost gives false.
    /// </summary>
    public bool IsMultipleSupplierUnitCosts => SupplierUnitCosts != null && SupplierUnitCosts.Count > 1;

    #region Command handlers

    private RelayCommand _viewFileCommand;

    /// <summary>
    /// Created on first read and cached. CanViewFile decides whether it can run. Cleanup sets the
    /// field to null, so a later read builds a new command.
    /// </summary>
    public RelayCommand ViewFileCommand => _viewFileCommand ??
                                           (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

    private RelayCommand _viewBelvitoProductImageCommand;

    /// <summary>
    /// Has no can-execute predicate, so the command is always enabled. ViewMarketPlaceProductImage
    /// checks the URL itself.
    /// </summary>
    public RelayCommand ViewBelvitoProductImageCommand =>
        _viewBelvitoProductImageCommand ?? (_viewBelvitoProductImageCommand = new RelayCommand(ViewMarketPlaceProductImage));

    private RelayCommand _getMappedInventoryDetailCommand;

    /// <summary>
    /// Safe to run repeatedly, because GetMappedInventoryDetail returns at once when PartDetail is
    /// already loaded.
    /// </summary>
    public RelayCommand GetMappedInventoryDetailCommand =>
        _getMappedInventoryDetailCommand ?? (_getMappedInventoryDetailCommand = new RelayCommand(GetMappedInventoryDetail));

    private RelayCommand _viewCatalogItemImageCommand;

    /// <summary>
    /// Navigates with ids taken from this instance, and does no loading of its own.
    /// </summary>
    public RelayCommand ViewCatalogItemImageCommand =>
        _viewCatalogItemImageCommand ?? (_viewCatalogItemImageCommand = new RelayCommand(ViewCatalogItemImage));

    /// <summary>
    /// Add Validation
    /// </summary>
    /// <returns></returns>
    public void AddValidationRules()
    {
        // Registers a rule on QuantityRequired, where an empty string means the value is valid.
        // Neither constructor calls this method, so the owner has to call it for the rule to
        // apply.
        AddPropertyValidation(() => QuantityRequired,
            () =>
            {
                // Only exactly zero fails this check. A negative value passes.
                if (QuantityRequired == 0)
                {
                    return $"Quantity required should be greater than zero.";
                }

                return string.Empty;
            });
    }
    #endregion Command handlers

    private bool CanViewFile()
    {
        // The command is enabled only when EttId, the id passed to DownloadCloudDocument, has
        // non-whitespace text.
        return string.IsNullOrWhiteSpace(EttId) == false;
    }

    /// <summary>
    /// Runs the view-file command: downloads the attachment and opens it.
    /// </summary>
    private async void ViewFile()
    {
        // RelayCommand takes a synchronous Action, so this wrapper starts ViewDocument without the
        // command awaiting it.
        await ViewDocument();
    }

    /// <summary>
    /// View Document
    /// </summary>
    /// <returns></returns>
    public async Task ViewDocument()
    {
        // Checked again here because ViewDocument is public and can be called without going
        // through the command.
        if (CanViewFile())
        {
            if (string.IsNullOrWhiteSpace(EttId) == false)
            {
                string documentPath = null;
                // The previous token is released before a fresh one is created. The fresh token is
                // the one passed to the download below.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // The indicator must exist before the download, because this.Progress is passed to
                // DownloadCloudDocument.
                CreateProgess();
                AddIsBusy();
                try
                {
                    // Downloads the document identified by EttId under the CatalogueAttachments
                    // category and returns a local path, or null.
                    documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(EttId, null, DocumentCategory.CatalogueAttachments, this.Progress, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // The busy marker is removed in finally, so a download that throws or is
                    // cancelled still ends the busy state.
                    RemoveIsBusy();
                }


                // After a cancellation documentPath is still null, so nothing is opened and no
                // warning is shown.
                if (string.IsNullOrWhiteSpace(documentPath) == false)
                {
                    // A path can be returned for a file that is not on disk. That case shows a
                    // warning instead of starting a process.
                    if (System.IO.File.Exists(documentPath))
                    {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, $"Document does not exist.");
                    }
                }
            }
            // Runs whether or not a path came back, so the indicator is detached on every path
            // through this block.
            CleanupProgess();
            RemoveIsBusy();
        }
    }

    private void CreateProgess()
    {
        // An existing indicator is reused. Subscribing again would attach the completion handler a
        // second time.
        if (Progress == null)
        {
            Progress = new ProgressIndicator();
            Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
        }
    }

    private void ViewMarketPlaceProductImage()
    {
        if (Uri.TryCreate(ProductImageUrl, UriKind.Absolute, out var productImageUri) == false
            || (productImageUri.Scheme != Uri.UriSchemeHttp && productImageUri.Scheme != Uri.UriSchemeHttps))
        {
            return;
        }

        // Runs on a task so that starting the browser does not block the caller. The task is not
        // awaited and its result is not read.
        Task<System.Diagnostics.Process>.Factory.StartNew(() =>
        {
            System.Diagnostics.Process prc = null;
            try
            {
                prc = System.Diagnostics.Process.Start(productImageUri.AbsoluteUri);
            }
            catch (System.ComponentModel.Win32Exception) //ignore exception
            {
                //Nothing is required.
            }

            return prc;
        });
    }

    /// <summary>
    /// This will set the private selected value
    /// rather than the public one so no event is raised, 
    /// this is used by the select all
    /// after changing the whole collection
    /// </summary>
    /// <param name="value"></param>
    public void SetPrivateIsSelected(bool value)
    {
        _isSelected = value;
        // Notification is still raised so that bound checkboxes show the new value.
        RaisePropertyChanged(() => IsSelected);
    }

    private void GetMappedInventoryDetail()
    {
        // Part detail is loaded once per instance. Later runs of the command keep the existing
        // PartDetail.
        if (PartDetail != null)
        {
            return;
        }

        // Without a VivId there is nothing to ask for, so no request is made.
        if (string.IsNullOrWhiteSpace(VivId) == false)
        {
            // Started without awaiting. Busy state and the result are handled inside
            // GetMappedInventoryDetailAsync.
            _ = GetMappedInventoryDetailAsync();
        }
    }

    private async Task GetMappedInventoryDetailAsync()
    {
        // The busy marker is added before the token is swapped, and the finally block below
        // removes it after the call.
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var cancelToken = CreateCurrentCancelationToken();

        PartDetail partdetails = null;

        try
        {
            // Sends VivId as the VesselPartId of the request, and passes the fresh token so the
            // call can be cancelled.
            partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(
                new GetVesselPartDetailRequest() { VesselPartId = VivId },
                cancelToken);
        }
        catch (OperationCanceledException)
        { }
        finally
        {
            RemoveIsBusy();
        }

        // After a cancellation or a null reply PartDetail stays null, so the next run of the
        // command tries again.
        if (partdetails != null)
        {
            // The barcode text is the literal prefix followed by the part id. For example, a
            // VesselPartId of "123" gives "SPK123".
            PartDetail = new PartDetailViewModel(partdetails, NavigationContext)
            {
                BarcodeText = $"SPK{partdetails?.VesselPartId}"
            };
        }
    }

    /// <summary>
    /// Writes straight to the entity, without AddConditionalIsDirty, without recomputing
    /// EstimatedCostValue and without invoking RaiseQuantityRequiredChanged. Only the two quantity
    /// properties are re-notified.
    /// </summary>
    public void SetRequiredQuantity(int requiredQuantity)
    {
        Entity.RequiredQuantity = requiredQuantity;
        RaisePropertyChanged(() => RequiredQuantity);
        // Reads back the value just stored. A null quantity becomes 0 here, matching
        // OnRequiredQuantityChanged.
        _quantityRequired = RequiredQuantity.GetValueOrDefault();
        RaisePropertyChanged(() => QuantityRequired);
    }

    private void ViewCatalogItemImage()
    {
        // VesselId comes from this view model's own property, which is set from outside, not from
        // the entity. VivId and CidId come from the entity.
        var param = new PMSNavigationParameter
        {
            VesselId = VesselId,
            VivId = VivId,
            CatalogItemId = CidId,
        };

        VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, param);
    }

    private void CleanupProgess()
    {
        // Runs synchronously on the UI dispatcher, so a caller on any thread waits until Progress
        // has been cleared and the view has been notified.
        Application.Current.Dispatcher.Invoke(delegate
                    {
                        if (Progress != null)
                        {
                            // The handler is detached before the reference is dropped. An
                            // indicator still held elsewhere then no longer calls back into this
                            // view model.
                            Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                            Progress = null;
                        }
                    });
    }

    /// <summary>
    /// Releases everything this instance holds: the progress indicator, the callback, the parsed
    /// costs, the two child view models (each cleaned before it is dropped) and the cached
    /// commands. The base cleanup runs last.
    /// </summary>
    public override void Cleanup()
    {
        CleanupProgess();

        if (RaiseQuantityRequiredChanged != null)
        {
            RaiseQuantityRequiredChanged = null;
        }

        if (_supplierUnitCosts != null)
        {
            _supplierUnitCosts.Clear();
            _supplierUnitCosts = null;
        }

        if (_imageAttachment != null)
        {
            // Child view models are cleaned here because this instance holds them, and the fields
            // are then set to null.
            _imageAttachment.Cleanup();
            _imageAttachment = null;
        }

        if (_attachments != null)
        {
            _attachments.Cleanup();
            _attachments = null;
        }

        // Clearing the cached commands means a later read of a command property builds a new
        // RelayCommand.
        _viewFileCommand = null;
        _viewBelvitoProductImageCommand = null;
        _getMappedInventoryDetailCommand = null;
        _viewCatalogItemImageCommand = null;

        base.Cleanup();
    }
    /// <summary>
    /// Every entity-backed property from here on works the same way. The getter returns null, or
    /// the type's default where shown, when Entity is null. The setter ignores writes when Entity
    /// is null. AddConditionalIsDirty runs only when Equals finds a different value, and Equals
    /// also handles nulls. PropertyChanged is raised even when the value did not change.
    /// </summary>
    public string CatId
    {
        get
        {
            return Entity?.CatId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CatId, value) == false)
                {
                    Entity.CatId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatId);
            }
        }
    }

    /// <summary>
    /// VivId is the id sent to GetVesselPartDetail and passed on in navigation, so a null or
    /// whitespace value stops the part-detail load.
    /// </summary>
    public string VivId
    {
        get
        {
            return Entity?.VivId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.VivId, value) == false)
                {
                    Entity.VivId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VivId);
            }
        }
    }

    public string CidId
    {
        get
        {
            return Entity?.CidId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CidId, value) == false)
                {
                    Entity.CidId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CidId);
            }
        }
    }

    public string CatalogueName
    {
        get
        {
            return Entity?.CatalogueName;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CatalogueName, value) == false)
                {
                    Entity.CatalogueName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatalogueName);
            }
        }
    }

    public string PartName
    {
        get
        {
            return Entity?.PartName;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.PartName, value) == false)
                {
                    Entity.PartName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PartName);
            }
        }
    }

    public string MakerReferenceNumber
    {
        get
        {
            return Entity?.MakerReferenceNumber;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.MakerReferenceNumber, value) == false)
                {
                    Entity.MakerReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MakerReferenceNumber);
            }
        }
    }

    public string DglId
    {
        get
        {
            return Entity?.DglId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.DglId, value) == false)
                {
                    Entity.DglId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DglId);
            }
        }
    }

    public string DangerousGoodsDescription
    {
        get
        {
            return Entity?.DangerousGoodsDescription;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.DangerousGoodsDescription, value) == false)
                {
                    Entity.DangerousGoodsDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DangerousGoodsDescription);
            }
        }
    }

    public string DrawingPosition
    {
        get
        {
            return Entity?.DrawingPosition;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.DrawingPosition, value) == false)
                {
                    Entity.DrawingPosition = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DrawingPosition);
            }
        }
    }

    public string Description
    {
        get
        {
            return Entity?.Description;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.Description, value) == false)
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Description);
            }
        }
    }

    public bool? CertificateRequired
    {
        get
        {
            return Entity?.CertificateRequired;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CertificateRequired, value) == false)
                {
                    Entity.CertificateRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CertificateRequired);
            }
        }
    }

    public string CertificateName
    {
        get
        {
            return Entity?.CertificateName;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CertificateName, value) == false)
                {
                    Entity.CertificateName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CertificateName);
            }
        }
    }

    public string HarmonizedNumber
    {
        get
        {
            return Entity?.HarmonizedNumber;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.HarmonizedNumber, value) == false)
                {
                    Entity.HarmonizedNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => HarmonizedNumber);
            }
        }
    }

    public decimal? HarmonizedWeight
    {
        get
        {
            return Entity?.HarmonizedWeight;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.HarmonizedWeight, value) == false)
                {
                    Entity.HarmonizedWeight = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => HarmonizedWeight);
            }
        }
    }

    public string UnitOfMeasurement
    {
        get
        {
            return Entity?.UnitOfMeasurement;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.UnitOfMeasurement, value) == false)
                {
                    Entity.UnitOfMeasurement = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UnitOfMeasurement);
            }
        }
    }

    /// <summary>
    /// The only entity-backed property with a side effect beyond marking dirty.
    /// </summary>
    public int? RequiredQuantity
    {
        get
        {
            return Entity?.RequiredQuantity;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.RequiredQuantity, value) == false)
                {
                    Entity.RequiredQuantity = value;
                    AddConditionalIsDirty();
                    // Called only when the value really changes, so setting the same quantity
                    // again does not recompute the cost or invoke the callback.
                    OnRequiredQuantityChanged();
                }
                RaisePropertyChanged(() => RequiredQuantity);
            }
        }
    }

    public decimal? UnitPrice
    {
        get
        {
            return Entity?.UnitPrice;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.UnitPrice, value) == false)
                {
                    Entity.UnitPrice = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UnitPrice);
            }
        }
    }

    public decimal? BaseUnitCost
    {
        get
        {
            return Entity?.BaseUnitCost;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.BaseUnitCost, value) == false)
                {
                    Entity.BaseUnitCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BaseUnitCost);
            }
        }
    }

    public bool? IsDeleted
    {
        get
        {
            return Entity?.IsDeleted;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.IsDeleted, value) == false)
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
    }

    public string PlateSheetNumber
    {
        get
        {
            return Entity?.PlateSheetNumber;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.PlateSheetNumber, value) == false)
                {
                    Entity.PlateSheetNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlateSheetNumber);
            }
        }
    }

    public bool? IsDangerousGoods
    {
        get
        {
            return Entity?.IsDangerousGoods;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.IsDangerousGoods, value) == false)
                {
                    Entity.IsDangerousGoods = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDangerousGoods);
            }
        }
    }

    public string SupplierId
    {
        get
        {
            return Entity?.SupplierId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.SupplierId, value) == false)
                {
                    Entity.SupplierId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierId);
            }
        }
    }

    public string CurrencyId
    {
        get
        {
            return Entity?.CurrencyId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CurrencyId, value) == false)
                {
                    Entity.CurrencyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurrencyId);
            }
        }
    }

    public string ComponentName
    {
        get
        {
            return Entity?.ComponentName;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.ComponentName, value) == false)
                {
                    Entity.ComponentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ComponentName);
            }
        }
    }

    public int? MinOrderQuantity
    {
        get
        {
            return Entity?.MinOrderQuantity;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.MinOrderQuantity, value) == false)
                {
                    Entity.MinOrderQuantity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MinOrderQuantity);
            }
        }
    }

    /// <summary>
    /// EttId is the id that CanViewFile checks and that ViewDocument downloads.
    /// </summary>
    public string EttId
    {
        get
        {
            return Entity?.EttId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.EttId, value) == false)
                {
                    Entity.EttId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EttId);
            }
        }
    }

    public int? CloudDocumentStatus
    {
        get
        {
            return Entity?.CloudDocumentStatus;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.CloudDocumentStatus, value) == false)
                {
                    Entity.CloudDocumentStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CloudDocumentStatus);
            }
        }
    }

    /// <summary>
    /// UnitCost is parsed only in OnInitialised. Setting it later does not change SupplierUnitCosts
    /// or BaseSupplierUnitCost.
    /// </summary>
    public string UnitCost
    {
        get
        {
            return Entity?.UnitCost;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.UnitCost, value) == false)
                {
                    Entity.UnitCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UnitCost);
            }
        }
    }

    public string ParentSectionName
    {
        get
        {
            return Entity?.ParentSectionName;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.ParentSectionName, value) == false)
                {
                    Entity.ParentSectionName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ParentSectionName);
            }
        }
    }

    public string ParentSectionId
    {
        get
        {
            return Entity?.ParentSectionId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.ParentSectionId, value) == false)
                {
                    Entity.ParentSectionId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ParentSectionId);
            }
        }
    }

    public string SectionId
    {
        get
        {
            return Entity?.SectionId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.SectionId, value) == false)
                {
                    Entity.SectionId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SectionId);
            }
        }
    }

    public string SectionName
    {
        get
        {
            return Entity?.SectionName;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.SectionName, value) == false)
                {
                    Entity.SectionName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SectionName);
            }
        }
    }

    public string SectionDocumentId
    {
        get
        {
            return Entity?.SectionDocumentId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.SectionDocumentId, value) == false)
                {
                    Entity.SectionDocumentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SectionDocumentId);
            }
        }
    }

    /// <summary>
    /// Returns 0 when Entity is null, rather than a nullable value.
    /// </summary>
    public int SectionCloudDocumentStatus
    {
        get
        {
            return Entity?.SectionCloudDocumentStatus ?? default(int);
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.SectionCloudDocumentStatus, value) == false)
                {
                    Entity.SectionCloudDocumentStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SectionCloudDocumentStatus);
            }
        }
    }

    /// <summary>
    /// Returns false when Entity is null.
    /// </summary>
    public bool IsDiscontinued
    {
        get
        {
            return Entity?.IsDiscontinued ?? default(bool);
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.IsDiscontinued, value) == false)
                {
                    Entity.IsDiscontinued = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDiscontinued);
            }
        }
    }

    public decimal? PackSize
    {
        get
        {
            return Entity?.PackSize;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.PackSize, value) == false)
                {
                    Entity.PackSize = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PackSize);
            }
        }
    }

    public string PackSizeUnit
    {
        get
        {
            return Entity?.PackSizeUnit;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.PackSizeUnit, value) == false)
                {
                    Entity.PackSizeUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PackSizeUnit);
            }
        }
    }

    public string EAN_No
    {
        get
        {
            return Entity?.EAN_No;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.EAN_No, value) == false)
                {
                    Entity.EAN_No = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EAN_No);
            }
        }
    }

    public int? VivRob
    {
        get
        {
            return Entity?.VivRob;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.VivRob, value) == false)
                {
                    Entity.VivRob = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VivRob);
            }
        }
    }

    public string BelvitoProductId
    {
        get
        {
            return Entity?.BelvitoProductId;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.BelvitoProductId, value) == false)
                {
                    Entity.BelvitoProductId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BelvitoProductId);
            }
        }
    }

    public string Availability
    {
        get
        {
            return Entity?.Availability;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.Availability, value) == false)
                {
                    Entity.Availability = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Availability);
            }
        }
    }

    /// <summary>
    /// IsBelvitoProductImageAvailable is worked out from this value only in OnInitialised. A later
    /// set does not update that flag.
    /// </summary>
    public string ProductImageUrl
    {
        get
        {
            return Entity?.ProductImageUrl;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.ProductImageUrl, value) == false)
                {
                    Entity.ProductImageUrl = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ProductImageUrl);
            }
        }
    }

    public string InternalReferenceNumber
    {
        get
        {
            return Entity?.InternalReferenceNumber;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.InternalReferenceNumber, value) == false)
                {
                    Entity.InternalReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InternalReferenceNumber);
            }
        }
    }

    /// <summary>
    /// HasImage is worked out from this value only in OnInitialised. A later set does not update
    /// that flag.
    /// </summary>
    public string ImageUrl
    {
        get
        {
            return Entity?.ImageUrl;
        }
        set
        {
            if (Entity != null)
            {
                if (Equals(Entity.ImageUrl, value) == false)
                {
                    Entity.ImageUrl = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ImageUrl);
            }
        }
    }

    /// <summary>
    /// Wraps a new, empty CatalogueItemDetailsResponse and forwards isStartMarkingDirty to the
    /// base. OnInitialised runs after the base constructor, so Entity is already set.
    /// </summary>
    public CatalogueItemDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
    : base(new CatalogueItemDetailsResponse(), context, true, isStartMarkingDirty, true)
    {
        OnInitialised();
    }

    /// <summary>
    /// Wraps an existing entity. Its UnitCost, ProductImageUrl and ImageUrl are read once in
    /// OnInitialised.
    /// </summary>
    public CatalogueItemDetailsResponseViewModel(CatalogueItemDetailsResponse entity, INavigationContext context)
        : base(entity, context, false, true, true)
    {
        OnInitialised();
    }

    /// <summary>
    /// Derives the cost values and image flags from the entity. It runs only from the constructors.
    /// </summary>
    private void OnInitialised()
    {
        if (string.IsNullOrWhiteSpace(UnitCost) is false)
        {
            // UnitCost holds comma-separated supplier prices, and every entry must parse as a
            // decimal or decimal.Parse throws here. For example, "12.50,10,11.75" gives three
            // costs, and the cheapest, 10, becomes the base. Parsing uses the invariant culture,
            // whatever the current culture is.
            _supplierUnitCosts = UnitCost.Split(',').Select(u => decimal.Parse(u, CultureInfo.InvariantCulture)).ToList();
            // Goes through the BaseSupplierUnitCost setter so the view is notified. This value is
            // the unit cost that OnRequiredQuantityChanged multiplies by the quantity.
            BaseSupplierUnitCost = UnitCost.Split(',').Select(u => decimal.Parse(u, CultureInfo.InvariantCulture)).ToList().Min();
        }

        // Sets the backing fields directly and raises one notification each, so no dirty marking
        // is involved.
        _isBelvitoProductImageAvailable = string.IsNullOrWhiteSpace(ProductImageUrl) == false;
        RaisePropertyChanged(() => IsBelvitoProductImageAvailable);

        _hasImage = string.IsNullOrWhiteSpace(ImageUrl) == false;
        RaisePropertyChanged(() => HasImage);
    }

    /// <summary>
    /// Keeps QuantityRequired and EstimatedCostValue in step with RequiredQuantity and then tells
    /// the owner.
    /// </summary>
    private void OnRequiredQuantityChanged()
    {
        _quantityRequired = RequiredQuantity.GetValueOrDefault();
        RaisePropertyChanged(() => QuantityRequired);

        // For example, a quantity of 4 and a base cost of 10 give 40. A null quantity converts to
        // 0 and gives 0. A null base cost, when there was no UnitCost, gives null.
        EstimatedCostValue = Convert.ToDecimal(RequiredQuantity) * BaseSupplierUnitCost;

        // The callback runs after both values are updated, so the subscriber reads the new
        // quantity and cost.
        if (RaiseQuantityRequiredChanged != null)
        {
            RaiseQuantityRequiredChanged.Invoke(this);
        }
    }


        /// <summary>
        /// Bound by the view, and passed to DownloadCloudDocument so the download can report its
        /// progress.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Only OnRequiredQuantityChanged sets this, as quantity times BaseSupplierUnitCost.
        /// </summary>
        public decimal? EstimatedCostValue
        {
            get { return _estimatedCostValue; }
            set
            {
                _estimatedCostValue = value;
                RaisePropertyChanged(() => EstimatedCostValue);
            }
        }

        /// <summary>
        /// The lowest price from UnitCost, or null when UnitCost was empty.
        /// </summary>
        public decimal? BaseSupplierUnitCost
        {
            get { return _baseSupplierUnitCost; }
            set
            {
                _baseSupplierUnitCost = value;
                RaisePropertyChanged(() => BaseSupplierUnitCost);
            }
        }

        public List<decimal> SupplierUnitCosts
        {
            get { return _supplierUnitCosts; }
            set
            {
                _supplierUnitCosts = value;
                RaisePropertyChanged(() => SupplierUnitCosts);
            }
        }

        public bool IsBelvitoProductImageAvailable
        {
            get { return _isBelvitoProductImageAvailable; }
            set
            {
                _isBelvitoProductImageAvailable = value;
                RaisePropertyChanged(() => IsBelvitoProductImageAvailable);
            }
        }

        /// <summary>
        /// Set once by GetMappedInventoryDetailAsync. While it is not null, the command skips any
        /// further loading.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set
            {
                _partDetail = value;
                RaisePropertyChanged(() => PartDetail);
            }
        }

        /// <summary>
        /// This setter changes only the field. It does not write back to RequiredQuantity or the
        /// entity. The zero check in AddValidationRules applies to this property.
        /// </summary>
        public int QuantityRequired
        {
            get { return _quantityRequired; }
            set
            {
                _quantityRequired = value;
                RaisePropertyChanged(() => QuantityRequired);
            }
        }

        public bool HasImage
        {
            get { return _hasImage; }
            set
            {
                _hasImage = value;
                RaisePropertyChanged(() => HasImage);
            }
        }

        /// <summary>
        /// Held here rather than on the entity, and read by ViewCatalogItemImage when building its
        /// navigation parameter.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Fires when the indicator reports that it is complete, and detaches and clears it through
        /// CleanupProgess.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

    public EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel Attachments
    {
        get { return _attachments; }
        // Set raises notification only when the value differs, unlike the entity-backed properties
        // above. Cleanup calls Cleanup on this collection and then drops it.
        set { Set(() => Attachments, ref _attachments, value); }
    }

    private bool _isItemNotValidatedWithMarketPlaceValue;

    public bool IsItemNotValidatedWithMarketPlace
    {
        get { return _isItemNotValidatedWithMarketPlaceValue; }
        // Held in a field, not on the entity, so changing it does not mark the wrapper dirty.
        set { Set(() => IsItemNotValidatedWithMarketPlace, ref _isItemNotValidatedWithMarketPlaceValue, value); }
    }

    private bool _isSortedValue;

    public bool IsSorted
    {
        get { return _isSortedValue; }
        // Held in a field, not on the entity, so changing it does not mark the wrapper dirty.
        set { Set(() => IsSorted, ref _isSortedValue, value); }
    }

    private bool _itemNotFoundInMarketPlaceValue;

    public bool ItemNotFoundInMarketPlace
    {
        get { return _itemNotFoundInMarketPlaceValue; }
        // Held in a field, not on the entity, so changing it does not mark the wrapper dirty.
        set { Set(() => ItemNotFoundInMarketPlace, ref _itemNotFoundInMarketPlaceValue, value); }
    }

    private string _orderLineIdValue;

    public string OrderLineId
    {
        get { return _orderLineIdValue; }
        // Held in a field, not on the entity, so changing it does not mark the wrapper dirty.
        set { Set(() => OrderLineId, ref _orderLineIdValue, value); }
    }

    private int _orderLineNumberValue;

    public int OrderLineNumber
    {
        get { return _orderLineNumberValue; }
        // Held in a field, not on the entity, so changing it does not mark the wrapper dirty.
        set { Set(() => OrderLineNumber, ref _orderLineNumberValue, value); }
    }

    public EvraTo.Framework.Common.Module.ViewModelBase.DocumentDetailViewModel ImageAttachment
    {
        get { return _imageAttachment; }
        // Cleanup calls Cleanup on this child and then drops it, so whoever assigns it hands its
        // lifetime to this view model.
        set { Set(() => ImageAttachment, ref _imageAttachment, value); }
    }
}
