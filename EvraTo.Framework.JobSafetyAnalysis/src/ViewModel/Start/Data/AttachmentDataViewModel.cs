namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    using System.Collections.Generic;
    using System.Linq;

    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// define a <see cref="AttachmentDataViewModel"/>
    /// </summary>
    [System.Obsolete]
    public class AttachmentDataViewModel : BaseAttachmentViewModel {

        /// <summary>
        /// Parent Id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Vess Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Job Id
        /// </summary>
        private string _jobId;

        /// <summary>
        /// Is attachment tab mode used
        /// </summary>
        private bool _isAttachmentTabMode;

        /// <summary>
        /// button label
        /// </summary>
        private string _buttonLabel;

        /// <summary>
        /// Gets or sets the button label
        /// </summary>
        public string ButtonLabel {
            get => _buttonLabel;
            set => this.Set(() => this.ButtonLabel, ref _buttonLabel, value);
        }

        /// <summary>
        /// Initializes a new instance of the AttachmentDataViewModel class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="files">
        /// The files.
        /// </param>
        /// <param name="closeAction">
        /// The close action.
        /// </param>
        public AttachmentDataViewModel(
            INavigationContext context,
            object parameter,
            List<string> files,
            System.Action closeAction)
            : base(context, closeAction, files, parameter) {
        }

        /// <summary>
        /// Initialise module for first use
        /// </summary>
        /// <param name="parameter">
        /// Parameter for initialisation
        /// </param>
        public override void Initialise(object parameter) {
            if (parameter is Dictionary<string, object> keys) {
                this._vesselId = (string)keys["VesselId"];
                this._parentId = (string)keys["ParentId"];
                this._jobId = (string)keys["JobId"];
                // Each key must be present with the right type, or the lookup or cast throws; a
                // parameter of another type leaves all fields unset.
                this._isAttachmentTabMode = (bool)keys["IsAttachmentTabModeEnable"];

                // Tab mode saves directly to the JSA, so the button reads "Save"; otherwise items
                // are only added to the list.
                this.ButtonLabel = _isAttachmentTabMode ? "Save" : "Add";
            }
        }

        /// <summary>
        /// Creates the the type of entity for the view and adds required validation rules and dirty marking, if required
        /// </summary>
        /// <param name="files">
        /// The list of files.
        /// </param>
        /// <returns>
        /// A <see cref="IEnumerable"/> containing the new view model
        /// </returns>
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files) {
            // Dirty marking starts only outside tab mode, where items are added to a list that is
            // saved later.
            SpecialisedObservableCollection<AttachmentAddEditViewModel> result = new SpecialisedObservableCollection<AttachmentAddEditViewModel>(this.NavigationContext, files.Select(x => new AttachmentAddEditViewModel(this.NavigationContext, this._vesselId, this._jobId, x, this._parentId, this._isAttachmentTabMode, !this._isAttachmentTabMode)));
            result.ToList().ForEach(x => {
                x.AddValidationRules();
                // Validation rules are added before dirty marking starts, so the first dirty check
                // already validates notes and title.
                x.SetStartMarkDirty();
            });
            return result;
        }

        /// <summary>
        /// Determines if the view can be saved
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/> containing True if can save
        /// </returns>
        protected override bool CanSave() {
            // Saving also needs the selected document to be an attachment that can still be saved,
            // so an uploaded one blocks it.
            return base.CanSave() && this.SelectedDocument is AttachmentAddEditViewModel selectedDocument && selectedDocument.CanSave();
        }
    }
}
