/*
 * Backs the full model lookup view opened from ModelLookupControlViewModel. Refresh reads the
 * CommonViewNavigationParameter, keeps its callback and system area id, and builds the
 * ModelLookupPreviewViewModel list that does the searching. Search copies the typed ModelName into
 * that list and refreshes it. Select hands the list's selected item to the stored callback and
 * closes the view. Both commands are re-evaluated through RaiseCommandChanges whenever ModelName
 * changes or a search or select runs: Search needs non-blank text and Select needs a selected row.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ModelLookupViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// This is set from the navigation parameter in Refresh and is invoked only by
        /// RaiseSelectedItemChanged when Select runs.
        /// </summary>
        public Action<BaseScrollItem<Lookup>> SelectedItemChanged;
        private string _componentCategoryId;
        private bool _isInitialLoad;
        private ModelLookupPreviewViewModel _modelList;
        private string _modelName;
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set => Set(() => IsInitialLoad, ref _isInitialLoad, value);
        }

        public ModelLookupPreviewViewModel ModelList
        {
            get => _modelList;
            set => Set(() => ModelList, ref _modelList, value);
        }

        public string ModelName
        {
            get => _modelName;
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // text does not re-evaluate the commands.
                if (Set(() => ModelName, ref _modelName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch));

        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Select, CanSelect));

        public ModelLookupViewModel() : base("Model Lookup", "Model Lookup", null)
        {
            // In design mode only, the view is filled with sample search text and a list that is
            // loaded at once.
            if (IsInDesignMode)
            {
                ModelName = "a";
                ModelList = new ModelLookupPreviewViewModel(Services.Default.NavigationContext.DesignContext(), ModelName, "125");
                ModelList.Refresh();
            }
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // A new list is built on every Refresh, and the system area id from the control
            // becomes its category id. Any list from an earlier open of this view is replaced.
            ModelList = new ModelLookupPreviewViewModel(NavigationContext, ModelName, _componentCategoryId);
            ModelList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }


        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the callback and the category id as they were.
            if (parameter is CommonViewNavigationParameter)
            {
                var navParameter = parameter as CommonViewNavigationParameter;
                if (navParameter != null)
                {
                    SelectedItemChanged = navParameter.OnSelectedItemChanged;
                    _componentCategoryId = navParameter.SystemAreaId;
                }
            }
        }

        private bool CanSearch() { return !string.IsNullOrWhiteSpace(ModelName); }

        private bool CanSelect() { return ModelList != null && ModelList.SelectedItem != null; }

        private void Search()
        {
            AddIsBusy();
            // This is the only place in this class that changes IsInitialLoad, and it only ever
            // moves it from true to false.
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // ModelList is built in Refresh when the lookup is opened.
            ModelList.ModelName = ModelName;
            ModelList.Refresh();
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        private void Select()
        {
            // The callback runs only when a row is selected, but the view closes either way.
            if (CanSelect())
            {
                RaiseSelectedItemChanged();
            }

            RaiseCommandChanges();
            Close();
        }

        private void RaiseSelectedItemChanged()
        {
            // This reads the backing field. With no callback, for example when the view was opened
            // without a CommonViewNavigationParameter, Select just closes the view.
            if (SelectedItemChanged != null && _modelList != null)
            {
                SelectedItemChanged(_modelList.SelectedItem);
            }
        }
    }
}
