/*
 * Passes a target module name, view name, navigation mode and raw parameter string to the shared
 * module navigation service when the bound command runs. The constructor stores the parameter, and
 * the bound properties supply the target and mode. NavigationCommand calls NavigateToView, which
 * reads those properties at call time, so they must be set before the command is executed.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonModuleNavigation
{
    public partial class ModuleNavigationViewModel : BaseViewModel
    {
        #region Field

        private INavigationService _navigationService;
        private string _parameter;
        private string _wpfModuleName;
        private string _wpfViewName;
        private string _navigationType;
        private string _commandButtonText;
        private string _navigationParameters;
        private RelayCommand _navigationCommand;
      

        #endregion

        #region Commands

        /// <summary>
        /// The command is created on first access and then reused, and it is built without a
        /// can-execute check, so it is always enabled.
        /// </summary>
        public RelayCommand NavigationCommand => this._navigationCommand ?? (this._navigationCommand = new RelayCommand(this.NavigateToView));

        #endregion

        #region Constructor

        public ModuleNavigationViewModel(INavigationService navigationService, string parameter)
        {
            _navigationService = navigationService;

            // A null parameter leaves both parameter fields null, so navigation then passes null
            // as its parameters.
            if (parameter != null)
            {
                // Escaped quotes (backslash-quote) are turned into plain quotes for _parameter,
                // while _navigationParameters keeps the raw string that is passed on navigation.
                _parameter = parameter.Replace("\\\"", "\"");
                _navigationParameters = parameter;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The navigation type code picks the mode: "VGRP00000003" requests a new navigation,
        /// "VGRP00000002" a new tab, and any other value leaves both flags false.
        /// </summary>
        public void NavigateToView()
        {
            bool isnewnavigation;
            bool openInNewTab;
            // The codes are compared with ordinal, case-sensitive string equality on the value
            // current at call time, so a null or differently cased NavigationType opens the view
            // with both flags false.
            isnewnavigation = NavigationType == "VGRP00000003";
            openInNewTab = NavigationType == "VGRP00000002";
            VMService.ModuleNavigationService.Common.NavigateToSelectedView(NavigationContext, WPFModuleName, WPFViewName, isnewnavigation, openInNewTab, _navigationParameters);
        }

        #endregion



        public string NavigationType
        {
            get { return _navigationType; }
            set
            {
                _navigationType = value;
                RaisePropertyChanged(() => NavigationType);
            }
        }

        public string WPFModuleName
        {
            get { return _wpfModuleName; }
            set { Set(() => WPFModuleName, ref _wpfModuleName, value); }
        }

        public string WPFViewName
        {
            get { return _wpfViewName; }
            set { Set(() => WPFViewName, ref _wpfViewName, value); }
        }

        public string CommandButtonText
        {
            get { return _commandButtonText; }
            set { Set(() => CommandButtonText, ref _commandButtonText, value); }
        }
    }
}
