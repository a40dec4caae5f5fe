using System;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;



namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    /// <summary>
    /// Monthly Performance Comments and Attachments Sub Tab View Model
    /// </summary>
    public class MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel : TabItemViewModel
    {
        #region Private Members
        /// <summary>
        /// Member variable for _vesselId
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Raise Command Changed
        /// </summary>
        public Action RaiseCommandChanged;
        /// <summary>
        /// Member variable for view model
        /// </summary>
        private VesselPerformanceViewModel _sharedObject;

        /// <summary>
        /// member variable for attachments 
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Member variable for is view mode
        /// </summary>
        private bool _isViewMode;


        #endregion Private Members

        #region Properties
        /// <summary>
        /// Shared Object 
        /// </summary>
        public VesselPerformanceViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        /// <summary>
        /// Items Collection of view model
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Property for is view mode
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }


            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }

        }


        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vesselId.</param>
        /// <param name="sharedObject">The shared object.</param>
        /// <param name="isViewMode">The is view mode.</param>
        public MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel(INavigationContext context,
            string vesselId,
            VesselPerformanceViewModel sharedObject,
            bool isViewMode)
            : base(context, "COMMENTS AND ATTACHMENTS", true, true)
        {
            // The vessel id and shared object must be set before InitialiseFileAttachments,
            // because the attachment parameters are read from them.
            _vesselId = vesselId;
            SharedObject = sharedObject;
            IsViewMode = isViewMode;

            // Builds the attachment collection and loads it straight away, so documents show when
            // the tab opens.
            InitialiseFileAttachments();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel"/> class.
        /// </summary>
        public MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "COMMENTS AND ATTACHMENTS", true, false)
        {
            // For Design View 
        }
        #endregion Constructors

        #region Helper Methods

        /// <summary>
        /// Initialise File Attachments
        /// </summary>
        private void InitialiseFileAttachments()
        {

            // Creates the collection only once. This keeps a repeat call from attaching a second
            // OnDocumentCollectionChanged handler, and it still refreshes every time.
            if (Items == null)
            {
                // The attachments are filed under the performance report category for this vessel.
                // SourceId stays null when there is no shared object or its PerformanceId is
                // blank.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.PerformanceId) ? _sharedObject.PerformanceId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.MainEngine,
                    Category = DocumentCategory.PerformanceReport,
                    EtxId = "GLAS00000218"
                });
                // Passes document collection changes on to the owner through RaiseCommandChanged,
                // so its commands can be re-evaluated.
                Items.OnDocumentCollectionChanged += RaiseExternalChanges;
            }


            Items.Refresh();
        }

        /// <summary>
        /// Raise External Changes
        /// </summary>
        private void RaiseExternalChanges()
        {
            // RaiseCommandChanged is optional. Nothing is raised until an owner assigns it, and
            // after Cleanup it is null again.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }
        #endregion
        #region validation
        /// <summary>
        /// Validate Observed Quantities
        /// </summary>
        /// <returns>Result of the validate.</returns>
        public override bool Validate()
        {
            // The tab is valid only when the base checks pass and the shared object's comment is
            // not blank once HTML is taken into account. The result is also stored in IsTabValid
            // for bindings.
            base.IsTabValid = base.Validate() && !SharedFunctions.CheckHTMLTextBlank(SharedObject.Comments);
            return base.IsTabValid;
        }
        #endregion validation

        /// <summary>
        /// Overriden cleanup method for clearing of resources and unloading of commands
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                // Dropping the callback releases the owner's delegate, so later document changes
                // no longer reach it.
                RaiseCommandChanged = null;
            }

            if (SharedObject != null)
            {
                // This tab calls Cleanup on the shared view model it was given and drops its
                // reference. Any other holder of that instance receives it already cleaned up.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (Items != null)
            {
                // Cleaning up the attachment collection ends its document handling. Items is then
                // set to null, so a later InitialiseFileAttachments would build a new collection
                // and subscribe again.
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }
    }
}
