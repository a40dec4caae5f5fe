/*
 * Carries the settings a hierarchy explorer is opened with: the vessel, the selection mode, the
 * components already chosen, and flags for the tree and popup. ParentId and SelectType have no
 * setters, so only the four-argument constructor can give them values. All other values are set
 * through properties that raise change notifications. SelectedComponents is set as a whole list.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using Sdt = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Input for the hierarchy explorer: the vessel, the selection mode and the components already
    /// chosen. ParentId and SelectType are fixed when the object is built.
    /// </summary>
    public class HierarchyExplorerParameter : BaseViewModel
    {
        #region Fields...
        private string _parentId;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Written only in the constructor, so SelectType cannot change afterwards. HierarchyMode
        /// is a separate value and does not follow it.
        /// </summary>
        private HierarchySelection _selectType;

        /// <summary>
        /// Adding to or removing from this list bypasses the setter. Only assigning a new list
        /// through SelectedComponents goes through Set.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> _selectedComponents;
        private string _sourceId;
        private string _sourceReferenceId;
        private bool _isDisableComponent;
        private bool _showSelectedComponent;
        private string _selectedComponentId;
        private string _popupOriginModule;
        private bool _isLinkedHDMComponentDisabled;
        #endregion

        #region Properties...
        public string ParentId { get { return _parentId; } }
        public string VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }
        public string VesselName { get { return _vesselName; } set { Set(() => VesselName, ref _vesselName, value); } }
        /// <summary>
        /// Has no setter, so an instance made by the parameterless constructor keeps the enum's
        /// default value here, and its ParentId stays null.
        /// </summary>
        public HierarchySelection SelectType { get { return _selectType; } }

        public List<HierarchyExplorerMappingDetailViewModel> SelectedComponents { get { return _selectedComponents; } set { Set(() => SelectedComponents, ref _selectedComponents, value); } }

        public string SourceId { get { return _sourceId; } set { Set(() => SourceId, ref _sourceId, value); } }
        public string SourceReferenceId { get { return _sourceReferenceId; } set { Set(() => SourceReferenceId, ref _sourceReferenceId, value); } }
        public bool IsDisableComponent { get { return _isDisableComponent; } set { Set(() => IsDisableComponent, ref _isDisableComponent, value); } }
        public bool ShowSelectedComponent { get { return _showSelectedComponent; } set { Set(() => ShowSelectedComponent, ref _showSelectedComponent, value); } }
        public string SelectedComponentId { get { return _selectedComponentId; } set { Set(() => SelectedComponentId, ref _selectedComponentId, value); } }
        public string PopupOriginModule { get { return _popupOriginModule; } set { Set(() => PopupOriginModule, ref _popupOriginModule, value); } }
        public bool IsLinkedHDMComponentDisabled { get { return _isLinkedHDMComponentDisabled; } set { Set(() => IsLinkedHDMComponentDisabled, ref _isLinkedHDMComponentDisabled, value); } }
        #endregion

        #region Constructors...
        /// <summary>
        /// A plain public field, so changing it raises no change notification and bindings will not
        /// update.
        /// </summary>
        public bool IsVcalloutVisible = true; 

        /// <summary>
        /// ParentId is the concatenation of navigationContextId and the mode's description.
        /// Example: a context id of "ctx1" and a mode whose description is "Tree" give "ctx1Tree".
        /// A null context id leaves ParentId equal to the description alone, because string
        /// concatenation treats null as empty.
        /// </summary>
        public HierarchyExplorerParameter(string vesselId, string vesselName, string navigationContextId, HierarchySelection hierarchySelectionType)
        {
            // combine parentId + hireSelect to ensure unique id
            _parentId = navigationContextId + Sdt.EnumsHelper.GetDescription(hierarchySelectionType);
            _vesselId = vesselId;
            _vesselName = vesselName;
            _selectType = hierarchySelectionType;
        }

        /// <summary>
        /// Creates a parameter whose vessel, parent and mode are set through the properties.
        /// </summary>
        public HierarchyExplorerParameter()
        {
        }
        private string _hierarchyTemplateId;
        private bool _showMasterTree;
        private string _componentId;
        private string _selectedTopSystemAreaId;
        private bool _isPopupOpen;
        /// <summary>
        /// Nullable, so a caller can leave the icon setting unset (null) as distinct from an
        /// explicit true or false.
        /// </summary>
        private bool? _showMarketPlaceIcon;
        public string HierarchyTemplateId { get { return _hierarchyTemplateId; } set { Set(() => HierarchyTemplateId, ref _hierarchyTemplateId, value); } }
        public bool ShowMasterTree { get { return _showMasterTree; } set { Set(() => ShowMasterTree, ref _showMasterTree, value); } }
        public string ComponentId { get { return _componentId; } set { Set(() => ComponentId, ref _componentId, value); } }
        public string SelectedTopSystemAreaId { get { return _selectedTopSystemAreaId; } set { Set(() => SelectedTopSystemAreaId, ref _selectedTopSystemAreaId, value); } }
        public bool IsPopupOpen { get { return _isPopupOpen; } set { Set(() => IsPopupOpen, ref _isPopupOpen, value); } }
        public bool? ShowMarketPlaceIcon { get { return _showMarketPlaceIcon; } set { Set(() => ShowMarketPlaceIcon, ref _showMarketPlaceIcon, value); } }
        #endregion
        private string _displayName;
        /// <summary>
        /// Unlike the properties above, which go through Set, this setter assigns the field and
        /// raises the change notification on every assignment.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                RaisePropertyChanged(() => DisplayName);
            }
        }

        private HierarchySelection _hierarchyMode;
        /// <summary>
        /// Setting this leaves SelectType and ParentId untouched. The four-argument constructor
        /// does not set it, so it starts at the enum's default.
        /// </summary>
        public HierarchySelection HierarchyMode
        {
            get { return _hierarchyMode; }
            set
            {
                _hierarchyMode = value;
                RaisePropertyChanged(() => HierarchyMode);
            }
        }

        private string _parentModelID;
        /// <summary>
        /// Separate from ParentId. Assigning it changes nothing about ParentId, which keeps the
        /// value the constructor built.
        /// </summary>
        public string ParentModelID
        {
            get { return _parentModelID; }
            set
            {
                _parentModelID = value;
                RaisePropertyChanged(() => ParentModelID);
            }
        }
    }
}
