/*
 * Shows a LinkedWorkOrderCollectionViewModel inside an expander titled with the count of work
 * orders not marked deleted. The constructor builds the list from the same request and hooks the
 * list's OnRefreshComplete to this class. Every load, add or unlink in the list therefore resets
 * the header. Refresh reloads the list, and Cleanup cleans up the list before releasing both
 * references.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.WorkOrder
{
    public class LinkedWorkOrderExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        private LinkWorkOrderModuleParameter _request;
        private LinkedWorkOrderCollectionViewModel _workOrders;

        public LinkedWorkOrderCollectionViewModel WorkOrders
        {
            get => _workOrders;
            set => Set(() => WorkOrders, ref _workOrders, value);
        }
        /// <summary>
        /// The unlink flag is taken from the request only when one is given, and the list is built
        /// either way.
        /// </summary>
        public LinkedWorkOrderExpanderViewModel(INavigationContext context, LinkWorkOrderModuleParameter request) : base(context, "Work Orders")
        {
            _request = request;
            if (_request != null)
            {
                ShowUnlinkButton = _request.ShowUnlinkButton;
            }
            SetInfoIconText(null);
            InitializeWorkOrders();
        }
        private void InitializeWorkOrders()
        {
            if (_workOrders == null)
            {
                // Set on the field directly, so construction raises no property change.
                _workOrders = new LinkedWorkOrderCollectionViewModel(NavigationContext, _request)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }
        public async Task Refresh()
        {
            // Skipped once Cleanup has nulled the list.
            if (_workOrders != null)
            {
                await WorkOrders.GetLinkedWorkOrders();
            }
        }
        public void SetExpanderHeaderDetails()
        {
            // Rows with IsDeleted true are left out of the count, and a missing list counts as 0.
            var count = WorkOrders != null ? WorkOrders.Count(x => x.IsDeleted == false) : 0;
            SetTitle(count);
            HideExpander();
            ShowExpander();
        }
        /// <summary>
        /// Cleaning the list nulls its callback, so a load finishing later cannot touch this
        /// header.
        /// </summary>
        public override void Cleanup()
        {
            if (_workOrders != null)
            {
                _workOrders.Cleanup();
                _workOrders = null;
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
