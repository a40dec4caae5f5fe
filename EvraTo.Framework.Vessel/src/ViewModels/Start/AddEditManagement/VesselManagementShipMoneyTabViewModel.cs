/*
 * Backs a tab that edits the ship money details of a vessel management record, for a parent view
 * model of type VesselManagementDetailsViewModel. Refresh wraps the record's ship money details in
 * a details view model. It then builds a bank name lookup whose starting selection comes from that
 * view model's bank id and name. Bank choices made in the lookup are written into the details view
 * model. Every property change that view model reports copies its Entity back onto Parameter, and
 * Cleanup detaches that handler and releases both child view models.
 */
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    public class VesselManagementShipMoneyTabViewModel : TabItemViewModel<VesselManagementDetailsViewModel>
    {
        #region Member Variables

        private bool _isInViewMode;

        private BankNameLookupControlViewModel _bankNameLookup;
        private VesselManagementShipMoneyDetailsViewModel _shipMoneyDetailsViewModel;

        #endregion

        #region Constructors

        public VesselManagementShipMoneyTabViewModel(INavigationContext navigationContext) : base(navigationContext, "SHIPMONEY", true, false)
        {
            // The tab opens read-only when the permission flag of this "Vessel" security key is
            // false. This is decided once, at construction.
            IsInViewMode = !VMService.ModuleService.GetSecurityKey("Vessel", "4E2D06D8-29F2-4C5A-9DB3-02E1E804544E").Permission;
        }

        #endregion

        #region Public Properties         

        public bool IsInViewMode
        {
            get { return this._isInViewMode; }
            set { this.Set(() => IsInViewMode, ref this._isInViewMode, value); }
        }

        public BankNameLookupControlViewModel BankNameLookup
        {
            get { return this._bankNameLookup; }
            set { this.Set(() => BankNameLookup, ref this._bankNameLookup, value); }
        }

        public VesselManagementShipMoneyDetailsViewModel ShipMoneyDetailsViewModel
        {
            get { return this._shipMoneyDetailsViewModel; }
            set { this.Set(() => ShipMoneyDetailsViewModel, ref this._shipMoneyDetailsViewModel, value); }
        }

        #endregion

        #region Private Methods


        private void InitialiseShipMoneyDetailsViewModel(VesselManagementDetailsViewModel vesselManagementDetails)
        {
            // A record with no ship money details gets a fresh entity with Segment "Commercial",
            // so the tab always has something to bind to.
            var vesselShipMoneyDetails = vesselManagementDetails.ShipMoneyDetails ?? new VesselManagementShipMoneyDetails() { Segment = "Commercial" };
            ShipMoneyDetailsViewModel = new VesselManagementShipMoneyDetailsViewModel(vesselShipMoneyDetails, NavigationContext, true);
            // This subscription is what keeps the parent record current, and Cleanup must remove
            // it.
            ShipMoneyDetailsViewModel.PropertyChanged += ShipMoneyDetailsViewModel_PropertyChanged;

        }

        private void ShipMoneyDetailsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The whole Entity is reassigned on any change, whichever property changed. Nothing is
            // written while Parameter is null.
            if (Parameter != null)
            {
                Parameter.ShipMoneyDetails = ShipMoneyDetailsViewModel?.Entity;
            }
        }

        private void InitialiseBankNameLookupControl()
        {
            // The lookup is built only after the details view model exists, because its initial
            // selection is read from BankId and BankName.
            if(ShipMoneyDetailsViewModel != null)
            {
                this.BankNameLookup = new BankNameLookupControlViewModel(NavigationContext, this.SelectedBankChanged);
                // The lookup is seeded with a lookup item built from the stored id and
                // description, so it shows the bank already saved.
                this.BankNameLookup.SelectedItem = new BaseScrollItem<Lookup>(
                   new Lookup
                   {
                       Identifier = ShipMoneyDetailsViewModel.BankId,
                       Description = ShipMoneyDetailsViewModel.BankName
                   }, NavigationContext);
            }          
            
        }

        private void SelectedBankChanged(BaseScrollItem<Lookup> selectedBank)
        {
            // Selections are ignored until both the parent entity and the ship money entity are
            // present.
            if (Parameter?.Entity != null && ShipMoneyDetailsViewModel?.Entity != null )
            {                                   
                if(selectedBank != null && selectedBank.Entity != null)
                {
                    ShipMoneyDetailsViewModel.BankId = selectedBank.Entity.Identifier;
                    ShipMoneyDetailsViewModel.BankName = selectedBank.Entity.Description;                   
                }
                else
                {
                    // A cleared selection, or one with no entity, blanks both bank fields rather
                    // than leaving the previous bank's values.
                    ShipMoneyDetailsViewModel.BankId = null;
                    ShipMoneyDetailsViewModel.BankName = null;
                }
            }
        }
        
        #endregion

        #region Overridden Methods

        public override void Refresh(VesselManagementDetailsViewModel parameter)
        {
            // A null parameter leaves the current child view models as they are.
            if (parameter != null)
            {
                this.InitialiseShipMoneyDetailsViewModel(parameter);                
                // This must follow the details initialisation, or the lookup would be skipped or
                // seeded from the old details.
                this.InitialiseBankNameLookupControl();
            }
        }
        public override void Cleanup()
        {
            if (BankNameLookup != null)
            {
                BankNameLookup.Cleanup();
                BankNameLookup = null;
            }

            if (ShipMoneyDetailsViewModel != null)
            {
                // The handler is detached before cleanup so the released view model can no longer
                // write into Parameter.
                ShipMoneyDetailsViewModel.PropertyChanged -= ShipMoneyDetailsViewModel_PropertyChanged;
                ShipMoneyDetailsViewModel.Cleanup();
                ShipMoneyDetailsViewModel = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
