/*
 * Shows a list of components handed over by the caller and lets the user pick one to clone from.
 * Refresh unpacks a dictionary parameter into the parent id, the current component detail and the
 * list. Changing the selection re-evaluates the clone command. Running the command broadcasts the
 * selected component's id on the default messenger, with the parent id as the token, and then
 * closes the view.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Service;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public class ImportDataViewModel : BaseNavigationViewModel
    {
        #region Fields    
        /// <summary>
        /// Taken from the navigation parameter in Refresh and used as the messenger token in
        /// CloneResources, so only recipients registered under this parent id get the cloned
        /// component id.
        /// </summary>
        private string _parentId;
        private SearchJobMapComponentResponse _componentDetail;
        private SpecialisedObservableCollection<SearchJobMapComponentResponse> _componentDetailList;
        private SearchJobMapComponentResponse _selectedComponent;
        private RelayCommand _cloneCommand;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Get/Set the component detail
        /// </summary>
        public SearchJobMapComponentResponse ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        /// <summary>
        /// Get/Set the component detail List
        /// </summary>
        public SpecialisedObservableCollection<SearchJobMapComponentResponse> ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }

        /// <summary>
        /// Get/Set the selected component
        /// </summary>
        public SearchJobMapComponentResponse SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same item
                // again does not re-query the clone command.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Built lazily with CanCloneResources as its guard. Cleanup nulls the field, so the next
        /// access builds a new command.
        /// </summary>
        public RelayCommand CloneCommand => _cloneCommand ?? (_cloneCommand = new RelayCommand(CloneResources, CanCloneResources));
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ImportDataViewModel() : base("Import Data", "Import Data")
        {
            // Gives the designer one sample row, since Refresh never runs at design time.
            if (IsInDesignMode)
            {
                var navigationContext = Framework.Common.Services.Default.NavigationContext.DesignContext();
                ComponentDetailList = new SpecialisedObservableCollection<SearchJobMapComponentResponse>(navigationContext,
                new List<SearchJobMapComponentResponse>() { new SearchJobMapComponentResponse() { IsCritical = 1, ComponentName = "Component1", ComponentType = "type1", Maker = "Maker1", Position = "Piston 1" } });
            }
        }
        #endregion  Constructors
        protected override void Refresh(object parameter)
        {
            List<SearchJobMapComponentResponse> componentList = null;

            // The three keys are read with the indexer, so a dictionary without any one of them
            // throws. A parameter of any other type keeps the previous parent id and detail and
            // ends with an empty list.
            if (parameter is Dictionary<string, object> importData)
            {
                _parentId = Convert.ToString(importData["ParentId"]);
                componentList = importData["ComponentListKey"] as List<SearchJobMapComponentResponse>;
                ComponentDetail = importData["ComponentDetailKey"] as SearchJobMapComponentResponse;
            }

            // A null list and an empty list both become an empty collection, so the view is never
            // bound to null after a refresh.
            if (componentList != null && componentList.Any())
            {
                ComponentDetailList = new SpecialisedObservableCollection<SearchJobMapComponentResponse>(NavigationContext, componentList);
            }
            else
            {
                ComponentDetailList = new SpecialisedObservableCollection<SearchJobMapComponentResponse>(NavigationContext);
            }
        }

        public override void RaiseCommandChanges()
        {
            if (CloneCommand != null)
            {
                CloneCommand.RaiseCanExecuteChanged();
            }
        }

        private void CloneResources()
        {
            // Runs only when CanCloneResources allows, so SelectedComponent is set. The message is
            // sent before the view closes.
            Messenger.Default.Send(SelectedComponent.ComponentId, _parentId);
            CloseAfterSave();
        }

        private bool CanCloneResources()
        {
            return SelectedComponent != null;
        }

        public override void Cleanup()
        {
            _cloneCommand = null;
            base.Cleanup();
        }
    }
}
