/*
 * Builds the causation sub-tabs for one incident preview each time Refresh is called. Refresh
 * stores the incident, swaps the cancellation token and rebuilds Tabs through InitialiseTabs. It
 * then hands the same incident to the new tab collection and finally to the base class.
 * InitialiseTabs picks between one and five sub-tabs from the view type, the actual severity, two
 * HazOcs security keys and the incident's type flags. Cleanup drops the incident and the tab
 * collection.
 */
using System.Collections.Generic;
using System.Threading;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HazOcs.ViewModel.Start.Causation;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Causation
{
    public class CausationTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        //PROPERTIES
        private bool _isVesselInManagement;

        /// <summary>
        /// Gets the incident.
        /// </summary>
        private HazOccPreviewResponseViewModel _incident { get; set; }


        /// <summary>
        /// Optional ids given only to the direct cause and root cause sub-tabs; may be null when
        /// the caller omits them.
        /// </summary>
        private List<string> _linkPmsLibraryPjbIds;

        /// <summary>
        /// Rebuilt on every Refresh and released in CleanupItems.
        /// </summary>
        private TabCollectionViewModel _tabs;

        /// <summary>
        /// Gets or sets the causation tabs
        /// </summary>
        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set { Set(() => this.Tabs, ref _tabs, value); }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="CausationTabViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public CausationTabViewModel(INavigationContext context, bool isVesselInManagement, List<string> linkPmsLibraryPjbIds = null) : base(context, "CAUSATION", false, false)
        {
            // Passed unchanged to every sub-tab that InitialiseTabs creates.
            _isVesselInManagement = isVesselInManagement;
            this._linkPmsLibraryPjbIds = linkPmsLibraryPjbIds;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CausationTabViewModel"/> class.
        /// </summary>
        public CausationTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "CAUSATION", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Initialise the view model using the parameter passed in
        /// </summary>
        /// <param name="parameter">The parameter which the view model should be initialised with</param>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // Must be stored before InitialiseTabs, which reads ActualSeverityId on both the
            // vessel and shore branches, so a null parameter cannot be handled here.
            _incident = parameter;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            InitialiseTabs();
            if (Tabs != null)
            {
                // Forwards the same incident to the freshly built collection so each sub-tab loads
                // it before the base refresh runs.
                this.Tabs.Refresh(parameter);

            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Initialise the causation tabs
        /// </summary>
        private void InitialiseTabs()
        {
            TabItemViewModel[] tabs;

            // True when either of the two HazOcs security keys grants permission; the result feeds
            // both branches of the check below.
            bool viewAllReports = VMService.ModuleService.GetSecurityKey("HazOcs", "261A58AE-E79D-4261-B3D5-0EC607755A6E").Permission
            || VMService.ModuleService.GetSecurityKey("HazOcs", "952841fa-f70b-4b57-b713-3b2f8841e984").Permission;


            // Because && binds tighter than ||, this is two alternatives. On a vessel view, the
            // full set needs all three of: severity equal to senior officers onboard or empty, a
            // view key, and an observation or near miss. On a shore view, the full set needs
            // either that severity or a key. For example, a shore user with no key and another
            // severity falls to the short list.
            if ((IsVesselView &&
                (_incident.ActualSeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.SeniorOfficersOnboard) || string.IsNullOrEmpty(_incident.ActualSeverityId))
                && viewAllReports && _incident.IncidentCommon.IsObservationOrNearMs ||
                (!IsVesselView && (_incident.ActualSeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.SeniorOfficersOnboard) || viewAllReports))))
            {
                // Crew accidents and incidents add the questionnaire, giving five tabs instead of
                // four.
                if(_incident.IncidentCommon.IsCrewAccident || _incident.IncidentCommon.IsIncident)
                {
                    tabs = new TabItemViewModel[]
                    {
                     new InitialFindingsSubTabViewModel(NavigationContext, _isVesselInManagement),
                     new QuestionnaireSubTabViewModel(NavigationContext, _isVesselInManagement),
                     new DirectCauseSubTabViewModel(NavigationContext, _isVesselInManagement, _linkPmsLibraryPjbIds),
                     new RootCauseSubTabViewModel(NavigationContext, _isVesselInManagement, _linkPmsLibraryPjbIds),
                     new InvFindingsSubTabViewModel(NavigationContext, _isVesselInManagement)
                    };
                }
                else
                {
                    tabs = new TabItemViewModel[]
                    {
                     new InitialFindingsSubTabViewModel(NavigationContext, _isVesselInManagement),
                     new DirectCauseSubTabViewModel(NavigationContext, _isVesselInManagement, _linkPmsLibraryPjbIds),
                     new RootCauseSubTabViewModel(NavigationContext, _isVesselInManagement, _linkPmsLibraryPjbIds),
                     new InvFindingsSubTabViewModel(NavigationContext, _isVesselInManagement)
                    };
                }
            }
            else
            {
                // Restricted view: only initial findings, plus the questionnaire for crew
                // accidents and incidents.
                if (_incident.IncidentCommon.IsCrewAccident || _incident.IncidentCommon.IsIncident)
                {
                    tabs = new TabItemViewModel[]
                    {
                        new InitialFindingsSubTabViewModel(NavigationContext, _isVesselInManagement),
                        new QuestionnaireSubTabViewModel(NavigationContext, _isVesselInManagement)
                    };
                }
                else
                {
                    tabs = new TabItemViewModel[]
                    {
                        new InitialFindingsSubTabViewModel(NavigationContext, _isVesselInManagement)
                    };
                }
            }

            // Assigned through the property so Set raises the change notification for the view.
            Tabs = new TabCollectionViewModel(NavigationContext, tabs);
        }

        /// <summary>
        /// Clean up the selected items
        /// </summary>
        private void CleanupItems()
        {
            //If tabs is not null, clean up the tabs
            if (_tabs != null)
            {
                // Nulled after cleanup so a repeated Cleanup call skips this block.
                _tabs.Cleanup();
                _tabs = null;
            }
        }

        /// <summary>
        /// Cleans up this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The incident is cleared first, then the sub-tabs, then the base state.
            _incident = null;
            CleanupItems();
            base.Cleanup();
        }
    }
}
