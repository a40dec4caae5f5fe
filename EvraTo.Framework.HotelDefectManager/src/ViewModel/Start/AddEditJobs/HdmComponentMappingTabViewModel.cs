namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    using System;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using System.Windows;
    using System.Linq;

    public class HdmComponentMappingTabViewModel : TabItemViewModel
    {
        #region Actions

        public Action ExternalChanges;

        public Action OnIsTabSelectedChanged;

        #endregion

        #region Restricted Fields

        /// <summary>
        /// Stores Shared Object
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectJobDetailViewModel _sharedObject;

        /// <summary>
        /// Holds component view model
        /// </summary>
        private ComponentMappingListViewModel _componentList;

        /// <summary>
        /// Holds Calendar based list.
        /// </summary>
        private List<Lookup> _calendarBasedList;

        /// <summary>
        /// Holds Counter based list.
        /// </summary>
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// holds non cbm view.
        /// </summary>
        private HdmNonCbmViewModel _nonCbmView;

        /// <summary>
        /// Holds JobInterval type list.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> _jobIntervalTypeList;
        /// <summary>
        /// Holds Department list.
        /// </summary>
        private List<Lookup> _departmentList;

        /// <summary>
        /// Holds value wether the page is in view mode or not.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Stores Selected Vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets _isInViewMode.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return this._isInViewMode;
            }

            set
            {
                this.Set(() => this.IsInViewMode, ref this._isInViewMode, value);
            }
        }

        /// <summary>
        /// Gets or sets Shared Object
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectJobDetailViewModel SharedObject
        {
            get { return this._sharedObject; }
            set { this.Set(() => this.SharedObject, ref this._sharedObject, value); }
        }

        /// <summary>
        /// Gets or sets interval component list view model.
        /// </summary>
        public ComponentMappingListViewModel ComponentList
        {
            get
            {
                return this._componentList;
            }

            set
            {
                this.Set(() => this.ComponentList, ref this._componentList, value);
            }
        }

        /// <summary>
        /// Gets or sets calendar based list.
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get
            {
                return this._calendarBasedList;
            }

            set
            {
                this.Set(() => this.CalendarBasedList, ref this._calendarBasedList, value);
            }
        }

        /// <summary>
        /// Gets or sets counter based list.
        /// </summary>
        public List<Lookup> CounterBasedList
        {
            get
            {
                return this._counterBasedList;
            }

            set
            {
                this.Set(() => this.CounterBasedList, ref this._counterBasedList, value);
            }
        }

        /// <summary>
        /// Gets or sets non cbm view.
        /// </summary>
        public HdmNonCbmViewModel NonCbmView
        {
            get { return this._nonCbmView; }
            set { this.Set(() => this.NonCbmView, ref this._nonCbmView, value); }
        }

        /// <summary>
        /// Gets or sets Jobinterval type list.
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return this._jobIntervalTypeList;
            }

            set
            {
                this.Set(() => this.JobIntervalTypeList, ref this._jobIntervalTypeList, value);
            }
        }

        /// <summary>
        /// Gets or sets department list
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return this._departmentList;
            }

            set
            {
                this.Set(() => this.DepartmentList, ref this._departmentList, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HdmComponentMappingTabViewModel" /> class.
        /// </summary>
        /// <param name="context">The context in which this tab is being used to raise events</param>
        /// <param name="sharedObject">The Shared Object if provided to share amongst the tabs</param>
        /// <param name="selectedVessel">selected vessel</param>
        /// <param name="isInViewMode">if true the page is in view mode</param>
        public HdmComponentMappingTabViewModel(
            INavigationContext context,
            HotelDefectJobDetailViewModel sharedObject,
            UserMenuItem selectedVessel,
            bool isInViewMode)
            : base(context, "COMPONENT MAPPING")
        {
            // Registered with a token so only the clear-tab message for this screen resets the
            // selection; the same token is unregistered in Cleanup to avoid a leak through the
            // static messenger.
            Messenger.Default.Register<bool>(this, "HdmClearComponentTabViewToken", this.ClearComponentView);
            this.IsInViewMode = isInViewMode;
            this._selectedVessel = selectedVessel;
            this._sharedObject = sharedObject;
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HdmComponentMappingTabViewModel" /> class for design time
        /// </summary>
        public HdmComponentMappingTabViewModel()
            : base(NavigationContext.DesignContext(), "COMPONENT MAPPING", false)
        {
            if (this.IsInDesignMode)
            {
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Called when the tab is selected.
        /// </summary>
        protected override void OnSelected()
        {
            if (this.IsSelected)
            {
                this.RaiseOnIsTabSelectedChanged();
            }

            base.OnSelected();
        }

        /// <summary>
        /// Validation logic goes here
        /// </summary>
        /// <returns>False if validation fails</returns>
        public override bool Validate()
        {
            // Requires ComponentList to exist, so InitialiseComponentList must run before
            // validation; the tab flag reflects only the component list.
            this.IsTabValid = this.ComponentList.Validate();
            return base.Validate() && this.IsTabValid;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Clear Component ViewModel
        /// </summary>
        /// <param name="shouldClear">should clear</param>
        private void ClearComponentView(bool shouldClear)
        {
            if (shouldClear)
            {
                this.ComponentList.SelectedComponent = null;
                this.NonCbmView = null;
            }
        }

        /// <summary>
        /// Called once the view model is initialised.
        /// </summary>
        private void OnInitialised()
        {

        }

        /// <summary>
        /// Adds component to the list.
        /// </summary>
        public void InitialiseComponentList()
        {                     
            // The lookup lists must be assigned to this tab before this call, because they are
            // copied into the new list view model once and later changes here are not passed on.
            this.ComponentList = new ComponentMappingListViewModel(this.NavigationContext, this._sharedObject, this._selectedVessel, this._isInViewMode)
            {
                CalendarBasedList = this.CalendarBasedList,
                CounterBasedList = this.CounterBasedList,
                JobIntervalTypeList = this.JobIntervalTypeList,
                DepartmentList = this.DepartmentList,
                ExternalChanges = this.MakeTabDirty,
                OnComponentChanged = this.OnSelectedComponentChanged
            };

            // Components are added before the non-CBM view is created, since that view is only
            // built once a component is selected.
            this.ComponentList.AddComponentsToList();
            this.InitialiseNonCbmView();         
        }

        /// <summary>
        /// Initialises Non cbm view.
        /// </summary>
        private void InitialiseNonCbmView()
        {
            // The non-CBM view is created once and reused; ClearComponentView resets it to null so
            // the next selection builds a new one.
            if (this.ComponentList.SelectedComponent != null && this.NonCbmView == null)
            {
                this.NonCbmView = new HdmNonCbmViewModel(this.NavigationContext);                
            }
        }

        /// <summary>
        /// Raises dirty change event.
        /// </summary>
        private void MakeTabDirty()
        {
            // Marks this tab dirty first and then lets the owning screen react to the change.
            this.AddIsDirty();
            this.RaiseExternalChanges();
        }

        /// <summary>
        /// Selection Changed event for selected component.
        /// </summary>
        private void OnSelectedComponentChanged()
        {
            this.InitialiseNonCbmView();

            // Keeps the non-CBM view pointing at the same component as the mapping list after
            // every selection change.
            if (this.NonCbmView != null && this.ComponentList != null)
            {
                this.NonCbmView.SelectedComponent = this.ComponentList.SelectedComponent;
            }
        }

        /// <summary>
        /// Raises external changes action.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }

        /// <summary>
        /// Raises the tab selection changed action.
        /// </summary>
        private void RaiseOnIsTabSelectedChanged()
        {
            if (this.OnIsTabSelectedChanged != null)
            {
                this.OnIsTabSelectedChanged();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the save details.
        /// </summary>
        public void SetSave()
        {
            if (this.ComponentList != null)
            {
                this.ComponentList.SetSave();
            }

            //// Saves the Inteval component wrapperlist to the HotelDefectJobDetail.WorkOrderDetailList.

            if (this.SharedObject != null && this.SharedObject.Entity != null)
            {
                if (this.SharedObject.Entity.WorkOrderDetail == null)
                {
                    this.SharedObject.Entity.WorkOrderDetail = new List<Contracts.Custom.HotelDefectManager.HDMWorkOrder>();
                }

                // Only dirty rows with no WorkOrderId are appended; dirty rows that already have
                // an id are assumed to be present in WorkOrderDetail and are not added twice.
                if (this.ComponentList != null && this.ComponentList.Any(x => x.IsDirty))
                {
                    var completedHdmWorkOrderList = this.ComponentList.Where(x => x.IsDirty);

                    foreach (var item in completedHdmWorkOrderList)
                    {
                        if (string.IsNullOrWhiteSpace(item.WorkOrderId))
                        {
                            this.SharedObject.Entity.WorkOrderDetail.Add(item.Entity);
                        }
                    }
                }
            }

            //// removes not selected workorders from the collection.

            List<string> scheduleTaskIds = this.ComponentList.Where(x => x.IsDirty || x.IsDeleted || string.IsNullOrWhiteSpace(x.WorkOrderId)).Select(x => x.WorkOrderId).ToList<string>();
            // This block reads SharedObject.Entity without the null check used above, so SetSave
            // requires both SharedObject and its Entity to be set and ComponentList to be
            // non-null.
            if (this.SharedObject.Entity.WorkOrderDetail != null && this.SharedObject.Entity.WorkOrderDetail.Any())
            {
                if (scheduleTaskIds != null)
                {
                    if (scheduleTaskIds.Any())
                    {
                        // Keeps entries whose id is in that set, plus deleted or unsaved entries,
                        // and drops existing work orders for components that were left unchanged.
                        this.SharedObject.Entity.WorkOrderDetail = this.SharedObject.Entity.WorkOrderDetail.Where(x => scheduleTaskIds.Contains(x.WorkOrderId) || x.IsDeleted || string.IsNullOrWhiteSpace(x.WorkOrderId)).ToList();
                    }
                    else
                    {
                        // With nothing changed, only deleted entries survive so their deletion
                        // still reaches the save; if there are none the list becomes null.
                        if (this.SharedObject.Entity.WorkOrderDetail.Any(x => x.IsDeleted))
                        {
                            this.SharedObject.Entity.WorkOrderDetail = this.SharedObject.Entity.WorkOrderDetail.Where(x => x.IsDeleted).ToList();
                        }
                        else
                        {
                            this.SharedObject.Entity.WorkOrderDetail = null;
                        }
                    }
                }
            }
            else
            {
                // An empty or missing list is normalised to null, so the saved entity never
                // carries an empty work order list.
                this.SharedObject.Entity.WorkOrderDetail = null;
            }
        }

        /// <summary>
        /// Updates view mode.
        /// </summary>
        public void UpdateViewMode()
        {
            if (ComponentList != null)
            {
                this.ComponentList.IsInViewMode = this._isInViewMode;
                this.ComponentList.UpdateViewMode();
            }
        }
        #endregion

        #region Public Override Methods

        /// <summary>
        /// Cleans up the resources.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "HdmClearComponentTabViewToken", this.ClearComponentView);
            if (this._sharedObject != null)
            {
                // This tab cleans up the shared job object, so other tabs sharing it must not use
                // it after this tab is cleaned up.
                this._sharedObject.Cleanup();
                this._sharedObject = null;
            }

            if (this._componentList != null)
            {
                this._componentList.Cleanup();
                this._componentList = null;
            }

            if (this._counterBasedList != null)
            {
                this._counterBasedList.Clear();
                this._counterBasedList = null;
            }

            if (this._calendarBasedList != null)
            {
                this._calendarBasedList.Clear();
                this._calendarBasedList = null;
            }

            if (this._nonCbmView != null)
            {
                this._nonCbmView.Cleanup();
                this._nonCbmView = null;
            }

            if (this._jobIntervalTypeList != null)
            {
                this._jobIntervalTypeList.Cleanup();
                this._jobIntervalTypeList = null;
            }

            this.ExternalChanges = null;
            this._selectedVessel = null;
            this.OnIsTabSelectedChanged = null;
            base.Cleanup();
        }

        #endregion Public Override Methods
    }
}
