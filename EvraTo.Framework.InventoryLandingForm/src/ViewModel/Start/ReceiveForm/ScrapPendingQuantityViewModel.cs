/*
 * Backs a dialog that scraps the outstanding quantity of a landed item passed in through a
 * LandingFormNavigationParameter. RefreshAsync copies the item into a new
 * ExpectedReceiveItemResponseViewModel, pre-fills the quantity with its RemainingQuantity, creates
 * the attachment collection and validation rules, then loads the vessel header and the reason
 * lookups concurrently. The command is enabled once a comment is entered. On execution the entries
 * are validated and sent to one of two scrap services, chosen by whether the item has a PtrId. On
 * success, attachments are uploaded against the returned item id, the parent is notified through
 * the MVVM Light messenger, and the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    /// <summary>
    /// ScrapPendingQuantityViewModel  : represents the view model of the Scrap Pending Quantity
    /// </summary>
    public class ScrapPendingQuantityViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Combined with a fixed suffix to form the messenger token used to tell the parent that
        /// the scrap succeeded.
        /// </summary>
        private string _parentId;
        private string _vesselId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ExpectedReceiveItemResponseViewModel _landedItemDetail;
        private List<MaintenanceAttributeLookup> _adjustmentReasons;
        private MaintenanceAttributeLookup _selectedAdjustmentReason;
        /// <summary>
        /// Nullable so that a blank entry can be told apart from zero; validation reports the two
        /// cases with different messages.
        /// </summary>
        private int? _scrappedQuantity;
        private string _comment;
        private DocumentDetailCollectionViewModel _attachments;
        private RelayCommand _scrapPendingQuantityCommand;

        #region Declaration

        /// <summary>
        /// Gets/sets VesselHeaderDetail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets/sets landed item detail.
        /// </summary>
        public ExpectedReceiveItemResponseViewModel LandedItemDetail
        {
            get => _landedItemDetail;
            set => Set(() => LandedItemDetail, ref _landedItemDetail, value);
        }

        /// <summary>
        /// Gets/sets list of reasons for adjustment.
        /// </summary>
        public List<MaintenanceAttributeLookup> AdjustmentReasons
        {
            get => _adjustmentReasons;
            set => Set(() => AdjustmentReasons, ref _adjustmentReasons, value);
        }

        /// <summary>
        /// Gets/sets selected adjustment reason.
        /// </summary>
        public MaintenanceAttributeLookup SelectedAdjustmentReason
        {
            get => _selectedAdjustmentReason;
            set
            {
                // Set returns true only when the value actually changed, so re-selecting the same
                // reason neither marks the dialog dirty nor refreshes the command; the two setters
                // below work the same way.
                if (Set(() => SelectedAdjustmentReason, ref _selectedAdjustmentReason, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets/sets ScrappedQuantity.
        /// </summary>
        public int? ScrappedQuantity
        {
            get => _scrappedQuantity;
            set
            {
                if (Set(() => ScrappedQuantity, ref _scrappedQuantity, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets/sets Comment.
        /// </summary>
        public string Comment
        {
            get => _comment;
            set
            {
                if (Set(() => Comment, ref _comment, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets/sets Attachments.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            set => Set(() => Attachments, ref _attachments, value);
        }

        /// <summary>
        /// Command that Scraps the pending quantity.
        /// </summary>
        public RelayCommand ScrapPendingQuantityCommand => _scrapPendingQuantityCommand ??= new RelayCommand(ScrapPendingQuantity, CanScrapPendingQuantity);

        #endregion

        /// <summary>
        /// Initialises a new instance of <see cref="ScrapPendingQuantityViewModel"/> class.
        /// </summary>
        public ScrapPendingQuantityViewModel() : base("Scrap Pending Quantity", "Scrap Pending Quantity")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Refresh ScrapPendingQuantity
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Order matters: ExtractNavigationParameters fills _vesselId, which
            // GetAttachmentParameters reads when InitialiseAttachments builds the collection and
            // which GetVesselHeaderDetail reads when loading.
            ExtractNavigationParameters(parameter);
            InitialiseAttachments();
            CreateValidation();

            // A new token is created for this load; it is passed only to the reason lookup,
            // because the header load takes no token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Both loads run concurrently, and a cancellation raised by either one is absorbed
                // here, so the dialog stays open with whatever has loaded.
                await Task.WhenAll(GetVesselHeaderDetail(), GetReasonsForAdjustment(cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Raises on command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            ScrapPendingQuantityCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Extracts navigation parameters.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            // Any other parameter type is ignored, leaving the ids and the landed item unchanged
            // from an earlier refresh.
            if (parameter is LandingFormNavigationParameter navigationParameter)
            {
                _parentId = navigationParameter.ParentId;
                _vesselId = navigationParameter.VesselId;

                // An item of another view-model type becomes null through the as cast, and
                // TransformItem then does nothing.
                var itemDetail = navigationParameter.LandingFormItem as ExpectedReceiveItemResponseViewModel;
                TransformItem(itemDetail);
            }

            // Written to the field instead of through the setter, so pre-filling does not mark the
            // dialog dirty; RaisePropertyChanged then updates the binding. For example, an item
            // with RemainingQuantity 7 opens with 7 to scrap.
            if (_landedItemDetail != null)
            {
                _scrappedQuantity = _landedItemDetail.RemainingQuantity;
                RaisePropertyChanged(() => ScrappedQuantity);
            }
        }

        /// <summary>
        /// Transforms item.
        /// </summary>
        /// <param name="item">referemce of <see cref="ExpectedReceiveItemResponseViewModel"/> class.</param>
        private void TransformItem(ExpectedReceiveItemResponseViewModel item)
        {
            // A null item leaves LandedItemDetail as it was.
            if (item != null)
            {
                // Builds a separate view model over a new contract, so Cleanup on LandedItemDetail
                // does not touch the caller's item; only the fields listed here are carried over.
                LandedItemDetail = new ExpectedReceiveItemResponseViewModel(
                        new Contracts.Custom.LandingForm.ExpectedReceiveItemResponse()
                        {
                            ItemName = item.ItemName,
                            ReceivedQuantity = item.ReceivedQuantity,
                            RemainingQuantity = item.RemainingQuantity,
                            VesId = item.VesId,
                            DrawingPosition = item.DrawingPosition,
                            IsDangerousGoods = item.IsDangerousGoods,
                            LandingFormId = item.LandingFormId,
                            LandingFormReferenceNumber = item.LandingFormReferenceNumber,
                            LandingQuantity = item.LandingQuantity,
                            LandingReason = item.LandingReason,
                            MakerReferenceNumber = item.MakerReferenceNumber,
                            MeasurementUnit = item.MeasurementUnit,
                            MlaIdLandingReason = item.MlaIdLandingReason,
                            PtrId = item.PtrId,
                            SourceId = item.SourceId,
                            VivId = item.VivId,
                        },
                        NavigationContext);
            }
        }

        /// <summary>
        /// Initialises the attachments.
        /// </summary>
        private void InitialiseAttachments()
        {
            // A new collection is created on every refresh, with its vessel id taken from the
            // parameters just extracted.
            Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            Attachments.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            Attachments.OnPropertyValuesChanged += OnPropertyValuesChanged;
        }

        /// <summary>
        /// Gets the attachment parameters.
        /// </summary>
        /// <returns>returns attachment parameters</returns>
        private AttachmentParameters GetAttachmentParameters() => new()
        {
            Category = DocumentCategory.VesselInventoryLandingForm,
            DocumentSubModule = SubModule.MarineInventoryLandingForm,
            VesselId = _vesselId,
            EtxId = "GLAS00000162",
        };

        /// <summary>
        /// Raises on document collection changed
        /// </summary>
        private void OnDocumentCollectionChanged()
        {
            // Adding or removing a document re-evaluates the scrap command.
            RaiseCommandChanges();
        }

        /// <summary>
        /// On property values changed.
        /// </summary>
        private void OnPropertyValuesChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Creates validation
        /// </summary>
        private void CreateValidation()
        {
            // The rules are registered per property and return an empty string when the value is
            // acceptable.
            AddPropertyValidation(() => SelectedAdjustmentReason, () =>
            {
                if (SelectedAdjustmentReason == null)
                {
                    return "Select reason for scrapping pending quantity.";
                }

                return string.Empty;
            });
            // Quantity rules, checked in order: blank, then not positive, then above the pending
            // amount. With RemainingQuantity 5: 0 fails the second check, 6 fails the third, and 5
            // passes.
            AddPropertyValidation(() => ScrappedQuantity, () =>
            {
                if (ScrappedQuantity == null)
                {
                    return "Quantity to be scrapped cannot be blank.";
                }

                if (ScrappedQuantity <= 0)
                {
                    return "Quantity to be scrapped should be greater than zero.";
                }

                // The upper bound is applied only while a landed item is known; without one, any
                // positive quantity passes.
                if (LandedItemDetail != null && ScrappedQuantity > LandedItemDetail.RemainingQuantity)
                {
                    return "Quantity to be scrapped should be less than the pending quantity.";
                }

                return string.Empty;
            });

            // Also the only condition CanScrapPendingQuantity checks, so the button stays disabled
            // until this rule would pass.
            AddPropertyValidation(() => Comment, () =>
            {
                if (string.IsNullOrWhiteSpace(Comment))
                {
                    return "Cancellation remark cannot be blank.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Gets vessel header detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // Created once and reused; the vessel id is set on every refresh before RefreshDetail,
            // with the busy counter raised around the load.
            VesselHeaderDetail ??= new VesselHeaderDetailViewModel(NavigationContext, ID);

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Gets the list of reason for adjustment.
        /// </summary>
        private async Task GetReasonsForAdjustment(CancellationToken cancelToken)
        {
            AddIsBusy();
            // Only the scrap reason lookup code is requested, so AdjustmentReasons holds just
            // those entries.
            var lookupCodes = new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.ScrapPendingQuantityReason };
            try
            {
                // If the call is cancelled, AdjustmentReasons keeps its previous value; the
                // finally block releases the busy counter in every case.
                AdjustmentReasons = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns true if it can scrap pending quntity
        /// </summary>
        private bool CanScrapPendingQuantity()
        {
            // Only the comment controls whether the button is enabled; the reason and quantity are
            // left to the Validate() call made on execution.
            return !string.IsNullOrWhiteSpace(_comment);
        }

        /// <summary>
        /// Scraps the pending quantity.
        /// </summary>
        private void ScrapPendingQuantity()
        {
            // Nothing is sent unless validation passes.
            if (Validate())
            {
                // The save runs without being awaited, so the command returns at once while the
                // busy counter shows progress.
                _ = ScrapPendingQuantityAsync();
            }
        }

        /// <summary>
        /// Scraps the pending quantity.
        /// </summary>
        private async Task ScrapPendingQuantityAsync()
        {
            AddIsBusy();
            // A fresh token is made for the save, replacing the one created during RefreshAsync.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<Contracts.Custom.LandingForm.LandingFormItemDetail> response = null;
            // User entries go into a new LandingFormItemDetail; the identifiers of the landed item
            // are copied onto it below.
            var itemDetail = new Contracts.Custom.LandingForm.LandingFormItemDetail
            {
                ScrappedQuantity = ScrappedQuantity,
                MlaIdAdjustmentReason = SelectedAdjustmentReason?.AttributeId,
                AdjustmentRemark = Comment,
                VesId = _vesselId,
            };

            // Without a landed item the request carries only the user's entries and vessel id, so
            // its PtrId is blank and the item service is chosen.
            if (_landedItemDetail != null && itemDetail != null)
            {
                itemDetail.LandingFormId = _landedItemDetail.LandingFormId;
                itemDetail.SourceId = _landedItemDetail.SourceId;
                itemDetail.MlaIdLandingReason = _landedItemDetail.MlaIdLandingReason;
                itemDetail.ItemName = _landedItemDetail.ItemName;
                itemDetail.VivId = _landedItemDetail.VivId;
                itemDetail.LandingQuantity = _landedItemDetail.LandingQuantity;
                itemDetail.PtrId = _landedItemDetail.PtrId;
            }

            try
            {
                // A non-blank PtrId sends the request to ScrapLandedComponent; otherwise it goes
                // to ScrapLandedItemPendingQuantity.
                if (!string.IsNullOrWhiteSpace(itemDetail.PtrId))
                {
                    response = await VMService.DataService.VesselPMSService.ScrapLandedComponent(itemDetail, cancelToken);
                }
                else
                {
                    response = await VMService.DataService.VesselPMSService.ScrapLandedItemPendingQuantity(itemDetail, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancellation, response is still null, and a failed operation skips this
            // block as well; either way the dialog stays open with its entries.
            if (response != null && response.OperationSuccess)
            {
                // The success message depends on VivId: a non-blank VivId reports a pending
                // quantity, any other item reports a landed component.
                if (!string.IsNullOrWhiteSpace(itemDetail.VivId))
                {
                    _ = VMService.DialogService.AlertOnUI(MessageType.Success, "Pending quantity scrapped.");
                }
                else
                {
                    _ = VMService.DialogService.AlertOnUI(MessageType.Success, "Landed Component scrapped.");
                }

                // Attachments are uploaded only when the service returns an item id to attach them
                // to.
                if (response.Result != null && !string.IsNullOrWhiteSpace(response.Result.LfiId))
                {
                    await UploadAttachments(response.Result.LfiId);
                }

                // The token is the parent id followed by a fixed suffix, so only the screen
                // registered under that combined token learns of the result.
                Messenger.Default.Send<bool>(response.OperationSuccess, _parentId + "ScrappedPendingQuantityToken");

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Uploads the attachments.
        /// </summary>
        /// <param name="lfiId">It represents the landing form item identifier.</param>
        public async Task UploadAttachments(string lfiId)
        {
            // Does nothing when the collection has already been released by Cleanup.
            if (_attachments != null)
            {
                if (_attachments.Parameters != null)
                {
                    // Points the collection's parameters at the newly created item so the
                    // documents are linked to it.
                    _attachments.Parameters.SourceId = lfiId;
                    _attachments.Parameters.VesselId = _vesselId;
                }

                AddIsBusy();
                try
                {
                    // The upload uses the landed-item attachment category rather than the
                    // landing-form category the collection was created with.
                    await _attachments.UploadAttachments(_vesselId, lfiId, DocumentCategory.VesselInventoryLandedItemAttachment);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Cleans Up the resource/variables etc.
        /// </summary>
        public override void Cleanup()
        {
            // Each child view model is cleaned up before its field is cleared, and base.Cleanup
            // runs last.
            if (_landedItemDetail != null)
            {
                _landedItemDetail.Cleanup();
                _landedItemDetail = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // The reason list is emptied and released, and the selection is cleared straight
            // through its field, so no dirty marking or command refresh is triggered.
            if (_adjustmentReasons != null)
            {
                _adjustmentReasons.Clear();
                _adjustmentReasons = null;
            }

            if (_selectedAdjustmentReason != null)
            {
                _selectedAdjustmentReason = null;
            }

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            // Set to null so a later access to the property builds a new command.
            _scrapPendingQuantityCommand = null;

            base.Cleanup();
        }
    }
}
