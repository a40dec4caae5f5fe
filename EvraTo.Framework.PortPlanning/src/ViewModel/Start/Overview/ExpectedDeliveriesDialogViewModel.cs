/*
 * Backs a dialog that lists port orders for one vessel and port over a date range. Refresh reads
 * an argument dictionary into private fields and builds the header details and the orders
 * collection if they do not exist yet. It then copies vessel, port, position and dates into a
 * reusable PortOrderRequest and hands that request to the orders collection before refreshing it.
 * The steps in Refresh depend on their order, because RefreshOrders does nothing unless the orders
 * exist and SetParameters has filled the request. Cleanup releases the orders, request and command
 * so that a later Refresh rebuilds them.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    public class ExpectedDeliveriesDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        #region Original Fields

        private PortOrderRequest _request;

        private string _parentId;

        private string _vesselId;

        private string _portId;

        private string _posId;

        private DateTime? _startDate;

        private DateTime? _endDate;

        private string _activityId;

        private string _portFullName;

        private string _activityName;

        private string _countryName;

        private string _countryId;

        private bool? _hasPortAgent;

        #endregion

        #region Services Properties

        private ModuleAccessParameter _moduleAccess;

        #endregion

        #region Items Properties

        private PortOrdersCollectionViewModel _orders;

        #endregion

        #region Full Properties

        public PortOrdersCollectionViewModel Orders
        {
            get { return _orders; }
            set { Set(() => Orders, ref _orders, value); }
        }

        private PortDialogHeaderDetails _headerDetails;

        public PortDialogHeaderDetails HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        #endregion

        private RelayCommand _navigateVesselCommand;

        /// <summary>
        /// Created on first access and cached. Cleanup clears the field, so the next access builds
        /// a fresh command.
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

        #endregion

        #region Constructors

        public ExpectedDeliveriesDialogViewModel() : base("Expected Deliveries", "Expected Deliveries", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Header details are built only on the first call. Later refreshes update the order query
        /// but keep the header values captured the first time.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseHeaderDetails();
            GetHeaders();
            InitialiseOrders();
            SetParameters();
            RefreshOrders();
        }

        #endregion

        #region Command Methods

        private void NavigateVessel()
        {
            // Without a vessel id there is nothing to open, so the command does nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        #endregion

        #region Methods

        private void InitialiseHeaderDetails()
        {
            // This guard means the header is created once per instance, with values from the first
            // ExtractParameters call.
            if (_headerDetails == null)
            {
                HeaderDetails = new PortDialogHeaderDetails(NavigationContext)
                {
                    ActivityId = _activityId,
                    ActivityName = _activityName,
                    CountryId = _countryId,
                    CountryName = _countryName,
                    HasPortAgent = _hasPortAgent,
                    PortFullName = _portFullName,
                    VesselId = _vesselId,
                    PortId = _portId,
                    PosId = _posId
                };
            }
        }

        private void GetHeaders()
        {
            if (_headerDetails != null)
            {
                HeaderDetails.GetVesselDetails();
            }
        }

        private void RefreshOrders()
        {
            // The request is passed again on every refresh, so the collection queries with the
            // values written by the latest SetParameters call.
            if (_orders != null)
            {
                Orders.SetParameters(_request);
                Orders.Refresh();
            }
        }

        private void ExtractParameters(object parameter)
        {
            // Anything other than a string-to-object dictionary is ignored, and the previous field
            // values stay. Every key read below must be present, because the dictionary indexer
            // throws KeyNotFoundException for a missing key. The port's full name arrives under
            // the key PortName.
            if (parameter is Dictionary<string, object>)
            {
                var arguments = parameter as Dictionary<string, object>;
                if (arguments != null)
                {
                    _vesselId = Convert.ToString(arguments["VesselId"]);
                    _parentId = Convert.ToString(arguments["ParentId"]);
                    _portId = Convert.ToString(arguments["PortId"]);
                    _posId = Convert.ToString(arguments["PosId"]);
                    // Convert.ToDateTime returns DateTime.MinValue for a null entry, so these
                    // nullable dates always hold a value after extraction.
                    _startDate = Convert.ToDateTime(arguments["StartDate"]);
                    _endDate = Convert.ToDateTime(arguments["EndDate"]);
                    _countryId = Convert.ToString(arguments["CountryId"]);
                    _countryName = Convert.ToString(arguments["CountryName"]);
                    _activityId = Convert.ToString(arguments["ActivityId"]);
                    _activityName = Convert.ToString(arguments["ActivityName"]);
                    _portFullName = Convert.ToString(arguments["PortName"]);
                    _hasPortAgent = Convert.ToBoolean(arguments["HasPortAgent"]);
                }
            }
        }

        private void InitialiseOrders()
        {
            // Purchasing access is granted on every refresh, but the flag is only read when the
            // collection is first built below.
            _moduleAccess = new ModuleAccessParameter();
            _moduleAccess.HasPurchasingAccess = true;

            if (_orders == null && _moduleAccess != null)
            {
                // Built on the first refresh, or again after Cleanup nulls the field. Later
                // refreshes reuse it and only change its request.
                Orders = new PortOrdersCollectionViewModel(NavigationContext, true)
                {
                    HasPurchasingAccess = _moduleAccess.HasPurchasingAccess,
                    HasAddButton = false, //hardcoded to false as we dont need add in this dialog
                };
            }
        }

        public void SetParameters()
        {
            // The same request object is reused across refreshes and only its fields are
            // overwritten.
            if (_request == null)
            {
                _request = new PortOrderRequest();
            }

            _request.VesselId = _vesselId;
            _request.PortId = _portId;
            _request.StartDate = _startDate;
            _request.EndDate = _endDate;
            _request.PosId = _posId;
        }

        #endregion

        #region Cleanup Methods

        public override void Cleanup()
        {
            // The orders collection is cleaned up before the reference is dropped, and
            // base.Cleanup runs last, after this type's own members are released.
            if (_orders != null)
            {
                _orders.Cleanup();
                _orders = null;
            }

            _moduleAccess = null;
            _request = null;

            _navigateVesselCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
