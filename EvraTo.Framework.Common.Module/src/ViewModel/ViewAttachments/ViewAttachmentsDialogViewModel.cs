namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments
{
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.ViewModel;
    using AttachmentParameters = EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters;

    /// <summary>
    /// Represents the view model of common attachments DialogView.
    /// </summary>
    public class ViewAttachmentsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the source Id.
        /// </summary>
        private string _sourceId;

        /// <summary>
        /// Holds the parent Id.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Holds the attachment parameters.
        /// </summary>
        private AttachmentParameters _attachmentsParameters;

        /// <summary>
        /// Holds the saved attachments.
        /// </summary>
        private DocumentDetailCollectionViewModel _savedAttachments;

        /// <summary>
        /// Holds the document detail collection view model.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// Gets or sets the document detail collection view model.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return this._attachments;
            }

            set
            {
                this.Set(() => this.Attachments, ref this._attachments, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewAttachmentsDialogViewModel"/> class.
        /// </summary>
        public ViewAttachmentsDialogViewModel()
            : base("Attachments", "Attachments", null)
        {
            if (this.IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Refreshes the view model with the passed parameter.
        /// </summary>
        /// <param name="parameter"> The parameter to be used to load the model.</param>
        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);

            // A source id means a live record whose attachments are fetched; without one, the
            // collection passed in by the caller is shown.
            if (!string.IsNullOrWhiteSpace(this._sourceId))
            {
                this.InitialiseAttachments();
                this.RefreshAttachments();
            }
            else
            {
                // If no Attachments entry was passed, this is null, or the value kept from an
                // earlier call.
                this.Attachments = this._savedAttachments;
            }
        }

        /// <summary>
        /// Refreshes the attachments.
        /// </summary>
        private void RefreshAttachments()
        {
            this.Attachments?.Refresh();
        }

        /// <summary>
        /// Initialises the attachments.
        /// </summary>
        private void InitialiseAttachments()
        {
            // The collection is built once and reused, so parameters from a later call do not
            // rebuild it.
            if (this._attachments == null)
            {
                this.Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext, this._attachmentsParameters);
            }
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                if (parameters != null)
                {
                    // SourceId, ParentId and AttachmentParameters keys are required; a missing key
                    // throws. Convert.ToString turns null into an empty string.
                    this._sourceId = Convert.ToString(parameters["SourceId"]);
                    this._parentId = Convert.ToString(parameters["ParentId"]);
                    this._attachmentsParameters = parameters["AttachmentParameters"] as AttachmentParameters;

                    // Attachments is optional, and a value of another type becomes null.
                    if (parameters.ContainsKey("Attachments"))
                    {
                        this._savedAttachments = parameters["Attachments"] as DocumentDetailCollectionViewModel;
                    }
                }
            }
        }
    }
}
