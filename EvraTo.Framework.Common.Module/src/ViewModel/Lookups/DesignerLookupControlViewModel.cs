/*
 * Backs an inline designer lookup field that is bound to one system area. GetItems loads designers
 * page by page from the vessel PMS service, but only when there is search text. Lookup instead
 * opens the full designer lookup dialog, passing the system area and a callback that writes the
 * chosen item back into SelectedItem.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Designer Lookup View
    /// </summary>
    public class DesignerLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        #region Properties
        /// <summary>
        /// The setter is private, so only the constructor sets the area that scopes every search
        /// and dialog.
        /// </summary>
        private string _systemAreaId;
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            private set { _systemAreaId = value; }
        }
        public Action OnSelectedItemChange;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"><see cref="INavigationContext"/></param>
        /// <param name="systemAreaId"><see cref="string"/></param>
        /// <param name="selectionAction"><see cref="BaseScrollItem<Lookup>"/></param>
        public DesignerLookupControlViewModel(INavigationContext context, string systemAreaId, Action<BaseScrollItem<Lookup>> selectionAction)
            : base(context, selectionAction, false)
        {
            // Turns on the lookup button so that Lookup can open the full dialog.
            AllowLookup = true;
            SystemAreaId = systemAreaId;
        }
        #endregion

        #region Methods


        /// <summary>
        /// Get designer list on scroll
        /// </summary>
        protected async override Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            // Each page request pairs the typed text with this control's system area.
            var componentAttributeRequest = new ComponentAttributeRequest { SearchText = searchText, SystemAreaId = SystemAreaId };
            // Empty text returns an empty result without calling the service.
            if (!string.IsNullOrEmpty(componentAttributeRequest.SearchText))
            {
                AddIsBusy();
                PagedResponse<List<Lookup>> data = null;
                try
                {
                    data = await VMService.DataService.VesselPMSService.SearchDesignerPaged(new CorePagedRequest<ComponentAttributeRequest>(request, componentAttributeRequest), cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs on success, cancellation or error, so each AddIsBusy is matched; a
                    // cancelled call leaves data null and falls through to the empty result.
                    RemoveIsBusy();
                }

                if (data != null && data.Result != null)
                {
                    // Each Lookup is wrapped in a scroll item, and the paging figures are taken
                    // unchanged from the service response.
                    var vms = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    return new ScrollResult<System.Collections.Generic.List<BaseScrollItem<Lookup>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        /// <summary>
        /// Lookup
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The dialog reports its choice back through SelectedItemChanged below.
                VMService.ModuleNavigationService.Common.NavigateDesignerLookup(NavigationContext,
                new CommonViewNavigationParameter()
                {
                    SystemAreaId = _systemAreaId,
                    OnSelectedItemChanged = SelectedItemChanged
                });
            }
        }
        #endregion

        /// <summary>
        /// Selected item changed
        /// </summary>
        /// <param name="selectedItem"><see cref="BaseScrollItem<Lookup>"/></param>
        private void SelectedItemChanged(BaseScrollItem<Lookup> selectedItem)
        {
            // A null selection is ignored, so the current item stays as it was.
            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            base.Cleanup();
        }
    }
}
