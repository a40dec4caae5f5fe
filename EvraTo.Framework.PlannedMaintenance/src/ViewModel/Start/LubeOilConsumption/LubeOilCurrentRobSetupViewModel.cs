/*
 * Backs a setup screen that collects an opening stock date and then either hands that date back to
 * its caller or opens the lube oil vessel setup. RefreshAsync takes the caller's menu item and
 * callback from a LubeOilNavigationParameter and then loads the count of mapped lube oil
 * components for that item's Identifier. The add command is enabled only while a date is set and a
 * security key lookup grants permission. Running it passes the date to the stored callback and
 * closes the screen. The component setup command instead forwards the menu item to another screen
 * and closes this one.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilCurrentRobSetupViewModel : BaseNavigationViewModel
    {

        #region Fields
        /// <summary>
        /// Callback supplied by the caller through the navigation parameter and invoked with the
        /// chosen date; it stays null if RefreshAsync never received a LubeOilNavigationParameter.
        /// </summary>
        private Action<DateTime> OpenOpeningStock;
        /// <summary>
        /// Its Identifier keys the mapped component count query, and the whole item is forwarded as
        /// SelectedVessel when navigating to component setup.
        /// </summary>
        private DataServices.Shared.Contracts.Common.UserMenuItem _usermenuItem;

        private DateTime? _openingStockDate;
        private int _totalMappedLubeOilComponents;

        #endregion

        #region Properties
        public DateTime? OpeningStockDate
        {
            get
            {
                return _openingStockDate;
            }
            set
            {
                // Set returns true only when the value actually changes, so command enablement is
                // re-evaluated only then; this matters because CanAddLubeOilCurrentRob depends on
                // this date.
                if (Set(() => OpeningStockDate, ref _openingStockDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Has no setter, so GetLubeOilComponentCount writes the field directly and raises the
        /// change notification itself.
        /// </summary>
        public int TotalMappedLubeOilComponents
        {
            get
            {
                return _totalMappedLubeOilComponents;
            }
        }
        #endregion

        #region Commands
        RelayCommand _addLubeOilCurrentRobCommand;
        public RelayCommand AddLubeOilCurrentRobCommand
        {
            get
            {
                return _addLubeOilCurrentRobCommand ??
                       (_addLubeOilCurrentRobCommand = new RelayCommand(
                       AddLubeOilCurrentRob,
                        CanAddLubeOilCurrentRob));
            }
        }

        RelayCommand _lubeOilComponentSetupCommand;
        public RelayCommand LubeOilComponentSetupCommand
        {
            get
            {
                return _lubeOilComponentSetupCommand ??
                       (_lubeOilComponentSetupCommand = new RelayCommand(
                       NavigateLubeOilComponentSetup));
            }
        }

        #endregion
        public LubeOilCurrentRobSetupViewModel()
        : base("Current ROB Setup", "Current ROB Setup")
        {
            if (IsInDesignMode)
            {

            }
        }

        #region Overrides
        /// <summary>
        /// A parameter of any other type leaves the previously stored menu item and callback in
        /// place, but the count is reloaded in every case.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            LubeOilNavigationParameter navigationParameter = parameter as LubeOilNavigationParameter;
            if(navigationParameter != null)
            {
                _usermenuItem = navigationParameter.SelectedUserMenuItem;
                OpenOpeningStock = navigationParameter.OpenOpeningStock;
            }
            await GetLubeOilComponentCount();
        }
        public override void RaiseCommandChanges()
        {
            if (AddLubeOilCurrentRobCommand != null)
            {
                this.AddLubeOilCurrentRobCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// If there is no menu item or its Identifier is blank, or the call is cancelled, response
        /// stays null and the count becomes 0. Any other exception leaves the busy state after the
        /// finally block and skips the count update.
        /// </summary>
        private async Task GetLubeOilComponentCount()
        {
            AddIsBusy();
            var token = CreateCurrentCancelationToken();
            int? response = null;
            try
            {
                if (_usermenuItem != null && !string.IsNullOrWhiteSpace(_usermenuItem.Identifier))
                {
                    response = await VMService.DataService.VesselPMSService.GetLubeOilMappedComponentCount(_usermenuItem.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response (skipped or cancelled call) becomes 0.
            _totalMappedLubeOilComponents = response.GetValueOrDefault();
            RaisePropertyChanged(() => TotalMappedLubeOilComponents);
        }

        private bool CanAddLubeOilCurrentRob()
        {
            // The permission lookup runs on every CanExecute evaluation, so the button reflects
            // the current key state each time commands are re-raised.
            return OpeningStockDate.HasValue && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2CC97FE7-1BC9-4E40-B039-1F21E8A6E5B1").Permission;
        }

        private void AddLubeOilCurrentRob()
        {
            if(OpenOpeningStock != null)
            {
                // Reading Value assumes a date is set; invoking through the command guarantees
                // this because CanAddLubeOilCurrentRob requires HasValue.
                OpenOpeningStock(OpeningStockDate.Value);
            }
            // Closes the screen even when no callback was supplied.
            CloseAfterSave();
        }

        private void NavigateLubeOilComponentSetup()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter();
            navigationParameter.SelectedVessel = _usermenuItem;

            // Navigation is started before this screen is closed, using this screen's own
            // navigation context.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilVesselSetup(this.NavigationContext, navigationParameter);
            Close();
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// Drops the component setup command before the base cleanup runs; the add command field is
        /// left as it is.
        /// </summary>
        public override void Cleanup()
        {
            // dispose managed resources
            _lubeOilComponentSetupCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
