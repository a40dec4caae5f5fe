namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
    using System.Collections.Generic;

    /// <summary>
    /// Attachment navigation view model.,
    /// </summary>
    [System.Obsolete]
    public class AttachmentNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Attachment,
        /// </summary>
        private AttachmentDataViewModel _attachment;

        /// <summary>
        /// Gets or sets the attachment,,
        /// </summary>
        /// <value>
        /// The attachment,,
        /// </value>
        public AttachmentDataViewModel Attachment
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

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentNavigationViewModel"/> class.,
        /// </summary>
        public AttachmentNavigationViewModel()
            : base(@"Add Attachments", @"Add Attachments", new ResourceIcon("NotesGeometry"))
        {
        }

        /// <summary>
        /// Refreshes the specified parameter.,
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a string-keyed dictionary is ignored, leaving the
                // current attachment in place.
                Dictionary<string, object> info = parameter as Dictionary<string, object>;

                if (info != null)
                {
                    // The indexer throws KeyNotFoundException when the dictionary has no
                    // "FilesToUpload" key; only a present key with a null value is skipped.
                    if (info["FilesToUpload"] != null)
                    {
                        // The direct cast throws InvalidCastException unless the value is a
                        // List<string>.
                        List<string> files = (List<string>)info["FilesToUpload"];

                        this.Attachment = new AttachmentDataViewModel(this.NavigationContext, info, files, Close);
                    }
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.,
        /// </summary>
        public override void Cleanup()
        {
            if (Attachment != null)
            {
                // The attachment is cleaned up before the reference is dropped, so its own
                // resources are released rather than left to the previous owner.
                Attachment.Cleanup();
                Attachment = null;
            }

            base.Cleanup();
        }
    }
}
