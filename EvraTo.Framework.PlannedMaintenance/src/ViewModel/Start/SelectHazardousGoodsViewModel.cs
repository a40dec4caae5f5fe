using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// View Model for Select Hazardous goods
    /// </summary>
    public class SelectHazardousGoodsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback from the caller's navigation parameter; it stays null unless the parameter is a
        /// PMSNavigationParameter, and Select then does nothing.
        /// </summary>
        private Action<Object> _onSelectAction;

        #region Properties

        #region Data

        private SpecialisedObservableCollection<DangerousGoodsTypeViewModel> _dangerousGoodsList;

        /// <summary>
        /// All Dangerous Goods types that can be shown at the moment. They should all be visible right from the start
        /// </summary>
        public SpecialisedObservableCollection<DangerousGoodsTypeViewModel> DangerousGoodsList
        {
            get { return _dangerousGoodsList; }
            set { Set(() => DangerousGoodsList, ref _dangerousGoodsList, value); }
        }

        private string _searchText;

        /// <summary>
        /// Text for searching through all dangerous items
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        #endregion

        #region Command

        private RelayCommand _selectCommand;

        /// <summary>
        /// Command for selecting and navigating back
        /// </summary>
        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect)); }
        }

        private RelayCommand _searchCommand;

        /// <summary>
        /// Command for searching for a desired selection
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        #endregion

        #endregion

        #region Methods

        #region Constructor

        /// <summary>
        /// Instantiates a SelectHazardousGoodsViewModel
        /// </summary>
        public SelectHazardousGoodsViewModel()
            : base("Select Hazardous Goods", "Select Hazardous Goods", null)
        {
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads data when the viewmodel loads
        /// </summary>
        /// <param name="parameter"></param>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // A parameter of any other type is ignored, but the list is still loaded.
                if (parameter is PMSNavigationParameter)
                {
                    var navParam = (PMSNavigationParameter)parameter;
                    _onSelectAction = navParam.OnSelectAction;
                }
            }
            await GetDangerousGoodsTypeWithParentId();
        }

        /// <summary>
        /// Raises chaged in all commands for this viewmodel so that states are properly set
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private async Task GetDangerousGoodsTypeWithParentId()
        {
            List<DangerousGoodsType> response = null;
            AddIsBusy();
            try
            {
                // An empty id list is passed, so the request carries no id filter.
                response = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsTypeWithParentId(new List<string>(), GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A null or empty response keeps the previous list, so CanSelect stays false on first
            // load.
            if (response != null && response.Any())
            {
                // Only entries with a blank DglParentId become top-level rows. Each row gets the
                // entries whose DglParentId equals its DglId as children, so nesting is two levels
                // and deeper descendants are never shown.
                DangerousGoodsList = new SpecialisedObservableCollection<DangerousGoodsTypeViewModel>(            
                response.Where(x => string.IsNullOrWhiteSpace(x.DglParentId)).Select(x => new DangerousGoodsTypeViewModel(x, NavigationContext, RaiseCommandChanges, response.Where(e => e.DglParentId == x.DglId).ToList())));
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Drives the enabled state of SelectCommand; rows call RaiseCommandChanges when the
        /// selection changes so this is re-evaluated.
        /// </summary>
        private bool CanSelect()
        {
            return DangerousGoodsList != null && DangerousGoodsList.Any() && DangerousGoodsList.SelectedItem != null;
        }

        /// <summary>
        /// Selects the selected item from the details, then goes back to previous view
        /// </summary>
        private void Select()
        {
            // The callback is checked again here because CanSelect does not look at it.
            if (DangerousGoodsList != null && DangerousGoodsList.Any() && DangerousGoodsList.SelectedItem != null && _onSelectAction != null)
            {
                // The underlying entity is handed back, not the row view model, before the view
                // closes.
                _onSelectAction(DangerousGoodsList.SelectedItem.Entity);
                CloseAfterSave();
            }
        }

        private void Search()
        {
            // Matching is a case-insensitive substring test on Description. A parent stays visible
            // when it or any of its children match, and every child is tested, so a matching
            // parent can still hide non-matching children.
            if (!string.IsNullOrWhiteSpace(SearchText) && DangerousGoodsList != null && DangerousGoodsList.Any())
            {
                DangerousGoodsList.ForEach(x => 
                {                    
                    // Description is assumed non-null here; a null description would throw.
                    x.IsVisible = x.Description.ToLower().Contains(SearchText.ToLower()); // Make parent avalible if the searchingwords matches with desctiption
                    var childVisibleCount = 0;
                    if (x.HaveChild && x.ChildList != null && x.ChildList.Any())
                    {
                        x.ChildList.ForEach(ch =>
                        {
                            ch.IsVisible = ch.Description.ToLower().Contains(SearchText.ToLower()); // Make child avalilible if the searchingwords matches with desctiption
                            if (ch.IsVisible)
                                childVisibleCount++;
                        });
                    }
                    if (!x.IsVisible)
                        x.IsVisible = childVisibleCount > 0; // Make parent available if a child item is available even if the searching text is not matching with parent item
                });                
            }
            else if (DangerousGoodsList != null && DangerousGoodsList.Any())
            {
                DangerousGoodsList.ForEach(x =>
                {
                    x.IsVisible = true; // Make parent items available if the search text is empty or NULL
                    if (x.HaveChild && x.ChildList != null && x.ChildList.Any())
                    {
                        x.ChildList.ForEach(ch =>
                        {
                            ch.IsVisible = true; // Make Child items available if the search text is empty or NULL
                        });
                    }
                }); 
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the memory for this view model
        /// </summary>
        public override void Cleanup()
        {
            if (DangerousGoodsList != null)
            {
                // Child lists are cleared before the parent list so the rows keep no references
                // once the view model is released.
                if (_dangerousGoodsList.Any())
                {
                    _dangerousGoodsList.ForEach(x =>
                    {
                        if (x.ChildList != null)
                        {
                            x.ChildList.Clear();
                            x.ChildList = null;
                        }
                    });
                }
                _dangerousGoodsList.Clear();
                _dangerousGoodsList = null;
            }
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
