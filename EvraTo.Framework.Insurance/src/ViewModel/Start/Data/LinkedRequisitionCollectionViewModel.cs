/*
 * Loads the requisition orders linked to an insurance record and exposes them as item view models.
 * SetParameters stores the request, and a refresh fetches only when it holds both a non-blank
 * VesselId and a non-blank InsuranceId. Selection changes are forwarded to the OnSelectionChanged
 * callback, whether the collection's selected item changes or an item reports a change through its
 * callback. OnRefreshComplete fires at the end of every refresh.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Linq;
using System;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Data
{
    public class LinkedRequisitionCollectionViewModel : BaseEntityCollection<InsuranceRequisitionLinkResponseViewModel>
    {

        #region Idie properties
        public Action OnSelectionChanged;
        public Action OnRefreshComplete;
        #endregion Idie properties

        #region Private field
        private InsuranceRequisitionLinkRequest _request;
        private bool _hasPurchasingAcccess;

        #endregion Private field



        #region Public Properties
        /// <summary>
        /// Copied into each item when it is created, so changing it later does not update items
        /// already in the list.
        /// </summary>
        public bool HasPurchasingAccess
        {
            set
            {
                Set(() => HasPurchasingAccess, ref _hasPurchasingAcccess, value);
            }
            get
            {
                return _hasPurchasingAcccess;
            }
        }
        #endregion Public Properties

        #region Constructor
        public LinkedRequisitionCollectionViewModel(INavigationContext context) : base(context)
        {

        }
        #endregion Constructor


        #region Private methods
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            System.Collections.Generic.List<InsuranceRequisitionLinkResponse> orders = null;
            try
            {
                // Both ids must be non-blank; otherwise no orders are loaded and the list gets no
                // new items.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.InsuranceId))
                {
                    orders = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceLinkOrders(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Swallow this exception.  It will be thrown when the prior requests are cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (orders != null && orders.Any())
            {
                // Items share RaiseOnSelectionChanged as their selection callback, so an
                // item-level change reaches the same subscriber as a change of SelectedItem.
                AddRange(orders.Select((order) => new InsuranceRequisitionLinkResponseViewModel(order, NavigationContext) { OnSelectionChanged = RaiseOnSelectionChanged,HasPurchasingAccess = _hasPurchasingAcccess }));
            }

            RaiseOnRefreshComplete();
        }

        protected override void OnSelectedItemChanged()
        {
            // The subscriber is notified before the base handling runs.
            RaiseOnSelectionChanged();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Builds a placeholder item flagged as the add button. It carries the request's vessel id
        /// (null without a request) and the current purchasing access.
        /// </summary>
        private void InsertAddButton()
        {
            Add(new InsuranceRequisitionLinkResponseViewModel(new InsuranceRequisitionLinkResponse()
            {
                VesselId = _request?.VesselId
            }, NavigationContext) { IsAddButton = true,HasPurchasingAccess= _hasPurchasingAcccess });
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        #endregion Private methods


        #region Parameter settings
        /// <summary>
        /// Set the request parameters for a subseqent refresh.
        /// </summary>
        /// <param name="request"></param>
        public void SetParameters(InsuranceRequisitionLinkRequest request)
        {
            _request = request;
        }

        #endregion Parameter settings

        #region raise events

        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        #endregion raise events

        /// <summary>
        /// Clears both callbacks and the request, so a refresh after cleanup would fetch nothing.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete = null;
            OnSelectionChanged = null;
            _request = null;
            base.Cleanup();
        }
    }
}
