/*
 * Shows an expander listing requisitions linked to an insurance record. SetParameters stores the
 * vessel and insurance ids in a reusable request, and Refresh clears the order collection, passes
 * it that request and the access flag, and asks it to reload. When the collection reports that
 * loading is done, the title count is updated and the expander is shown. Selection changes in the
 * collection are passed on through OnSelectionChanged. Navigation opens either the vessel view's
 * orders or the purchasing start screen, filtered to the vessel and the Completed status.
 */
using System;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Insurance.ViewModel.Start.Data;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Links
{
    public class RequisitionExpanderViewModel : InsuranceLinkExpanderViewModel
    {
        /// <summary>
        /// Read only when opening the purchasing module; it stays null until SetParameters is
        /// called.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Created on the first SetParameters call and reused afterwards; until then Refresh passes
        /// null to the collection.
        /// </summary>
        private InsuranceRequisitionLinkRequest _request;
        private bool _hasPurchasingAccess;
        private LinkedRequisitionCollectionViewModel _orders;

        #region Events
        /// <summary>
        /// A public delegate set by the owner and cleared in Cleanup.
        /// </summary>
        public Action OnSelectionChanged;
        #endregion Events

        #region Properties
        public bool HasPurchasingAccess
        {
            get => _hasPurchasingAccess;
            set => Set(() => HasPurchasingAccess, ref _hasPurchasingAccess, value);
        }

        public LinkedRequisitionCollectionViewModel Orders
        {
            get => _orders;
            set => Set(() => Orders, ref _orders, value);
        }

        #endregion Properties

        #region Constructor
        public RequisitionExpanderViewModel(INavigationContext context, bool _haModuleAccess) : base(context, "Requisition")
        {
            HasPurchasingAccess = _haModuleAccess;
            SetInfoIconText(null); // Make the tooltip button for this Expander invisible
            InitialiseOrders();
        }
        #endregion Constructor

        #region Commands
        /// <summary>
        /// IsVesselView picks between the vessel view's orders and the purchasing module.
        /// </summary>
        protected override void NavigateModule()
        {
            if (IsVesselView)
            {
                OpenVesselOrdersModule();
            }
            else
            {
                OpenPurchasingOrdersModule();
            }
        }

        private void OpenVesselOrdersModule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateOrdersForVesselView();
        }

        private void OpenPurchasingOrdersModule()
        {
            // Uses the vessel from the last SetParameters call and opens the purchasing module
            // showing only Completed orders.
            PurchasingStartParameter vPar = new PurchasingStartParameter();
            vPar.SetVesselId(_vesselId);
            vPar.SelectedVesselInLookup = true; // Select the Vessel in the Lookup pool and hide Vessel selection lookup pool. 
            vPar.SetStatus(PurchaseOrderStatus.Completed);
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(vPar);
        }

        #endregion Commands

        private void InitialiseOrders()
        {
            if (_orders == null)
            {
                // The callbacks are wired once here; the selection wrapper reads
                // OnSelectionChanged when it is raised, so the owner can assign it after
                // construction.
                Orders = new LinkedRequisitionCollectionViewModel(NavigationContext)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    OnSelectionChanged = RaiseOnSelectionChanged,
                    HasPurchasingAccess = _hasPurchasingAccess
                };
            }
        }

        #region Refresh

        /// <summary>
        /// Called by the collection when its load finishes, so the title count reflects the loaded
        /// data.
        /// </summary>
        private void OnRefreshComplete()
        {
            int itemCount = Orders != null ? Orders.ItemsCount : 0;

            SetTitle(itemCount);
            if (!IsExpanderVisible)
                ShowExpander();
        }

        public void SetParameters(string vesselId, string insuranceId)
        {
            _vesselId = vesselId;
            if (_request == null)
                _request = new InsuranceRequisitionLinkRequest();

            _request.VesselId = vesselId;
            _request.InsuranceId = insuranceId;
        }

        /// <summary>
        /// Does nothing after Cleanup has released the collection.
        /// </summary>
        public void Refresh()
        {
            if (_orders != null)
            {
                Orders.CleanupItems();
                Orders.Clear();
                Orders.SetParameters(_request);
                // The access flag is copied again on each refresh because HasPurchasingAccess can
                // change after the collection was created.
                Orders.HasPurchasingAccess = _hasPurchasingAccess;
                Orders.Refresh();
            }
        }
        #endregion Refresh

        #region Events Calling
        private void RaiseOnSelectionChanged()
        {
            OnSelectionChanged?.Invoke();
        }
        #endregion Events Calling
        /// <summary>
        /// Cleans up the order collection and detaches the owner's selection callback.
        /// </summary>
        public override void Cleanup()
        {
            if (_orders != null)
            {
                _orders.Cleanup();
                _orders = null;
            }
            OnSelectionChanged = null;
            base.Cleanup();
        }
    }
}
