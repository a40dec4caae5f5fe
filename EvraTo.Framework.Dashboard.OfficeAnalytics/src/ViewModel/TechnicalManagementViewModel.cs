/*
 * Backs a dashboard tile that lists vessels for one office and user: either those currently in
 * technical management or those that left it this year, chosen by IsForLeftManagement. The
 * three-argument constructor stores the office and user identifiers and builds the
 * permission-gated action menu. Refresh then rebuilds the list from the vessel service and writes
 * a header with the vessel count. Clicking a row, or the navigate command, opens the vessel
 * details view on its management tab. The change-responsibility action hands the selected row's
 * WelnerenId to a procurement navigation and reloads the list when it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class TechnicalManagementViewModel : BaseTileViewModel
    {
        #region Variable declaration
        /// <summary>
        /// Holds the office and user identifiers that every Refresh reads; it is set only by the
        /// three-argument constructor and cleared in Cleanup.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;

        private SpecialisedObservableCollection<TechnicalManagementDetails> _technicalManagementDetailsList;

        private TechnicalManagementDetails _selectedTechnicalManagementDetails;
        private string _header;
        /// <summary>
        /// True requests vessels that left management and false requests vessels still in it;
        /// Refresh sends this flag to the service as two opposite request values.
        /// </summary>
        private bool _isForLeftManagement;
       
        private List<MenuItem> _vesselActions = null;      
        #endregion

        #region Command Declaration    

        private RelayCommand _navigateToVesselDetailsCommand;

        private RelayCommand<object> _onVesselClickCommand;

        private RelayCommand _changeResponsibilityCommand;

        #endregion

        #region Public Properties        

        public SpecialisedObservableCollection<TechnicalManagementDetails> TechnicalManagementDetailsList
        {
            get => _technicalManagementDetailsList;
            set
            {
                Set(() => TechnicalManagementDetailsList, ref _technicalManagementDetailsList, value);
            }
        }

        public TechnicalManagementDetails SelectedTechnicalManagementDetails
        {
            get => _selectedTechnicalManagementDetails;
            set
            {
                // Set returns true only when the value actually changes, so the
                // change-responsibility command re-queries CanChangeResponsibility only then and
                // its enabled state follows the selection.
                if (Set(() => SelectedTechnicalManagementDetails, ref _selectedTechnicalManagementDetails, value))
                {
                    ChangeResponsibilityCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        public string Header
        {
            get => _header;
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        public bool IsForLeftManagement
        {
            get => _isForLeftManagement;
            set
            {
                Set(() => IsForLeftManagement, ref _isForLeftManagement, value);
            }
        }

        public List<MenuItem> VesselActions
        {
            get => _vesselActions;
            set
            {
                Set(() => VesselActions, ref _vesselActions, value);
            }
        }
        #endregion

        #region Commands Declarations

        #region Show All vessel clicked command

        public RelayCommand NavigateToVesselDetailsCommand
        {
            get
            {
                // Created on first read and reused afterwards, so bindings and Cleanup see one
                // instance.
                return _navigateToVesselDetailsCommand ??=
                new RelayCommand(NavigateToVesselDetailsView);
            }
        }

        public RelayCommand<object> OnVesselClickCommand
        {
            get
            {
                return _onVesselClickCommand ??=
                new RelayCommand<object>(OnVesselClick);
            }
        }

        #endregion

        #region Change Responsibility

        public RelayCommand ChangeResponsibilityCommand
        {
            get
            {
                // With the second delegate, the menu item bound to this command stays disabled
                // until the selection satisfies CanChangeResponsibility.
                return _changeResponsibilityCommand ??=
                new RelayCommand(ChangeResponsibility, CanChangeResponsibility);
            }
        }

        #endregion        

        #endregion

        #region Constructor

        public TechnicalManagementViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public TechnicalManagementViewModel(TechnicalManagerNavigationParameter navigationParameter, bool isForLeftManagement,
                                            INavigationContext navigationContext) : this(navigationContext)
        {
            IsForLeftManagement = isForLeftManagement;
            _navigationParameters = navigationParameter;
            // Runs after the flag and parameters are stored; building the menu reads
            // ChangeResponsibilityCommand, which creates the command at this point.
            InitVesselActions();
        }

        #endregion

        #region Event

        /// <summary>
        /// Callers cannot await this async void method; the busy counter brackets the load, and
        /// base.Refresh runs only after the data has arrived or the load was cancelled.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            AddIsBusy();

            try
            {
                // A non-empty old list has its items cleaned up before it is dropped; a new
                // collection is then always assigned, so the view rebinds even when nothing comes
                // back.
                if (TechnicalManagementDetailsList != null && TechnicalManagementDetailsList.Any())
                {
                    TechnicalManagementDetailsList.CleanupItems();
                    TechnicalManagementDetailsList = null;
                }

                TechnicalManagementDetailsList = new SpecialisedObservableCollection<TechnicalManagementDetails>();
                TechnicalManagementDetailsList.IsResetGroup = true;

                // The two flags are always opposite: with IsForLeftManagement false, the request
                // sends IsInManagement true and IsLeftManagement false.
                TMDBTechnicalManagementVesselsDetailsRequest request = new()
                {
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId,
                    IsInManagement = !IsForLeftManagement,
                    IsLeftManagement = IsForLeftManagement
                };

                // Cancellation through the current token is swallowed below, so a cancelled load
                // leaves the new empty list in place and the header unchanged.
                var technicalManagementDetailsList = await VMService.DataService.VesselServiceCoreAPI.GetTMDBTechnicalManagementVessels(request, GetCurrentCancellationToken());

                if (technicalManagementDetailsList != null && technicalManagementDetailsList.Any())
                {
                    TechnicalManagementDetailsList.AddRange(technicalManagementDetailsList);

                    if (IsForLeftManagement)
                    {                        
                        // For example, 12 returned vessels give "12 Vessels Left Technical
                        // management since the beginning of the year(YTD)". When nothing is
                        // returned, the header keeps its previous text.
                        this.Header = $"{TechnicalManagementDetailsList.Count().ToString()} Vessels Left Technical management since the beginning of the year(YTD)";
                    }
                    else
                    {                        
                        this.Header = $"{TechnicalManagementDetailsList.Count().ToString()} Vessels Currently In Technical Management";
                    }
                }
                else
                {
                    // An empty result switches off the group resetting that was enabled before the
                    // load.
                    TechnicalManagementDetailsList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            base.Refresh(parameter);
        }

        #endregion

        #region Private Methods

        private void InitVesselActions()
        {
            List<MenuItem> tempVesselMenuActions = new List<MenuItem>();

            VesselActions = new List<MenuItem>();

            if (VesselActions != null || VesselActions.Any())
            {
                VesselActions.Clear();
            }

            // The action is added only when the security key lookup under the Vessel module grants
            // permission; otherwise VesselActions stays an empty list.
            if (VMService.ModuleService.GetSecurityKey(nameof(MenuConstant.Vessel), "9FC058F8-2C90-4E93-B516-F5D77D250F87").Permission)
            {
                // The item uses ChangeResponsibilityCommand, so its availability follows
                // CanChangeResponsibility as the selection changes.
                tempVesselMenuActions.Add(new MenuItem("Change Responsibility", "Change Responsibility",
                                                        nameof(MenuConstant.ChangeSupplierGeometry), ChangeResponsibilityCommand)
                { DisplaySize = DisplaySize.Medium });
            }

            if (tempVesselMenuActions.Any())
            {
                VesselActions.AddRange(tempVesselMenuActions);
            }
        }

        private void NavigateToVesselDetailsView()
        {
            if (SelectedTechnicalManagementDetails != null)
            {
                NavigateToVesselDetails(SelectedTechnicalManagementDetails);
            }
        }

        private void OnVesselClick(object item)
        {
            // Null and objects of other types are ignored. Setting the selection first also
            // re-evaluates the change-responsibility command before the navigation happens.
            if (item != null && item is TechnicalManagementDetails)
            {
                SelectedTechnicalManagementDetails = item as TechnicalManagementDetails;
                NavigateToVesselDetails(SelectedTechnicalManagementDetails);
            }
        }

        private void NavigateToVesselDetails(TechnicalManagementDetails item)
        {
            if (item != null)
            {
                // The vessel id is read from the current selection, and IsManagementTabSelected
                // asks the details view to open on its management tab.
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
                {
                    { "VesselId", SelectedTechnicalManagementDetails.VesId },
                    {"IsManagementTabSelected", true }
                };

                VMService.ModuleNavigationService.Vessel.NavigateVesselDetailView(navigationParameters);
            }
        }

        private bool CanChangeResponsibility()
        {
            // A row with no WelnerenId cannot have its responsibility changed, so the command stays
            // disabled for it.
            return SelectedTechnicalManagementDetails != null && !string.IsNullOrWhiteSpace(SelectedTechnicalManagementDetails.WelnerenId);
        }

        private void ChangeResponsibility()
        {
            // RefreshData is passed as the callback, so the list reloads with the stored office
            // and user after the responsibility change.
            VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationChangeVesselResponsibility(NavigationContext, SelectedTechnicalManagementDetails.WelnerenId, RefreshData);
        }

        private void RefreshData()
        {
            // Refresh builds its request from _navigationParameters rather than from its argument,
            // so this empty parameter object only reaches base.Refresh.
            TechnicalManagerNavigationParameter navigationParams = new();
            Refresh(navigationParams);
        }


        #endregion

        #region CleanUp
        ///<Summary>
        ///Clean up for MVVM
        /// <Summary>
        public override void Cleanup()
        {
            // The backing fields are cleared directly, which skips the Set calls and the
            // change-responsibility re-query in the property setters.
            if (_technicalManagementDetailsList != null)
            {
                _technicalManagementDetailsList.Cleanup();
                _technicalManagementDetailsList = null;
            }

            if (_selectedTechnicalManagementDetails != null)
            {
                _selectedTechnicalManagementDetails.Cleanup();
                _selectedTechnicalManagementDetails = null;
            }

            if (VesselActions != null)
            {
                VesselActions.Clear();
                VesselActions = null;
            }

            // Clearing the cached commands means a later read of any command property builds a new
            // instance.
            _navigateToVesselDetailsCommand = null;
            _onVesselClickCommand = null;
            _navigationParameters = null;
            _changeResponsibilityCommand = null;

            // The base cleanup runs last, after this class has released its own list, selection,
            // menu and commands.
            base.Cleanup();
        }

        #endregion
    }
}
