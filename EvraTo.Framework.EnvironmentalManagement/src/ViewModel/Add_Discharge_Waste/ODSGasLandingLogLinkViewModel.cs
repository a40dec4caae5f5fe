/*
 * Search and link view that loads the vessel's landed ODS inventory items and lets the user pick
 * one landing form and take all of its items. RefreshAsync renews the cancellation token, and
 * GetItemsAsync then fills _itemsResponse and builds FormList with one header row per form.
 * Setting SelectedFormItem rebuilds Items from _itemsResponse, and each change in Items or in the
 * selection re-checks SelectCommand. The selected entities go back in one of two ways, depending
 * on IsFromSearchAndLinkAddItems: through the Messenger to the parent, or through the parameter's
 * callback.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    public class ODSGasLandingLogLinkViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Full service result for every form, kept so that a form selection can filter it again
        /// without calling the service.
        /// </summary>
        private List<LandedInventoryItemForODSResponse> _itemsResponse;
        private EnvironmentalManagementParameter _parameter;

        #region Properties

        private SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel> _items;
        public SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel> Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Header rows, one per distinct LfdId, built from the first response row of each form. The
        /// list is replaced as a whole, never changed in place through the property.
        /// </summary>
        private List<LandedInventoryItemForODSResponseViewModel> _formList;
        public List<LandedInventoryItemForODSResponseViewModel> FormList
        {
            get { return _formList; }
            set { Set(() => FormList, ref _formList, value); }
        }

        private LandedInventoryItemForODSResponseViewModel _selectedFormItem;
        public LandedInventoryItemForODSResponseViewModel SelectedFormItem
        {
            get { return _selectedFormItem; } 
            set
            {
                // Set returns true only when the value really changes, so picking the same form
                // again does not rebuild Items.
                if(Set(() => SelectedFormItem, ref _selectedFormItem, value))
                {
                    OnFormListSelectionChange();
                }
            }
        }

        #endregion

        #region Commands
        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand
                    ?? (_selectCommand = new RelayCommand(ExecuteSelect, CanExecuteSelect));
            }
        }
        #endregion

        #region Constructor

        public ODSGasLandingLogLinkViewModel() : base("Search And Link")
        {

        }

        #endregion



        #region Refresh
        public override async Task RefreshAsync(object parameter)
        {
            if ( parameter != null )
            {
                _parameter = parameter as EnvironmentalManagementParameter;
                // Title is used once: it is copied and then cleared, so later refreshes keep the
                // current title.
                if (_parameter.Title != null) 
                { 
                    Title = _parameter.Title;
                    _parameter.Title = null;
                }
                // cancel old and create a new one
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                await GetItemsAsync(token);
                
                // confirm dialog close
                if ( !_parameter.IsFromSearchAndLinkAddItems ) // search and link only
                {
                    Messenger.Default.Send(true, Constants.ODSGasLandingLogConfirmView);
                }
            }
        }

        /// <summary>
        /// The command is created lazily, so there is nothing to notify until the view has read
        /// SelectCommand.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_selectCommand != null) { _selectCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Commands Events
        private void ExecuteSelect()
        {
            // The guard is checked again because Execute can be called directly, without the
            // command's CanExecute.
            if (CanExecuteSelect() == false) return;

            if ( _parameter != null ) 
            { 
                if (!_parameter.IsFromSearchAndLinkAddItems)
                {
                    // Every item of the selected form is sent, not only some of them. The result
                    // goes back as a list of response entities in SharedObject.
                    _parameter.SharedObject = Items.Select(x => x.Entity).ToList();

                    if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                    {
                        Messenger.Default.Send(_parameter, NavigationContext.ParentNavigationContext.ID + Constants.ODSGasLandingLogView);
                    }
                    Close();
                }
                else
                {
                    // In add-items mode the parent gets the entities through the callback instead
                    // of a message. A null callback is skipped, but the view still closes.
                    _parameter.OnSearchAndLinkAddItemsSelect?.Invoke(Items.Select(x => x.Entity).ToList());
                    Close();
                }
            }
            
        }
        private bool CanExecuteSelect()
        {
            return Items != null && Items.Any() && SelectedFormItem != null;
        }
        #endregion

        #region Private Events
        private void OnFormListSelectionChange()
        {
            // Items is rebuilt only when a form is selected and data is loaded, but command state
            // is refreshed in every case.
            if ( SelectedFormItem != null && _itemsResponse != null && _itemsResponse.Any() )
            {
                if ( Items != null) 
                {
                    // An existing collection is cleaned up and reused rather than replaced, so
                    // Items keeps the same instance.
                    Items.Cleanup();
                }
                else
                {
                    Items = new SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel>(NavigationContext); 
                }

                // Only the rows of the chosen form are kept. For example, with rows for forms A, A
                // and B, choosing A adds two items. Each item calls back when its selection
                // changes.
                Items.AddRange(_itemsResponse.Where(x => x.LfdId == SelectedFormItem.LfdId)
                    .Select(x => new LandedInventoryItemForODSResponseViewModel(x, NavigationContext)
                    {
                        OnSelcetionChanged = OnItemsSelectionChanged,
                    }));

            }

            RaiseCommandChanges();
        }
        #endregion

        #region Other Events
        /// <summary>
        /// Item-level selection changes only re-check whether SelectCommand can run.
        /// </summary>
        private void OnItemsSelectionChanged(LandedInventoryItemForODSResponseViewModel item)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Async Methods
        private async Task GetItemsAsync(CancellationToken token)
        {
            var request = new LandedInventoryItemForODSRequest
            {
                VesselId = _parameter.VesselId,
            };

            if (_parameter != null && _parameter.IsEditMode)
            {
                // In edit mode the current waste discharge ID is sent too.
                request.EnzId = _parameter.WasteDischargeId;
            }

            // The old result is cleared first, so a cancelled or failed call leaves null and falls
            // to the empty-list branch below.
            _itemsResponse = null;

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is undone
            // even when the call throws.
            AddIsBusy();

            try
            {
                _itemsResponse = await VMService.DataService.VesselEnvManService.GetLandedInventoryItemDetailForODS(request, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_itemsResponse != null && _itemsResponse.Any())
            {
                FormList = new List<LandedInventoryItemForODSResponseViewModel>();

                // Gets Distinct Form Ids
                List<string> distinctFormIds = _itemsResponse.Select(x => x.LfdId).Distinct().ToList();
                // FormList order follows the first appearance of each LfdId in the response. For
                // example, rows B, A, B give the forms B and A.
                distinctFormIds.ForEach(lfdId =>
                {
                    // Gets First or Default Value From The Lis of the Form
                    var valueForDisplay = _itemsResponse.Where(x => x.LfdId == lfdId).FirstOrDefault();

                    if (valueForDisplay != null)
                    {
                        // Adds to the List
                        FormList.Add(new LandedInventoryItemForODSResponseViewModel(new LandedInventoryItemForODSResponse()
                        {
                            LfdId = valueForDisplay.LfdId,
                            FormNumber = valueForDisplay.FormNumber,
                            CountryId = valueForDisplay.CountryId,
                            CountryName = valueForDisplay.CountryName,
                            PortId = valueForDisplay.PortId,
                            PortName = valueForDisplay.PortName,
                            LandingDate = valueForDisplay.LandingDate,

                        }, NavigationContext));
                    }
                });

                // For Search And Link
                if ( _parameter.IsFromSearchAndLinkAddItems && FormList != null && FormList.Any() )
                {
                    // If There is a Specific Form Id that is Intended Only
                    if (string.IsNullOrWhiteSpace(_parameter.LfdId) == false)
                    {
                        // Setting the property runs OnFormListSelectionChange, which fills Items
                        // for the requested form. If no form matches, the selection becomes null.
                        SelectedFormItem = FormList.Where(x => x.LfdId == _parameter.LfdId).FirstOrDefault();
                        // The requested LfdId is used once, so later refreshes do not force the
                        // same form again.
                        _parameter.LfdId = null;
                    }
                }
            }
            else
            {
                // An empty collection lets the view bind to something while CanExecuteSelect stays
                // false.
                Items = new SpecialisedObservableCollection<LandedInventoryItemForODSResponseViewModel>(NavigationContext);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if ( Items != null )
            {
                Items.Cleanup();
                Items = null;
            }

            if ( _parameter != null )
            {
                // The flag is reset so that the next user of the shared parameter falls back to
                // plain search and link behaviour.
                _parameter.IsFromSearchAndLinkAddItems = false;
            }

            if (_itemsResponse != null) 
            {
                _itemsResponse.Clear();
                _itemsResponse = null;
            }

            if (FormList != null) 
            {
                FormList.ForEach(x => x.Cleanup());
                FormList.Clear();
                FormList = null;
            }

            if (SelectedFormItem != null) 
            {
                SelectedFormItem.Cleanup();
                // Setting the property to null runs OnFormListSelectionChange, which skips the
                // rebuild and only raises command changes. This happens while _selectCommand still
                // exists and Items is already null.
                SelectedFormItem = null;
            }

            _selectCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
