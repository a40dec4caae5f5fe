/*
 * Loads and shows the crew work-and-rest violations for the filter and date that the dashboard
 * passes in. Refresh(parameter) acts only on parameters meant for this view. It copies the
 * management flags, builds a request, fetches the list from the superintendent dashboard service
 * while the busy state is raised, then replaces the list and sets a header with its count. The
 * navigation command opens the crew view for the selected row. Cleanup removes the dashboard
 * regions and releases the list, the selection and the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Sdcontracts.Enums.Common;
using System.Globalization;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.WorkAndRest;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.WorkAndRest
{
    public class HSEQWorkAndRestDetailsViewModel : TileViewModel
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Replaced with a new collection on each load rather than cleared in place, so bindings
        /// are told of the new list through the property setter.
        /// </summary>
        private SpecialisedObservableCollection<WorkAndRestViolationDetails> _voilations;
        private string _header;
        private UserMenuItem _menuItem;
        private WorkAndRestViolationDetails _selectedCrew;
        /// <summary>
        /// The three management flags are reset and copied from the parameter on every load, and
        /// then sent unchanged in the request.
        /// </summary>
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;
        public SpecialisedObservableCollection<WorkAndRestViolationDetails> Voilations { get { return _voilations; } set { Set(() => Voilations, ref _voilations, value); } }
        public string Header { get { return _header; } set { Set(() => Header, ref _header, value); } }
        public WorkAndRestViolationDetails SelectedCrew { get { return _selectedCrew; } set { Set(() => SelectedCrew, ref _selectedCrew, value); } }

        //Commands
        private RelayCommand _navigateToWorkAndRestCrewViewCommand;
        public RelayCommand NavigateToWorkAndRestCrewViewCommand
        {
            // Created on first read and cached; Cleanup nulls the field, so a read after Cleanup
            // builds a new command.
            get { return _navigateToWorkAndRestCrewViewCommand ?? (_navigateToWorkAndRestCrewViewCommand = new RelayCommand(NavigateToWorkAndRestCrewView)); }
        }

        /// <summary>
        /// The view key given to the base tile is the same key that Refresh(parameter) checks
        /// before loading.
        /// </summary>
        public HSEQWorkAndRestDetailsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(eventAggregator, "HSEQWorkAndRestDetailsView", false)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Ignores null parameters and parameters whose ViewKey names another view; the base
        /// refresh runs only after the details have loaded.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("HSEQWorkAndRestDetailsView"))
            {
                await GetDetails(parameter);
                base.Refresh(parameter);
            }
        }

        private async Task GetDetails(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                _isLeavingMgmt = _isLeftMgmt = _isEnteringMgmt = false;
                _isEnteringMgmt = parameter.IsEnteringMgmt;
                _isLeftMgmt = parameter.IsLeftMgmt;
                _isLeavingMgmt = parameter.IsLeavingMgmt;
                var typeId = parameter.TypeId;
                var voilationsList = new List<WorkAndRestViolationDetails>();
                // AdditionalProperty carries an optional date string; when present only its date
                // part is sent, and when blank SelectedDate is null.
                var requestParameter = new WorkAndRestRequestParameter()
                {
                    TypeId = typeId,
                    Identifier = parameter.SelectedFilterId,
                    SelectedDate = string.IsNullOrWhiteSpace(parameter.AdditionalProperty) ? null : Convert.ToDateTime(parameter.AdditionalProperty).Date,
                    IsEnteringMgmt = _isEnteringMgmt,
                    IsLeftMgmt = _isLeftMgmt,
                    IsLeavingMgmt = _isLeavingMgmt,
                };
                // RemoveIsBusy sits in finally so the busy state always drops; a failing service
                // call is swallowed and leaves the empty list created above.
                AddIsBusy();
                try
                {
                    voilationsList = await VMService.DataService.SuperintendentDashboardService.GetWorkAndRestVoilationDetailsList(requestParameter);
                }
                catch (Exception) { }
                finally { RemoveIsBusy(); }
                // A null result becomes an empty collection, so the header count and the bound
                // list never see null.
                if (voilationsList != null) Voilations = new SpecialisedObservableCollection<WorkAndRestViolationDetails>(voilationsList);
                else Voilations = new SpecialisedObservableCollection<WorkAndRestViolationDetails>();
                // With no date, e.g. 7 rows gives "Work And Rest Violations For Last 30 Days (7)";
                // with a date in March and 5 rows, the month name from the current culture gives
                // "Work And Rest Violations For March (5)".
                Header = string.IsNullOrWhiteSpace(parameter.AdditionalProperty) ? string.Format("Work And Rest Violations For Last 30 Days ({0})", Voilations.Count) : string.Format("Work And Rest Violations For {0} ({1})", CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToDateTime(parameter.AdditionalProperty).Date.Month), Voilations.Count);
            }
        }

        /// <summary>
        /// Maps None to 0, Fleet to 1, Vessel to 2, Dpa to 3 and Vop to 4; any other type, or a
        /// null parameter, gives -1.
        /// </summary>
        private int GetTypeId(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                return parameter.ParameterType == QueryParameterType.None ? 0 : parameter.ParameterType == QueryParameterType.Fleet ? 1 : parameter.ParameterType == QueryParameterType.Vessel ? 2 : parameter.ParameterType == QueryParameterType.Dpa ? 3 :
                    parameter.ParameterType == QueryParameterType.Vop ? 4 : -1;
            }
            else { return -1; }
        }
        /// <summary>
        /// None yields a Container item with no identifier, Dpa uses SelectedFilterId, and Vessel
        /// and Fleet use FltId; other types return an item with defaults, and a null parameter
        /// returns null.
        /// </summary>
        private UserMenuItem GetInputParameter(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                UserMenuItem reqParam = new UserMenuItem();
                switch (parameter.ParameterType)
                {
                    case QueryParameterType.None: reqParam.UserMenuItemType = UserMenuItemType.Container; break;
                    case QueryParameterType.Dpa:
                        reqParam.UserMenuItemType = UserMenuItemType.Dpa;
                        reqParam.Identifier = parameter.SelectedFilterId;
                        break;
                    case QueryParameterType.Vessel: reqParam.UserMenuItemType = UserMenuItemType.Vessel; reqParam.Identifier = parameter.FltId; break;
                    case QueryParameterType.Fleet: reqParam.UserMenuItemType = UserMenuItemType.Fleet; reqParam.Identifier = parameter.FltId; break;
                }
                return reqParam;
            }
            else return null;
        }

        private void NavigateToWorkAndRestCrewView()
        {
            // Does nothing unless a row is selected and its WrkId is not blank.
            if (SelectedCrew != null && !string.IsNullOrWhiteSpace(SelectedCrew.WrkId))
            {
                // Copies the row's crew fields and vessel fields into new objects and passes them
                // with the row's WKTDate and the current navigation context.
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewView(NavigationContext, new VesselCrewMember() { CrewId = SelectedCrew.CrwId, RnkId = SelectedCrew.RankId, FirstName = SelectedCrew.FirstName, MiddleName = SelectedCrew.MiddleName, Surname = SelectedCrew.LastName, WrkId = SelectedCrew.WrkId, StartDate = SelectedCrew.StartDate, EndDate = SelectedCrew.EndDate }, new ManagementVesselDetail() { VesselId = SelectedCrew.VesId, VesselName = SelectedCrew.VesselName }, SelectedCrew.WKTDate);
            }
        }

        public override void Cleanup()
        {
            if (_regionManager != null && _regionManager.Regions != null)
            {
                // Every region whose name starts with the HSEQ superintendent prefix is collected
                // with ToList first, so removal does not change the collection being enumerated.
                var regionsToBeRemoved = _regionManager.Regions.Where(x => x.Name.StartsWith("Dashboard.HSEQSuperintendent.")).ToList();
                foreach (var region in regionsToBeRemoved)
                {
                    _regionManager.Regions.Remove(region.Name);
                }
            }
            if (Voilations != null)
            {
                // The collection's own Cleanup runs before the property is set to null, which also
                // notifies bindings.
                Voilations.Cleanup();
                Voilations = null;
            }
            if (_menuItem != null)
            {
                _menuItem = null;
            }
            if (_selectedCrew != null)
            {
                _selectedCrew = null;
            }
            _navigateToWorkAndRestCrewViewCommand = null;

            // The base cleanup runs last, after this view model's own state has been released.
            base.Cleanup();
        }
    }
}
