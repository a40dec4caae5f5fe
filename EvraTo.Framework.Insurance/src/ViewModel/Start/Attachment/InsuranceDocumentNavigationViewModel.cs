/*
 * Hosts the Add Attachments popup. Refresh takes the files to upload from the navigation
 * dictionary and builds an InsuranceDocumentDataViewModel from them, passing the whole dictionary
 * on as that model's parameters. On close, the popup may broadcast that attachments were uploaded
 * before it closes.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Attachment
{
    public class InsuranceDocumentNavigationViewModel : BaseNavigationViewModel
    {
        private InsuranceDocumentDataViewModel _attachment;
        public InsuranceDocumentDataViewModel Attachment
        {
            get { return _attachment; }
            set { Set(() => Attachment, ref _attachment, value); }
        }

        public InsuranceDocumentNavigationViewModel()
            : base("Add Attachments", "Add Attachments", new ResourceIcon("NotesGeometry"))
        {
            if (IsInDesignMode)
            {
                Attachment = new InsuranceDocumentDataViewModel();
            }
        }

        /// <summary>
        /// Needs a Dictionary&lt;string, object&gt; whose FilesToUpload entry is a
        /// List&lt;string&gt;; without that key, Attachment is left as it was.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parmsDict = parameter as Dictionary<string, object>;
                if (parmsDict != null && parmsDict.ContainsKey("FilesToUpload"))
                {
                    var files = (List<string>)parmsDict["FilesToUpload"];
                    Attachment = new InsuranceDocumentDataViewModel(NavigationContext, parmsDict, files, CloseWithSendPoupClosedMessage);
                }
            }
        }

        /// <summary>
        /// A null string is sent on the InsuranceAttachmentUploaded token only in attachment-tab
        /// mode and only when at least one item reached Success; CloseAfterSave runs in every case.
        /// </summary>
        private void CloseWithSendPoupClosedMessage()
        {
            if (Attachment != null && Attachment.IsAttachmentTabModeEnable && Attachment.Items != null && Attachment.Items.Any(obj => obj.UploadState == UploadStates.Success))
            {
                Messenger.Default.Send((string)null, "InsuranceAttachmentUploaded");
            }
            CloseAfterSave();
        }

        /// <summary>
        /// The attachment model is cleaned before the reference is cleared so that its items
        /// release their resources.
        /// </summary>
        public override void Cleanup()
        {
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }
            base.Cleanup();
        }
    }
}
