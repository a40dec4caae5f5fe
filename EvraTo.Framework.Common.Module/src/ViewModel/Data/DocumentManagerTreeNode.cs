/*
 * Builds a folder tree for the document manager from one flat list of folder records. A root node
 * fetches the list through the document manager service, after checking whether the user may view
 * all folders. AddChildNodes then recursively attaches the records whose ParentId equals each
 * node's FolderId. Records are removed from the shared list once placed, so deeper levels only
 * scan what is left. When search text is given, each node's IsVisible is set from its own name,
 * and a parent is then made visible if any direct child is visible. Cleanup tears down the whole
 * subtree.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resx.English.Locale;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// One node of the tree; children are created only by AddChildNodes, and ChildTreeNodes stays
    /// null for a node with no child records.
    /// </summary>
    public class DocumentManagerTreeNode : BaseViewModel
    {
        #region private
        /// <summary>
        /// Handed unchanged to every child node, along with _existingIds and IsCheckedChanged, so
        /// the whole tree shares them.
        /// </summary>
        private string _userId;
        private List<string> _existingIds;
        /// <summary>
        /// Full folder list from the last service fetch; it is kept intact because PopulateRootNode
        /// passes a copy to AddChildNodes.
        /// </summary>
        private List<DocManFolderResponse> _allFolders;
        private SpecialisedObservableCollection<DocumentManagerTreeNode> _childTreeNodes;
        #endregion

        #region Public

        public SpecialisedObservableCollection<DocumentManagerTreeNode> ChildTreeNodes
        {
            get { return _childTreeNodes; }
            set { Set(() => ChildTreeNodes, ref _childTreeNodes, value); }
        }

        private bool _isLoaded = true;
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { Set(() => IsLoaded, ref _isLoaded, value); }
        }
        private bool _isLoadedOndemand = false;
        public bool IsLoadedOndemand
        {
            get { return _isLoadedOndemand; }
            set { Set(() => IsLoadedOndemand, ref _isLoadedOndemand, value); }
        }

        private string _folderId;
        public string FolderId
        {
            get { return _folderId; }
            set { Set(() => FolderId, ref _folderId, value); }
        }

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private string _parentFolderId;
        public string ParentFolderId
        {
            get { return _parentFolderId; }
            set { Set(() => ParentFolderId, ref _parentFolderId, value); }
        }


        private int _level;
        public int Level
        {
            get { return _level; }
            set { Set(() => Level, ref _level, value); }
        }

        private string _breadCrumb;
        public string BreadCrumb
        {
            get { return _breadCrumb; }
            set { Set(() => BreadCrumb, ref _breadCrumb, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        private bool _isOfficeOnly;
        public bool IsOfficeOnly
        {
            get { return _isOfficeOnly; }
            set { Set(() => IsOfficeOnly, ref _isOfficeOnly, value); }
        }

        private bool _isAutoDownload;
        public bool IsAutoDownload
        {
            get { return _isAutoDownload; }
            set { Set(() => IsAutoDownload, ref _isAutoDownload, value); }
        }

        private string _folderName;
        public string FolderName
        {
            get { return _folderName; }
            set { Set(() => FolderName, ref _folderName, value); }
        }

        private string _displayFolderName;
        public string DisplayFolderName
        {
            get { return _displayFolderName; }
            set { Set(() => DisplayFolderName, ref _displayFolderName, value); }
        }

        public string FolderGeometry
        {
            get
            {
                return GetFolderGeometry();
            }
        }

        private string _updatedBy;
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { Set(() => UpdatedBy, ref _updatedBy, value); }
        }

        private string _updatedByName;
        public string UpdatedByName
        {
            get { return _updatedByName; }
            set { Set(() => UpdatedByName, ref _updatedByName, value); }
        }

        private DateTime? _updatedOn;
        public DateTime? UpdatedOn
        {
            get { return _updatedOn; }
            set { Set(() => UpdatedOn, ref _updatedOn, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private bool _isRootFolder;
        public bool IsRootFolder
        {
            get { return _isRootFolder; }
            set { Set(() => IsRootFolder, ref _isRootFolder, value); }
        }
        /// <summary>
        /// Shared callback passed by reference to every descendant; this class never invokes it.
        /// </summary>
        public Action IsCheckedChanged;

        private bool _isVisible;
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        private int? _dmLabelTypeId;
        public int? DmLabelTypeId
        {
            get { return _dmLabelTypeId; }
            set { Set(() => DmLabelTypeId, ref _dmLabelTypeId, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// _vesselId is written to the field directly, so no change notification is raised for it.
        /// BreadCrumb extends the parent's trail: parent crumb "Vessels" and name "Ship A" give
        /// "Vessels &gt; Ship A", and an empty parent crumb gives just the name.
        /// </summary>
        public DocumentManagerTreeNode(INavigationContext context,string userId,string folderName, string breadCrumb, Action isCheckedChanged,List<string> existingIds) : base(context)
        {
            _vesselId = IsVesselView && VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null;
            _userId = userId;
            FolderName = folderName;
            IsCheckedChanged = isCheckedChanged;
            BreadCrumb = !string.IsNullOrWhiteSpace(breadCrumb) ? breadCrumb + " > " + folderName : folderName;
            _existingIds = existingIds;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Returns false when the permission list for "DocumentManager" is null or empty. Otherwise
        /// returns true only if an entry with the fixed control id, compared in upper case, has
        /// Permission equal to true.
        /// </summary>
        public async Task<bool> CheckHasViewAllFolderRights()
        {
            var cancel = GetCurrentCancellationToken();
            var hasViewAllFolderRights = false;
            var documentManagerPermission = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("DocumentManager", cancel);
            if (documentManagerPermission != null && documentManagerPermission.Any())
                hasViewAllFolderRights = documentManagerPermission.Any(x => x.ControlId.ToString().ToUpper() == "E2637212-CF4D-4A84-ACF5-C48BC754239E" && x.Permission == true);
            return hasViewAllFolderRights;
        }

        /// <summary>
        /// Root-level load: the permission check runs first, then every folder under this node's
        /// FolderId is fetched in one call and the tree is built locally.
        /// </summary>
        public async Task PopulateRootNode()
        {
            AddIsBusy();
            var cancel = GetCurrentCancellationToken();

            var request = new DocManFolderGetRequest
            {
                HasViewAllFolderRights = await CheckHasViewAllFolderRights(),
                FolderId = _folderId
            };			

            // A cancelled fetch is swallowed, and _allFolders keeps whatever it held before, which
            // is null on a first call, so the tree is not built from new data.
            try
            {
                _allFolders = await VMService.DataService.DocumentManagerAPI.GetDocumenLinkingFolders(request, cancel);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_allFolders != null && _allFolders.Any())
            {
                // AddChildNodes removes placed records from the list it receives, so it gets a
                // copy and _allFolders stays complete for GetAllFolderList.
                List<DocManFolderResponse> folderList = new List<DocManFolderResponse>();
                folderList.AddRange(_allFolders);
                AddChildNodes(folderList);
            }
        }

        /// <summary>
        /// Returns the field itself, so changes made by callers show up in later reads.
        /// </summary>
        public List<DocManFolderResponse> GetAllFolderList()
        {
            return _allFolders;
        }

        /// <summary>
        /// Populates the child folders of root node from the existing set of folder list fetched instead of from the service.
        /// </summary>
        /// <param name="folderList">existing set of folder list</param>
        public void PopulateRootNode(List<DocManFolderResponse> folderList, string searchText = null)
        {
            // Unlike the service overload, this passes the caller's list straight to
            // AddChildNodes, which removes every placed record from it.
            if (folderList != null && folderList.Any())
            {
                AddChildNodes(folderList, searchText);
            }
        }

        /// <summary>
        /// Depth-first build: adds this node's direct children, removes them from childNodes, then
        /// recurses into each child with the shrinking list and updates that child's visibility.
        /// </summary>
        private void AddChildNodes(List<DocManFolderResponse> childNodes, string searchText = null)
        {
            // Leaves ChildTreeNodes untouched when no record names this node as parent.
            if (childNodes == null || !childNodes.Any(c => c.ParentId == FolderId))
                return;

            InitialiseChildTreeNodes();

            List<DocManFolderResponse> nodesToBeAdded = new List<DocManFolderResponse>();

            //After adding mynodes to the child treenodes we are removing each mynode corresponding to folderlist,
            //by doing so the mynode will not be again added to treenode so if any non explorer children is there to any child folder 
            //it will be added to appropriate folders..Hence we are removing mynode corresponding to folder list.

            nodesToBeAdded = childNodes.Where(c => c.ParentId == FolderId && c.DmSequenceNo != null).OrderBy(x => x.DmSequenceNo).ToList();
            // Sequenced folders come first in DmSequenceNo order, then unsequenced ones by name
            // ignoring case. For example, sequences 2 and 1 plus names "beta" and "Alpha" give 1,
            // 2, Alpha, beta.
            nodesToBeAdded.AddRange(childNodes.Where(c => c.ParentId == FolderId && c.DmSequenceNo == null).OrderBy(n => n.FolderFileName, StringComparer.OrdinalIgnoreCase));

            // With null searchText every child is visible. Empty or whitespace text hides all
            // children. Otherwise a child is visible when its lower-cased name contains searchText
            // as given.
            if (_childTreeNodes != null)
                _childTreeNodes.AddRange(nodesToBeAdded.Select(n => new DocumentManagerTreeNode(NavigationContext, _userId, n.FolderFileName, _breadCrumb, IsCheckedChanged,_existingIds)
                {
                    FolderId = n.DmId,
                    FolderName = n.FolderFileName,
                    DisplayFolderName = n.FolderFileName,
                    ParentFolderId = n.ParentId,
                    UpdatedBy = n.UpdatedBy,
                    UpdatedOn = n.UpdatedOn,
                    IsAutoDownload = n.IsAutoDownload,
                    IsVisible = searchText == null || !String.IsNullOrWhiteSpace(searchText) && n.FolderFileName != null && n.FolderFileName.ToLower().Contains(searchText),
                    DmLabelTypeId = n.DmLabelTypeId
                }));

            // Matching by DmId removes these records from the caller's list too, so no later level
            // of the recursion can place them a second time.
            childNodes.RemoveAll(n => nodesToBeAdded.Any(na => na.DmId == n.DmId));

            if (_childTreeNodes != null && _childTreeNodes.Any())
            {
                // The child's subtree is built before SetParentVisible runs on it, so visibility
                // climbs bottom-up. For A > B > C with only C matching, B is set visible when A
                // processes it, then A when the root does.
                _childTreeNodes.ToList().ForEach(c =>
                {
                    c.AddChildNodes(childNodes, searchText);
                    SetParentVisible(c);
                });
            }
        }

        /// <summary>
        /// Only ever sets IsVisible to true and never hides a node, so a parent hidden by its own
        /// name shows again if any direct child is visible.
        /// </summary>
        private void SetParentVisible(DocumentManagerTreeNode parent)
        {
            if (parent != null && !string.IsNullOrWhiteSpace(parent.FolderId) && parent.ChildTreeNodes != null && parent.ChildTreeNodes.Any(x => x.ParentFolderId == parent.FolderId && x.IsVisible))
            {
                parent.IsVisible = true;
            }
        }

        /// <summary>
        /// Goes through the ChildTreeNodes setter, so bindings are notified when the collection
        /// first appears.
        /// </summary>
        private void InitialiseChildTreeNodes()
        {
            if (_childTreeNodes == null)
            {
                ChildTreeNodes = new SpecialisedObservableCollection<DocumentManagerTreeNode>(NavigationContext);
            }
        }
        /// <summary>
        /// Maps four exact, case-sensitive folder names to their own geometry resource keys, and
        /// every other name to "FolderGeometry".
        /// </summary>
        [SuppressMessage("Performance", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
        private string GetFolderGeometry()
        {
            if (_folderName == "Shipsure")
            {
                return "ShipSureIconGeometry";
            }
            else if (_folderName == "Group Library")
            {
                return "GlobeGeometry";
            }
            else if (_folderName == "Offices")
            {
                return "OfficesGeometry";
            }
            else if (_folderName == "Vessels")
            {
                return "VesselGeometry";
            }
            else
            {
                return "FolderGeometry";
            }


        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the children collection, whose own cleanup is outside this class, and nulls it
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_childTreeNodes != null)
            {
                _childTreeNodes.Cleanup();
                _childTreeNodes = null;
            }
            base.Cleanup();
        }

        #endregion

    }

}
