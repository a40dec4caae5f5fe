/*
 * Prepares the files chosen for upload as attachment items, passing the file-count limits and the
 * size limit (in kilobytes, multiplied up to bytes) to the base class. Each file path becomes a
 * validated DocumentDetailViewModel owned by the parent id from the navigation parameters. Saving
 * also requires the selected item to pass its own check. Cleanup releases the attachment
 * parameters before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Document;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Attachments
{
    public class DocumentDataViewModel : BaseAttachmentViewModel
    {

        #region Fields
        private string _parentId;
        private AttachmentParameters _attachmentParameters;
        #endregion

        /// <summary>
        /// Creates the view model for the files to upload; the size limit comes in kilobytes and is
        /// checked in bytes.
        /// </summary>
        public DocumentDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction, int maxUploadFileCount, int uploadedFileCount, int? maxAttachmentSizeInKb = null)
            : base(context, closeAction, files, parameter, maxUploadFileCount, uploadedFileCount, maxAttachmentSizeInKb * 1024)
        {
            // Initialise runs after the base constructor, so the parent id and parameters are set
            // only from this point; the parameter must be a dictionary holding
            // "ParentNavigationIdKey" and "Parameters", or these lines throw.
            Initialise(parameter);
        }

        public override void Initialise(object parameter)
        {
            Dictionary<string, object> paramDictionary = parameter as Dictionary<string, object>;
            _parentId = (string)paramDictionary["ParentNavigationIdKey"];
            _attachmentParameters = (AttachmentParameters)paramDictionary["Parameters"];
        }
        
        #region Override Methods
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Each path becomes a new item tied to this navigation context and to the shared
            // parent id and attachment parameters.
            SpecialisedObservableCollection<DocumentDetailViewModel> documents = new SpecialisedObservableCollection<DocumentDetailViewModel>(NavigationContext, files.Select(x => new DocumentDetailViewModel(NavigationContext, _attachmentParameters, x, _parentId, true)));
            // Every item gets its validation rules and a starting dirty mark before it is
            // returned.
            documents.ToList().ForEach(x => 
            {
                x.AddValidationRules();
                x.SetStartMarkDirty();
            });
            return documents;
        }
        #endregion
        protected override bool CanSave()
        {
            // A selected item that is not a DocumentDetailViewModel, or no selection at all,
            // disables saving.
            DocumentDetailViewModel doc = SelectedDocument as DocumentDetailViewModel;
            return base.CanSave() && doc != null && doc.CanSave();
        }

        public override void Cleanup()
        {
            // The parameters are cleaned up before the base cleanup runs; the setter below raises
            // no change notification.
            if(_attachmentParameters != null) 
            { 
                _attachmentParameters.Cleanup();
                _attachmentParameters = null;
            }
            base.Cleanup();
        }

        public AttachmentParameters AttachmentParameters
        {
            get { return _attachmentParameters; }
            set { _attachmentParameters = value; }
        }
    }
}
