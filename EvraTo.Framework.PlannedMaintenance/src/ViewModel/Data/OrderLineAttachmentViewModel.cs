/*
 * Extends the document attachment view model of an order line with spare-part details and a
 * command that opens the spare add/edit view. The caller must set VesselId, VivId and ComponentId,
 * because ViewSpareDetail passes them to the planned maintenance navigation service. PartName and
 * MakerRefNo raise change notifications for binding only and play no part in navigation.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Represents an attachment of an order line.
    /// </summary>
    public class OrderLineAttachmentViewModel : DocumentDetailViewModel
    {
        private string _partName;
        private string _makerRefNo;
        private string _vesselId;
        private string _componentId;
        private string _vivId;
        /// <summary>
        /// Created on first access to ViewSpareDetailCommand and cached after that.
        /// </summary>
        private RelayCommand _viewSpareDetailCommand;

        public string PartName
        {
            get { return _partName; }
            set { Set(() => PartName, ref _partName, value); }
        }

        public string MakerRefNo
        {
            get { return _makerRefNo; }
            set { Set(() => MakerRefNo, ref _makerRefNo, value); }
        }
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                Set(() => ComponentId, ref _componentId, value);
            }
        }
        public string VivId
        {
            get
            {
                return _vivId;
            }
            set
            {
                Set(() => VivId, ref _vivId, value);
            }
        }
        /// <summary>
        /// Lazily created, and always enabled because CanViewSpareDetail returns true.
        /// </summary>
        public RelayCommand ViewSpareDetailCommand => _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));

        public OrderLineAttachmentViewModel(INavigationContext navigationContext, AttachmentParameters parameters, string fileName, string parentId, bool isStartMarkingDirty)
             : base(navigationContext, parameters, fileName, parentId, isStartMarkingDirty)
        {
        }

        private bool CanViewSpareDetail()
        {
            return true;
        }

        private void ViewSpareDetail()
        {
            // The menu item carries the vessel id as its Identifier and is typed as Spare, which
            // picks the spare navigation target.
            UserMenuItem menuItem = new UserMenuItem()
            {
                Identifier = VesselId,
                UserMenuItemType = UserMenuItemType.Spare
            };
            // VivId and ComponentId are read when the command runs, so they must be set before the
            // user invokes it.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, menuItem, VivId, ComponentId, null, true);
        }

        /// <summary>
        /// Clears the cached command. A later access to ViewSpareDetailCommand would create a new
        /// one.
        /// </summary>
        public override void Cleanup()
        {
            _viewSpareDetailCommand = null;
            base.Cleanup();
        }
    }
}
