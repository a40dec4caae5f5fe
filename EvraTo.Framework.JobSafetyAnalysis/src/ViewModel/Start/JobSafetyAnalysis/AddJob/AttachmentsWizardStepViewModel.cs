namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using System.Linq;

    /// <summary>
    /// Attachments wizard step view model.,
    /// </summary>
    public class AttachmentsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {

        /// <summary>
        /// The items.,
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Gets or sets the items.,
        /// </summary>
        /// <value>
        /// The items.,
        /// </value>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }

            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentsWizardStepViewModel"/> class.,
        /// </summary>
        /// <param name="navigationContext">Navigation context.</param>
        /// <param name="raiseCommandChanges">Action to set command changes.</param>
        /// <param name="sharedData">Shared data.</param>
        public AttachmentsWizardStepViewModel(INavigationContext navigationContext, System.Action raiseCommandChanges, JSAJobDetailViewModel sharedData)
            : base(navigationContext, "Attachments", raiseCommandChanges, sharedData, 4)
        {
            // Items are loaded only when shared data carries a vessel; with no vessel the step
            // keeps a null Items and GoNext passes nothing on.
            if (sharedData != null && sharedData.VesselId != null)
            {
                InitialiseItems(sharedData.JobId, sharedData.VesselId);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentsWizardStepViewModel"/> class.,
        /// </summary>
        public AttachmentsWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Attachments", null, null, 4)
        {
            if (this.IsInDesignMode)
            {
                // Only the designer gets an empty collection here; at run time this constructor
                // leaves Items null.
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Whether can go back or not.,
        /// </summary>
        /// <returns>
        /// Returns whether can go back or not.
        /// </returns>
        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Step to go to next.,
        /// </summary>
        public override void GoNext()
        {
            // Shared data is overwritten only when there are documents, so an empty list keeps
            // whatever attachment object was there before.
            if (Items != null && Items.Any())
            {
                SharedData.AttachmentObject = Items;
            }

            base.GoNext();
        }

        /// <summary>
        /// Clears this instance.,
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (Items != null)
            {
                if (Items.Any())
                {
                    // ToList takes a snapshot so clearing dirty flags cannot disturb enumeration
                    // of the live collection.
                    Items.ToList().ForEach(item => item.ClearIsDirty());
                }
            }

            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Initialises the items.,
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        private void InitialiseItems(string jobId, string vesselId)
        {
            // The collection is built once and reused; later calls only refresh it, so the
            // parameters from the first call stay in force.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(
                    this.NavigationContext,
                    new AttachmentParameters
                    {
                        SourceId = jobId,
                        VesselId = vesselId,
                        DocumentSubModule = SubModule.JSASchedule,
                        Category = DocumentCategory.JSASchedule,
                        IsAuditLog = true,
                        EtxId = "GLAS00000091"
                    });
            }

            // Refresh runs every time, including right after the collection is first created, to
            // load its documents.
            Items.Refresh();
        }

        /// <summary>
        /// Cleanups this instance.,
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                // The backing field is used directly so no property-changed notification is raised
                // during teardown.
                _items.Cleanup();
                _items = null;
            }

            base.Cleanup();
        }
    }
}
