/*
 * Lets the user choose a vessel's items and save them to the landing basket. RefreshAsync reads
 * the navigation parameter, then loads the vessel header and the landing reasons at the same time,
 * and then builds and refreshes an item collection for the given source. Both commands share one
 * enable rule and validate every row before saving. On a successful save the view shows an alert,
 * tells the parent through the Messenger (with a token that says whether to move to the basket)
 * and closes.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public partial class AddToLandingBasketViewModel : BaseNavigationViewModel
    {

        #region Fields
        private string _vesselId;        
        private string _parentId;
        /// <summary>
        /// Passed to the collection's constructor beside the request; it is not part of the request
        /// itself.
        /// </summary>
        private string _mlaIdUiSource;
        /// <summary>
        /// Goes into the collection's request as MlaIdSource.
        /// </summary>
        private string _mlaIdSource;

        private List<string> _vivIds;
        private List<string> _serialNumberIds;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<MaintenanceAttributeLookup> _landingReasons;

        private LandingBasketEditableCollection _landingItems;
        private RelayCommand _addToLandingBasketCommand;
        private RelayCommand _saveAndMoveToBasketCommand;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get => _landingReasons;
            set => Set(() => LandingReasons, ref _landingReasons, value);
        }

        public LandingBasketEditableCollection LandingItems
        {
            get => _landingItems;
            set => Set(() => LandingItems, ref _landingItems, value);
        }

        /// <summary>
        /// Both commands are created lazily and share CanAddToLandingBasket; they differ only in
        /// the flag passed to AddToLandingBasketAsync, which picks the Messenger token.
        /// </summary>
        public RelayCommand AddToLandingBasketCommand => _addToLandingBasketCommand ?? (_addToLandingBasketCommand = new RelayCommand(AddToLandingBasket, CanAddToLandingBasket));

        public RelayCommand SaveAndMoveToBasketCommand => _saveAndMoveToBasketCommand ?? (_saveAndMoveToBasketCommand = new RelayCommand(SaveAndMoveToBasket, CanAddToLandingBasket));

        #endregion

        #region Constructor
        public AddToLandingBasketViewModel()
            : base("Add to Landing Basket", "Add to Landing Basket")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The parameters must be read first because the header, the reasons and the collection all
        /// use the values they set; the collection is built only after both loads have finished.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetViewData();

            InitialiseLandingItems();
        }

        /// <summary>
        /// The collection calls this through ExternalChange, so selecting or editing a row
        /// re-checks both commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            AddToLandingBasketCommand?.RaiseCanExecuteChanged();
            SaveAndMoveToBasketCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // With a null or empty collection nothing is checked and the result is true.
            bool valid = true;

            if (LandingItems != null && LandingItems.Any())
            {
                foreach (var item in LandingItems)
                {
                    // Because of the short-circuit, once one row fails, Validate is not called on
                    // the rows after it; for example, with rows [valid, invalid, X], X is never
                    // validated.
                    valid = valid && item.Validate();
                }
            }

            return valid;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the vessel's items that can be added to the landing basket from the source the
        /// view was opened from.
        /// </summary>
        private void InitialiseLandingItems()
        {
            // The previous collection is cleaned up before the new one replaces it, so a second
            // refresh does not leave the old one behind.
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
            }

            LandingItems = new LandingBasketEditableCollection(NavigationContext, new LandingBasketRequest { VesselId = _vesselId, MlaIdSource = _mlaIdSource }, _mlaIdUiSource);
            LandingItems.ExternalChange = RaiseCommandChanges;
            // Unlike the new-item view, this collection is refreshed right away, so the selectable
            // items load as soon as the view opens.
            LandingItems.Refresh();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is LandingBasketNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;                
                _parentId = navigationParameter.ParentId;

                _mlaIdUiSource = navigationParameter.MlaIdUISource;
                _mlaIdSource = navigationParameter.MlaIdSource;

                _vivIds = navigationParameter.VivIds;
                _serialNumberIds = navigationParameter.SerialNumberIds;
            }
        }

        private async Task GetViewData()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // This token goes only to the reasons request; the header refresh does not take it.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The header and the reasons load at the same time under one busy indicator; an
                // exception from either is rethrown here after the finally block has run.
                await Task.WhenAll(
					GetVesselHeaderDetail(), 
					GetReasonsForLanding(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated.
            if(VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        private async Task GetReasonsForLanding(CancellationToken cancelToken)
        {
            // No form-type filter is set here, unlike the new-item view, so every landing reason
            // is requested.
            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest();
            request.LookupCode = MaintenanceAttributeLookupCode.LandingReason;           

            try
            {
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //cancel request --> do nothing here
            }
        }

        #region Command Methods

        private bool CanAddToLandingBasket()
        {
            // Example: one row that is selected, or one that is only edited, enables both
            // commands; a null or empty collection disables them.
            return LandingItems != null && LandingItems.Any(x => x.IsSelected || x.IsDirty);
        }

        private void AddToLandingBasket()
        {
            if (Validate())
            {
                // The returned task is discarded, so the command returns at once while the save
                // handles its own busy state.
                _ = AddToLandingBasketAsync(false);
            }
        }

        private async Task AddToLandingBasketAsync(bool moveToBasket)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Only rows that are selected and have a landing quantity above zero are saved; a
            // selected row with quantity 0, or a dirty row that is not selected, is left out.
            List<LandingBasketResponse> landingItems = LandingItems.Where(spare => spare.IsSelected && spare.LandingQuantity > 0).Select(spare => spare.Entity).ToList();
            UpdateResponse<bool> response = null;

            try
            {
                response = await VMService.DataService.VesselPMSService.SaveLandingBasket(landingItems, false, token);
            }
            catch (OperationCanceledException)
            {
                //cancel request --> do nothing here
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response means the request was cancelled; when the service reports
            // OperationSuccess false, the view stays open and this method shows no message.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Items added to Landing Basket successfully.");

                if (moveToBasket)
                {
                    // The parent receives true under its own id plus a suffix; this token also
                    // asks it to move to the basket.
                    Messenger.Default.Send(true, _parentId + "RefreshLandingBasketCountAndMoveToBasketToken");
                }
                else
                {
                    Messenger.Default.Send(true, _parentId + "RefreshLandingBasketCountToken");
                }

                CloseAfterSave();
            }
        }

        private void SaveAndMoveToBasket()
        {
            if (Validate())
            {
                _ = AddToLandingBasketAsync(true);
            }
        }

        /// <summary>
        /// Each child object is cleaned up and released, and the commands are cleared so later
        /// reads build new ones.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_landingReasons != null)
            {
                _landingReasons.Clear();
                _landingReasons = null;
            }

            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            _addToLandingBasketCommand = null;
            _saveAndMoveToBasketCommand = null;

            base.Cleanup();
        }

        #endregion

        #endregion

    }
}
