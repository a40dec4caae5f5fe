/*
 * Loads and shows the closure details of one hazardous-occurrence action in a tab. Refresh takes
 * the action id from the navigation parameter and starts GetTabData, which loads the
 * responsibility lookup list first and then the closure detail. That order lets the detail's
 * closed-by value mark the matching responsibility as selected. The busy indicator is raised
 * around the whole load and again around the detail request. Cleanup releases the closure detail
 * view model before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using Enums = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    /// <summary>
    ///     class HazoccActionClosureDetailTabViewModel.
    /// </summary> 
    /// <seealso cref="TabItemViewModel{HazOcsParameter}" />
    public class HazoccActionClosureDetailTabViewModel : TabItemViewModel<HazOcsParameter>
    {
        #region Private Fields

        /// <summary>
        /// The iae identifier
        /// </summary>
        private string _iaeId;

        /// <summary>
        /// The responsibility list
        /// </summary>
        private SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> _responsibilityList;

        /// <summary>
        /// Action close detail
        /// </summary>
        private HazoccClosureActionDetailViewModel _actionClosureDetail;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the responsibility list.
        /// </summary>
        /// <value>The responsibility list.</value>
        public SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> ResponsibilityList
        {
            get => _responsibilityList;
            // Each load assigns a whole new collection or null rather than changing items in
            // place, so bindings learn of the change through Set.
            set => Set(() => ResponsibilityList, ref _responsibilityList, value);
        }

        /// <summary>
        /// Gets the action close detail with details of it.
        /// </summary>
        /// <value>Action close detail.</value>
        public HazoccClosureActionDetailViewModel ActionClosureDetail
        {
            get => _actionClosureDetail;
            set => Set(() => ActionClosureDetail, ref _actionClosureDetail, value);
        }

        #endregion
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="HazoccActionClosureDetailTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public HazoccActionClosureDetailTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "CLOSURE DETAILS", true, false)
        {

        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="HazoccActionClosureDetailTabViewModel" /> class.
        /// </summary>
        public HazoccActionClosureDetailTabViewModel()
            : base(NavigationContext.DesignContext(), "CLOSURE DETAILS", true, false)
        {
            if (IsInDesignMode)
            { }
        }

        #endregion

        #region Overrides of TabItemViewModel

        /// <summary> Refresh needed data based on the original navigation parameter. </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(HazOcsParameter parameter)
        {
            // A null parameter leaves the previous id and loaded data as they were.
            if (parameter != null)
            {
                _iaeId = parameter.IaeId;
                // The load task is started but not awaited, so Refresh returns before any data
                // arrives.
                Task loadTask = GetTabData();
            }
        }
        private async Task GetTabData()
        {
            // The busy count is paired with RemoveIsBusy in the finally block, so the indicator is
            // cleared even when a load throws.
            AddIsBusy();
            try
            {
                // This call must finish first, because GetHazoccClosureDetail searches
                // ResponsibilityList for the closed-by id.
                await GetVesAttributeLookupDetailsAsync();
                await GetHazoccClosureDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Gets the responsibility lookup detail asynchronous.
        /// </summary>
        private async Task GetVesAttributeLookupDetailsAsync()
        {
            // Only the Responsibility lookup code is requested, so the list holds responsibility
            // entries alone.
            var request = new VesselAttributeLookupRequest()
            {
                LookupCode = new List<string>()
                {
                    EnumsHelper.GetKeyValue(VesselAttributeLookup.Responsibility)
                }
            };

            List<VesselAttributeLookupResponse> result = null;
            // A default CancellationToken can never be cancelled. The catch below therefore only
            // handles cancellation raised inside the service call.
            var token = new System.Threading.CancellationToken();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselAttributeLookup(request, token);
            }
            catch (OperationCanceledException)
            { }

            // A cancelled call leaves result null. Both that and an empty reply give a null list
            // rather than an empty collection, and the later lookup checks for null.
            if (result != null && result.Any())
            {
                // Each response is wrapped in its own view model that shares this tab's
                // NavigationContext.
                ResponsibilityList = new SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel>(NavigationContext, result.Select(x => new VesselAttributeLookupResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ResponsibilityList = null;
            }
        }

        /// <summary>
        ///Gets the haz occ closure detail asynchronous.
        /// </summary>
        private async Task GetHazoccClosureDetail()
        {
            // With a blank id no request is made, and ActionClosureDetail keeps its previous
            // value.
            if (!string.IsNullOrWhiteSpace(_iaeId))
            {
                // This adds a second busy count inside the one taken by GetTabData. It is released
                // as soon as the request ends, before the response is processed.
                AddIsBusy();
                var token = new System.Threading.CancellationToken();
                HazoccClosureActionDetail response = null;
                try
                {
                    response = await VMService.DataService.VesselHazoccService.GetHazoccClosureActionDetail(_iaeId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // For example, if VlkIdClosedBy is "R1" and a list entry has VlkId "R1", that
                    // entry gets IsSelected true. If no entry matches, nothing is selected. The
                    // closure detail is still shown either way.
                    if (ResponsibilityList != null && ResponsibilityList.Any() && !string.IsNullOrWhiteSpace(response.VlkIdClosedBy))
                    {
                        var selectedResponsibility = ResponsibilityList.FirstOrDefault(x => x.VlkId == response.VlkIdClosedBy);
                        if (selectedResponsibility != null)
                        {
                            selectedResponsibility.IsSelected = true;
                        }
                    }
                    // The detail view model is replaced only when a response arrived. A null or
                    // cancelled response keeps the old one.
                    ActionClosureDetail = new HazoccClosureActionDetailViewModel(response, NavigationContext);
                }
            }
        }
        #endregion

        #region Overrides of BaseViewModel
        /// <summary>
        /// Cleans up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // The field is used directly, so no change notification is raised. The child is
            // cleaned up before its reference is dropped.
            if (_actionClosureDetail != null)
            {
                _actionClosureDetail.Cleanup();
                _actionClosureDetail = null;
            }
            // The base cleanup runs last, after this tab's own child view model is released.
            base.Cleanup();
        }
        #endregion
    }
}
