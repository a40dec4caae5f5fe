/*
 * Drives a tab listing the spare parts mapped to the component of a hotel defect work order. Each
 * Refresh reads the component id from the shared work order's PtrId. It builds the spares
 * collection on first use, clears and retargets it when the id differs from the previous refresh,
 * and reloads it only when empty. Collection changes and reorders are forwarded through
 * ValuesChanged. Validate checks every spare not flagged deleted, and Cleanup tears down both the
 * shared work order and the collection.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Email;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    public class AddEditHotelDefectMappedSparesTabViewModel : TabItemViewModel<HotelDefectWorkOrderViewModel>
    {
        #region Properties

        /// <summary>
        /// Invoked only when the tab becomes selected; may be null when nobody subscribed.
        /// </summary>
        public Action OnIsTabSelectedChanged;
        /// <summary>
        /// Raised for any CollectionChanged or reorder of MappedSparesList; Cleanup sets it back to
        /// null.
        /// </summary>
        public Action ValuesChanged;
        private string _vesselName;
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Component id seen by the last GetSpareParts call; comparing against it decides whether
        /// the existing list must be cleared and pointed at a new component.
        /// </summary>
        private string _previousComponentId;

        private HotelDefectWorkOrderViewModel _sharedObject;
        public HotelDefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private HotelDefectMappedSparesEditableCollection _mappedSparesList;
        public HotelDefectMappedSparesEditableCollection MappedSparesList
        {
            get { return _mappedSparesList; }
            set { Set(() => MappedSparesList, ref _mappedSparesList, value); }
        }

        private bool _isIncludeChildComponent;
        public bool IsIncludeChildComponent
        {
            get { return _isIncludeChildComponent; }
            set { Set(() => IsIncludeChildComponent, ref _isIncludeChildComponent, value); }
        }

        private bool _isCritical;
        public bool IsCritical
        {
            get { return _isCritical; }
            set { Set(() => IsCritical, ref _isCritical, value); }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        #endregion

        #region Constructor
        public AddEditHotelDefectMappedSparesTabViewModel(INavigationContext navigationContext, HotelDefectWorkOrderViewModel sharedObject,
            string vesselId, string componentId, bool isViewMode, string vesselName)
            : base(navigationContext, "REQUIRED SPARES", true, false)
        {
            SharedObject = sharedObject;
            _vesselId = sharedObject.VesId;
            _componentId = componentId;
            IsViewMode = isViewMode;
            _vesselName = vesselName;
        }

        public AddEditHotelDefectMappedSparesTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "MAPPED SPARES", false)
        {
            // The design-time constructor only supplies an empty list for the designer to bind to.
            if (IsInDesignMode)
            {
                MappedSparesList = new HotelDefectMappedSparesEditableCollection();
            }
        }
        #endregion

        #region Methods

        public override void Refresh(HotelDefectWorkOrderViewModel parameter)
        {
            GetSpareParts();
        }

        /// <summary>
        /// Validate the tab data
        /// </summary>
        public override bool Validate()
        {
            // The flag starts true and each non-deleted spare can only pull it down. Because
            // x.Validate() is evaluated before && IsTabValid, every row is validated even after
            // one fails. Example: rows valid, invalid, valid give true, false, false.
            IsTabValid = true;
            // An empty list, or one holding only deleted spares, leaves the tab valid and the
            // outcome to base.Validate.
            if (MappedSparesList != null && MappedSparesList.Any(spare => !spare.IsDeleted))
            {
                MappedSparesList.Where(spare => !spare.IsDeleted).ToList().ForEach(x => IsTabValid = x.Validate() && IsTabValid);
            }
            return base.Validate() && IsTabValid;
        }

        protected override void OnSelected()
        {
            // Deselection does nothing; only the transition into the selected state notifies.
            if (IsSelected)
            {
                if (OnIsTabSelectedChanged != null)
                {
                    OnIsTabSelectedChanged();
                }
            }
        }

        private void GetSpareParts()
        {
            SetComponentId();
            // Without a PtrId the list is left untouched and nothing loads.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                if (MappedSparesList == null)
                {
                    // First load creates the collection and hooks both reorder and
                    // CollectionChanged so any edit reaches ValuesChanged.
                    MappedSparesList = new HotelDefectMappedSparesEditableCollection(NavigationContext, _componentId, SharedObject.VesId, _vesselName);
                    MappedSparesList.OnReordered = () => RaiseValueChanged();
                    MappedSparesList.CollectionChanged += MappedSparesList_CollectionChanged;
                }
                else
                {
                    if (_componentId != _previousComponentId)
                    {
                        // On a component change, items are cleaned up before Clear and the new id
                        // is set, so the Refresh below loads spares for the new component.
                        MappedSparesList.CleanupItems();
                        MappedSparesList.Clear();
                        MappedSparesList.SetComponentId(_componentId);
                    }
                }
                // Loading only when empty means a repeat refresh for the same component keeps the
                // items already in the list.
                if (!MappedSparesList.Any())
                {
                    MappedSparesList.Refresh();
                }
            }

            // Recorded even when null, so a later non-null id counts as a change against the
            // existing list.
            _previousComponentId = _componentId;
        }

        private void SetComponentId()
        {
            // A blank or whitespace PtrId is treated as no component.
            _componentId = (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PtrId)) ? SharedObject.PtrId : null;
        }

        private void MappedSparesList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseValueChanged();
        }

        private void GetMappedSparesCount()
        {
            MappedSparesList.MappedSparesCount = MappedSparesList.Count(x => !x.IsDeleted);
            RaisePropertyChanged(() => MappedSparesList.MappedSparesCount);
        }

        private void RaiseValueChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        public override void Cleanup()
        {
            if (ValuesChanged != null) { ValuesChanged = null; }

            // Both the shared work order and the list are cleaned up and nulled; a Refresh after
            // this finds no SharedObject, gets a null component id and loads nothing.
            if (_sharedObject != null) { _sharedObject.Cleanup(); _sharedObject = null; }

            if (_mappedSparesList != null) { _mappedSparesList.Cleanup(); _mappedSparesList = null; }

            base.Cleanup();
        }

        #endregion
    }
}
