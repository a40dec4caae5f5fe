/*
 * Lists the vessel part designs on the side of the engine category maintainer and filters them by
 * a search text. The base list calls GetItems, which fetches every design, wraps each in a view
 * model and, when search text is set, keeps only case-insensitive prefix matches sorted by
 * description. It returns the whole result as a single page, and after each refresh the first item
 * is selected. Two toolbar menus, for mapping engine models and adding models, hold their item
 * only when the module security key grants permission, and both commands are disabled while the
 * navigation context is dirty. When the map dialog closes, its callback selects the design
 * matching the returned maker id and stores the returned model id on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer
{
    public class EngineCategoryMaintainerStartItemsViewModel : SideListViewModel<VesselPartDesignDetailViewModel>
    {
        /// <summary>
        /// Created in the constructor; its ValueChanged event is wired in Initialise, so changes to
        /// the search text before Initialise do not refresh the list.
        /// </summary>
        private EngineCategorySideFilterViewModel _engineCategoryFilter;
        private MenuItem _mapMenuActions;
        private MenuItem _addMenuActions;
        private RelayCommand _mapEngineModelCommand;
        private RelayCommand _addModelCommand;
        public EngineCategorySideFilterViewModel EngineCategoryFilter
        {
            get { return _engineCategoryFilter; }
            set { this.Set(() =>EngineCategoryFilter, ref _engineCategoryFilter, value); }
        }

        /// <summary>
        /// Built on first read; CreateMapMenu checks permission only then, so a permission change
        /// is not picked up until Cleanup drops the menu.
        /// </summary>
        public MenuItem MapMenuActions
        {
            get { return _mapMenuActions ?? (_mapMenuActions = CreateMapMenu()); }
        }
        public MenuItem AddMenuActions
        {
            get { return _addMenuActions ?? (_addMenuActions = CreateAddMenu()); }
        }

        public RelayCommand MapEngineModelCommand
        {
            get { return _mapEngineModelCommand ?? (_mapEngineModelCommand = new RelayCommand(MapEngineModel, CanMapEngineModel)); }
        }
        public RelayCommand AddModelCommand
        {
            get { return _addModelCommand ?? (_addModelCommand = new RelayCommand(AddModel, CanAddModel)); }
        }

        public EngineCategoryMaintainerStartItemsViewModel(INavigationContext context)
            : base(context, "Engine Category Maintainer")
        {
            EngineCategoryFilter = new EngineCategorySideFilterViewModel(context);
            // Subscribed here and removed in Cleanup, so command states track unsaved edits in the
            // shared navigation context.
            context.IsDirtyChanged += NavigationContextOnIsDirtyChanged;
        }
        public EngineCategoryMaintainerStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// A cancelled fetch leaves response null and produces an empty list instead of an
        /// exception.
        /// </summary>
        private async Task<List<VesselPartDesignDetailViewModel>> GetFilteredDataAsync(CancellationToken token)
        {

            List<VesselPartDesignDetail> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetVesselPartDesignDetails(token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing because _currentCancellationToken has been cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }

            var dataList = new List<VesselPartDesignDetailViewModel>();
            if (response != null && response.Any())
            {
                dataList = response.Select(x => new VesselPartDesignDetailViewModel(x, NavigationContext)).ToList();
            }
            // The filter applies only to non-blank text; for example, "ab" keeps "Abc" and "ABX"
            // but drops "Cab", and without text the service order is kept unsorted.
            if (!string.IsNullOrWhiteSpace(EngineCategoryFilter.EngineCategorySearchText))
            {
                return dataList.Where(vesselPart => vesselPart.VesselPartDesignTypeDescription.ToLower().StartsWith(EngineCategoryFilter.EngineCategorySearchText.ToLower())).OrderBy(vesselPart => vesselPart.VesselPartDesignTypeDescription).ToList();
            }
            return dataList;
        }

        private MenuItem CreateMapMenu()
        {
            // The root item is returned even when permission is denied, so the menu binding always
            // has an object, just with no child items.
            var root = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "0E8785E6-CEE8-47B3-B597-E236AAC6ACD4").Permission)
            {
                var refresh = new MenuItem("Engine Model", "Engine Model", "MapGeometry", MapEngineModelCommand) { DisplaySize = DisplaySize.NoLabel };
                root.Items.Add(refresh);
            }

            return root;
        }

        private MenuItem CreateAddMenu()
        {
            var root = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "81BE9E7F-9E72-4349-A5C2-D254773C4887").Permission)
            {
                var refresh = new MenuItem("Model", "Model", "PlusGeometry", AddModelCommand) { DisplaySize = DisplaySize.NoLabel };
                root.Items.Add(refresh);
            }
            return root;
        }

        /// <summary>
        /// Runs after each list refresh and selects the first item, or null when the list is empty.
        /// </summary>
        private void OnRefreshCompleted()
        {
            SelectedItem = this.FirstOrDefault();
        }

        private void OnEngineCategoryFilterValueChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }

        /// <summary>
        /// Mapping is blocked while the shared navigation context has unsaved changes, so leaving
        /// for the dialog cannot drop pending edits.
        /// </summary>
        private bool CanMapEngineModel()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void MapEngineModel()
        {
            // With nothing selected, both values are null and the dialog opens without a
            // preselected design.
            var selectedMakerId = SelectedItem != null ? SelectedItem.VesselPartDesignTypeId : null;
            var selectedMakerDesc = SelectedItem != null ? SelectedItem.VesselPartDesignTypeDescription : null;

            // RefreshSideList is passed as the callback that the dialog result is handed to.
            this.VMService.ModuleNavigationService.CrewMaintenance.NavigateToMapEngineModelDialogView(NavigationContext, selectedMakerId, selectedMakerDesc, RefreshSideList);
        }
        private bool CanAddModel()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void AddModel()
        {
            // Navigates into the marine maintenance module with the same navigation context, under
            // the same dirty-state guard as mapping.
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToModelMaintainerView(NavigationContext, true);
        }


        protected virtual void NavigationContextOnIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Reads through the getters, which create the commands if needed, so both are always
        /// notified.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (MapEngineModelCommand != null)
            {
                MapEngineModelCommand.RaiseCanExecuteChanged();
            }
            if (AddModelCommand != null)
            {
                AddModelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Starts the async refresh and keeps no reference to the task, so the callback returns at
        /// once.
        /// </summary>
        private void RefreshSideList(object item)
        {
            var task = RefreshSideListAsync(item);
        }

        /// <summary>
        /// Only a CrewMstmainEnginesResponse is handled; any other item or null falls through every
        /// branch and changes nothing.
        /// </summary>
        private async Task RefreshSideListAsync(object item)
        {
            var response = item as CrewMstmainEnginesResponse;
            VesselPartDesignDetailViewModel selectedItem = null;

            // When the returned maker is already selected, reassigning SelectedItem would not
            // change the selection, so the model id is set on the item and a selection message
            // tagged with this navigation context id is sent instead.
            if (response != null && this.Items != null && this.Items.Any(x => x.VesselPartDesignTypeId == response.MakerId) && SelectedItem != null && SelectedItem.VesselPartDesignTypeId == response.MakerId)
            {
                selectedItem = this.Items.FirstOrDefault(x => x.VesselPartDesignTypeId == response.MakerId);
                if (selectedItem != null)
                {
                    selectedItem.ModelId = response.ModelId;
                }
                Messenger.Default.Send(new SelectionMessage<VesselPartDesignDetailViewModel>(selectedItem, this.NavigationContext.ID));
                return;
            }

            // A maker present but not selected is selected directly without reloading.
            if (response != null && this.Items != null && this.Items.Any(x => x.VesselPartDesignTypeId == response.MakerId))
            {
                selectedItem = this.Items.FirstOrDefault(x => x.VesselPartDesignTypeId == response.MakerId);
            }
            else if (response != null)
            {
                // A maker not yet in the list triggers a full reload first; if it is still missing
                // afterwards, selectedItem stays null and the selection is left as the reload set
                // it.
                await base.RefreshAsync();
                selectedItem = this.Items.FirstOrDefault(x => x.VesselPartDesignTypeId == response.MakerId);
            }


            if (response != null && selectedItem != null)
            {
                // The model id is set before SelectedItem, so it is already on the item when the
                // selection change is raised.
                selectedItem.ModelId = response.ModelId;
                this.SelectedItem = selectedItem;
            }
        }
        public override void Initialise()
        {
            EngineCategoryFilter.ValueChanged += OnEngineCategoryFilterValueChanged;
            OnRefreshComplete += OnRefreshCompleted;
        }

        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }

        /// <summary>
        /// Request paging is ignored: the whole filtered list is returned as one result whose count
        /// is the list length.
        /// </summary>
        protected override async Task<ScrollResult<List<VesselPartDesignDetailViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var dataList = await GetFilteredDataAsync(token);

            if (dataList != null)
            {
                return new ScrollResult<List<VesselPartDesignDetailViewModel>>(dataList, 1, dataList.Count, 1, 1);
            }
            return ScrollResult<List<VesselPartDesignDetailViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Releases commands and menus and removes the dirty-state subscription made in the
        /// constructor.
        /// </summary>
        public override void Cleanup()
        {
            _mapEngineModelCommand = null;
            _addModelCommand = null;
            if (_mapMenuActions != null)
            {
                _mapMenuActions.Cleanup();
                _mapMenuActions = null;
            }
            if (_addMenuActions != null)
            {
                _addMenuActions.Cleanup();
                _addMenuActions = null;
            }
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContextOnIsDirtyChanged;
            }
        }
    }
}
