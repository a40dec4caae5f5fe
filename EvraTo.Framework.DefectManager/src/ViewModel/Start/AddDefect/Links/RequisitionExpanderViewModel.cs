/*
 * Hosts the requisitions linked to a defect work order in a panel titled Requisition. The work
 * order id is read from the shared work order object, and a requisition collection is built once
 * using the parameter dictionary and that object. After a refresh, the title counts the
 * collection's linked requisitions plus those linked through the shared object's corrective
 * actions. Cleanup also cleans up the shared object and empties the dictionary.
 */
using EvraTo.Framework.Common.Services;

using System;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class RequisitionExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onChanged;
        private Action _onCountUpdated;
        private Dictionary<string, object> _parameter;

        private string _vesselId;
        private string _defectWorkOrderId;

        private DefectWorkOrderViewModel _sharedObject;

        private DefectRequisitionCollectionViewModel _orders;
        public DefectRequisitionCollectionViewModel Orders
        {
            get { return _orders; }
            set { Set(() => Orders, ref _orders, value); }
        }

        public RequisitionExpanderViewModel(INavigationContext context, string vesselId, DefectWorkOrderViewModel sharedObject, Dictionary<string, object> parameter, Action onChanged, Action onCountUpdated) : base(context, "Requisition")
        {
            _vesselId = vesselId;
            _sharedObject = sharedObject;
            _parameter = parameter;
            _onChanged = onChanged;
            _onCountUpdated = onCountUpdated;

            if (_sharedObject != null)
            {
                // Without a shared object, the work order id stays null.
                _defectWorkOrderId = _sharedObject.DwoId;
            }
            SetInfoIconText(null);
            InitialiseRequisitionList();
        }

        private void InitialiseRequisitionList()
        {
            if (_orders == null)
            {
                Orders = new DefectRequisitionCollectionViewModel(NavigationContext, _parameter, _sharedObject, _vesselId)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    RequisitionChanged = _onChanged
                };
            }
        }

        public void OnRefreshComplete()
        {
            // For example, 1 linked requisition in the collection plus 2 on the shared object
            // gives "Requisition (3)". The panel is shown even when the total is 0.
            var tCount = _orders != null ? _orders.LinkedRequisitionCount : 0;

            if (_sharedObject != null && _sharedObject.CorrectiveActionLinkedRequisition != null)
            {
                tCount += _sharedObject.CorrectiveActionLinkedRequisition.Count;
            }

            SetTitle(tCount);
            ShowExpander();

            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }
        }

        public void Refresh()
        {
            if (_orders != null)
            {
                Orders.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_orders != null)
            {
                _orders.Cleanup();
                _orders = null;
            }

            // The shared object and the dictionary are the caller's instances, so cleaning the
            // object and clearing the dictionary here is visible to every other holder of them.
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_parameter != null)
            {
                _parameter.Clear();
                _parameter = null;
            }

            _onChanged = null;
            _onCountUpdated = null;
            base.Cleanup();
        }
    }
}
