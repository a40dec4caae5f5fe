namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>
    /// Lets the user choose a component whose resources are cloned.
    /// </summary>
    public class HdmCloneResourceViewModel : BaseNavigationViewModel
    {
        #region Restricted Variables

        /// <summary>
        /// Stores component detail.
        /// </summary>
        private HDMComponentSearchResponse _componentDetail;

        /// <summary>
        /// Stores component detail list.
        /// </summary>
        private SpecialisedObservableCollection<HDMComponentSearchResponse> _componentDetailList;

        /// <summary>
        /// Stores selected component.
        /// </summary>
        private HDMComponentSearchResponse _selectedComponent;

        /// <summary>
        /// Stores clone command.
        /// </summary>
        private RelayCommand _cloneCommand;

        /// <summary>
        /// Identify the Parent id.
        /// </summary>
        private string _parentId;

        #endregion

        #region View Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HdmCloneResourceViewModel" /> class.
        /// </summary>
        public HdmCloneResourceViewModel()
            : base("Import Data", "Import Data dialog in Hotel Defect Manager", null)
        {
            if (IsInDesignMode)
            {
                // Sample data shown only in the designer; at run time the list is filled by
                // Refresh.
                this.ComponentDetail = new HDMComponentSearchResponse
                {
                    ComponentName = "Fridge",
                    Maker = "Kelvinator",
                    Model = "45-Super Cool",
                    Position = "Pantry"
                };

                this.ComponentDetailList = new SpecialisedObservableCollection<HDMComponentSearchResponse>(NavigationContext.DesignContext());
                this.ComponentDetailList.Add(new HDMComponentSearchResponse
                {
                    ComponentName = "Fridge No. 2",
                    Maker = "Whirpool",
                    Model = "Whir-Double-Pool",
                    Position = "Kitchen"
                });

                this.ComponentDetailList.SelectedItem = this.ComponentDetailList.FirstOrDefault();
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets and sets the Component detail.
        /// </summary>
        public HDMComponentSearchResponse ComponentDetail
        {
            get
            {
                return this._componentDetail;
            }

            set
            {
                this.Set(() => this.ComponentDetail, ref this._componentDetail, value);
            }
        }

        /// <summary>
        /// Gets and sets the Component detail List.
        /// </summary>
        public SpecialisedObservableCollection<HDMComponentSearchResponse> ComponentDetailList
        {
            get
            {
                return this._componentDetailList;
            }

            set
            {
                this.Set(() => this.ComponentDetailList, ref this._componentDetailList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected component.
        /// </summary>
        public HDMComponentSearchResponse SelectedComponent
        {
            get
            {
                return this._selectedComponent;
            }

            set
            {
                if (this.Set(() => this.SelectedComponent, ref this._selectedComponent, value))
                {
                    // Re-evaluates CloneCommand only when the selection actually changes, since
                    // Set returns false for an equal value.
                    this.RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets the clone command.
        /// </summary>
        public RelayCommand CloneCommand
        {
            // The command is created lazily on first read, so RaiseCommandChanges always has a
            // command to notify; CanCloneResources keeps it disabled until a component is
            // selected.
            get { return this._cloneCommand ?? (this._cloneCommand = new RelayCommand(this.CloneResources, this.CanCloneResources)); }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Refreshes the component list from the parameter.
        /// </summary>
        /// <param name="parameter">parameter</param>
        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.CloneCommand != null)
            {
                this.CloneCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored and leaves the previous list, detail and parent
            // id in place.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                List<HDMComponentSearchResponse> searchResponseList = null;
                if (parameters != null)
                {
                    // The indexer throws KeyNotFoundException if "ParentId", "ComponentListKey" or
                    // "ComponentDetailKey" is missing, so callers must supply all three keys even
                    // when a value is null.
                    this._parentId = Convert.ToString(parameters["ParentId"]);
                    // A value that is not a List of HDMComponentSearchResponse becomes null here
                    // and yields an empty list below rather than an error.
                    searchResponseList = parameters["ComponentListKey"] as List<HDMComponentSearchResponse>;
                    this.ComponentDetail = parameters["ComponentDetailKey"] as HDMComponentSearchResponse;
                }
                // An empty or null list still produces a fresh, empty collection, so the view
                // never binds to a stale list from an earlier refresh.
                if (searchResponseList != null && searchResponseList.Any())
                {
                    ComponentDetailList = new SpecialisedObservableCollection<HDMComponentSearchResponse>(this.NavigationContext, searchResponseList);
                }
                else
                {
                    ComponentDetailList = new SpecialisedObservableCollection<HDMComponentSearchResponse>(this.NavigationContext);
                }
            }
        }

        /// <summary>
        /// Sends the selected component for cloning and closes the dialog.
        /// </summary>
        private void CloneResources()
        {
            // The selected component id is sent as the message body and the parent id as the
            // token, so only recipients registered under this parent id receive it; any other
            // listener ignores the clone request.
            Messenger.Default.Send<string>(this.SelectedComponent.ComponentId, this._parentId);
            this.CloseAfterSave();
        }

        /// <summary>
        /// Determines whether this instance [can Clone resources] the specified instance.
        /// </summary>
        /// <returns>True to Clone Anywhere</returns>
        private bool CanCloneResources()
        {
            return this.SelectedComponent != null;
        }
        #endregion

        #region ICleanup Members

        /// <summary>
        /// Clean up all the resources.
        /// </summary>
        public override void Cleanup()
        {
            this._cloneCommand = null;
            this._selectedComponent = null;
            this._componentDetail = null;
            // The list is cleaned up before the reference is dropped so its own handlers are
            // released.
            if (this._componentDetailList != null)
            {
                this._componentDetailList.Cleanup();
                this._componentDetailList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
