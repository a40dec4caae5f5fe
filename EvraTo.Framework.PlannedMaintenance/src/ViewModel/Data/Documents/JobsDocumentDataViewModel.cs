/*
 * A view model for uploading attachments to work-order jobs. Initialise reads a parent id and an
 * optional profile status from a parameter dictionary. OnItemCreation uses both values to turn
 * each chosen file path into a DocumentViewModel in the work-order attachment category. Initialise
 * must therefore run before any files are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ModuleNavigation = EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents
{
    public class JobsDocumentDataViewModel : BaseAttachmentViewModel
    {
        private string _parentId;
        private int? _attachementStatus;
        public JobsDocumentDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction, int maxUploadFileCount, int uploadedFileCount) : base(context, closeAction, files, parameter, maxUploadFileCount, uploadedFileCount)
        { }


        public override void Initialise(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            // The parameter must be a Dictionary<string, object> with a string "ParentId" entry.
            // "AttachmentsProfileStatus" is optional, and the status stays null when that key is
            // absent.
            _parentId = (string)param["ParentId"];
            _attachementStatus = param.ContainsKey("AttachmentsProfileStatus") ? (int?)param["AttachmentsProfileStatus"] : null;

        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {

            var docs = new SpecialisedObservableCollection<DocumentViewModel>(NavigationContext, files.Select(x => new DocumentViewModel(NavigationContext, null, null, x, DocumentCategory.WORK_ORDER_ATTACHMENTS, _parentId, _attachementStatus)));
            // ToList copies the collection into a list so that SetStartMarkDirty runs on every new
            // document before the collection is returned.
            docs.ToList().ForEach(x =>
            {
                x.SetStartMarkDirty();
            });
            return docs;
        }

        protected override bool CanSave()
        {
            var doc = SelectedDocument as DocumentViewModel;
            // This is false when nothing is selected or the selection is not a DocumentViewModel,
            // even if the base checks pass.
            return base.CanSave() && doc != null && doc.CanSave();
        }

    }
}
