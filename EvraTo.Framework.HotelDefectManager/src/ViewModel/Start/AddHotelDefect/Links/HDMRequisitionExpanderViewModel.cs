/*
 * Specialises the link expander for requisitions linked to a defect. It creates a requisition
 * collection view model from the navigation parameters and subscribes to that collection's refresh
 * completion. On completion it sets the title count and makes the expander visible. Refresh only
 * forwards to the collection, and Cleanup cleans the collection before the base class.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect.Links
{
    public class HDMRequisitionExpanderViewModel : HDMDefectLinkExpanderViewModel
    {
        #region Declarations
        private Dictionary<string, object> _parameters;
        private HDMDefectRequisitionCollectionViewModel _orders;

        #endregion

        #region Constructor

        public HDMRequisitionExpanderViewModel(INavigationContext navigationContext, Dictionary<string, object> parameters)
            : base(navigationContext, "Requisition")
        {
            _parameters = parameters;
            // Null hides the info icon for this expander.
            SetInfoIconText(null);
            InitialiseRequisitionList();
        }

        #endregion

        #region Properties

        public HDMDefectRequisitionCollectionViewModel Orders
        {
            get
            {
                return _orders;
            }
            set
            {
                Set(() => Orders, ref _orders, value);
            }
        }

        #endregion

        #region Methods

        public void Refresh()
        {
            if (_orders != null)
            {
                _orders.Refresh();
            }
        }

        /// <summary>
        /// Initialise List of Requisition Linked
        /// </summary>
        private void InitialiseRequisitionList()
        {
            // The guard keeps an existing collection and its callback from being replaced.
            if (_orders == null)
            {
                // The completion callback is the only link from the collection back to this
                // expander's title and visibility.
                Orders = new HDMDefectRequisitionCollectionViewModel(NavigationContext, _parameters)
                { OnRefreshComplete = OnRefreshComplete };
            }
        }

        /// <summary>
        /// Fire when Refresh Complete of Requisition; Set Title and Visibility
        /// </summary>
        private void OnRefreshComplete()
        {
            // With 2 linked requisitions the title becomes "Requisition (2)"; with no collection
            // it falls back to 0.
            var tasksCount = Orders != null ? Orders.LinkedRequisitionCount : 0;
            SetTitle(tasksCount);
            // The base expander starts hidden, so the section first appears after a refresh
            // completes; this class never hides it again.
            ShowExpander();
        }

        public override void Cleanup()
        {
            if (_orders != null)
            {
                // The collection is cleaned before the reference is dropped so its own resources
                // are released.
                _orders.Cleanup();
                _orders = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
