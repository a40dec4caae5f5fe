/*
 * Drives the dialog for finding spare or store parts to link to a vessel component. Refresh
 * unpacks a parameter dictionary, picks the title, and builds the part search list from the
 * vessel, component, parent and already added part ids. It also ties the list's add notification
 * to closing the dialog, and starts loading the vessel header so the vessel currency can be shown.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.ViewModel.LinkSpares;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LinkSpare
{
    public class LinkSpareViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Copied from the last Refresh parameter, and only when that parameter is a dictionary.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _componentId;
        private bool _isMapSpare=false;
        private bool _isStore;
        private List<string> _addedPartIds;

        private VesselHeaderDetailViewModel _vesselHeaderDetails;

        #region Controls
        private LinkSpareScrollCollectionViewModel _partList;
        public LinkSpareScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }
        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }
        #endregion
        #endregion
        public LinkSpareViewModel()
    : base("Find Spares", "Find Spares")
        {
            if (IsInDesignMode)
            {
                PartList = new LinkSpareScrollCollectionViewModel() { IsComponentCheckboxVisible = false };
            }
        }

        protected async override void Refresh(object parameter)
        {
            // Any other parameter type is ignored, leaving the list and title unchanged. A missing
            // key throws KeyNotFoundException, and a null IsStoreKey or IsMapSpareKey makes the
            // bool cast throw.
            Dictionary<string, object> addPartParameter = parameter as Dictionary<string, object>;
            if (addPartParameter != null)
            {
                _vesselId = Convert.ToString(addPartParameter["VesselId"]);
                _parentId = Convert.ToString(addPartParameter["ParentId"]);
                _componentId = Convert.ToString(addPartParameter["ComponentId"]);
                _isStore = (bool)(addPartParameter["IsStoreKey"]);
                // A null part list becomes an empty list, so the collection always receives one.
                _addedPartIds = (List<string>)(addPartParameter["PartListKey"] ?? new List<string>());
                _isMapSpare=(bool)(addPartParameter["IsMapSpareKey"]);

                if (_isStore)
                {
                    Title = "Link Stores";
                }
                else
                {
                    Title = "Link Spares";
                }

                // Map mode overrides store mode: IsStoreKey true together with IsMapSpareKey true
                // still ends with "Map Spare".
                if (_isMapSpare)
                {
                    Title = "Map Spare";
                }

                // The checkbox shows only for a non-blank component id outside map mode. For
                // example, "C1" with map mode off shows it, while a blank id or map mode hides it.
                PartList = new LinkSpareScrollCollectionViewModel(NavigationContext, _vesselId, _componentId, _parentId, _addedPartIds,_isMapSpare) { IsComponentCheckboxVisible = !string.IsNullOrWhiteSpace(_componentId)&& !_isMapSpare };
                PartList.OnPartAdded += ClosePopUp;

                // Not awaited, so Refresh returns while the header loads and VesselCurrency is
                // filled in later.
                var task = GetVesselHeaderDetail(_vesselId);                
            }
        }

        private void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// The header view model is created once and reused, with only its vessel id changed. The
        /// finally block clears busy even if RefreshDetail throws. The currency is copied only when
        /// a vessel detail came back.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (_vesselHeaderDetails == null)
            {
                _vesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetails.VesselId = vesselId;
            AddIsBusy();
            try
            {
                await _vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null)
            {
                VesselCurrency = _vesselHeaderDetails.VesselDetail.VesselCurrency;
            }
        }
    }
}
