/*
 * Shows the items expected back for a vessel and lets the user select some of them. The selection
 * can be added to the parent landing form or used to start a receive form. RefreshAsync reads the
 * navigation parameter and loads the vessel header. It then builds the selectable collection once,
 * from the vessel id and the items passed in, and refreshes that collection on every call.
 * Selection changes call RaiseCommandChanges, so both commands become available once any item is
 * selected, and each command sends the selected items under its own parent-based messenger token
 * before closing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    /// <summary>
    /// Class to handle view model for expected items to be returned dialog.
    /// </summary>
    public class ExpectedItemsBackDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        private string _vesselId;
        private string _parentId;
        private string _lfdId;
        /// <summary>
        /// Items handed in by the opener; null when the parameter's ReceiveItems is not an
        /// IEnumerable&lt;LandingFormItemDetail&gt;.
        /// </summary>
        private IEnumerable<LandingFormItemDetail> _addedItems;

        private ExpectedItemsBackEntityCollection _receiveItems;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Copied from the parameter and exposed through a read-only property.
        /// </summary>
        private bool _createReceiveForm;

        private RelayCommand _addCommand;

        private RelayCommand _createReceiveFormCommand;
        #endregion
        #region Public Properties
        /// <summary>
        /// Receive items.
        /// </summary>
        public ExpectedItemsBackEntityCollection ReceiveItems { get { return _receiveItems; } set { Set(() => ReceiveItems, ref _receiveItems, value); } }

        /// <summary>
        /// Vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Create receive form flag.
        /// </summary>
        public bool CreateReceiveForm { get { return _createReceiveForm; } }

        /// <summary>
        /// Add command.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(AddItems, CanAddItems)); } }

        /// <summary>
        /// Create receive form command.
        /// </summary>
        public RelayCommand CreateReceiveFormCommand { get { return _createReceiveFormCommand ?? (_createReceiveFormCommand = new RelayCommand(NavigateCreateReceiveForm, CanCreateReceiveForm)); } }
        #endregion

        #region Constructor
        /// <summary>
        /// Create new instance.
        /// </summary>
        public ExpectedItemsBackDialogViewModel() : base("Expected Items to be returned", "View list of items expected back dialog.", null)
        {
            if (IsInDesignMode)
            {
                
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parameters are read first, because the header load and the collection both depend on
        /// _vesselId and the passed items.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetVesselHeaderDetail(_vesselId);
            InitialiseReceiveItems();
            // Unlike creation, the collection is refreshed on every call.
            RefreshReceiveItems();
        }

        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (_createReceiveFormCommand != null)
            {
                CreateReceiveFormCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Get parameters.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Handle navigation parameter
            if (parameter is LandingFormNavigationParameter)
            {
                var navigationParameters = parameter as LandingFormNavigationParameter;
                if (navigationParameters != null)
                {
                    _vesselId = navigationParameters.VesselId;
                    _parentId = navigationParameters.ParentId;
                    _lfdId = navigationParameters.LfdId;
                    // The as cast gives null rather than throwing when the type does not match.
                    _addedItems = navigationParameters.ReceiveItems as IEnumerable<LandingFormItemDetail>;
                    _createReceiveForm = navigationParameters.CreateReceiveForm;
                    // The property has no setter, so its change is announced by hand after the
                    // field is written.
                    RaisePropertyChanged(() => CreateReceiveForm);
                }
            }
        }

        /// <summary>
        /// Initialise receive items.
        /// </summary>
        private void InitialiseReceiveItems()
        {
            if (ReceiveItems == null)
            {
                // Built once from the items of the first refresh; items passed in on later
                // refreshes do not reach it.
                ReceiveItems = new ExpectedItemsBackEntityCollection(NavigationContext, _vesselId, _addedItems)
                {
                    SelectionChanged = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// Refresh items.
        /// </summary>
        private void RefreshReceiveItems()
        {
            if (_receiveItems != null)
            {
                _receiveItems.Refresh();
            }
        }

        /// <summary>
        /// Checks whether items can be added.
        /// </summary>
        /// <returns></returns>
        private bool CanAddItems()
        {
            // Uses the same rule as CanCreateReceiveForm, so both commands are enabled and
            // disabled together.
            return _receiveItems != null && _receiveItems.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Add items.
        /// </summary>
        private void AddItems()
        {
            if (_receiveItems != null && _receiveItems.Any(x => x.IsSelected))
            {
                // A parent id of "P1" gives the token "P1AddExpectedBackItem", separating this
                // message from the create-form message.
                Messenger.Default.Send(_receiveItems.Where(x => x.IsSelected).ToList(), _parentId + "AddExpectedBackItem");
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Gets vessel header information
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Checks whether receive form can be created.
        /// </summary>
        /// <returns></returns>
        private bool CanCreateReceiveForm()
        {
            return _receiveItems != null && _receiveItems.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Navigate to Create Receive form tab.
        /// </summary>
        private void NavigateCreateReceiveForm()
        {
            if (_receiveItems != null && _receiveItems.Any(x => x.IsSelected))
            {
                // The token is the bare parent id, so a recipient registered for
                // "P1AddExpectedBackItem" does not get this message sent under "P1".
                Messenger.Default.Send(_receiveItems.Where(x => x.IsSelected).ToList(), _parentId);
            }
            // Closes the dialog whether or not anything was selected.
            CloseAfterSave();
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up before the header and the commands, and each null check
            // lets Cleanup run more than once.
            if (_receiveItems != null)
            {
                _receiveItems.Cleanup();
                _receiveItems = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _addCommand = null;
            _createReceiveFormCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
