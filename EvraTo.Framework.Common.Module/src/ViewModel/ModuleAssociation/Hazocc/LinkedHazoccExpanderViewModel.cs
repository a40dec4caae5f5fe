/*
 * Hosts the hazocc list inside an expander whose header counts the linked occurrences not marked
 * deleted. The constructor creates the list with the same request and passes OnRefreshComplete, so
 * loads, merges and local removals in the list recount the header. Refresh reloads through the
 * list, and Cleanup disposes the list before dropping the request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Hazocc
{
    public partial class LinkedHazoccExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        private LinkHazoccModuleParameter _request;

        private LinkedHazoccCollectionViewModel _linkedHazoccs;
        public LinkedHazoccCollectionViewModel LinkedHazoccs
        {
            get
            {
                return _linkedHazoccs;
            }
            set
            {
                Set(() => LinkedHazoccs, ref _linkedHazoccs, value);
            }
        }

        /// <summary>
        /// The header title is fixed. Unlink visibility is copied from a non-null request;
        /// otherwise the base default stays.
        /// </summary>
        public LinkedHazoccExpanderViewModel(INavigationContext context,LinkHazoccModuleParameter request) : base(context, "Hazoccs")
        {
            _request = request;

            if (_request != null)
            {
                ShowUnlinkButton = _request.ShowUnlinkButton;
            }

            SetInfoIconText();
            InitialiseHazoccs();
        }

        private void InitialiseHazoccs()
        {
            if (_linkedHazoccs == null)
            {
                // Assigning the field avoids raising a change notification during construction.
                _linkedHazoccs = new LinkedHazoccCollectionViewModel(NavigationContext, _request)
                {
                    OnRefreshComplete = OnRefreshComplete,
                };
            }
        }

        public async Task Refresh()
        {
            if (_linkedHazoccs != null)
            {
                await LinkedHazoccs.GetLinkedHazoccs();
            }
        }

        public void SetExpanderHeaderDetails()
        {
            // Example: four rows with two marked deleted give a count of 2; with no list, the
            // count is 0.
            int count = LinkedHazoccs != null ? LinkedHazoccs.Count(x => !x.IsDeleted) : 0;

            SetTitle(count);
            HideExpander();
            ShowExpander();
        }

        public override void Cleanup()
        {
            if (_linkedHazoccs != null)
            {
                // The list's cleanup also clears its callback into this object, so the header is
                // no longer updated from it.
                _linkedHazoccs.Cleanup();
                _linkedHazoccs = null;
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
