/*
 * Shows the comments and attachments sub-tab for a monthly vessel performance record. On the first
 * Refresh it builds a document collection keyed on the shared record's performance id and the
 * vessel id; later refreshes reuse that collection and only reload it. Document changes are passed
 * to whoever assigned RaiseCommandChanged. Validation requires the base checks to pass and the
 * shared record's HTML comments to be non-blank. Cleanup detaches the callback, then releases the
 * shared record and the documents.
 */
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using VesselPerformanceViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselPerformanceViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs
{
    public class MonthlyPerformanceCommentsAndAttachmentsSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        #region Private Context

        string _vesselId;
        private VesselPerformanceViewModel _sharedObject;
        private DocumentDetailCollectionViewModel _items;
        private bool _isViewMode;

        #endregion
        #region Public Properties
        
        public VesselPerformanceViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        #endregion
        #region GET/SET EVENTS

        /// <summary>
        /// Assigned by the owning view model; it is called whenever the document collection reports
        /// a change.
        /// </summary>
        public System.Action RaiseCommandChanged;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Monthly Performance File And comments TabsViewModel
        /// </summary>
        /// <param name="context">Vessel Performance Tabs Navigation Context</param>
        /// <param name="vesselId">Vessel Id</param>
        /// <param name="sharedObject">Shares resources</param>
        public MonthlyPerformanceCommentsAndAttachmentsSubTabViewModel(INavigationContext context, string vesselId, VesselPerformanceViewModel sharedObject, bool isViewMode) :
            base(context, "COMMENTS AND ATTACHMENTS", true, true)
        {
            _vesselId = vesselId;
            SharedObject = sharedObject;
            IsViewMode = isViewMode;
        }

        /// <summary>
        /// The parameterless form uses a design-time navigation context and leaves the vessel id
        /// and shared object unset.
        /// </summary>
        public MonthlyPerformanceCommentsAndAttachmentsSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "COMMENTS AND ATTACHMENTS", true, false)
        {

        }

        #endregion     

        #region Public Methods
        /// <summary>
        /// The parameter is not used; the attachments are keyed from the SharedObject given to the
        /// constructor.
        /// </summary>
        public override void Refresh(VesselPerformanceViewModel parameter)
        {
            InitialiseFileAttachments();
        }

        /// <summary>
        /// Initialise documents
        /// </summary>
        private void InitialiseFileAttachments()
        {
            // The collection is built only once, so SourceId is fixed at the first refresh: if the
            // shared object is null or its PerformanceId is blank then, SourceId stays null for
            // later refreshes.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = (this._sharedObject != null
                                                && !string.IsNullOrWhiteSpace(this._sharedObject.PerformanceId)
                                                ? this._sharedObject.PerformanceId
                                                : null),
                    VesselId = _vesselId,
                    DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.VESSEL_46,
                    Category = DataServices.Shared.Enumerations.Document.DocumentCategory.VESSEL_PERFORMANCE,
                    EtxId = "GLAS00000220"
                });

                // Subscribing inside the null check keeps repeated refreshes from adding the
                // handler more than once.
                Items.OnDocumentCollectionChanged += RaiseExternalChanges;
            }

            // The reload runs on every refresh, including the first, right after the collection is
            // created.
            Items.Refresh();
        }
        private void RaiseExternalChanges()
        {
            // The owner may never assign the callback, so a null delegate is skipped.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method will valdiate the local model and return the validation.
        /// </summary>
        /// <returns>indicating validation status</returns>
        public override bool Validate()
        {
            // SharedObject must be non-null here, or reading Comments throws. The result is stored
            // in IsTabValid as well as returned.
            IsTabValid = base.Validate() && !SharedFunctions.CheckHTMLTextBlank(this.SharedObject.Comments);
            return IsTabValid;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Clean up all the initialised object.
        /// </summary>
        public override void Cleanup()
        {
            // The callback is cleared before the documents are cleaned up, so RaiseExternalChanges
            // has nothing to call from this point on.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }

            if (SharedObject != null)
            {
                // The shared object passed in by the caller is cleaned up here, so any other
                // holder of that instance gets it already cleaned up.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (Items != null)
            {
                Items.Cleanup();
                // Clearing the reference means a later Refresh would build a new collection with a
                // fresh subscription.
                Items = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
