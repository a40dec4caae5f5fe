using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseViewModel" />
    public class SystemAreaTreeSearchRequest : BaseViewModel
    {
        private string _vesselId;
        private string _moduleId;
        private string _hierarchyTemplateId;
        private bool _showMasterTree;
        private bool _refreshTree;
        private bool _useTreeWithComponentHierarchy;
        private bool _getBelvitoCategory;


        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        /// <value>
        /// The vessel identifier.
        /// </value>
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        /// <summary>
        /// Gets or sets the module identifier.
        /// </summary>
        /// <value>
        /// The module identifier.
        /// </value>
        public string ModuleId
        {
            get => _moduleId;
            set => Set(() => ModuleId, ref _moduleId, value);
        }

        /// <summary>
        /// Gets or sets the hierarchy template identifier.
        /// </summary>
        /// <value>
        /// The hierarchy template identifier.
        /// </value>
        public string HierarchyTemplateId
        {
            get => _hierarchyTemplateId;
            set => Set(() => HierarchyTemplateId, ref _hierarchyTemplateId, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show master tree].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show master tree]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMasterTree
        {
            get => _showMasterTree;
            set => Set(() => ShowMasterTree, ref _showMasterTree, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [refresh tree].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [refresh tree]; otherwise, <c>false</c>.
        /// </value>
        public bool RefreshTree
        {
            get => _refreshTree;
            set => Set(() => RefreshTree, ref _refreshTree, value);
        }

        /// <summary>
        /// Gets or sets if enabled to use Tree With Component Hierarchy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use tree with component hierarchy]; otherwise, <c>false</c>.
        /// </value>
        public bool UseTreeWithComponentHierarchy
        {
            get => _useTreeWithComponentHierarchy;
            set => Set(() => UseTreeWithComponentHierarchy, ref _useTreeWithComponentHierarchy, value);
        }

        /// <summary>
        /// Gets or sets whether the marketplace catalogue categories are fetched with the tree.
        /// </summary>
        public bool GetBelvitoCategory
        {
            get => _getBelvitoCategory;
            set => Set(() => GetBelvitoCategory, ref _getBelvitoCategory, value);
        }

        private bool _searchByComponentCode;

        public bool SearchByComponentCode
        {
            get { return _searchByComponentCode; }
            set { Set(() => SearchByComponentCode, ref _searchByComponentCode, value); }
        }

        private bool _isMasterSystemAreaTreeSelected;

        public bool IsMasterSystemAreaTreeSelected
        {
            get { return _isMasterSystemAreaTreeSelected; }
            set { Set(() => IsMasterSystemAreaTreeSelected, ref _isMasterSystemAreaTreeSelected, value); }
        }

        private string _vesselName;

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
    }
}
