/*
 * Sets up the attachments tab of the work-done report editor, backed by a document collection
 * whose filter depends on view mode and work-order status. The constructor stores the shared work
 * order, vessel id and mode, decides between showing all attachments or only the
 * reports-and-certificates type, then builds and refreshes the collection. Changes to the
 * collection are relayed to the owner through the ExternalChanges delegate. Validate asks every
 * document to validate, and Cleanup releases the collection, the shared work order and the
 * delegate.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone
{
    public class EditReportWorkDoneAttachmentsTabViewModel : TabItemViewModel
    {

        #region Delegates

        /// <summary>
        /// Raised whenever the attachment collection reports a change, so the owning editor can
        /// react; it is cleared in Cleanup.
        /// </summary>
        public Action ExternalChanges;

        #endregion;

        #region private backing fields

        private bool _displayAll;
        /// <summary>
        /// Work order shared with the owning editor; its HdwId becomes the attachment SourceId, and
        /// this tab calls Cleanup on it when it is cleaned up.
        /// </summary>
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        private string _vesselId;
        private bool _isInViewMode;
        private  DocumentDetailCollectionViewModel _items;
        #endregion

        #region Public properties

        public bool IsInViewMode { get => _isInViewMode; set { Set(() => IsInViewMode, ref _isInViewMode, value); } }
        public DocumentDetailCollectionViewModel Items { get => _items; set { Set(() => Items, ref _items, value); } }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Items null, so Validate returns true and Cleanup skips the collection.
        /// </summary>
        public EditReportWorkDoneAttachmentsTabViewModel()
        { }

        public EditReportWorkDoneAttachmentsTabViewModel(INavigationContext navigationContext,
            HotelDefectReportWorkOrderViewModel sharedObject,
            string vesselId,
            bool isInViewMode)
            : base(navigationContext, "ATTACHMENTS", true)
        {

            IsInViewMode = isInViewMode;
            _sharedObject = sharedObject;
            _vesselId = vesselId;
            // True only in view mode when there is no work order, no status, or a status other
            // than HDM_Completed. In edit mode it is always false, and a completed work order in
            // view mode also gives false, so both load the filtered list.
            _displayAll = IsInViewMode && (_sharedObject == null || string.IsNullOrWhiteSpace(_sharedObject.StatusId)
                || _sharedObject.StatusId != EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.HDM_Completed));
            // Must run after the fields above are set, because it reads _displayAll, _sharedObject
            // and _vesselId.
            InitialiseFileAttachments();
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
            }
        }

        #endregion
        #region Overriden Methods

        public override bool Validate()
        {
            bool isValid = true;
            if (Items!=null && Items.Any())
            {
                // item.Validate() is evaluated before isValid, so every item is still validated
                // after one fails. For three items returning true, false and true, all three run
                // and the result is false.
                Items.ToList().ForEach(item => { isValid = item.Validate() && isValid; });
            }
            return isValid;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the collection only while Items is null, then refreshes it in every case. The two
        /// branches differ only in their filter: the unfiltered one passes an EtxId, the filtered
        /// one passes the ReportsAndCertificates DctId.
        /// </summary>
        private void InitialiseFileAttachments()
        {
            if (_displayAll)
            {
                if (Items == null)
                {
                    Items = new DocumentDetailCollectionViewModel(NavigationContext,
                        new AttachmentParameters()
                        {
                            SourceId = (_sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.HdwId)) ? _sharedObject.HdwId : null,
                            IsFinalSave = false,
                            VesselId = _vesselId,
                            DocumentSubModule = SubModule.HM_MODULE,
                            Category = DocumentCategory.HM_WorkOrder,
                            EtxId = "GLAS00000103"
                        });

                    // Subscribing only when the collection is created keeps the handler from being
                    // attached twice.
                    Items.OnDocumentCollectionChanged += RaiseExternalChanges;
                }
            }
            else
            {
                if (Items == null)
                {
                    Items = new DocumentDetailCollectionViewModel(NavigationContext,
                       new AttachmentParameters()
                       {
                           SourceId = (_sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.HdwId)) ? _sharedObject.HdwId : null,
                           IsFinalSave = false,
                           VesselId = _vesselId,
                           DocumentSubModule = SubModule.HM_MODULE,
                           Category = DocumentCategory.HM_WorkOrder,
                           DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.ReportsAndCertificates)
                       });

                    Items.OnDocumentCollectionChanged += RaiseExternalChanges;
                }

            }

            // Runs after either branch, so the documents are reloaded even when Items already
            // existed.
            Items.Refresh();
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        #endregion

        #region Cleanup Method

        /// <summary>
        /// Unsubscription is not needed here, because the collection is cleaned up and dropped and
        /// ExternalChanges is nulled before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            ExternalChanges = null;

            base.Cleanup();
        }
        #endregion
    }
}
