/*
 * Pages through component search results for one vessel and lets the user pick components to map.
 * GetItems builds a request from the filters (component name and criticality) and from the
 * category position set by RefreshComponentDetails. It wraps each result in a row view model and
 * makes rows whose ComponentId is already in the parameter's ComponentIds unselectable. Checking
 * or unchecking a row re-evaluates SelectCommand. When the chosen rows pass the checks in Select,
 * they are sent through the MVVM Light messenger under the parent id token and OnMapped is
 * invoked. Without a vessel id, every search returns an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmMapComponentScrollCollectionViewModel : BaseScrollCollection<HDMComponentSearchResponseViewModel>
    {
        #region Members
        /// <summary>
        /// Invoked after selected components have been sent; Cleanup clears it.
        /// </summary>
        public Action OnMapped;
        private MapComponentParameters _parameter;
        /// <summary>
        /// Ids of components already mapped; rows whose ComponentId is in this list cannot be
        /// selected.
        /// </summary>
        private List<string> _componentIds;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// This field, _componentId and _systemAreaId are set only by RefreshComponentDetails and
        /// are null until it runs with a category.
        /// </summary>
        private string _topSystemAreaId;
        private string _componentId;
        private string _systemAreaId;
        private string _componentName;
        private SpecialisedObservableCollection<Enumerations.Criticality> _criticality;
        private Enumerations.Criticality? _selectedCriticality;
        private RelayCommand _selectCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Properties
        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        /// <summary>
        /// Created empty in OnInitialised.
        /// </summary>
        public SpecialisedObservableCollection<Enumerations.Criticality> Criticality
        {
            get { return _criticality; }
            set { Set(() => Criticality, ref _criticality, value); }
        }

        public Enumerations.Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set { Set(() => SelectedCriticality, ref _selectedCriticality, value); }
        }

        #endregion

        #region Commands
        public RelayCommand SelectCommand
        {
            get
            {
                // Created once on first access; CanSelect is queried again each time
                // RaiseCommandChanges calls RaiseCanExecuteChanged.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearParameters));
            }
        }
        #endregion

        #region Ctor
        public HdmMapComponentScrollCollectionViewModel(INavigationContext context, MapComponentParameters parameter) : base(context, false)
        {
            _parameter = parameter;
            // Must follow the assignment of _parameter, because OnInitialised reads it.
            OnInitialised();
        }
        #endregion

        #region Method
        /// <summary>
        /// The busy indicator is removed in the finally block on every path. A cancellation is
        /// swallowed and leaves result null, so execution falls through to EmptyResult. Any other
        /// exception propagates after the indicator is removed.
        /// </summary>
        protected override async Task<ScrollResult<List<HDMComponentSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                PagedResponse<List<EvraTo.Contracts.Custom.HotelDefectManager.HDMComponentSearchResponse>> result = null;
                try
                {
                    result = await VMService.DataService.VesselHDMService.SearchHDMComponents(new Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.HotelDefectManager.HDMSearchComponentsRequest>(request, GetSearchRequest()), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new HDMComponentSearchResponseViewModel(x, NavigationContext)).ToList();
                    // Hooking each row means every check or uncheck re-evaluates SelectCommand.
                    data.ForEach(x => x.SelectionChanged += OnSelectedComponentChanged);

                    if (_componentIds != null && _componentIds.Any())
                    {
                        // For example, with _componentIds {"C1"}, a returned row with ComponentId
                        // "C1" is shown but cannot be checked.
                        data.Where(y => _componentIds.Contains(y.ComponentId)).ToList().ForEach(x => x.IsComponentSelectable = false);
                    }
                    // Paging totals and positions are passed through from the service response
                    // unchanged.
                    return new ScrollResult<List<HDMComponentSearchResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<HDMComponentSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// This method return search request object
        /// </summary>
        private EvraTo.Contracts.Custom.HotelDefectManager.HDMSearchComponentsRequest GetSearchRequest()
        {
            // SelectedCriticality must be non-null, since calling .Value on a null nullable throws
            // InvalidOperationException. OnInitialised and ClearParameters both set it to All. The
            // enum's key value is converted to Int16 for IsCritical.
            return new Contracts.Custom.HotelDefectManager.HDMSearchComponentsRequest
            {
                ComponentId = _componentId,
                ComponentName = ComponentName,
                TopSystemAreaId = _topSystemAreaId,
                IsCritical = Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality.Value)),
                VesselId = _vesselId,
                SystemAreaId = _systemAreaId
            };
        }

        /// <summary>
        /// This method allows user to select components to be mapped
        /// </summary>
        private bool CanSelect()
        {
            // Enables SelectCommand only while at least one loaded row is checked.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Every selected row must have IsActive equal to true; otherwise an error alert is shown
        /// and nothing is sent. An empty selection also reaches that alert, because Any() fails.
        /// </summary>
        private void Select()
        {
            if (Items != null)
            {
                var selectedComponents = Items.Where(x => x.IsSelected).ToList();
                // If any of the inactive component is selected, then alert user
                if (selectedComponents.Any() && selectedComponents.All((component) =>
                    component.IsActive == true))
                {
                    // Standing work orders and calendar jobs skip the counter check. Otherwise
                    // each component needs at least one counter type matching the job's flags. For
                    // example, with IsRunningHours and IsRevolutions set, a component with only a
                    // revolutions counter gets count 1 and passes. A component with only an events
                    // counter gets count 0, which shows the warning, stops the loop and sends
                    // nothing.
                    if (!_parameter.IsStandingWO && !_parameter.IsCalendar)
                    {
                        bool isValid = true;

                        foreach (var component in selectedComponents)
                        {
                            var count = 0;

                            if (_parameter.IsRunningHours && component.IsRunningHoursCounter)
                            {
                                count++;
                            }

                            if (_parameter.IsRevolutions && component.IsRevolutionsCounter)
                            {
                                count++;
                            }

                            if (_parameter.IsEvents && component.IsEventsCounter)
                            {
                                count++;
                            }

                            if (count == 0)
                            { 
                                VMService.DialogService.AlertOnUI(MessageType.Warning, "One or more component counter type does not match with job interval counter type. Select another component.");
                                isValid = false;
                                break;
                            }
                        }
                        if (isValid)
                        {
                            // The _parentId token limits delivery to recipients registered for
                            // List<HDMComponentSearchResponseViewModel> with the same token.
                            Messenger.Default.Send(Items.Where(x => x.IsSelected).ToList(), _parentId);
                            RaiseOnMapped();
                        }
                    }
                    else
                    {
                        Messenger.Default.Send(Items.Where(x => x.IsSelected).ToList(), _parentId);
                        RaiseOnMapped();
                    }

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Inactive component cannot be mapped.");
                }
            }
        }

        /// <summary>
        /// A null parameter leaves _vesselId null, so GetItems returns empty results. A non-null
        /// parameter must have a non-null SelectedVessel.
        /// </summary>
        private void OnInitialised()
        {
            if (_parameter != null)
            {
                _parentId = _parameter.ParentId;
                _vesselId = _parameter.SelectedVessel.Identifier;
                _componentIds = _parameter.ComponentIds;
            }

            SelectedCriticality = Enumerations.Criticality.All;
            Criticality = new SpecialisedObservableCollection<Enumerations.Criticality>(NavigationContext);
        }

        /// <summary>
        /// This method perform serach component operation
        /// </summary>
        private void SearchComponent()
        {
            // Changing the filters does not reload anything by itself; this command is what calls
            // Refresh.
            Refresh();
        }

        /// <summary>
        /// This method Refreshes the component list when parent category tree selection changes
        /// </summary>
        /// <param name="selectedCategory"></param>
        public void RefreshComponentDetails(ComponentCategoryTreeResponseViewModel selectedCategory)
        {
            // A blank CategoryId becomes null. The component id prefers ParentComponentId: "P1"
            // with ComponentId "C9" gives "P1", while a blank parent gives "C9". A null category
            // keeps the previous values but still refreshes.
            if (selectedCategory != null)
            {
                _systemAreaId = !string.IsNullOrWhiteSpace(selectedCategory.CategoryId) ? selectedCategory.CategoryId : null;
                _componentId = !string.IsNullOrWhiteSpace(selectedCategory.ParentComponentId) ? selectedCategory.ParentComponentId : selectedCategory.ComponentId;
                _topSystemAreaId = selectedCategory.SyaId;
            }
            Refresh();
        }

        /// <summary>
        /// This method invoke on select component check/uncheck
        /// </summary>
        public void OnSelectedComponentChanged()
        {
            // Subscribed to each row's SelectionChanged in GetItems.
            RaiseCommandChanges();
        }

        /// <summary>
        /// This method Raise command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
        }

        private void RaiseOnMapped()
        {
            if (OnMapped != null)
            {
                OnMapped();
            }
        }

        /// <summary>
        /// This method clears the filter parameters
        /// </summary>
        private void ClearParameters()
        {
            // Resets only the user filters; the category-derived ids stay, and no refresh is
            // triggered.
            ComponentName = null;
            SelectedCriticality = Enumerations.Criticality.All;
        }

        /// <summary>
        /// This method clean up 
        /// </summary>
        public override void Cleanup()
        {
            // _componentIds refers to the same list as _parameter.ComponentIds, so clearing it
            // also empties the parameter's list.
            if (_componentIds != null)
            {
                _componentIds.Clear();
                _componentIds = null;
            }

            if (_criticality != null)
            {
                _criticality.Cleanup();
                _criticality = null;
            }

            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            _selectedCriticality = null;
            _selectCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            OnMapped = null;

            base.Cleanup();
        }
        #endregion
    }
}
