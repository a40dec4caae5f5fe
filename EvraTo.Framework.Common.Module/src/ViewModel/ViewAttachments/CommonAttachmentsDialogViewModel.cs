namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments
{
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.ViewModel;
    using Action = System.Action;
    using AttachmentParameters = EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters;

    /// <summary>
    /// Represents the view model of common attachements DialogView.
    /// </summary>
    public class CommonAttachmentsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Hold the On Save Action.
        /// </summary>
        private Action _onSaveAction;

        /// <summary>
        /// Hold the attachments parameters.
        /// </summary>
        private AttachmentParameters _attachmentsParameters;

        /// <summary>
        /// Holds the source Id.
        /// </summary>
        private string _sourceId;

        /// <summary>
        /// Holds the parent Id.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Holds the view document parameters.
        /// </summary>
        private ViewDocumentsParameters _parameters;

        /// <summary>
        /// Holds the document detail collection view model.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// Hold the template view model.
        /// </summary>
        private BaseViewModel _templateViewModel;

        /// <summary>
        /// Initial horizontal scrollbar load.
        /// </summary>
        private bool _isInitialLoad = true;

        /// <summary>
        /// Gets or sets the view Document Parameters.
        /// </summary>
        public ViewDocumentsParameters Parameters
        {
            get
            {
                return this._parameters;
            }

            set
            {
                this.Set(() => this.Parameters, ref this._parameters, value);
            }
        }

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
        /// Gets or sets the template view model.
        /// </summary>
        public BaseViewModel TemplateViewModel
        {
            get
            {
                return this._templateViewModel;
            }

            set
            {
                this.Set(() => this.TemplateViewModel, ref this._templateViewModel, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonAttachmentsDialogViewModel"/> class.
        /// </summary>
        public CommonAttachmentsDialogViewModel()
            : base("Attachments", "Attachments dialog view", null)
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

            // Preloaded attachments are used as they are; only a non-preloaded request builds and
            // refreshes its own collection.
            if (this.Parameters != null && !this.Parameters.HasPreloadedAttachments)
            {
                this.InitialiseAttachments();
                this.RefreshAttachments();
            }
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves all previous state in place.
            if (parameter is ViewDocumentsParameters)
            {
                this.Parameters = parameter as ViewDocumentsParameters;

                if (this.Parameters != null)
                {
                    this._sourceId = this.Parameters.SourceId;
                    this._parentId = this.Parameters.ParentId;
                    this._attachmentsParameters = this.Parameters.AttachmentsParameters;
                    this._onSaveAction = this.Parameters.OnSaveAction;
                    this.TemplateViewModel = this.Parameters.TemplateViewModel;

                    // Preloaded attachments are taken only when flagged, so the flag and the
                    // collection must be set together.
                    if (this.Parameters.HasPreloadedAttachments)
                    {
                        this.Attachments = this.Parameters.Attachments;
                    }
                }
            }
        }

        /// <summary>
        /// Initialises the attachments.
        /// </summary>
        private void InitialiseAttachments()
        {
            // _attachmentsParameters must be set here; a null value throws. An existing collection
            // is reused rather than rebuilt.
            if (this._attachments == null)
            {
                // Saves made from this dialog are marked final.
                this._attachmentsParameters.IsFinalSave = true;
                this.Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext, this._attachmentsParameters);
                this.Attachments.OnRefreshComplete = this.OnAttachmentRefreshComplete;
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
        /// Calls back if attachment refresh is complete.
        /// </summary>
        private void OnAttachmentRefreshComplete()
        {
            // The first refresh completion is the initial load and only clears the flag; each
            // later completion runs the save callback.
            if (this._onSaveAction != null && !this._isInitialLoad)
                this._onSaveAction();
            else
                this._isInitialLoad = false;
        }
    }
}
