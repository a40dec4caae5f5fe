/*
 * Loads the defect work orders linked to a record and exposes them as item view models, followed
 * by an add placeholder when the user holds the linking permission. SetRequest must supply the
 * request and vessel id before a refresh, which fetches only when the request has a non-blank
 * VesselId. A messenger message with the token "RefreshLinkedListing" and payload true triggers a
 * reload. OnRefreshComplete is invoked at the end of every refresh, whether or not data came back.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Threading;
using System;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Data
{
    public class LinkedDefectCollectionViewModel : BaseEntityCollection<LinkedDefectWorkOrderDetailViewModel>
    {

        #region Idie properties
        public Action OnRefreshComplete;
        #endregion Idie properties

        #region Private field
        private LinkedModuleDetailRequest _request;
        private string _vesselId;
        private bool _canLinkDefects;
        #endregion Private field

        #region Public Properties

        public bool CanLinkDefects
        {
            get
            {
                return _canLinkDefects;
            }
            set
            {
                Set(() => CanLinkDefects, ref _canLinkDefects, value);
            }
        }


        #endregion Public Properties

        #region Constructor
        public LinkedDefectCollectionViewModel(INavigationContext context): base(context)
        {
            Messenger.Default.Register<bool>(this, "RefreshLinkedListing", RefreshDefects);
            // The permission is read once from a fixed security key, so a later permission change
            // is not reflected until a new instance is built.
            CanLinkDefects = VMService.ModuleService.GetSecurityKey(null, "02D1AE79-46BC-4417-B4B9-BD2135B1AE45").Permission;
        }
        #endregion Constructor

        #region Private methods

        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            System.Collections.Generic.List<LinkedDefectWorkOrderDetail> defects = null;
            try
            {
                // With no request or a blank VesselId nothing is fetched, so the list receives
                // only the add placeholder, if permitted.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
                {
                    defects = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Swallow this exception.  It will be thrown when the prior requests are cancelled...
            }
            finally
            {
                // Runs even on cancellation, keeping each AddIsBusy paired with one RemoveIsBusy.
                RemoveIsBusy();
            }

            if (defects != null && defects.Any())
            {
                // _request is non-null here because defects can only be assigned after the null
                // check above. Each item takes the vessel id from SetRequest and the association
                // type from the request.
                AddRange(defects.Select((defect) => new LinkedDefectWorkOrderDetailViewModel(defect, NavigationContext, false) {VesselId = _vesselId, AssociationTypeId = _request.AssociationTypeId }));
            }

            InsertAddButton();

            RaiseOnRefreshComplete();
        }
        #endregion Private methods

        #region Raise Events
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }


        #endregion Raise Events

        /// <summary>
        /// Set the request for a subsequent refresh.
        /// </summary>
        /// <param name="request"></param>
        public void SetRequest(LinkedModuleDetailRequest request, string vesselId)
        {
            _request = request;
            _vesselId = vesselId;
        }
        private void InsertAddButton()
        {
            if (CanLinkDefects)
            {
                Add(new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail(), NavigationContext) { IsAddButton = true });
            }
        }

        /// <summary>
        /// A false payload is ignored; only true starts a reload.
        /// </summary>
        private void RefreshDefects(bool obj)
        {
            if (obj)
                Refresh();
        }

        public override void Cleanup()
        {
            if(OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            if (_request != null)
            {
                _request = null;
            }
            // Unregisters with the same token and handler used in the constructor so the messenger
            // stops delivering refresh messages to this instance.
            Messenger.Default.Unregister<bool>(this, "RefreshLinkedListing", RefreshDefects);
            base.Cleanup();
        }
    }
}
