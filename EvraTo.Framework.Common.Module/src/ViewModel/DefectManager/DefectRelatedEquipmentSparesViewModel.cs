/*
 * Holds one row of equipment or spares linked to a defect as bindable properties and opens that
 * item's detail screen when its command runs. The handler reads the related key and the two type
 * flags. It builds a machinery menu item from the vessel id and passes it, with the row's key, to
 * the planned maintenance navigation service. The vessel id is fixed at construction, while every
 * other value is set by the code that fills the row.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    /// <summary>
    /// Each setter goes through the MvvmLight Set helper, which stores the value and raises
    /// PropertyChanged only when the new value differs from the stored one.
    /// </summary>
    public class DefectRelatedEquipmentSparesViewModel : BaseViewModel
    {
        /// <summary>
        /// Passed as the vessel identifier in the menu item sent with navigation; the constructor
        /// takes it from the list that creates the row.
        /// </summary>
        string _vesselId;

        public DefectRelatedEquipmentSparesViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext)
        {
            _vesselId = vesselId;
        }

        #region Property

        private string _vmaId;
        public string VmaId
        {
            get { return _vmaId; }
            set { Set(() => VmaId, ref _vmaId, value); }
        }

        private string _vmaRelatedPkId;
        /// <summary>
        /// Key of the spare or component that the detail command opens; when it is null, empty or
        /// whitespace the command does nothing.
        /// </summary>
        public string VmaRelatedPkId
        {
            get { return _vmaRelatedPkId; }
            set { Set(() => VmaRelatedPkId, ref _vmaRelatedPkId, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        private bool _isSparePart;
        public bool IsSparePart
        {
            get { return _isSparePart; }
            set { Set(() => IsSparePart, ref _isSparePart, value); }
        }

        private bool _isComponent;
        public bool IsComponent
        {
            get { return _isComponent; }
            set { Set(() => IsComponent, ref _isComponent, value); }
        }

        private string _maker;
        public string Maker
        {
            get { return _maker; }
            set { Set(() => Maker, ref _maker, value); }
        }

        private bool _isdeleted;
        public bool IsDeleted
        {
            get { return _isdeleted; }
            set { Set(() => IsDeleted, ref _isdeleted, value); }
        }

        private string _partType;
        public string PartType
        {
            get { return _partType; }
            set { Set(() => PartType, ref _partType, value); }
        }

        private string _partId;
        public string PartId
        {
            get { return _partId; }
            set { Set(() => PartId, ref _partId, value); }
        }

        #endregion     

        #region RelayCommand

        private RelayCommand _viewComponentSparePartsDetailCommand;
        /// <summary>
        /// The command is created on first read and then reused, so every binding gets the same
        /// instance; with no can-execute delegate it is always enabled.
        /// </summary>
        public RelayCommand ViewComponentSparePartsDetailCommand { get { return _viewComponentSparePartsDetailCommand ?? (_viewComponentSparePartsDetailCommand = new RelayCommand(() => ViewComponentSparePartsDetail())); } }

        #endregion

        #region Methods
        //Navigation for View Spare Component Details
        private void ViewComponentSparePartsDetail()
        {
            // Spare part is tested before component, so a row flagged as both opens the spare
            // screen, and a row with neither flag does nothing.
            if (!string.IsNullOrWhiteSpace(VmaRelatedPkId))
            {
                if (IsSparePart)
                {
                    var _sharedObject = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.MachineryMenu };
                    // The spares navigation receives the navigation context, while the component
                    // branch below passes the view model's ID in that first position and the row
                    // key as its third argument.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(base.NavigationContext, _sharedObject, VmaRelatedPkId, null, null, true);
                }
                else if (IsComponent)
                {
                    var _sharedObject = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.MachineryMenu };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(base.ID, null, VmaRelatedPkId, null, _sharedObject, null, true);
                }
            }
        }

        #endregion
    }
}
