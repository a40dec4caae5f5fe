/*
 * Presents one document-manager folder as a view model over its entity and builds the folder's
 * subtree from a flat list of folder entities. Each scalar property reads and writes through to
 * the entity and marks the wrapper dirty on a real change. AddChildNodes and
 * AddInheritedChildNodes match each entry's ParentId to this node's DmId, add the matches as
 * children sorted by FolderName, and remove them from the caller's list. Each new child then
 * recurses with the shrunken list, so the list is consumed depth first. Cleanup releases the child
 * collection, which is recreated on the next add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocManFolderTreeNodeResponseViewModel : BaseEntityWrapper<DocManFolderTreeNodeResponse>
    {
        /// <summary>
        /// Null until the first child is added and null again after Cleanup, so readers of
        /// ChildNodes must allow for null on leaf nodes.
        /// </summary>
        private SpecialisedObservableCollection<DocManFolderTreeNodeResponseViewModel> _childNodes;
        private bool _isExpanded;

        #region Properties

        public string DmId
        {
            get { return Entity == null ? null : Entity.DmId; }
            // With no entity the setter does nothing. The Changing hook may rewrite the value,
            // while dirty marking and the Changed hook run only when the value really differs. The
            // change notification is raised even when the value is unchanged; the other
            // entity-backed properties follow the same pattern.
            set
            {
                if (Entity != null)
                {
                    OnDmIdChanging(ref value);
                    if (!Object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty();
                        OnDmIdChanged();
                    }

                    RaisePropertyChanged(() => DmId);
                }
            }
        }

        public string FolderName
        {
            get { return Entity == null ? null : Entity.FolderName; }
            set
            {
                if (Entity != null)
                {
                    OnFolderNameChanging(ref value);
                    if (!Object.Equals(Entity.FolderName, value))
                    {
                        Entity.FolderName = value;
                        AddConditionalIsDirty();
                        OnFolderNameChanged();
                    }

                    RaisePropertyChanged(() => FolderName);
                }
            }
        }

        public Nullable<bool> IsAutoDownload
        {
            get { return Entity == null ? null : Entity.IsAutoDownload; }
            set
            {
                if (Entity != null)
                {
                    OnIsAutoDownloadChanging(ref value);
                    if (!Object.Equals(Entity.IsAutoDownload, value))
                    {
                        Entity.IsAutoDownload = value;
                        AddConditionalIsDirty();
                        OnIsAutoDownloadChanged();
                    }

                    RaisePropertyChanged(() => IsAutoDownload);
                }
            }
        }

        public string ParentId
        {
            get { return Entity == null ? null : Entity.ParentId; }
            set
            {
                if (Entity != null)
                {
                    OnParentIdChanging(ref value);
                    if (!Object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                        OnParentIdChanged();
                    }

                    RaisePropertyChanged(() => ParentId);
                }
            }
        }

        public Nullable<bool> IsInheritFromParent
        {
            get { return Entity == null ? null : Entity.IsInheritFromParent; }
            set
            {
                if (Entity != null)
                {
                    OnIsInheritFromParentChanging(ref value);
                    if (!Object.Equals(Entity.IsInheritFromParent, value))
                    {
                        Entity.IsInheritFromParent = value;
                        AddConditionalIsDirty();
                        OnIsInheritFromParentChanged();
                    }

                    RaisePropertyChanged(() => IsInheritFromParent);
                }
            }
        }

        public SpecialisedObservableCollection<DocManFolderTreeNodeResponseViewModel> ChildNodes
        {
            get
            {
                return _childNodes;
            }
            set
            {
                Set<SpecialisedObservableCollection<DocManFolderTreeNodeResponseViewModel>>(() => ChildNodes, ref _childNodes, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set<bool>(() => IsExpanded, ref _isExpanded, value);
            }
        }
        #endregion

        /// <summary>
        /// Wraps a new empty entity and runs the OnCreated and OnInitialised hooks, which the
        /// constructors taking an existing entity do not call.
        /// </summary>
        public DocManFolderTreeNodeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocManFolderTreeNodeResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Creates the collection once, through the property setter, so binders are told that
        /// ChildNodes changed.
        /// </summary>
        private void InitialiseChildNodes()
        {
            if (_childNodes == null)
            {
                ChildNodes = new SpecialisedObservableCollection<DocManFolderTreeNodeResponseViewModel>(NavigationContext);
            }
            
        }

        /// <summary>
        /// Example: this DmId is R and the list holds A and B (parent R) and C (parent A). A and B
        /// are added in FolderName order and removed, leaving C. A's recursive call then picks up
        /// C, and B's call finds nothing. Entries whose parent never appears in the tree stay in
        /// the caller's list.
        /// </summary>
        public void AddChildNodes(List<DocManFolderTreeNodeResponse> childNodes)
        {
            // Returning before InitialiseChildNodes keeps leaf nodes with a null collection rather
            // than an empty one.
            if (childNodes == null || !childNodes.Any(c => c.ParentId == this.DmId))
            {
                return;
            }
           
            this.InitialiseChildNodes();

            List<DocManFolderTreeNodeResponse> nodesToBeAdded = childNodes.Where(c => c.ParentId == this.DmId).OrderBy(n => n.FolderName).ToList();

            if (_childNodes != null)
            {
                _childNodes.AddRange(nodesToBeAdded.Select(n => new DocManFolderTreeNodeResponseViewModel(n, NavigationContext)));
                RaisePropertyChanged(() => ChildNodes);
            }

            // Placed entries are removed by DmId before recursing, so deeper calls scan fewer
            // items and never add a node twice. Any other entry sharing one of those DmIds is
            // removed too.
            childNodes.RemoveAll(n => nodesToBeAdded.Any(na => na.DmId == n.DmId));

            if (_childNodes != null && _childNodes.Any())
            {
                // Children recurse in order over a copy, so an earlier child's subtree consumes
                // its entries before a later child searches the list.
                _childNodes.ToList().ForEach(c => c.AddChildNodes(childNodes));
            }
        }

        /// <summary>
        /// Adds only children whose IsInheritFromParent is true. Example: under R, A inherits and B
        /// has false or null. A is added and B is dropped from the list. B's descendants then keep
        /// a ParentId that matches no tree node, so they are never added.
        /// </summary>
        public void AddInheritedChildNodes(List<DocManFolderTreeNodeResponse> childNodes)
        {
            // Comparing the nullable flag with true treats null the same as false.
            if (childNodes == null || !childNodes.Any(c => c.ParentId == this.DmId && c.IsInheritFromParent == true))
            {
                return;
            }

            this.InitialiseChildNodes();          

            List<DocManFolderTreeNodeResponse> nodesToBeAdded = childNodes.Where(c => c.ParentId == this.DmId && c.IsInheritFromParent == true).OrderBy(n => n.FolderName).ToList();

            if (_childNodes != null)
            {
                _childNodes.AddRange(nodesToBeAdded.Select(n => new DocManFolderTreeNodeResponseViewModel(n, NavigationContext)));
                RaisePropertyChanged(() => ChildNodes);
            }

            childNodes.RemoveAll(n => nodesToBeAdded.Any(na => na.DmId == n.DmId));

            List<DocManFolderTreeNodeResponse> notInheritedNodes = childNodes.Where(c => c.ParentId == this.DmId && c.IsInheritFromParent != true).OrderBy(n => n.FolderName).ToList();

            // Removing the direct non-inheriting children stops them from being offered to any
            // deeper call.
            childNodes.RemoveAll(n => notInheritedNodes.Any(na => na.DmId == n.DmId));

            if (_childNodes != null && _childNodes.Any())
            {
                _childNodes.ToList().ForEach(c => c.AddInheritedChildNodes(childNodes));
            }
        }       

        /// <summary>
        /// The child collection is cleaned before the base class, and the field is nulled so a
        /// later add starts from a fresh collection.
        /// </summary>
        public override void Cleanup()
        {
            if (_childNodes != null)
            {
                _childNodes.Cleanup();
                _childNodes = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// These partial hooks compile away unless another part of the class implements them.
        /// </summary>
        partial void OnDmIdChanging(ref string value);
        partial void OnDmIdChanged();
        partial void OnFolderNameChanging(ref string value);
        partial void OnFolderNameChanged();
        partial void OnIsAutoDownloadChanging(ref Nullable<bool> value);
        partial void OnIsAutoDownloadChanged();
        partial void OnParentIdChanging(ref string value);
        partial void OnParentIdChanged();
        partial void OnIsInheritFromParentChanging(ref Nullable<bool> value);
        partial void OnIsInheritFromParentChanged();

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public DocManFolderTreeNodeResponseViewModel(DocManFolderTreeNodeResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public DocManFolderTreeNodeResponseViewModel(DocManFolderTreeNodeResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public DocManFolderTreeNodeResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
