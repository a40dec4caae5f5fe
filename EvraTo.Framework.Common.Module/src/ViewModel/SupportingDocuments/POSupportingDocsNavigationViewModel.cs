/*
 * Opens a pane for adding supporting documents to a purchase order. RefreshAsync reads the order
 * details from a parameter dictionary and replaces the cancellation token. It then loads, one
 * after another, the document categories (trimmed by order stage), a transfer-to-office status and
 * the allowed extensions, and only then builds a POSupportingDocumentData. That second type turns
 * each picked file path into a SupportingDocumentViewModel carrying the company, order number,
 * vessel and status it was given, with validation set up. Cleanup tears down the categories, the
 * attachment and the cached extension list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments
{
    public class POSupportingDocsNavigationViewModel : BaseNavigationViewModel
    {
        #region Local Variables        
        private int? _maxAttachmentSizeInKb;
        private string _vesselId;
        private string _fileExtensions;
        /// <summary>
        /// Null when the PurchaseOrderStage entry is null or not a PurchaseOrderStage; in that case
        /// no categories are filtered out.
        /// </summary>
        private PurchaseOrderStage? _stage;
        private POSupportingDocumentData _attachment;
        private List<SubModuleCategory> _documentCategoryTypes;
        /// <summary>
        /// Kept across refreshes: GetAllowedExtension only calls the service while this is null or
        /// empty, and only Cleanup empties it again.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        #endregion
        #region public Properties
        public POSupportingDocumentData Attachment
        {
            get
            {
                return _attachment;
            }
            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }
        public List<SubModuleCategory> DocumentCategoryTypes
        {
            get
            {
                return _documentCategoryTypes;
            }
            set
            {
                Set(() => DocumentCategoryTypes, ref _documentCategoryTypes, value);
            }
        }
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get
            {
                return _cloudEntityExtensionDetails;
            }
            set
            {
                Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value);
            }
        }
        #endregion
        #region Constructors
        public POSupportingDocsNavigationViewModel()
            : base("Add", "Add", new ResourceIcon("NotesGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        /// <summary>
        /// The order's supporting documents open the pane with the order's company, number, vessel,
        /// stage, sub module, allowed file types and the files to add; the categories, the vessel's
        /// attachment status and the allowed extensions are loaded before the attachment is built.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Anything other than a string-keyed object dictionary makes the refresh a no-op, so
            // the previous Attachment stays in place.
            var parameters = parameter as Dictionary<string, object>;
            if (parameters == null)
            {
                return;
            }

            // The old token is released before a new one is made, so the three loads below all run
            // under the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // VesselId, PurchaseOrderStage, SubModule, FilesToUpload, AccountingCompanyId and
            // OrderNumber are read with the indexer and must be present, or a KeyNotFoundException
            // is thrown; only FileExtensions is optional and falls back to null.
            _vesselId = parameters["VesselId"] as string;
            _stage = parameters["PurchaseOrderStage"] as PurchaseOrderStage?;
            _fileExtensions = parameters.ContainsKey("FileExtensions") ? parameters["FileExtensions"] as string : null;
            // _stage must already be set here because the category filter reads it; the SubModule
            // entry is unboxed, so it must hold a SubModule value.
            await GetAttachmentCategoryTypes((SubModule)parameters["SubModule"], token);
            var attachmentStatus = await GetVesselAttachmentProfile(token);
            await GetAllowedExtension(token);
            // Built last so it receives the loaded status and extension list; if the status call
            // was skipped or cancelled, it gets null.
            Attachment = new POSupportingDocumentData(NavigationContext, Close, parameters["FilesToUpload"] as List<string>, parameters["AccountingCompanyId"] as string, parameters["OrderNumber"] as string, _vesselId, attachmentStatus, _fileExtensions)
            {
                CloudEntityExtensionDetails = _cloudEntityExtensionDetails
            };
        }

        #region service calls
        /// <summary>
        /// The status is only fetched in vessel view; outside it, or when the call is cancelled,
        /// null is returned. Other exceptions propagate once RemoveIsBusy has run.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(System.Threading.CancellationToken token)
        {
            int? status = null;
            if (IsVesselView)
            {
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
            return status;
        }

        private async Task GetAttachmentCategoryTypes(SubModule subModule, System.Threading.CancellationToken token)
        {
            List<SubModuleCategory> categories = null;
            AddIsBusy();
            try
            {
                var request = new SubModuleCategoryRequest();
                request.SubModuleId = subModule.GetKeyValue();
                // Only cancellation is swallowed; then categories stays null and the filter below
                // is skipped.
                categories = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Example: with a stage set to anything but PartialPODelivered, the PO delivery
            // document, stage-3 PO document and RA technical specification categories are removed.
            // With no stage, or PartialPODelivered, every returned category stays.
            if (_stage.HasValue && _stage != PurchaseOrderStage.PartialPODelivered && categories != null && categories.Any())
            {
                categories.RemoveAll(x => x.DctId == DocumentCategoryType.PODeliveryDocument.GetKeyValue() || x.DctId == DocumentCategoryType.PODocumentAtStage3.GetKeyValue() || x.DctId == DocumentCategoryType.RATechnicalSpecification.GetKeyValue());
            }
            // A fresh list is assigned, so the setter always gets a new reference; a cancelled or
            // null result becomes an empty list rather than null.
            DocumentCategoryTypes = new List<SubModuleCategory>(categories ?? new List<SubModuleCategory>());
        }
        private async Task GetMaxAttachmentSize()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new MaxAttachmentSizeRequest() { VesselId = _vesselId, ExtId = "GLAS00000013" };
                AddIsBusy();
                System.Threading.CancellationToken token = new System.Threading.CancellationToken();
                try
                {
                    _maxAttachmentSizeInKb = await VMService.DataService.SSMarineDocumentAPI.GetMaxAttachmentSizeByVesselProfile(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }
        /// <summary>
        /// If the call is cancelled the cache keeps its previous value, possibly null, and the new
        /// attachment then receives that value.
        /// </summary>
        private async Task GetAllowedExtension(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                {
                    _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000013", null, token);
                }

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Order: categories first, then the attachment (its own Cleanup, then null), then the
        /// extension cache, and the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentCategoryTypes != null)
            {
                _documentCategoryTypes.Clear();
                _documentCategoryTypes = null;
            }
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
    /// <summary>
    /// Supplies OnItemCreation, which turns file paths into documents that all share this order's
    /// company, number, vessel and attachment status.
    /// </summary>
    public class POSupportingDocumentData : BaseAttachmentViewModel
    {
        #region Local Variables
        private string _coyId;
        private string _orderNumber;
        private string _vesselId;
        private int? _attachmentStatus;
        #endregion
        #region Constructor
        /// <summary>
        /// Documents of the files for the order of the accounting company on the vessel; each new
        /// document takes the vessel's attachment status.
        /// </summary>
        public POSupportingDocumentData(INavigationContext navigationContext, Action closeAction, List<string> files, string coyId, string orderNumber, string vesselId, int? attachmentStatus, string fileFilter)
            : base(navigationContext, closeAction, null, files, null, fileFilter)
        {
            _coyId = coyId;
            _orderNumber = orderNumber;
            _vesselId = vesselId;
            _attachmentStatus = attachmentStatus;
        }
        #endregion
        #region Abstract Methods        
        /// <summary>
        /// Each path becomes one SupportingDocumentViewModel; an empty file list gives an empty
        /// collection.
        /// </summary>
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            var attachments = new SpecialisedObservableCollection<SupportingDocumentViewModel>(NavigationContext, files.Select(x => new SupportingDocumentViewModel(NavigationContext, _coyId, _orderNumber, x, _vesselId, _attachmentStatus)));
            // ToList takes a snapshot so List.ForEach can be used. Rules are added and dirty
            // tracking is started on every item before the collection is handed back.
            attachments.ToList().ForEach(x =>
            {
                x.AddValidationRules();
                x.SetStartMarkDirty();
            });
            return attachments;
        }
        #endregion
    }
}
