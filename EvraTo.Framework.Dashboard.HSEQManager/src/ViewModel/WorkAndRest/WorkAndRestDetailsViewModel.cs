/*
 * Loads and shows the crew work-and-rest violations for the dashboard parameters it is refreshed
 * with, and lets the user open the crew view for one violation. Refresh with parameters awaits
 * GetDetails, which acts only when the parameter's view key names this view. It then builds a
 * request from the type, identifier, optional date and management flags, lets one service call run
 * at a time, and replaces Voilations and the Header text. The navigate command reads the current
 * SelectedCrew and passes that crew member and vessel to the navigation service.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System.Globalization;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ViewModel;
using DtoEnums = EvraTo.DataServices.Shared.Enumerations.Common;
using DtoCommon = EvraTo.DataServices.Shared.Contracts.Common;
using Dash = EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using System.Collections.Generic;
using Sdcontracts.Enums.Common;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.WorkAndRest
{
    public class WorkAndRestDetailsViewModel : TileViewModel
    {
        #region Private Fields

        /// <summary>
        /// True only while a service request started by GetDetails is pending.
        /// </summary>
        bool _isDataCallInitiated = false;

        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private SpecialisedObservableCollection<WorkAndRestViolationDetails> _voilations;
        private DtoCommon.UserMenuItem _menuItem;
        private WorkAndRestViolationDetails _selectedCrew;
        private string _header;
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;
        private RelayCommand _navigateToWorkAndRestCrewViewCommand;

        #endregion Private Fields

        #region Public Properties

        public SpecialisedObservableCollection<WorkAndRestViolationDetails> Voilations
        {
            get => _voilations;
            set => Set(() => Voilations, ref _voilations, value);
        }

        public WorkAndRestViolationDetails SelectedCrew
        {
            get => _selectedCrew;
            set => Set(() => SelectedCrew, ref _selectedCrew, value);
        }

        public string Header
        {
            get => _header;
            set => Set(() => Header, ref _header, value);
        }

        /// <summary>
        /// Created on first access and reused; Cleanup drops it, so the next access builds a new
        /// command.
        /// </summary>
        public RelayCommand NavigateToWorkAndRestCrewViewCommand =>
            _navigateToWorkAndRestCrewViewCommand ?? (_navigateToWorkAndRestCrewViewCommand = new RelayCommand(NavigateToWorkAndRestCrewView));
        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Passes this view's key and a false flag to the base tile; the region manager and
        /// aggregator are only stored here.
        /// </summary>
        public WorkAndRestDetailsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(eventAggregator, "WorkAndRestDetailsView", false)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Without parameters nothing is loaded; only the base refresh runs.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }

        public override async void Refresh(Dash.DashboardContentParameters parameter)
        {
            // Details are awaited before the base refresh, so Voilations and Header are already
            // replaced when it runs.
            await GetDetails(parameter);
            base.Refresh(parameter);
        }

        #endregion Public Methods

        #region Private Methods

        private async Task GetDetails(Dash.DashboardContentParameters parameter)
        {
            // Any other view key, or a null parameter, leaves Voilations and Header untouched.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("WorkAndRestDetailsView"))
            {
                int typeId = parameter.TypeId;
                // The flags are reset and then copied from the parameter, so each request carries
                // only the current parameter's values.
                _isLeavingMgmt = _isLeftMgmt = _isEnteringMgmt = false;
                _isEnteringMgmt = parameter.IsEnteringMgmt;
                _isLeftMgmt = parameter.IsLeftMgmt;
                _isLeavingMgmt = parameter.IsLeavingMgmt;
                // A blank AdditionalProperty sends no date; otherwise Convert.ToDateTime parses it
                // with the current culture and keeps the date part, and text it cannot parse
                // throws FormatException here, outside the try block.
                var requestParameter = new WorkAndRestRequestParameter
                {
                    TypeId = typeId,
                    Identifier = parameter.SelectedIdenetifier,
                    SelectedDate = string.IsNullOrWhiteSpace(parameter.AdditionalProperty) ? (new DateTime?()) : Convert.ToDateTime(parameter.AdditionalProperty).Date,
                    IsEnteringMgmt = _isEnteringMgmt,
                    IsLeftMgmt = _isLeftMgmt,
                    IsLeavingMgmt = _isLeavingMgmt
                };

                // Starts empty so a skipped or failed call still yields an empty list.
                var violations = new List<WorkAndRestViolationDetails>();
                var callStarted = false;
                AddIsBusy();
                try
                {
                    // A Refresh that comes in while a request is running skips the call and ends
                    // with an empty list. The finally block clears the flag only for the call that set it.
                    if (!_isDataCallInitiated)
                    {
                        _isDataCallInitiated = true;
                        callStarted = true;
                        violations = await VMService.DataService.SuperintendentDashboardService.GetWorkAndRestVoilationDetailsList(requestParameter);
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                    if (callStarted)
                    {
                        _isDataCallInitiated = false;
                    }
                }

                // A null or empty result becomes an empty collection, so Voilations is never null
                // after a matching refresh.
                if (violations != null && violations.Any())
                {
                    Voilations = new SpecialisedObservableCollection<WorkAndRestViolationDetails>(violations);
                }
                else
                {
                    Voilations = new SpecialisedObservableCollection<WorkAndRestViolationDetails>();
                }


                // With no date the header covers the last 30 days; with a date it names that
                // date's month in the current culture, so a value in March with 4 rows gives "Work
                // And Rest Violations For March (4)".
                Header = string.IsNullOrWhiteSpace(parameter.AdditionalProperty)
                    ? $"Work And Rest Violations For Last 30 Days ({Voilations.Count})"
                    : $"Work And Rest Violations For {CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToDateTime(parameter.AdditionalProperty).Date.Month)} ({Voilations.Count})";
            }
        }

        /// <summary>
        /// Maps parameter types to codes: Fleet 0, FleetAtDate 1, Vessel 2, CitadelUserVessel 3,
        /// CitadelUserJrFleetManagers 4; any other type or a null parameter gives -1.
        /// </summary>
        private int GetTypeId(Dash.DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                return
                    parameter.ParameterType == QueryParameterType.Fleet ? 0 :
                    parameter.ParameterType == QueryParameterType.FleetAtDate ? 1 :
                    parameter.ParameterType == QueryParameterType.Vessel ? 2 :
                    parameter.ParameterType == QueryParameterType.CitadelUserVessel ? 3 :
                    parameter.ParameterType == QueryParameterType.CitadelUserJrFleetManagers ? 4 :
                            -1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Builds a menu item from the parameter type: Fleet gives AllVessels with no identifier,
        /// Vessel and CitadelUserVessel give Vessel with FltId, and FleetAtDate gives
        /// LibraryVesselsByFleet with FltId. Other types return an item with default values, and a
        /// null parameter returns null.
        /// </summary>
        private DtoCommon.UserMenuItem GetInputParameter(Dash.DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                var menuItem = new DtoCommon.UserMenuItem();
                switch (parameter.ParameterType)
                {
                    case QueryParameterType.Fleet:
                        menuItem.UserMenuItemType = DtoEnums.UserMenuItemType.AllVessels;
                        break;

                    case QueryParameterType.Vessel:
                    case QueryParameterType.CitadelUserVessel:
                        menuItem.UserMenuItemType = DtoEnums.UserMenuItemType.Vessel;
                        menuItem.Identifier = parameter.FltId;
                        break;

                    case QueryParameterType.FleetAtDate:
                        menuItem.UserMenuItemType = DtoEnums.UserMenuItemType.LibraryVesselsByFleet;
                        menuItem.Identifier = parameter.FltId;
                        break;
                }

                return menuItem;
            }
            return null;
        }

        void NavigateToWorkAndRestCrewView()
        {
            // Navigation needs a selected row with a non-blank WrkId; otherwise the command does
            // nothing.
            if (SelectedCrew != null && !string.IsNullOrWhiteSpace(SelectedCrew.WrkId))
            {
                // Copies the row into a crew member, with LastName going to Surname, and passes
                // the row's vessel and WKTDate alongside.
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewView(NavigationContext, new VesselCrewMember
                {
                    CrewId = SelectedCrew.CrwId,
                    RnkId = SelectedCrew.RankId,
                    FirstName = SelectedCrew.FirstName,
                    MiddleName = SelectedCrew.MiddleName,
                    Surname = SelectedCrew.LastName,
                    WrkId = SelectedCrew.WrkId,
                    StartDate = SelectedCrew.StartDate,
                    EndDate = SelectedCrew.EndDate,
                }, new DtoCommon.ManagementVesselDetail { VesselId = SelectedCrew.VesId, VesselName = SelectedCrew.VesselName }, SelectedCrew.WKTDate
                );
            }
        }

        #endregion Private Methods

        #region Public Methods

        public override void Cleanup()
        {
            // Voilations.Cleanup runs before the reference is dropped through the property.
            if (Voilations != null)
            {
                Voilations.Cleanup();
                Voilations = null;
            }

            if (_menuItem != null)
            {
                _menuItem = null;
            }

            // These fields are cleared directly, so no change notification is raised for
            // SelectedCrew.
            if (_selectedCrew != null)
            {
                _selectedCrew = null;
            }

            _navigateToWorkAndRestCrewViewCommand = null;
            base.Cleanup();
        }

        #endregion Public Methods
    }
}
