/*
 * Wraps the spare search list shown in the map-spares dialog. The list is limited to a vessel, a
 * component, a parent and the part ids already added. Its navigation-changed callback is forwarded
 * as OnSelectedItemsChanged, which the dialog uses to refresh its side details, and IsVisible lets
 * the dialog hide the list while a new spare is being added.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LinkSpare;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class MapSparesViewModel : BaseViewModel
    {
        #region Fields

        private string _vesselId;
        private string _componentId;
        private string _parentId;
        private List<string> _addedPartIds;
        /// <summary>
        /// Created in OnInitialised with the ids passed to the constructor, so it exists only when
        /// the parameterised constructor is used.
        /// </summary>
        private SpareScrollCollectionViewModel _partList;

        private bool _isVisible;

        #endregion

        #region Properties
        public SpareScrollCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                this.Set(() => PartList, ref _partList, value);
            }
        }
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                this.Set(() => IsVisible, ref _isVisible, value);
            }
        }
        /// <summary>
        /// A public delegate field the owner assigns to. SetDetailsSection invokes it when the list
        /// reports a navigation change.
        /// </summary>
        public Action OnSelectedItemsChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// The design-time constructor only builds an empty list when running in the designer. At
        /// runtime, PartList stays null on this path.
        /// </summary>
        public MapSparesViewModel()
        {
            if (IsInDesignMode)
            {
                PartList = new SpareScrollCollectionViewModel()
                {
                    IsComponentCheckboxVisible = false
                };
            }
        }
        /// <summary>
        /// Stores the ids before OnInitialised runs, because the list is built from them.
        /// </summary>
        public MapSparesViewModel(INavigationContext context, string vesselId, string componentId, string parentId, List<string> addedPartIds) : base(context)
        {
            _vesselId = vesselId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _parentId = parentId;
            OnInitialised();
        }
        #endregion
        #region Methods

        private void OnInitialised()
        {
            // The component checkbox is hidden because this list is used only for picking a spare.
            PartList = new SpareScrollCollectionViewModel(NavigationContext, _vesselId, _componentId, _parentId, _addedPartIds, false)
            {
                IsComponentCheckboxVisible = false
            };

            PartList.ParentRaiseNavigationChangedCommand += new Action(SetDetailsSection);
        }

        private void SetDetailsSection()
        {
            // Does nothing when no owner is subscribed.
            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged.Invoke();
            }
        }

        /// <summary>
        /// Releases the list and drops every subscriber to OnSelectedItemsChanged before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {

            if (_partList != null)
            {
                _partList.OnSelectedItemsChanged -= new Action(SetDetailsSection);
                _partList.Cleanup();
                _partList = null;
            }

            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
