/*
 * Wraps the linked insurance claim list in an expander whose header shows how many non-deleted
 * claims it holds. The constructor passes the vessel id and request to a list it creates once. It
 * also sets the list's OnRefreshComplete to this class's handler, so every completed or cancelled
 * load re-runs SetExpanderHeaderDetails. Refresh forwards to the list's load and keeps this
 * expander busy while the load runs. Cleanup cleans up the list before releasing the request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InsuranceClaims
{
    public partial class LinkedInsuranceClaimExpanderViewModel : ModuleAssociationExpanderViewModel
    {

        /// <summary>
        /// Read only when the list is created; later changes go through the list's VesselId.
        /// </summary>
        private string _vesselId;
        private LinkInsuranceClaimParameter _request;

        #region Properties

        private LinkedInsuranceClaimCollectionViewModel _insuranceClaims;
        public LinkedInsuranceClaimCollectionViewModel InsuranceClaims
        {
            get { return _insuranceClaims; }
            set { Set(() => InsuranceClaims, ref _insuranceClaims, value); }
        }

        #endregion

        public LinkedInsuranceClaimExpanderViewModel(INavigationContext context, string vesselId, LinkInsuranceClaimParameter request)
            : base(context, "Insurance Claims")
        {
            // Unlike the list, the expander does not copy the unlink setting from the request.
            _vesselId = vesselId;
            _request = request;
            SetInfoIconText();
            InitializeInsuranceClaims();
        }

        #region Methods


        private void InitializeInsuranceClaims()
        {
            if (_insuranceClaims == null)
            {
                // Assigned to the field directly, so no property change is raised for
                // InsuranceClaims at construction.
                _insuranceClaims = new LinkedInsuranceClaimCollectionViewModel(NavigationContext, _vesselId, _request)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }

        public async Task Refresh()
        {
            if (_insuranceClaims != null)
            {
                // Marks this expander busy in addition to the list's own busy state.
                AddIsBusy();
                try
                { 
                    await InsuranceClaims.GetLinkedInsuranceClaims();
                }
                finally
                {
                    // The busy mark is removed even if the load throws.
                    RemoveIsBusy();
                }
                
            }
        }



        public void SetExpanderHeaderDetails()
        {
            // Counts only non-deleted rows; a missing list gives 0.
            var count = InsuranceClaims != null ? InsuranceClaims.Count(x => !x.IsDeleted) : 0;
            SetTitle(count);
            HideExpander();
            ShowExpander();
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_insuranceClaims != null)
            {
                // The list is cleaned up first, which clears its callback into this class;
                // _vesselId is kept.
                _insuranceClaims.Cleanup();
                _insuranceClaims = null;
            }

            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Called by the list after each load or unlink, so the header count follows the list.
        /// </summary>
        private void OnRefreshComplete()
        {
            SetExpanderHeaderDetails();
        }
    }
}
