/*
 * Confirm step that lets the user choose between linking the disposal to existing landed ODS items
 * or creating a new event. Refresh stores the navigation parameter it is given, and both commands
 * flag the choice on that same object. Each command then sends the object back through the default
 * Messenger and closes. The message token is the parent navigation context ID joined with
 * Constants.ODSGasLandingLogConfirmView, so only the parent that opened this dialog gets the
 * reply.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    public class ODSGasLandingLogConfirmViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Parameter object shared with the parent; commands change it in place instead of copying
        /// it. It stays null until Refresh receives a parameter, and while it is null both commands
        /// do nothing, not even close.
        /// </summary>
        private EnvironmentalManagementParameter _parameter;

        #region Commands
        private RelayCommand _searchAndLinkCommand;
        public RelayCommand SearchAndLinkCommand
        {
            get
            {
                return _searchAndLinkCommand
                    ?? (_searchAndLinkCommand = new RelayCommand(ExecuteSearchAndLink, CanExecuteSearchAndLink));
            }
        }

        private RelayCommand _createEventCommand;
        public RelayCommand CreateEventCommand
        {
            get
            {
                return _createEventCommand
                    ?? (_createEventCommand = new RelayCommand(ExecuteCreateEvent, CanExecuteCreateEvent));
            }
        }

        #endregion

        public ODSGasLandingLogConfirmViewModel() : base("Confirm")
        {

        }

        /// <summary>
        /// A null parameter keeps the previous value, but a parameter of another type sets the
        /// field to null through the as cast.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Get the parents parameter
            if ( parameter != null )
            {
                _parameter = parameter as EnvironmentalManagementParameter;
            }
        }

        #region Commands Events
        private void ExecuteSearchAndLink()
        {
            if ( _parameter != null ) 
            {
                _parameter.IsForSearchAndLink = true;
                // A non-null Title is copied into the link view model's title by its RefreshAsync,
                // which then clears it.
                _parameter.Title = "Search And Link";
                // Without a parent context the choice is not sent, yet the dialog still closes.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    Messenger.Default.Send(_parameter, NavigationContext.ParentNavigationContext.ID + Constants.ODSGasLandingLogConfirmView);
                }
                Close();
            }
        }
        private bool CanExecuteSearchAndLink()
        {
            return true;
        }

        private void ExecuteCreateEvent()
        {
           if ( _parameter != null ) 
            { 
                _parameter.IsForSearchAndLink = false;
                // Clean The Share Object from Previous Selection
                _parameter.SharedObject = null;

                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    Messenger.Default.Send(_parameter, NavigationContext.ParentNavigationContext.ID + Constants.ODSGasLandingLogConfirmView);
                }
                Close();
            }
        }
        private bool CanExecuteCreateEvent()
        {
            return true;
        }
        #endregion

        public override void Cleanup()
        {
            _createEventCommand = null;
            _searchAndLinkCommand = null;
            base.Cleanup();
        }

    }
}
