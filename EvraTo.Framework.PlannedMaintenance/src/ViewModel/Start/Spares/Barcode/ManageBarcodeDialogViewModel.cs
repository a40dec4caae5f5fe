/*
 * Lets the user edit a list of inventory barcodes and hands the result back to the screen that
 * opened the dialog. Refresh reads the vessel id, the parent id, the barcode list and an optional
 * view-mode flag from a dictionary. On first use it then builds the BarcodeDetails collection,
 * whose ExternalChanges callback re-evaluates the Save command. Save is enabled once any row is
 * dirty. Saving stamps the vessel id on each kept barcode and sends the entities through
 * Messenger, using the parent id as the token, then closes without calling any service.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.Barcode
{
    public class ManageBarcodeDialogViewModel : BaseNavigationViewModel
    {
        #region Public Variables

        /// <summary>
        /// Read-only label derived from view mode; the IsInViewMode setter does not announce it, so
        /// Refresh raises its change explicitly.
        /// </summary>
        public string CloseButtonLabel
        {
            get
            {
                return _isInViewMode ? "Close" : "Cancel";
            }
        }
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        public BarcodeDetailsCollectionViewModel BarcodeDetails
        {
            get
            {
                return _barcodeDetails;
            }
            set
            {
                Set(() => BarcodeDetails, ref _barcodeDetails, value);
            }
        }
        #endregion

        #region Private Variables

        private List<InventoryBarcode> _barcodes;

        string _vesselId;
        string _parentId;
        bool _isInViewMode;
        BarcodeDetailsCollectionViewModel _barcodeDetails;

        #endregion

        #region Commands
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructors
        public ManageBarcodeDialogViewModel()
            : base("Manage Barcode", "Manage Barcode dialog view.")
        {
        }


        #endregion

        #region Overridden Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // Must come after ExtractParameters, which is what sets IsInViewMode.
            RaisePropertyChanged(() => CloseButtonLabel);
            InitialiseBarcodeDetails();
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods


        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // The VesselId, ParentId and Barcodes keys must be present or the indexer
                    // throws KeyNotFoundException; IsInViewMode is optional and defaults to false.
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                    _parentId = Convert.ToString(parameters["ParentId"]);
                    // A Barcodes value of any other type becomes null through the as cast.
                    _barcodes = parameters["Barcodes"] as List<InventoryBarcode>;
                    IsInViewMode = parameters.ContainsKey("IsInViewMode") ? Convert.ToBoolean(parameters["IsInViewMode"]) : false;
                }
            }
        }
        private void InitialiseBarcodeDetails()
        {
            // Built only once, so later Refreshes do not reload barcodes into an existing
            // collection.
            if (_barcodeDetails == null)
            {
                // ExternalChanges hooks row edits back to RaiseCommandChanges so CanSave is
                // re-queried.
                BarcodeDetails = new BarcodeDetailsCollectionViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges };
                BarcodeDetails.AddBarcodes(_barcodes);
            }
        }
        private bool CanSave()
        {
            return _barcodeDetails != null && _barcodeDetails.Any(barcode => barcode.IsDirty);
        }
        private void Save()
        {
            List<InventoryBarcode> barcodes = new List<InventoryBarcode>();
            if (_barcodeDetails != null && _barcodeDetails.Any())
            {
                foreach (InventoryBarcodeViewModel barcode in _barcodeDetails)
                {
                    // A row with no PibId that is marked deleted has nothing to send, so it is
                    // dropped rather than returned as a deletion.
                    if (string.IsNullOrWhiteSpace(barcode.PibId) && barcode.IsDeleted)
                    {
                        continue;
                    }

                    // The dialog's vessel id is written onto each row before its entity is
                    // collected.
                    barcode.VesselId = _vesselId;
                    barcodes.Add(barcode.Entity);                    
                }
            }

            // The receiver registered on the parent id gets the list, even when it is empty.
            Messenger.Default.Send(barcodes, _parentId);
            CloseAfterSave();
        }

        #endregion

        #region IDisposable Members
        public override void Cleanup()
        {
            // Drops the command and the child collection before the base cleanup.
            _saveCommand = null;
            if (_barcodeDetails != null)
            {
                _barcodeDetails.Cleanup();
                _barcodeDetails = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
