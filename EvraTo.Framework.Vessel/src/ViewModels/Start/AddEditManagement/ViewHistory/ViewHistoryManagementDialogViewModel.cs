/*
 * Loads a vessel's header details and its management-office history, then shows the history split
 * across two tabs. RefreshAsync reads navigation parameters into fields, makes a new cancellation
 * token, and runs the header load and the history request side by side. Only after both finish
 * does it build the tab collection, because the tabs are handed slices of the loaded list. The
 * services tab receives Office and Fleet entries and the responsibilities tab receives
 * Responsibility entries. Each tab wraps its entries in per-row view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.ViewHistory
{
    public class ViewHistoryManagementDialogViewModel : BaseNavigationViewModel
    {
        #region Private properties
        private string _vesselId;
        private string _welnerenId;
        /// <summary>
        /// Set by the history request; it keeps its earlier value if the request is skipped or
        /// cancelled, and stays null if no load has ever succeeded.
        /// </summary>
        private List<VesselManagementOfficeHistoryResponse> _historyList;
        /// <summary>
        /// Decides which of the two tabs starts selected.
        /// </summary>
        private bool _isFromResponsibilty;
        #endregion

        #region Public properties
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get => _items;
            set { Set(() => Items, ref _items, value); }
        }

        private VesselHeaderDetailViewModel _headerDetail;
        public VesselHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetail;
            set { Set(() => HeaderDetails, ref _headerDetail, value); }
        }
        #endregion

        #region Constructor
        public ViewHistoryManagementDialogViewModel() : base("Management Change History", "Management Change History")
        {
        }
        #endregion

        #region Override methods
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are read first because both loads depend on _vesselId, and the history
            // request also needs _welnerenId.
            ExtractParameters(parameter);

            // Only the history load is given this token; the header load runs without one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Each load raises and lowers the busy count on its own, so the view stays busy until
            // both have finished.
            await Task.WhenAll(
                GetVesselHeaderDetail(),
                GetVesselManagementServiceHistory(token));

            // Cancellation of the history call is swallowed inside it, so a cancelled refresh
            // still reaches this line and builds tabs from whatever _historyList holds.
            InitialiseTabs();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// A parameter of any other type leaves the three fields as they were, either null or the
        /// values from an earlier refresh.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Common.ModuleNavigation.Vessel.VesselListParameter)
            {
                var param = parameter as Common.ModuleNavigation.Vessel.VesselListParameter;
                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _welnerenId = param.WelnerenId;
                    _isFromResponsibilty = param.IsFromResponsibilty;
                }
            }
        }

        private void InitialiseTabs()
        {
            // Exactly one tab starts selected: Services when _isFromResponsibilty is false,
            // Responsibilities when it is true. Either list passed in may be null.
            Items = new TabCollectionViewModel(NavigationContext, true, new ViewHistoryManagementServiceTabViewModel(NavigationContext, GetHistoryList(EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Office)), !_isFromResponsibilty), new ViewHistoryManagementResponsibilityTabViewModel(NavigationContext, GetHistoryList(EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Responsibility)), _isFromResponsibilty));
        }

        /// <summary>
        /// Example: for the Office key the filter set becomes {Office, Fleet}, and every loaded
        /// entry whose VlkIdServiceType is in that set is returned in its original order. For the
        /// Responsibility key the set holds only that key. The result is null, not empty, when
        /// nothing is loaded or nothing matches.
        /// </summary>
        private List<VesselManagementOfficeHistoryResponse> GetHistoryList(string serviceTypeId)
        {
            List<string> serviceTypeIds = new List<string>();
            serviceTypeIds.Add(serviceTypeId);
           
            // Fleet entries are folded into the Office request only.
            if(!string.IsNullOrWhiteSpace(serviceTypeId)&&serviceTypeId== EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Office))
            {
                serviceTypeIds.Add(EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Fleet));
            }
            if (serviceTypeIds != null && serviceTypeIds.Any() && _historyList != null && _historyList.Any(x => serviceTypeIds.Contains(x.VlkIdServiceType)))
            {
                return _historyList.Where(x => serviceTypeIds.Contains(x.VlkIdServiceType)).ToList();
            }
            return null;
        }
        
        /// <summary>
        /// The header view model is created on the first refresh and reused afterwards; only its
        /// VesselId is reassigned each time.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (HeaderDetails == null)
            {
                HeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            HeaderDetails.VesselId = _vesselId;
            // This busy count is lowered in finally, so it stays balanced even if RefreshDetail
            // throws.
            AddIsBusy();
            try
            {
                await HeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The busy count is raised before the try block so that finally always lowers it exactly
        /// once.
        /// </summary>
        private async Task GetVesselManagementServiceHistory(CancellationToken token)
        {
            AddIsBusy();
            var request = GetRequest();
            try
            {
                // When GetRequest returns null, no call is made and _historyList is left
                // unchanged.
                if(request!=null)
                _historyList = await VMService.DataService.SSMarineAPI.GetVesselManagementOfficeHistory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Both ids must be non-blank. If either is missing, null is returned and the history call
        /// is skipped.
        /// </summary>
        private VesselManagementOfficeHistoryRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_welnerenId))
            {
                return new VesselManagementOfficeHistoryRequest
                {
                    VesselId = _vesselId,
                    WelnerenId = _welnerenId
                };
            }
            return null;
        }
        #endregion

        #region Clean up
        /// <summary>
        /// Backing fields are cleared directly instead of through the properties, so no change
        /// notification is raised while tearing down. Children are cleaned before the base.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_headerDetail != null)
            {
                _headerDetail.Cleanup();
                _headerDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }

    #region Services
    /// <summary>
    /// Tab titled SERVICES that presents the Office and Fleet history rows chosen by the dialog.
    /// </summary>
    public class ViewHistoryManagementServiceTabViewModel : TabItemViewModel
    {
        #region Public properties
        private SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel> _historyList;
        public SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel> HistoryList
        {
            get => _historyList;
            set { Set(() => HistoryList, ref _historyList, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// A null or empty list yields an empty collection, so HistoryList is never null after
        /// construction, only after Cleanup.
        /// </summary>
        public ViewHistoryManagementServiceTabViewModel(INavigationContext context, List<VesselManagementOfficeHistoryResponse> historyList, bool isSelected) : base(context, "SERVICES", isSelected)
        {
            if(historyList!= null && historyList.Any())
            {
                // Each response is wrapped in its own row view model, which shares this tab's
                // navigation context.
                HistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel>(NavigationContext, historyList.Select(x => new Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel(x,NavigationContext)));
            }
            else
            {
                HistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel>(NavigationContext);
            }
            
        }
        #endregion

        #region Clean up
        /// <summary>
        /// The collection is cleaned and dropped before the base tab is cleaned.
        /// </summary>
        public override void Cleanup()
        {
            if(_historyList!=null)
            {
                _historyList.Cleanup();
                _historyList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
    #endregion

    #region Responsibility
    /// <summary>
    /// Tab titled RESPONSIBILITIES. It follows the same construction and cleanup rules as the
    /// services tab, but receives only Responsibility entries.
    /// </summary>
    public class ViewHistoryManagementResponsibilityTabViewModel : TabItemViewModel
    {
        #region Public properties
        private SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel> _historyList;
        public SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel> HistoryList
        {
            get => _historyList;
            set { Set(() => HistoryList, ref _historyList, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// As in the services tab, null or empty input gives an empty collection rather than null.
        /// </summary>
        public ViewHistoryManagementResponsibilityTabViewModel(INavigationContext context, List<VesselManagementOfficeHistoryResponse> historyList, bool isSelected) : base(context, "RESPONSIBILITIES", isSelected)
        {
            if (historyList != null && historyList.Any())
            {
                HistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel>(NavigationContext, historyList.Select(x => new Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                HistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.VesselManagementOfficeHistoryResponseViewModel>(NavigationContext);
            }
        }
        #endregion

        #region Clean up
        /// <summary>
        /// Releases the row collection first and then the base tab. After this, HistoryList is
        /// null.
        /// </summary>
        public override void Cleanup()
        {
            if (_historyList != null)
            {
                _historyList.Cleanup();
                _historyList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
    #endregion

}
