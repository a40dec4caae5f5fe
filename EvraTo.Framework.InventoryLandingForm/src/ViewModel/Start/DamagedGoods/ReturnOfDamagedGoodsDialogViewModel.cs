/*
 * Drives a dialog where the user picks damaged goods and sends the chosen, changed entries back to
 * the view that opened it. RefreshAsync reads the navigation parameter into fields, creates the
 * editable collection once, loads the vessel header and the active landing reasons in parallel,
 * then refreshes the collection. The collection calls RaiseCommandChanges when an item is updated,
 * which re-evaluates whether Add is enabled. Add validates the selected items, sets their item
 * type, broadcasts the selected dirty ones through the default Messenger on a token built from the
 * parent id, and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.DamagedGoods
{
    public class ReturnOfDamagedGoodsDialogViewModel : BaseNavigationViewModel
    {
        private string _parentId;
        private string _vesselId;
        private string _lfdId;
        /// <summary>
        /// Passed through to the collection; null when the parameter's AddedDamagedGoods is not a
        /// List of LandingFormItemDetailViewModel.
        /// </summary>
        private List<LandingFormItemDetailViewModel> _addedDamagedGoods;

        public string LandingFormTitle { get { return _landingFormTitle; } set { Set(() => LandingFormTitle, ref _landingFormTitle, value); } }
        private string _landingFormTitle;

        public VesselHeaderDetailViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public DamagedGoodsEditableCollection DamagedGoods { get { return _damagedGoods; } set { Set(() => DamagedGoods, ref _damagedGoods, value); } }
        private DamagedGoodsEditableCollection _damagedGoods;

        public List<MaintenanceAttributeLookup> LandingReasons { get { return _landingReasons; } set { Set(() => LandingReasons, ref _landingReasons, value); } }
        private List<MaintenanceAttributeLookup> _landingReasons;

        /// <summary>
        /// Created lazily on first access; Cleanup clears the field, so a later access builds a
        /// fresh command.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); } }
        private RelayCommand _addCommand;

        public ReturnOfDamagedGoodsDialogViewModel() : base("Return of Damaged Goods", "Return of damaged goods dialog.", null)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The order matters: the parameters must be read before the collection is built,
            // because the collection receives _vesselId and _addedDamagedGoods at construction.
            ExtractParameters(parameter);
            InitialiseDamagedGoods();

            // The previous token is released and a new one created. Only the reasons lookup
            // receives it; the header load does not.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetVesselHeaderDetail(), GetReasonsForLanding(token));

            // Runs only after both loads have finished.
            RefreshDamagedGoods();
        }

        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;
            // The non-short-circuit & runs Validate on every selected item even after one fails.
            // For example, with three selected items where the first fails, the other two are
            // still validated and isValid ends false. Unselected items are not checked.
            if (_damagedGoods != null && _damagedGoods.Any(dg => dg.IsSelected))
            {
                _damagedGoods.Where(dg => dg.IsSelected).ToList().ForEach(dg =>
                {
                    isValid = dg.Validate() & isValid;
                });
            }

            // The base check also runs regardless of the item results.
            return base.Validate() & isValid;
        }

        private void ExtractParameters(object parameter)
        {
            // When the parameter is not a LandingFormNavigationParameter, the fields keep their
            // previous values.
            var c = parameter as LandingFormNavigationParameter;
            if (c != null)
            {
                _vesselId = c.VesselId;
                _parentId = c.ParentId;
                _lfdId = c.LfdId;
                LandingFormTitle = c.LandingFormTitle;
                _addedDamagedGoods = c.AddedDamagedGoods as List<LandingFormItemDetailViewModel>;
            }
        }

        private void InitialiseDamagedGoods()
        {
            // The collection is built only once, so a later refresh keeps the first vessel id and
            // added list inside it.
            if (_damagedGoods == null)
            {
                DamagedGoods = new DamagedGoodsEditableCollection(NavigationContext, _vesselId, _addedDamagedGoods)
                {
                    OnDamagedGoodUpdated = RaiseCommandChanges
                };
            }
        }

        private void RefreshDamagedGoods()
        {
            if (_damagedGoods != null)
            {
                DamagedGoods.Refresh();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // The header view model is reused across refreshes; only its vessel id is updated
                // each time.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetReasonsForLanding(CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = new MaintenanceAttributeRequest
            {
                LookupCode = MaintenanceAttributeLookupCode.ReasonForLanding,
                SearchParameter = EnumsHelper.GetKeyValue(PmsAttributeSearchParam.Active)
            };

            // A cancellation is swallowed and leaves LandingReasons unchanged. The finally block
            // removes the busy mark added above on every outcome.
            try
            {
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanAdd()
        {
            // Add is enabled only when at least one item is both selected and dirty; being
            // selected alone is not enough.
            return _damagedGoods != null && _damagedGoods.Any(dg => dg.IsSelected && dg.IsDirty);
        }

        private void Add()
        {
            // Validate is run again because CanAdd checks only the selection and dirty state, not
            // item validity.
            if (Validate() && _damagedGoods != null && _damagedGoods.Any(dg => dg.IsSelected))
            {
                // Every selected item gets the type "Spares", but only those that are also dirty
                // are sent. The token _parentId + "AddDamagedGoods" limits delivery to recipients
                // registered under that token for this parent.
                _damagedGoods.Where(x => x.IsSelected).ToList().ForEach(y => y.ItemType = "Spares");
                Messenger.Default.Send(_damagedGoods.Where(x => x.IsSelected && x.IsDirty).ToList(), _parentId + "AddDamagedGoods");
                CloseAfterSave();
            }
        }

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

            _addCommand = null;
            base.Cleanup();
        }
    }
}
