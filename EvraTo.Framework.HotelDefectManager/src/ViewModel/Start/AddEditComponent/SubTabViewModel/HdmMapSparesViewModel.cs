/*
 * Wraps the spare part list used by the mapping dialog, building it from the vessel, component,
 * parent and already-added part ids passed in. When the list raises
 * ParentRaiseNavigationChangedCommand, this view model passes it on through the
 * OnSelectedItemsChanged action. Cleanup releases the list and clears that action.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class HdmMapSparesViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Public delegate field called with no arguments when the list reports a change; the
        /// dialog attaches with += and detaches with -=.
        /// </summary>
        public Action OnSelectedItemsChanged;
        private string _vesselId;
        private string _componentId;
        private string _parentId;
        private List<string> _addedPartIds;
        private AddEditHotelDefectSparesScrollCollectionViewModel _partList;
        private bool _isVisible;

        #endregion Fields

        #region Properties

        public AddEditHotelDefectSparesScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Only the designer gets a list here; at run time the list is built by OnInitialised from
        /// the other constructor.
        /// </summary>
        public HdmMapSparesViewModel()
        {
            if (IsInDesignMode)
            {
                PartList = new AddEditHotelDefectSparesScrollCollectionViewModel()
                {
                    IsComponentCheckboxVisible = false
                };
            }
        }

        /// <summary>
        /// The ids are stored before OnInitialised runs because building the part list reads them.
        /// </summary>
        public HdmMapSparesViewModel(INavigationContext context, string vesselId, string componentId, string parentId, List<string> addedPartIds)
            : base(context)
        {
            _vesselId = vesselId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _parentId = parentId;
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The component checkbox is hidden in the list, and its navigation-changed event is
        /// forwarded through SetDetailsSection.
        /// </summary>
        private void OnInitialised()
        {
            PartList = new AddEditHotelDefectSparesScrollCollectionViewModel(NavigationContext, _vesselId, _componentId, _parentId,
                _addedPartIds, false)
            { 
                IsComponentCheckboxVisible = false 
            };

            PartList.ParentRaiseNavigationChangedCommand += SetDetailsSection;
        }


        /// <summary>
        /// A null check guards the call, so a change raised with no listener attached does nothing.
        /// </summary>
        private void SetDetailsSection()
        {
            if (OnSelectedItemsChanged != null) { OnSelectedItemsChanged(); }
        }

        #region Cleanup

        /// <summary>
        /// Releases the list first, then clears the outward action so no handler outlives the view
        /// model.
        /// </summary>
        public override void Cleanup()
        {
            if (_partList != null)
            {
                _partList.OnSelectedItemsChanged -= SetDetailsSection;
                _partList.Cleanup();
                _partList = null;
            }
            if (OnSelectedItemsChanged != null) { OnSelectedItemsChanged = null; }

            base.Cleanup();
        }

        #endregion Cleanup

        #endregion Methods
    }
}
