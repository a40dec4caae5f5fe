/*
 * Wraps a LinkedRequisitionCollectionViewModel in an expander whose title shows how many linked
 * requisitions are not marked deleted. The constructor builds the list from the same request and
 * points the list's OnRefreshComplete at this class. Each load, add or unlink in the list
 * therefore recounts the header. Refresh starts a fresh load, and Cleanup cleans up the list
 * before dropping both references.
 */
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Requisition
{
    public class LinkedRequisitionExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        private LinkRequisitionParameter _request;
        private LinkedRequisitionCollectionViewModel _requisitions;

        public LinkedRequisitionCollectionViewModel Requisitions
        {
            get => _requisitions;
            set => Set(() => Requisitions, ref _requisitions, value);
        }
        /// <summary>
        /// ShowUnlinkButton is copied only when a request is given, but the list is built even when
        /// the request is null.
        /// </summary>
        public LinkedRequisitionExpanderViewModel(INavigationContext context, LinkRequisitionParameter request) : base(context, "Requisition")
        {
            _request = request;
            if (_request != null)
            {
                ShowUnlinkButton = _request.ShowUnlinkButton;
            }
            SetInfoIconText(null);
            InitialiseRequisitionList();
        }

        private void InitialiseRequisitionList()
        {
            if (_requisitions == null)
            {
                // Assigned to the field directly, so no property change is raised during
                // construction.
                _requisitions = new LinkedRequisitionCollectionViewModel(NavigationContext, _request)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }
        /// <summary>
        /// Method to Refresh / Fetch Linked Requisition Ids
        /// </summary>
        public async Task Refresh()
        {
            // Does nothing after Cleanup, when the list is null.
            if (_requisitions != null)
            {
                await Requisitions.GetLinkedRequisitions();
            }
        }
        public void SetExpanderHeaderDetails()
        {
            // Counts rows whose IsDeleted is false, so a row flagged for unlink leaves the title
            // count at once, and with no list the title shows 0.
            var count = Requisitions != null ? Requisitions.Count(x => x.IsDeleted == false) : 0;
            SetTitle(count);
            HideExpander();
            ShowExpander();
        }
        /// <summary>
        /// Cleaning the list first nulls its callback, so no late load can update this header.
        /// </summary>
        public override void Cleanup()
        {
            if (_requisitions != null)
            {
                _requisitions.Cleanup();
                _requisitions = null;
            }
            if (_request != null)
            {
                _request = null;
            }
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
