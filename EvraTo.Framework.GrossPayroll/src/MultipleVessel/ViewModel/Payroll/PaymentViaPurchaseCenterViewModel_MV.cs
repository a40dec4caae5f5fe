/*
 * Hosts a "payment via purchase centre" tab with two sub tabs, fund request and bank file
 * generation. Initialise builds the sub tabs with fund request selected, then applies any sub tab
 * chosen earlier through SetTabSelectionParameter. Refresh passes a dictionary parameter through
 * to the tab collection, or null for anything else. Initialise must run before Refresh or
 * SetSubTabSelection can act, since Items is created there.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class PaymentViaPurchaseCenterViewModel_MV : TabItemViewModel
    {

        #region Private Properties

        private TabCollectionViewModel _items;
        private AllotmentTab? _selectedSubTab;
        #endregion

        #region Public Properties

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        #endregion

        #region Constructor
        public PaymentViaPurchaseCenterViewModel_MV(INavigationContext navigationContext)
            : base(navigationContext, "PAYMENT VIA PURCHASE CENTRE", true)
        {
        }

        /// <summary>
        /// Parameterless constructor for design time, using a design navigation context and an
        /// empty header.
        /// </summary>
        public PaymentViaPurchaseCenterViewModel_MV()
            : base(Common.Services.Default.NavigationContext.DesignContext(), string.Empty, false)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Items is dereferenced in both branches, so Initialise must have run first.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var input = parameter as Dictionary<string, object>;
                Items.Refresh(input);
            }
            else
            {
                Items.Refresh(null);
            }
        }

        public override void Initialise()
        {
            // The order of the sub tabs matters: index 0 must be the fund request tab and index 1
            // the bank file tab, because SetSubTabSelection selects by position.
            Items = new TabCollectionViewModel(NavigationContext,
                new FundRequestSubTabViewModel_MV(NavigationContext) { IsSelected = true },
                new GenerateBankFileSubTabViewModel_MV(NavigationContext)
            );
            SetSubTabSelection();
            base.Initialise();
        }

        /// <summary>
        /// Does nothing when no choice was stored, leaving the default fund request selection in
        /// place. It only sets IsSelected on the chosen tab.
        /// </summary>
        public void SetSubTabSelection()
        {
            if (Items != null && Items.Count > 0 && _selectedSubTab != null)
            {
                switch (_selectedSubTab.Value)
                {
                    case AllotmentTab.FundRequest:
                        (Items[0] as FundRequestSubTabViewModel_MV).IsSelected = true;
                        break;
                    case AllotmentTab.BankFile:
                        (Items[1] as GenerateBankFileSubTabViewModel_MV).IsSelected = true;
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Only stores the choice. It takes effect when SetSubTabSelection next runs, such as
        /// during Initialise, so it should be called before Initialise or followed by an explicit
        /// SetSubTabSelection.
        /// </summary>
        public void SetTabSelectionParameter(AllotmentTab selectedSubTab)
        {
            _selectedSubTab = selectedSubTab;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the tab collection and forgets the stored sub tab choice, so a re-initialised
        /// tab starts on fund request.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            _selectedSubTab = null;
            base.Cleanup();
        }
        #endregion

    }
}
