/*
 * A view model for uploading supporting documents. Initialise stores a parent id, a DctId and an
 * optional profile status. OnItemCreation passes these into a SupportingDocumentViewModel for each
 * file path and then fires the OnFilesAdded callback. When built with a selected document, it
 * listens to that document's property changes so command states are re-evaluated, and CanSave is
 * decided by that document. Cleanup drops the callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using ModuleNavigation = EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents
{
    public class SupportingDocumentsDataViewModel : BaseAttachmentViewModel
    {
        private string _parentId;
        private string _dctId;
        private int? _vesselProfileStatus;
        public SupportingDocumentsDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction, int maxUploadFileCount, int uploadedFileCount, int? maxUploadFileSize) : base(context, closeAction, files, parameter, maxUploadFileCount, uploadedFileCount, maxUploadFileSize)
        { }

        public SupportingDocumentsDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction, int maxUploadFileCount, int uploadedFileCount, SupportingDocumentViewModel selectedDocument, int? maxUploadFileSize) : base(context, closeAction, files, parameter, maxUploadFileCount, uploadedFileCount, maxUploadFileSize)
        {
            // A null selectedDocument leaves the selection to the base class and adds no handler.
            if (selectedDocument != null)
            {
                // The handler is attached before the document becomes SelectedDocument. From then
                // on any edit to the document re-raises command changes, so Save's enabled state
                // follows the edits.
                selectedDocument.PropertyChanged += SelectedDocument_PropertyChanged;
                SelectedDocument = selectedDocument;
            }
        }

        private void SelectedDocument_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// A public delegate that is called after every batch of created items, even an empty one.
        /// Setting it replaces any previous handler instead of adding to it.
        /// </summary>
        public Action OnFilesAdded;
        private void RaiseOnFilesAdded()
        {
            if (OnFilesAdded != null)
            {
                OnFilesAdded();
            }
        }

        public override void Initialise(object parameter)
        {
            // A null parameter leaves all three fields null. A non-null parameter must be a
            // dictionary with "ParentId" and "DctId" entries, while "AttachmentsProfileStatus" may
            // be missing.
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                _parentId = (string)param["ParentId"];
                _dctId = (string)param["DctId"];
                _vesselProfileStatus = param.ContainsKey("AttachmentsProfileStatus") ? (int?)param["AttachmentsProfileStatus"] : null;
            }
        }
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            SpecialisedObservableCollection<SupportingDocumentViewModel> docs = null;

            // In design mode the documents are built with the parameterless constructor, carry no
            // parent data and are not marked dirty.
            if (IsInDesignMode)
            {
                docs = new SpecialisedObservableCollection<SupportingDocumentViewModel>(NavigationContext, files.Select(x => new SupportingDocumentViewModel()));
            }
            else
            {
                docs = new SpecialisedObservableCollection<SupportingDocumentViewModel>(NavigationContext, files.Select(x => new SupportingDocumentViewModel(NavigationContext, null, null, x, _parentId, _dctId, _vesselProfileStatus)));
                docs.ToList().ForEach(x => x.SetStartMarkDirty());
            }

            // This is raised only after the collection has been constructed, so handlers run after
            // the new documents exist.
            RaiseOnFilesAdded();
            return docs;
        }

        protected override bool CanSave()
        {
            var doc = SelectedDocument as SupportingDocumentViewModel;
            // This does not consult base.CanSave. A selected document that can save is enough when
            // it is dirty or the view is in add mode. For example, an unchanged existing document
            // outside add mode gives false.
            return doc != null && doc.CanSave() && (doc.IsDirty || IsAddMode);
        }

        public override void Cleanup()
        {
            // The callback is cleared first so that no subscriber stays referenced once the base
            // cleanup has run.
            OnFilesAdded = null;
            base.Cleanup();
        }

    }
}
