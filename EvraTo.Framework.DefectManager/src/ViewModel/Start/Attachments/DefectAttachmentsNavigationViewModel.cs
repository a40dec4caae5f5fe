/*
 * Navigation entry that hosts the attachment upload screen. It creates a
 * DefectAttachmentDataViewModel from the refresh parameter and releases it on cleanup.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.Attachments
{
    public class DefectAttachmentsNavigationViewModel : BaseNavigationViewModel
    {
        #region Field

        private DefectAttachmentDataViewModel _attachment;

        #endregion Field

        #region Constructors

        public DefectAttachmentsNavigationViewModel()
            : base("Add Attachments", "Add Attachments", new ResourceIcon("NotesGeometry"))
        {
        }

        #endregion Constructors

        #region Properties

        public DefectAttachmentDataViewModel Attachment
        {
            get { return _attachment; }
            set { Set(() => Attachment, ref _attachment, value); }
        }

        #endregion Properties

        #region Method

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameters;
                parameters = parameter as Dictionary<string, object>;

                // The same dictionary is passed on whole, so it must also carry the VesselId,
                // ParentId, DefectWorkOrderId and DocumentType keys the data view model reads. A
                // dictionary without a FilesToUpload key throws here rather than being skipped.
                if (parameters != null && parameters["FilesToUpload"] != null)
                {
                    List<string> files = (List<string>)parameters["FilesToUpload"];
                    // Close is handed over as the close action. Each refresh replaces any earlier
                    // Attachment without calling its Cleanup.
                    Attachment = new DefectAttachmentDataViewModel(NavigationContext, parameters, files, Close);
                }
            }
        }

        public override void Cleanup()
        {
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }
            base.Cleanup();
        }

        #endregion Method
    }
}
