/*
 * Builds the AttachmentWrapper items for the files chosen on the add-attachments screen and allows
 * saving only for a valid selected document. Initialise takes the parent id, document category and
 * transfer status from a keyed dictionary, with defaults of an empty id, PlannedMaintenanceItem
 * and null. OnItemCreation passes these values to each new wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments
{
    public class AttachmentsDataViewModel : BaseAttachmentViewModel
    {
        #region Variables

        private string _parentId;
        private string _vesselId;

        private DocumentCategory _category;
        private int? _attachementStatus;

        #endregion Variables

        #region .ctor

        public AttachmentsDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction, int maxUploadFileCount, int uploadedFileCount) : base(context, closeAction, files, parameter, maxUploadFileCount, uploadedFileCount)
        {
        }

        #endregion .ctor

        #region Public Methods

        public override void Initialise(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            _parentId = param.ContainsKey("ParentId") ? (string)param["ParentId"] : string.Empty;
            _category = param.ContainsKey("DocumentCategory") ? (DocumentCategory)param["DocumentCategory"] : DocumentCategory.PlannedMaintenanceItem;
            _attachementStatus = param.ContainsKey("AttachmentsProfileStatus") ? (int?)param["AttachmentsProfileStatus"] : null;
        }

        #endregion Public Methods

        #region Protected Methods

        public override IEnumerable<EvraTo.Framework.Common.Model.IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Each file path becomes a wrapper numbered from 1 in input order, so two files get 1
            // and 2. Validation rules are attached to each wrapper before it is marked dirty.
            int count = 0;
            var ettListLocal = new SpecialisedObservableCollection<AttachmentWrapper>(NavigationContext, files.Select
                    (x => new AttachmentWrapper(NavigationContext, _vesselId, null, x, _parentId, _category, ++count, this._attachementStatus)).ToList());
            ettListLocal.ToList().ForEach(x =>
            {
                x.AddValidationRules();
                x.SetStartMarkDirty();
            });
            return ettListLocal;
        }

        protected override bool CanSave()
        {
            // Saving also requires the selection to be an AttachmentWrapper whose own CanSave
            // passes; a null or different selection disables it.
            var selectedDoc = SelectedDocument as AttachmentWrapper;
            return base.CanSave() && selectedDoc != null && selectedDoc.CanSave();
        }
        #endregion Protected Methods
    }
}
