/*
 * Lets the user pick one component from a list supplied by the opening screen, and returns that
 * component's id to the opener. Refresh reads the opener's ParentId, the candidate list and a
 * current ComponentDetail from a dictionary parameter. It then wraps the list in a
 * SpecialisedObservableCollection tied to the navigation context. Changing SelectedComponent
 * re-evaluates CloneCommand, which is enabled only while a component is selected. Running that
 * command sends the ComponentId through the default Messenger under the ParentId token and closes
 * the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class CloneResourceViewModel : BaseNavigationViewModel
    {
        #region Variables        
        private string _parentId;
        private SearchJobMapComponentResponse _componentDetail;
        private SpecialisedObservableCollection<SearchJobMapComponentResponse> _componentDetailList;
        private SearchJobMapComponentResponse _selectedComponent;
        private RelayCommand _cloneCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Property to get/set Component Detail
        /// </summary>
        public SearchJobMapComponentResponse ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        /// <summary>
        /// Property to get/set Component List
        /// </summary>
        public SpecialisedObservableCollection<SearchJobMapComponentResponse> ComponentDetailList
        {
            get { return _componentDetailList; }
            set
            {
                Set(() => ComponentDetailList, ref _componentDetailList,
                   value);
            }
        }

        /// <summary>
        /// Property to get/set Selected Component
        /// </summary>
        public SearchJobMapComponentResponse SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // Set reports whether the value actually changed, so selecting the same component
                // again does not re-query the command.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Command to Clone Resources of the Selected Component
        /// </summary>
        public RelayCommand CloneCommand
        {
            get { return _cloneCommand ?? (_cloneCommand = new RelayCommand(CloneResources, CanCloneResources)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to initialize View
        /// </summary>
        public CloneResourceViewModel() : base("Import Data", "Import Data", null)
        {
            // Only the designer gets this one-row sample list; at run time the list is assigned by
            // Refresh.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ComponentDetailList = new SpecialisedObservableCollection<SearchJobMapComponentResponse>(context, new List<SearchJobMapComponentResponse>() { new SearchJobMapComponentResponse() { IsCritical = 1, ComponentName = "Component1", ComponentType = "type1", Maker = "Maker1", Position = "Piston 1" } });
            }
        }
        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            List<SearchJobMapComponentResponse> componentList = null;
            if (parameter is Dictionary<string, object> param)
            {
                // Convert.ToString turns a null ParentId into an empty string instead of failing,
                // but all three keys must exist or the dictionary indexer throws
                // KeyNotFoundException.
                _parentId = Convert.ToString(param["ParentId"]);
                // The as casts leave a wrong-typed entry as null instead of throwing, and a null
                // or empty list falls through to the empty collection below.
                componentList = param["ComponentListKey"] as List<SearchJobMapComponentResponse>;
                ComponentDetail = param["ComponentDetailKey"] as SearchJobMapComponentResponse;
            }

            // Both branches assign a non-null collection, so after any Refresh the view has a list
            // to bind to.
            if (componentList != null && componentList.Any())
            {
                ComponentDetailList =
                    new SpecialisedObservableCollection<SearchJobMapComponentResponse>(NavigationContext,
                    componentList);
            }
            else
            {
                ComponentDetailList = new SpecialisedObservableCollection<SearchJobMapComponentResponse>(NavigationContext);
            }
        }


        /// <summary>
        /// Method to Raise Command Changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (CloneCommand != null)
            {
                CloneCommand.RaiseCanExecuteChanged();
            }
        }

        private void CloneResources()
        {
            // Only the id is sent, so recipients must be registered for the id's type with
            // _parentId as token; SelectedComponent is non-null here because CanCloneResources
            // gates the command.
            Messenger.Default.Send(SelectedComponent.ComponentId, _parentId);

            CloseAfterSave();
        }

        private bool CanCloneResources()
        {
            return SelectedComponent != null;
        }
        /// <summary>
        /// Override to clean-up memory
        /// </summary>
        public override void Cleanup()
        {
            // Drops the cached command; a later CloneCommand read builds a new one.
            _cloneCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
