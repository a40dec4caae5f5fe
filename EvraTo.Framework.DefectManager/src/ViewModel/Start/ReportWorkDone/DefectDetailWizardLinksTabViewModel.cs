/*
 * Backs the Links tab of the defect work-done wizard, holding seven expanders for records linked
 * to the defect: hazocc items, inspection findings, requisitions, insurance claims, work orders,
 * drills and campaigns, and technical circular documents. The runtime constructor only stores the
 * vessel id. No expander is created in this class, so each stays null until something assigns it
 * through its property. Cleanup walks all seven, cleaning up and clearing each one that is set,
 * then runs the base cleanup.
 */
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Hazocc;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InsuranceClaims;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DrillAndCampaign;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InspectionFinding;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Requisition;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.WorkOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectDetailWizardLinksTabViewModel : TabItemViewModel<DefectReportWorkOrderViewModel>
    {
        #region Private Properties

        /// <summary>
        /// Set by the runtime constructor from its vesselId argument; the design-time constructor
        /// leaves it null.
        /// </summary>
        private string _vesselId;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Every expander property below follows the same pattern: Cleanup reads the backing field
        /// directly, and the setter, routed through Set, replaces the whole expander rather than
        /// changing its contents.
        /// </summary>
        private LinkedHazoccExpanderViewModel _hazoccExpander;
        public LinkedHazoccExpanderViewModel HazoccExpander
        {
            get
            {
                return _hazoccExpander;
            }
            set
            {
                Set(() => HazoccExpander, ref _hazoccExpander, value);
            }
        }

        private LinkedInspectionFindingExpanderViewModel _findingsExpander;
        public LinkedInspectionFindingExpanderViewModel FindingsExpander
        {
            get
            {
                return _findingsExpander;
            }
            set
            {
                Set(() => FindingsExpander, ref _findingsExpander, value);
            }
        }

        private LinkedRequisitionExpanderViewModel _requisitionExpander;
        public LinkedRequisitionExpanderViewModel RequisitionExpander
        {
            get
            {
                return _requisitionExpander;
            }
            set
            {
                Set(() => RequisitionExpander, ref _requisitionExpander, value);
            }
        }

        private LinkedInsuranceClaimExpanderViewModel _insuranceClaimExplander;
        public LinkedInsuranceClaimExpanderViewModel InsuranceClaimExplander
        {
            get
            {
                return _insuranceClaimExplander;
            }
            set
            {
                Set(() => InsuranceClaimExplander, ref _insuranceClaimExplander, value);
            }
        }

        private LinkedWorkOrderExpanderViewModel _workOrderExpander;
        public LinkedWorkOrderExpanderViewModel WorkOrderExpander
        {
            get
            {
                return _workOrderExpander;
            }
            set
            {
                Set(() => WorkOrderExpander, ref _workOrderExpander, value);
            }
        }

        private LinkedDrillAndCampaignExpanderViewModel _drillAndCampaignExpander;
        public LinkedDrillAndCampaignExpanderViewModel DrillAndCampaignExpander
        {
            get
            {
                return _drillAndCampaignExpander;
            }
            set
            {
                Set(() => DrillAndCampaignExpander, ref _drillAndCampaignExpander, value);
            }
        }

        /// <summary>
        /// Document Detail Expander
        /// </summary>
        private LinkedTechnicalCircularExpanderViewModel _documentExpander;
        /// <summary>
        /// Typed as LinkedTechnicalCircularExpanderViewModel, so the document links on this tab
        /// come through the technical circular expander.
        /// </summary>
        public LinkedTechnicalCircularExpanderViewModel DocumentExpander
        {
            get
            {
                return _documentExpander;
            }
            set
            {
                Set(() => DocumentExpander, ref _documentExpander, value);
            }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectDetailWizardLinksTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">vesselId</param>
        public DefectDetailWizardLinksTabViewModel(INavigationContext context,string vesselId)
            : base(context, "Links", isSticky: false)
        {
            // The id is only stored here; this constructor builds no expander from it.
            this._vesselId = vesselId;

        }

        /// <summary>
        /// Design-time constructor on the design navigation context; passes isSticky true, unlike
        /// the runtime constructor, and leaves the vessel id and all expanders null.
        /// </summary>
        public DefectDetailWizardLinksTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Links", isSticky: true)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion Constructor

        #region Overrides

        /// <summary>
        /// This method perform all cleanup of VM object to avoid memory leak.
        /// </summary>
        public override void Cleanup()
        {
            // Each of the seven expanders is checked for null separately, so Cleanup still works
            // when only some of them were assigned.
            if (this._hazoccExpander != null)
            {
                // Each expander is cleaned up while its reference is still held and only then
                // cleared; clearing the field directly skips the property setter and Set.
                this._hazoccExpander.Cleanup();
                this._hazoccExpander = null;
            }
            if (this._findingsExpander != null)
            {
                this._findingsExpander.Cleanup();
                this._findingsExpander = null;
            }
            if (this._requisitionExpander != null)
            {
                this._requisitionExpander.Cleanup();
                this._requisitionExpander = null;
            }
            if (this._insuranceClaimExplander != null)
            {
                this._insuranceClaimExplander.Cleanup();
                this._insuranceClaimExplander = null;
            }
            if (this._workOrderExpander != null)
            {
                this._workOrderExpander.Cleanup();
                this._workOrderExpander = null;
            }
            if (this._drillAndCampaignExpander != null)
            {
                this._drillAndCampaignExpander.Cleanup();
                this._drillAndCampaignExpander = null;
            }
            if (this._documentExpander != null)
            {
                this._documentExpander.Cleanup();
                this._documentExpander = null;
            }
            // The base cleanup runs only after all expanders are released.
            base.Cleanup();
        }

        #endregion Overrides
    }

}
