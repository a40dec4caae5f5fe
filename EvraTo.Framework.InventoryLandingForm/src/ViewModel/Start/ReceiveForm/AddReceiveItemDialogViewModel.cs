/*
 * Collects new receive items for a landing form and hands them to the parent view through the
 * messenger. RefreshAsync reads the navigation parameter, loads the vessel header for the vessel
 * id it carries, and only then builds the editable item collection for that vessel. The collection
 * calls RaiseCommandChanges whenever an item is added or updated. This keeps the Add command
 * enabled only while at least one item is new or dirty. Running Add sends those items under a
 * token built from the parent id and closes the dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    public class AddReceiveItemDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        private string _vesselId;
        /// <summary>
        /// Prefix of the messenger token, so only recipients registered with the same parent-based
        /// token receive the added items.
        /// </summary>
        private string _parentId;
        private string _lfdId;

        private string _selectedPortName;

        private string _selecteCountryCode;

        private string _selectedCountryName;

        private DateTime? _receivedDate;

        private NewReceiveItemEditableCollection _receiveItems;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RelayCommand _addCommand;
        #endregion
        #region Public Properties
        /// <summary>
        /// Selected port name.
        /// </summary>
        public string SelectedPortName 
        { get {return _selectedPortName;} 
            set {Set(() => SelectedPortName, ref _selectedPortName, value);}
        }

        /// <summary>
        /// Selected country code.
        /// </summary>
        public string SelectedCountryCode 
        { get {return _selecteCountryCode;} 
            set {Set(() => SelectedCountryCode, ref _selecteCountryCode, value);}
        }

        /// <summary>
        /// Selected country name.
        /// </summary>
        public string SelectedCountryName 
        { get {return _selectedCountryName;} 
            set {Set(() => SelectedCountryName, ref _selectedCountryName, value);}
        }

        /// <summary>
        /// Received date.
        /// </summary>
        public DateTime? ReceivedDate { get { return _receivedDate; } set { Set(() => ReceivedDate, ref _receivedDate, value); } }

        /// <summary>
        /// Receive items.
        /// </summary>
        public NewReceiveItemEditableCollection ReceiveItems { get { return _receiveItems; } set { Set(() => ReceiveItems, ref _receiveItems, value); } }

        /// <summary>
        /// Vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Add command.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(AddItems, CanAddItems)); } }
        #endregion

        #region Constructor
        /// <summary>
        /// Create new instance
        /// </summary>
        public AddReceiveItemDialogViewModel() : base("Add New Item", "Add new receive item dialog view.", null)
        {
            if (IsInDesignMode)
            {
               // Sample values that appear only in the designer.
               SelectedCountryName = "India";
               SelectedPortName = "Goa";
               SelectedCountryCode = "IND";
               ReceivedDate = DateTime.Now.Date;
            }
        }
        #endregion

        #region Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be read first, because both the header load and the new collection
            // use _vesselId.
            ExtractParameters(parameter);

            await GetVesselHeaderDetail();

            // Runs only after the header load has finished.
            InitialiseReceiveItems();
        }

        public override void RaiseCommandChanges()
        {
            // Skips the notification when the command has never been read, so it is not created
            // just to be notified.
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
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
                    // Country, port and date come straight from the parameter and overwrite
                    // earlier values; a parameter of any other type leaves every field unchanged.
                    SelectedCountryCode = navigationParameters.SelectedCountryCode;
                    SelectedCountryName = navigationParameters.SelectedCountryName;
                    SelectedPortName = navigationParameters.SelectedPortName;
                    ReceivedDate = navigationParameters.ReceivedDate;
                }
            }
        }

        /// <summary>
        /// Initialise receive items.
        /// </summary>
        private void InitialiseReceiveItems()
        {
            // Built only once; later refreshes keep the existing collection and the vessel id it
            // was created with.
            if (ReceiveItems == null)
            {
                ReceiveItems = new NewReceiveItemEditableCollection(NavigationContext, _vesselId)
                {
                    ReceiveItemAddedOrUpdated = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// Checks whether items can be added.
        /// </summary>
        /// <returns></returns>
        private bool CanAddItems()
        {
            // Example: with three items where only one is dirty this returns true; with an empty
            // or null collection it returns false.
            return ReceiveItems != null && ReceiveItems.Any(x => x.IsNew || x.IsDirty);
        }

        /// <summary>
        /// Add items.
        /// </summary>
        private void AddItems()
        {
            if (ReceiveItems != null && ReceiveItems.Any(x => x.IsNew || x.IsDirty))
            {
                // Sends a new List of only the new or dirty items; a parent id of "P1" gives the
                // token "P1AddNewLandingItem".
                Messenger.Default.Send(ReceiveItems.Where(x => x.IsNew || x.IsDirty).ToList(), _parentId + "AddNewLandingItem");
            }
            // The dialog closes even when nothing was sent.
            CloseAfterSave();
        }

        /// <summary>
        /// Gets vessel header information
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created on first load and reused afterwards, with only its vessel id changed.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            // The busy count is raised around the header reload.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Releases the header and drops the command; the null check makes repeated Cleanup
            // calls harmless.
            if (_vesselHeaderDetail!=null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _addCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
