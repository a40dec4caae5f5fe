/*
 * Wraps a LinkedDefectCollectionViewModel in an expander whose header shows the count of linked
 * defects that are not deleted. The constructor builds the collection at once and gives it
 * OnRefreshComplete, so every load, pick or unlink in the list recomputes the header. Refresh only
 * forwards a reload to the collection. Cleanup cleans up the collection and drops it, after which
 * Refresh does nothing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Defect
{
    public class LinkedDefectExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        private string _vesselId;
        private LinkDefectWorkOrderParameter _request;

        #region Properties
        public LinkedDefectCollectionViewModel Defects
        {
            get { return this._defects; }
            set { base.Set(() => this.Defects, ref this._defects, value); }
        }
        private LinkedDefectCollectionViewModel _defects;
        #endregion


        #region Constructors
        public LinkedDefectExpanderViewModel(INavigationContext context, string vesselId, LinkDefectWorkOrderParameter request)
            : base(context, "Defect")
        {
            this._vesselId = vesselId;
            this._request = request;

            // The unlink flag is copied only when a request is given; otherwise the base default
            // stays.
            if (this._request != null)
            {
                this.ShowUnlinkButton = this._request.ShowUnlinkButton;
            }

            this.SetInfoIconText(null);

            this.InitializeDefects();
        }
        #endregion

        private void InitializeDefects()
        {
            if (this._defects == null)
            {
                // Assigned through the field rather than the Defects property, so no property
                // change is raised while constructing.
                this._defects = new LinkedDefectCollectionViewModel(this.NavigationContext, this._vesselId, this._request);
                this._defects.OnRefreshComplete = this.OnRefreshComplete;
            }
        }

        public async Task Refresh()
        {
            if (this._defects != null)
            {
                await this.Defects.GetLinkedDefects();
            }
        }

        public void SetExpanderHeaderDetails()
        {
            // Deleted rows are left out, so three rows with one marked deleted give a title of 2;
            // a missing collection gives 0.
            int count = this.Defects != null ? this.Defects.Count(x => !x.IsDeleted) : 0;
        
            this.SetTitle(count);
            this.HideExpander();
            this.ShowExpander();
        }

        public override void Cleanup()
        {
            if (this._defects != null)
            {
                this._defects.Cleanup();
                this._defects = null;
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
