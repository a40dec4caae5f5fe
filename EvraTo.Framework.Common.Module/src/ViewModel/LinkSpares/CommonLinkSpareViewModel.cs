/*
 * Drives the popup for picking parts to link. RefreshAsync reads the ids and flags from a
 * parameter dictionary into fields and sets the title from those flags. It then awaits the vessel
 * header to obtain the vessel currency, and only after that builds a
 * LinkSpareScrollCollectionViewModel from the same fields. ClosePopUp is subscribed to that list's
 * OnPartAdded, so the popup closes itself once the list has sent the chosen parts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkSpares
{
    /// <summary>
    /// Link Spares View Model
    /// </summary>
    public class CommonLinkSpareViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Filled only by RefreshAsync from the parameter dictionary, then handed to the part list
        /// constructor.
        /// </summary>
        private string _parentId;
        private string _componentId;
        private Boolean _isMapSpare = false;
        private Boolean _isStore = false;
        private List<string> _addedPartIds;
        private VesselHeaderDetailViewModel _vesselHeaderDetails;

        private LinkSpareScrollCollectionViewModel _partList;
        public LinkSpareScrollCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        private string _vesselCurrency;
        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }
            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public CommonLinkSpareViewModel() : base("Find Spares", "Find Spares", null)
        {
            // Design-time placeholder list with the component checkbox hidden; at run time
            // PartList stays null until RefreshAsync runs.
            if (IsInDesignMode)
            {
                PartList = new LinkSpareScrollCollectionViewModel { IsComponentCheckboxVisible = false };
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary leaves the view model untouched. Every key read
            // below must be present, because the indexer throws on a missing key, and both bool
            // casts throw on null.
            Dictionary<string, object> addPartParameter = parameter as Dictionary<string, object>;

            if (addPartParameter != null)
            {
                _vesselId = Convert.ToString(addPartParameter["VesselId"]);
                _parentId = Convert.ToString(addPartParameter["ParentId"]);
                _componentId = Convert.ToString(addPartParameter["ComponentId"]);
                _isStore = (bool)(addPartParameter["IsStoreKey"]);
                // A null PartListKey becomes an empty list so the part list can always test it.
                _addedPartIds = (List<string>)(addPartParameter["PartListKey"] ?? new List<string>());
                _isMapSpare = (bool)(addPartParameter["IsMapSpareKey"]);

                if (_isStore)
                {
                    Title = "Link Stores";
                }
                else
                {
                    Title = "Link Spares";
                }

                // Map Spare overrides the earlier title: IsStoreKey true with IsMapSpareKey true
                // still ends as "Map Spare".
                if (_isMapSpare)
                {
                    Title = "Map Spare";
                }

                await GetVesselHeaderDetail(_vesselId);

                // The checkbox shows only for a non-blank component id outside map-spare mode;
                // "C1" with map spare false shows it, a blank id or map spare true hides it.
                PartList = new LinkSpareScrollCollectionViewModel(NavigationContext, _vesselId, _componentId, _parentId, _addedPartIds, _isMapSpare)
                {
                    IsComponentCheckboxVisible = !string.IsNullOrWhiteSpace(_componentId) && !_isMapSpare
                };
                // Each refresh builds a new list, so this handler is attached to the new instance
                // only.
                PartList.OnPartAdded += ClosePopUp;                
            }
        }

        private void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();                
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // One header view model is reused across refreshes; only its VesselId changes.
            if (_vesselHeaderDetails == null)
            {
                _vesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetails.VesselId = vesselId;

            // The busy mark is removed in finally so a failed header load still clears it.
            AddIsBusy();
            try
            {
                await _vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }

            // If no detail came back, VesselCurrency keeps its previous value.
            if (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null)
            {
                VesselCurrency = _vesselHeaderDetails.VesselDetail.VesselCurrency;
            }
        }
    }
}
