/*
 * Wraps a report-group entity as a node in a report tree. Each instance builds child group nodes
 * from the entity's Children, ordered by DisplayOrder, and report nodes from its Reports, ordered
 * by ReportName. Every child it creates gets this node as parent, plus the same my-report flag and
 * refresh action. Entity-backed setters write through only when an entity exists and mark the
 * wrapper dirty only on a real change. The breadcrumb ReportPath is computed once in the
 * constructor from the Parent chain, and Cleanup tears the whole subtree down through both
 * collections.
 */
#region

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using EvraTo.Contracts.DtoClasses.ReportGroupLightTypes;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase.Reports;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using GalReportGroup = EvraTo.Contracts.DtoClasses.ReportGroupLight;

    public partial class ReportGroupLightViewModel : BaseEntityWrapper<GalReportGroup>, IReportNode
    {
        #region Public Properties

        /// <summary>
        /// Passed unchanged to every child group and report, so the whole tree shares one callback;
        /// it is null when the two-argument constructor is used.
        /// </summary>
        private Action RefreshReportList;

        private SpecialisedObservableCollection<ReportGroupLightViewModel> _children;

        public SpecialisedObservableCollection<ReportGroupLightViewModel> Children
        {
            get
            {
                return _children;
            }
            private set
            {
                _children = value;
                RaisePropertyChanged(() => Children);
            }
        }

        public bool Deleted
        {
            get { return Entity?.Deleted ?? false; }
            // Same setter pattern as the properties below. With no entity the value is dropped and
            // no notification is raised. With an entity, an equal value still raises
            // PropertyChanged but does not call AddConditionalIsDirty.
            set { if (Entity != null) { if (!Equals(Entity.Deleted, value)) { Entity.Deleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Deleted); } }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set { if (Entity != null) { if (!Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description); } }
        }

        public int DisplayOrder
        {
            get { return Entity?.DisplayOrder ?? 0; }
            set { if (Entity != null) { if (!Equals(Entity.DisplayOrder, value)) { Entity.DisplayOrder = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DisplayOrder); } }
        }

        public bool IsGlobal
        {
            get { return Entity?.IsGlobal ?? false; }
            set { if (Entity != null) { if (!Equals(Entity.IsGlobal, value)) { Entity.IsGlobal = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsGlobal); } }
        }

        public bool IsHidden
        {
            get { return Entity?.IsHidden ?? false; }
            set { if (Entity != null) { if (!Equals(Entity.IsHidden, value)) { Entity.IsHidden = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsHidden); } }
        }

        public string ParentNode
        {
            get { return Entity?.ParentNode; }
            set { if (Entity != null) { if (!Equals(Entity.ParentNode, value)) { Entity.ParentNode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ParentNode); } }
        }

        public string RpgId
        {
            get { return Entity?.RpgId; }
            set { if (Entity != null) { if (!Equals(Entity.RpgId, value)) { Entity.RpgId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RpgId); } }
        }

        private void OnInitialised()
        {
            // Each child constructor runs its own OnInitialised, so the entire entity tree is
            // wrapped recursively in this one pass. If Entity.Children is null, Children stays
            // null rather than becoming empty.
            if (Entity != null && Entity.Children != null)
                Children = new SpecialisedObservableCollection<ReportGroupLightViewModel>(
                    Entity.Children.OrderBy(x => x.DisplayOrder).Select(x =>
                        new ReportGroupLightViewModel(x, NavigationContext, this, _isMyReport, RefreshReportList)));
            // Reports receive this group's ReportPath, which the constructor has already computed.
            // They are sorted by name, so reports named "B" then "A" appear as "A", "B".
            if (Entity != null && Entity.Reports != null)
                Reports = new SpecialisedObservableCollection<ReportViewModel>(Entity.Reports.OrderBy(x => x.ReportName).Select(x =>
                            new ReportViewModel(x, NavigationContext, ReportPath, _isMyReport, RefreshReportList)));
        }

        public BaseIconViewModel Icon
        {
            get
            {
                // Created on first read and cached; later reads return the same instance until a
                // setter replaces it.
                return _icon ??
                       (_icon = new ResourceIcon(
                           "TreeFolderGeometry"));
            }
            set { Set(() => Icon, ref _icon, value); }
        }

        public string Label
        {
            // The tree shows the group's Description as its label.
            get { return Description; }
        }

        public bool IsReport
        {
            // Lets IReportNode consumers tell groups apart from report nodes.
            get { return false; }
        }

        /// <summary>
        /// A group runs nothing; the tree expands it on its own.
        /// </summary>
        public void DoubleClick()
        {
        }

        public MenuItem ContextMenu
        {
            get
            {
                // Built on first access and reused; Cleanup clears it, so a later access would
                // build a new one.
                return _contextMenu ?? (_contextMenu = CreateContextMenu());
            }
        }
        #endregion

        #region Internal Properties

        private BaseIconViewModel _icon;
        private SpecialisedObservableCollection<ReportViewModel> _reports;
        private bool _isMyReport;
        private MenuItem _contextMenu;
        private ReportGroupLightViewModel _parent;
        private bool _isExpanded;
        private bool _isSelected;

        #endregion

        #region Constructors

        /// <summary>
        /// A null parent makes this node a root, and its path is then just its own Description.
        /// </summary>
        public ReportGroupLightViewModel(GalReportGroup entity, INavigationContext context, ReportGroupLightViewModel parent, bool isMyReport, Action RefreshList)
            : base(entity, context)
        {
            _parent = parent;
            _isMyReport = isMyReport;
            _reportPath = GetReportPath();

            // The path and the refresh action are set before OnInitialised because the children
            // and reports created there take ReportPath and RefreshReportList.
            RefreshReportList = RefreshList;
            this.OnInitialised();

        }

        #endregion

        #region Private Methods
        private string _reportPath;
        /// <summary>
        /// Walks up through Parent, prefixing each ancestor's Description with " &gt; ". For
        /// example, root "Sales", child "Monthly" and grandchild "EU" give "Sales &gt; Monthly &gt;
        /// EU". The result is stored once and does not follow later changes to Description or
        /// Parent.
        /// </summary>
        private string GetReportPath()
        {
            string reportPath = Description;
            ReportGroupLightViewModel parent = Parent;
            while (parent != null)
            {
                reportPath = parent.Description + " > " + reportPath;
                parent = parent.Parent;
            }

            return reportPath;
        }

        private MenuItem CreateContextMenu()
        {
            MenuItem contextMenu = new MenuItem();

            // The menu's only item, which runs Open.
            contextMenu.Items.Add(new MenuItem("Open", "Open the folder", new ResourceIcon(
                           "TreeFolderGeometry"), new RelayCommand(Open)));

            return contextMenu;
        }

        public void Open()
        {
            // Only the direct parent is expanded, not higher ancestors, before this node is
            // selected.
            if (Parent != null)
            {
                Parent.IsExpanded = true;
            }
            IsSelected = true;
        }

        /// <summary>
        /// Items are cleaned before each collection, so every child group recurses into its own
        /// subtree. Nulling Children and Reports raises PropertyChanged. Clearing Parent and
        /// RefreshReportList drops the references back up the tree.
        /// </summary>
        public override void Cleanup()
        {
            if (Children != null)
            {
                Children.CleanupItems();
                Children.Cleanup();
                Children = null;
            }
            if (Reports != null)
            {
                Reports.CleanupItems();
                Reports.Cleanup();
                Reports = null;
            }
            RefreshReportList = null;
            _contextMenu = null;
            Parent = null;
            base.Cleanup();
        }
        #endregion

        public SpecialisedObservableCollection<ReportViewModel> Reports
        {
            get { return _reports; }
            set
            {
                _reports = value;
                RaisePropertyChanged(() => Reports);
            }
        }

        public ReportGroupLightViewModel Parent
        {
            get { return _parent; }
            set
            {
                // Changing Parent here does not recompute ReportPath.
                _parent = value;
                RaisePropertyChanged(() => Parent);
            }
        }

        public string ReportPath
        {
            get { return _reportPath; }
            set
            {
                _reportPath = value;
                RaisePropertyChanged(() => ReportPath);
            }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// Root constructor with no parent, the my-report flag false and no refresh action.
        /// </summary>
        public ReportGroupLightViewModel(GalReportGroup entity, INavigationContext context)
            : this(entity, context, null, false, null)
        {
        }
    }
}
