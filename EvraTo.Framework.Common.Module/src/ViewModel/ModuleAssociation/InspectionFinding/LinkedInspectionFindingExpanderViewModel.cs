/*
 * Wraps the linked findings list in an expander whose header shows how many non-deleted findings
 * it holds. The constructor creates the list once from the same request and sets its
 * OnRefreshComplete to this class's handler. Each load, wizard selection or local removal in the
 * list therefore re-runs SetExpanderHeaderDetails. No load starts on construction; Refresh
 * forwards to the list's load. Cleanup cleans up the list before releasing the request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InspectionFinding
{
    public partial class LinkedInspectionFindingExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        private LinkInspectionFindingModuleParameter _request;
        #region Properties

        private LinkedInspectionFindingCollectionViewModel _inspectionFindings;
        public LinkedInspectionFindingCollectionViewModel InspectionFindings
        {
            get { return _inspectionFindings; }
            set { Set(() => InspectionFindings, ref _inspectionFindings, value); }
        }

        #endregion

        public LinkedInspectionFindingExpanderViewModel(INavigationContext context, LinkInspectionFindingModuleParameter request)
            : base(context, "Finding")
        {
            _request = request;
            if(_request != null)
            {
                // With a null request the base class's unlink setting stays as it is.
                ShowUnlinkButton = _request.ShowUnlinkButton;
            }
            SetInfoIconText();
            InitializeFindings();
        }

        #region Methods

        private void InitializeFindings()
        {
            if (_inspectionFindings == null)
            {
                // Assigned to the field directly, so no property change is raised for
                // InspectionFindings at construction.
                _inspectionFindings = new LinkedInspectionFindingCollectionViewModel(NavigationContext, _request)
                {
                     OnRefreshComplete = OnRefreshComplete
                };
            }
        }

        public async Task Refresh()
        {
            // Awaits the list's own load, which handles its busy state and cancellation.
            if (_inspectionFindings != null)
            { 
                await InspectionFindings.GetLinkedInspectionFindings();
            }
        }

        public void SetExpanderHeaderDetails()
        {
            // Counts only non-deleted rows, so three rows with one deleted give a title of 2; a
            // missing list gives 0.
            var count = InspectionFindings != null ? InspectionFindings.Count(x => !x.IsDeleted) : 0;
            SetTitle(count);
            HideExpander();
            ShowExpander();
        }

        #endregion

        public override void Cleanup()
        {
            if (_inspectionFindings != null)
            {
                // The list is cleaned up first, which clears its callback into this class.
                _inspectionFindings.Cleanup();
                _inspectionFindings = null;
            }

            if(_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Called by the list after each load or unlink, so the header count follows the list.
        /// </summary>
        private void OnRefreshComplete()
        {
            SetExpanderHeaderDetails();
        }
    }
}
