/*
 * Upload screen model that turns a list of file paths into new attachment wrappers for the base
 * attachment screen. Initialise stores the parent id, vessel id, category and optional profile
 * status from a dictionary parameter, and OnItemCreation passes these values to every wrapper it
 * creates. Saving also requires the selected document to be a wrapper that can itself save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Exceptions;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Attachments
{
    [Obsolete]
    public class AttachmentsDataViewModel : BaseAttachmentViewModel
    {
        private string _parentId;
        private string _vesselId;
        private DocumentCategory _category;
        private Nullable<int> _attachmentProfileStatus;

        public AttachmentsDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction,
            int maxUploadFileCount, int uploadedFileCount)
            : base(context, closeAction, files, parameter, maxUploadFileCount, uploadedFileCount, null)
        {
        }

        public override void Initialise(object parameter)
        {
            // The keys ParentId, VesselId and DocumentCategory must be present, while
            // AttachmentsProfileStatus is optional and becomes null when it is absent.
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            _parentId = (string)param["ParentId"];
            _vesselId = (string)param["VesselId"];
            _category = (EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory)param["DocumentCategory"];
            _attachmentProfileStatus = param.ContainsKey("AttachmentsProfileStatus") ? (Nullable<int>)param["AttachmentsProfileStatus"] : null;
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Each file path becomes one wrapper that carries the values stored by Initialise.
            SpecialisedObservableCollection<AttachmentWrapper> returnFiles = new SpecialisedObservableCollection<AttachmentWrapper>(NavigationContext,
                files.Select(x => new AttachmentWrapper(NavigationContext, _vesselId, null, x, _parentId, _category, _attachmentProfileStatus)));
            // Each new wrapper gets its validation rules and is marked dirty from the start.
            returnFiles.ToList().ForEach(x => { x.AddValidationRules(); x.SetStartMarkDirty(); });
            return returnFiles;
        }

        protected override bool CanSave()
        {
            // A selection that is not an AttachmentWrapper becomes null through the as cast, which
            // disables saving.
            AttachmentWrapper selectedDocument = SelectedDocument as AttachmentWrapper;
            return base.CanSave() && selectedDocument != null && selectedDocument.CanSave();
        }
    }
}
