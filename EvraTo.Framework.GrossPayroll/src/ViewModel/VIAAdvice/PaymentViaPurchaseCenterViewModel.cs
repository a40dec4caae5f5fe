/*
 * Hosts the payment via purchase centre tab, which holds a fund request sub-tab and a bank file
 * sub-tab. Initialise builds the sub-tab collection with fund request selected and relays each
 * sub-tab's selection change as a change of Items.SelectedItem. It then applies any sub-tab chosen
 * earlier through SetTabSelectionParameter. Refresh passes its dictionary parameter, or null, on
 * to the sub-tabs, so Initialise has to run before it.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.VIAAdvice
{
    public class PaymentViaPurchaseCenterViewModel : TabItemViewModel
    {
        #region Private Members

        private TabCollectionViewModel _items;
        /// <summary>
        /// Pending sub-tab choice; null keeps the default selection.
        /// </summary>
        private AllotmentTab? _selectedSubTab;                 

        #endregion

        #region Public Properties

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }       

        #endregion
        #region Constructor

        public PaymentViaPurchaseCenterViewModel(INavigationContext navigationContext) : base(navigationContext, "PAYMENT VIA PURCHASE CENTRE", true)
        {
            
        }

        public PaymentViaPurchaseCenterViewModel() : base(NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
               
            }
        }

        #endregion
        #region Refresh


        public override void Refresh(object parameter)
        {
            // Any parameter that is not a dictionary is treated the same as no parameter.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> vdata = parameter as Dictionary<string, object>;
                Items.Refresh(vdata);
            }
            else
            {
                Items.Refresh(null);
            }
        }


        #endregion

        #region Initialise

        public override void Initialise()
        {
            Items = new TabCollectionViewModel(NavigationContext,
new TabItemViewModel[]
{
                                    new FundRequestSubTabViewModel(NavigationContext) {IsSelected = true},
                                    new GenerateBankFileSubTabViewModel(NavigationContext)
});

            // Each sub-tab's selection change raises PropertyChanged for Items.SelectedItem, so
            // bindings to the selected sub-tab update.
            foreach (var item in Items)
                item.SelectedChanged += (sender, args) => RaisePropertyChanged(() => Items.SelectedItem);
            // Runs after the default selection is set, so a pending choice overrides it.
            SetSubTabSelection();
            base.Initialise();
        }

        public void SetSubTabSelection()
        {
            if (Items != null && Items.Count > 0 && _selectedSubTab != null)
            {
                // The casts rely on construction order: index 0 is the fund request sub-tab and
                // index 1 the bank file sub-tab.
                switch (_selectedSubTab.Value)
                {

                    case AllotmentTab.FundRequest:
                        ((FundRequestSubTabViewModel)Items[0]).IsSelected= true;
                        break;

                    case AllotmentTab.BankFile:
                            ((GenerateBankFileSubTabViewModel)Items[1]).IsSelected = true;
                        break;
                }
            }
        }

        public void SetTabSelectionParameter(AllotmentTab selectedSubTab)
        {
            // Only stored here; it takes effect at the next Initialise or an explicit
            // SetSubTabSelection call.
            _selectedSubTab = selectedSubTab;
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            // The pending choice is cleared too, so a later Initialise starts from the default
            // sub-tab.
            _selectedSubTab = null;
            base.Cleanup();
        }

        #endregion

    }
}
