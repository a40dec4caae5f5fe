/*
 * Manages the attachments tab for reporting work done on a hotel defect work order. The
 * constructor stores the shared work order and vessel id, then builds a document collection keyed
 * to the work order's HdwId and refreshes it. Changes in that collection are passed on through the
 * ExternalChanges callback. Validate combines the results of every attachment item, and Cleanup
 * releases the collection and the shared work order and drops the callback.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    public partial class ReportWorkDoneAttachmentsTabViewModel : TabItemViewModel
    {
        #region --Members declaration--
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        private DocumentDetailCollectionViewModel _items;
        private string _vesselId;
        /// <summary>
        /// Optional callback raised whenever the attachment collection reports a change; it is set
        /// to null in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region --Properties--
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        #endregion

        #region --Public methods--
        #region --Constructor--
        public ReportWorkDoneAttachmentsTabViewModel(Common.Services.INavigationContext navigationContext, HotelDefectReportWorkOrderViewModel sharedObject, string vesselId) : base(navigationContext, "ATTACHMENTS", true, false)
        {
            _sharedObject = sharedObject;
            _vesselId = vesselId;
            // Runs before the design-mode check, so at design time the collection built here is
            // replaced by the sample one below.
            InitialiseFileAttachments();
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                Items.Add(new DocumentDetailViewModel(new Contracts.Custom.Document.DocumentDetail() { CreatedOn = new DateTime(2018, 06, 01), Title = "New Lamp Picture" }, NavigationContext));
            }
        }
        #endregion

        #region --Overrides---
        public override bool Validate()
        {
            bool isValid = true;
            if (Items != null && Items.Any())
                Items.ToList().ForEach(item => { isValid = item.Validate() & isValid; });
            return isValid;
        }
        #endregion
        #endregion

        #region --Private methods--
        private void InitialiseFileAttachments()
        {
            if (Items == null)
            {
                // SourceId is null when there is no shared work order or its HdwId is blank, for
                // example a work order that has no id yet.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters() { SourceId = _sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.HdwId) ? _sharedObject.HdwId : null, IsFinalSave = false, VesselId = _vesselId, DocumentSubModule = SubModule.Hotel_Defect, Category = DocumentCategory.Hotel_Defect, DctId = EnumsHelper.GetKeyValue<DocumentCategoryType>(DocumentCategoryType.SourceObject), EtxId = "GLAS00000103" });
                // Subscribed only when the collection is first created, so a later call on an
                // existing collection does not add a second handler.
                Items.OnDocumentCollectionChanged += RaiseExternalChanges;
            }
            // Refresh runs on every call, whether or not the collection was just created.
            Items.Refresh();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }

        #endregion

        #region --Cleanup---
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (_sharedObject != null)
            {
                // This tab also calls Cleanup on the shared work order it was given, then drops
                // its reference.
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            ExternalChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}
