/*
 * Wraps a spare-part scroll list for one vessel, component and parent, built from the values given
 * to the runtime constructor. The list's ParentRaiseNavigationChangedCommand notification is
 * routed through SetDetailsSection to this model's own OnSelectedItemsChanged action. The
 * parameterless constructor fills PartList only in design mode. Cleanup tears down the list and
 * clears the outward action before deferring to the base.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonMapSpareViewModel : BaseViewModel
    {
        #region Events
        /// <summary>
        /// A plain delegate field, not an event: assigning it replaces any earlier handler, and it
        /// is invoked null-conditionally, so leaving it unset is harmless.
        /// </summary>
        public Action OnSelectedItemsChanged;

        #endregion

        #region Variables

        private string _vesselId;
        private string _componentId;
        private string _parentId;
        /// <summary>
        /// Handed to the part list as the same list reference, not a copy.
        /// </summary>
        private List<string> _addedPartIds;
        private CommonSpareScrollCollectionViewModel _partList;
        private bool _isVisible;

        #endregion

        #region Constructor

        /// <summary>
        /// Design time
        /// </summary>
        public CommonMapSpareViewModel()
        {
            // At runtime this constructor leaves PartList null; only the designer gets a sample
            // list.
            if (IsInDesignMode)
            {
                PartList = new CommonSpareScrollCollectionViewModel() { IsComponentCheckboxVisible = false };
            }
        }

        public CommonMapSpareViewModel(INavigationContext context, string vesselId, string componentId, string parentId, List<string> addedPartIds) : base(context)
        {
            _vesselId = vesselId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _parentId = parentId;
            // Must run after the fields are assigned, because the list is built from them.
            OnInitialised();
        }

        private void OnInitialised()
        {
            PartList = new CommonSpareScrollCollectionViewModel(NavigationContext, _vesselId, _componentId, _parentId, _addedPartIds, false) { IsComponentCheckboxVisible = false };
            // Any notification from the list reaches OnSelectedItemsChanged through this handler.
            PartList.ParentRaiseNavigationChangedCommand += SetDetailsSection;
        }
        #endregion

        #region  Methods

        /// <summary>
        /// Set Details Section
        /// </summary>
        private void SetDetailsSection()
        {
            OnSelectedItemsChanged?.Invoke();
        }
        #endregion

        public override void Cleanup()
        {
            if (_partList != null)
            {
                _partList.OnSelectedItemsChanged -= SetDetailsSection;
                _partList.Cleanup();
                _partList = null;
            }
            // Dropping the delegate stops further notifications to whoever was listening.
            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged = null;
            }
            base.Cleanup();
        }

        public CommonSpareScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                // Replacing the list does not move the handler wired in OnInitialised, so a new
                // list will not forward notifications unless wired again.
                _partList = value;
                RaisePropertyChanged(() => PartList);
            }
        }
    }
}
