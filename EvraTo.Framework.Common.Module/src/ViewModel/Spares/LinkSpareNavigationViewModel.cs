/*
 * Drives the Find Spares window. It reads the vessel, component and already mapped part ids from
 * the navigation parameter and builds a fresh SearchSpareScrollCollection over them, where the
 * user picks parts. The Add command stays disabled until a row is ticked, and the collection calls
 * back on each selection change so the command re-evaluates. Adding first rejects a selection that
 * names the same part id twice. It then sends the chosen rows to the opener, addressed by its
 * parent id, and closes the window. The vessel currency is loaded separately for display.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public class LinkSpareNavigationViewModel : BaseNavigationViewModel
    {
        #region fields
        private string _vesselId;
        private string _parentId; // id of item through which Search Spare window is to be initiated
        private string _componentId; //  componentId if Spare Parts are not to be found.
        private bool _isMapSpare;
        /// <summary>
        /// Ids of parts already linked to the parent; the search collection marks rows with these
        /// ids as not selectable.
        /// </summary>
        private List<string> _addedPartIds;
        private SearchSpareScrollCollection _partList;
        private string _vesselCurrency;
        private RelayCommand _addPartsCommand;
        #endregion

        #region properties
      
        public SearchSpareScrollCollection PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }        
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }
        #endregion

        #region commands
        public RelayCommand AddPartsCommand
        {
            // Created on first use, which is why RaiseCommandChanges checks the backing field
            // before notifying.
            get { return _addPartsCommand ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts)); }
        }
        #endregion

        #region constructors

        public LinkSpareNavigationViewModel()
            : base("Find Spares", "Find Spares", null)
        {
            if (IsInDesignMode)
            {
                PartList = new SearchSpareScrollCollection()
                {
                    IsComponentCheckboxVisible = false,
                };
            }

        }
        #endregion

        #region helper methods
        /// <summary>
        /// Set as the collection's OnRefreshComplete callback; forwarding lets the collection mark
        /// already mapped rows and hook their selection events once data is loaded.
        /// </summary>
        private void OnAllDataLoaded()
        {
            if (PartList != null)
            {
                PartList.OnAllDataLoaded();
            }
        }

        #endregion

        #region overrides
        public override void RaiseCommandChanges()
        {
            if (_addPartsCommand != null)
            {             
                _addPartsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the header lookup and the new collection both use the fields
            // it fills.
            ExtractNavigationParameters(parameter);
            // After the refresh delay, the vessel header lookup is started to fill VesselCurrency.
            await Task.Delay(GlobalConstants.RefreshDelay).ContinueWith(async(a) => await GetVesselHeaderDetail(_vesselId));
            // The collection is built on a thread-pool task handed to AddIsBusyAsync, so the busy
            // state covers its set-up.
            AddIsBusyAsync(Task.Factory.StartNew(() =>
            {
                //Stop receiving Messages to prevent IdentityNotMappedException while querying another part ( multithreading issues with type checking )
                CleanupMessageReceiever();
                // A new collection is made on every refresh, so earlier filters and ticks are not
                // kept; OnSparesSelected is wired to the Add command so ticking a row can enable
                // it.
                PartList = new SearchSpareScrollCollection(NavigationContext, _vesselId, _componentId,_addedPartIds,_isMapSpare)
                {
                    OnSparesSelected = AddPartsCommand.RaiseCanExecuteChanged
                };
                PartList.ShipSearchBarText = NavigationContext.MainViewMainTitle;
                PartList.OnRefreshComplete = OnAllDataLoaded;
                RaiseCommandChanges();
            }));
        }
        private void ExtractNavigationParameters(object parameter)
        {
            // Any other parameter type leaves the fields from the previous navigation unchanged.
            if (parameter is PMSNavigationParameter)
            {
                var navigationParameter = parameter as PMSNavigationParameter;
                _vesselId = navigationParameter.VesselId;
                _parentId = navigationParameter.ParentId;
                _componentId = navigationParameter.ComponentId;
                _addedPartIds = navigationParameter.MappedSpareIds;
                _isMapSpare = navigationParameter.IsMapSpare;
            }
        }
        
        private bool CanAddParts()
        {
            // Example: with three rows and none ticked this returns false and Add stays disabled;
            // ticking one row makes it true.
            return (PartList != null && PartList.Any(x => x.IsSelected));
        }

        private void AddParts()
        {
            var result = new List<SearchPartResponseViewModel>();
            result.AddRange(PartList.Where((x) => x.IsSelected).ToList());
            // Example: ticked rows with part ids A, B, A give distinct ids A and B; A occurs
            // twice, so the loop stops and the warning is shown instead of sending.
            var distinctResult = result.Select(x => x.PartId).Distinct().ToList();
            var correctSelection = true;

            foreach (var partId in distinctResult) // handling validation in UI
            {
                if (result.Where(x => x.PartId == partId).Count() > 1)
                {
                    correctSelection = false;
                    break;
                }
            }

            if (correctSelection)
            {
                // Only recipients registered with the parent id as token receive the rows; the
                // message also carries the navigation context id, or an empty string when there is
                // no context.
                Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(result, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Same spare part(s) cannot be selected more than once.");
            }          
        }
      
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            VesselHeaderDetailViewModel vesselHeaderDetails = new VesselHeaderDetailViewModel() { VesselId = vesselId };
            // RemoveIsBusy sits in finally, so a failing header request does not leave the window
            // marked busy.
            AddIsBusy();
            try
            {
                await vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }

            // When the header or its detail did not load, the currency keeps its previous value.
            if (vesselHeaderDetails != null && vesselHeaderDetails.VesselDetail != null)
            {
                VesselCurrency = vesselHeaderDetails.VesselDetail.VesselCurrency;
            }
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            if (_addedPartIds != null)
            {
                // This is the list from the navigation parameter, so Clear empties it for the
                // navigating side as well.
                _addedPartIds.Clear();
                _addedPartIds = null;
            }
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }
            _addPartsCommand = null;
            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            // Unlike the Set-based properties, this setter raises PropertyChanged on every
            // assignment, even when the value is unchanged.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
