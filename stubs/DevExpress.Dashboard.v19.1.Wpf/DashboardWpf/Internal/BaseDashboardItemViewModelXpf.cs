// Stand-in for the DevExpress WPF dashboard's item view model: an item's state, loading and events. Nothing is drawn or computed; loading keeps the item's state.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    /// <summary>
    /// Holds one dashboard item's view state: caption, filter state, view flags and interactivity
    /// controller. Setting a state raises MasterFilterCleared or MasterFilterSet depending on
    /// whether the state is empty, and Assign reports whether the copied state differed. LoadData
    /// only marks the item loaded, with an empty data record. The mouse, drill and selection events
    /// are declared but never raised here.
    /// </summary>
    public abstract class BaseDashboardItemViewModelXpf : ViewModelBase, ILayoutItemViewModel, IDashboardInteractivityItem
    {
        private string _caption;

        protected BaseDashboardItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
        {
            DashboardViewModel = dashboardViewModel;
            DashboardItemName = dashboardItemName;
            ItemState = new DashboardItemState(dashboardItemName);
        }

        public IBaseDashboardViewModel DashboardViewModel { get; private set; }

        public string DashboardItemName { get; private set; }

        public DashboardItem DashboardItem { get; private set; }

        public string Caption
        {
            get { return _caption; }
            private set
            {
                _caption = value;
                RaisePropertyChanged(nameof(Caption));
            }
        }

        public virtual bool IsGroup
        {
            get { return false; }
        }

        public virtual bool ShowChildItemAsParent
        {
            get { return false; }
        }

        public bool UseNeutralFilterMode { get; set; }

        public bool IsFullscreenMode { get; set; }

        public bool AllowPrintDashboardItems { get; set; }

        public bool AllowMaximizeDashboardItems { get; set; }

        public DashboardItemState ItemState { get; private set; }

        public DashboardItemDataInfo ItemData { get; private set; }

        public bool IsLoaded { get; private set; }

        public bool IsLoading { get; private set; }

        public VisualInteractivityController InteractivityController { get; private set; }

        public event DrillActionEventHandler DrillDownPerformed;
        public event DrillActionEventHandler DrillUpPerformed;
        public event MasterFilterClearedEventHandler MasterFilterCleared;
        public event MasterFilterSetEventHandler MasterFilterSet;
        public event DashboardItemMouseWpfEventHandler ItemMouseWheel;
        public event DashboardItemMouseWpfEventHandler ItemMouseEnter;
        public event DashboardItemMouseWpfEventHandler ItemMouseLeave;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseDoubleClick;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseUp;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseDown;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseMove;
        public event DashboardItemVisualInteractivityWpfEventHandler ItemVisualInteractivity;
        public event DashboardItemSelectionChangedWpfEventHandler ItemSelectionChanged;
        public event ContentArrangerCreatingEventHandler ContentArrangerCreating;

        /// <summary>
        /// Takes the item from its model and sets the caption.
        /// </summary>
        public virtual void Initialize(DashboardItemModel itemModel)
        {
            DashboardItem = itemModel == null ? null : itemModel.DashboardItem;
            UpdateCaption();
        }

        /// <summary>
        /// The caption is the item's name, or its component name when it has none.
        /// </summary>
        public void UpdateCaption()
        {
            Caption = DashboardItem != null && !string.IsNullOrEmpty(DashboardItem.Name) ? DashboardItem.Name : DashboardItemName;
        }

        public void SetItemState(DashboardItemState state)
        {
            ItemState = state ?? new DashboardItemState(DashboardItemName);
            if (ItemState.IsEmpty())
                MasterFilterCleared?.Invoke(this, new DashboardItemEventArgs(DashboardItemName));
            else
                MasterFilterSet?.Invoke(this, new DashboardItemEventArgs(DashboardItemName));
        }

        public virtual void SetSelectedTabPage(string tabPageName, bool isSelected)
        {
        }

        /// <summary>
        /// Takes the view settings of the same item in another dashboard view model.
        /// </summary>
        public void AssignClientState(BaseDashboardItemViewModelXpf source)
        {
            UseNeutralFilterMode = source.UseNeutralFilterMode;
            IsFullscreenMode = source.IsFullscreenMode;
            AllowPrintDashboardItems = source.AllowPrintDashboardItems;
            AllowMaximizeDashboardItems = source.AllowMaximizeDashboardItems;
        }

        /// <summary>
        /// Takes the other item's state; true when that changed this item's state.
        /// </summary>
        public bool Assign(BaseDashboardItemViewModelXpf source)
        {
            bool isDirty = !ItemState.IsEquals(source.ItemState);
            ItemState = source.ItemState;
            return isDirty;
        }

        public void ActualizeInteractivityController()
        {
            if (InteractivityController == null)
                InteractivityController = new VisualInteractivityController();
        }

        public void AssignVisualInteractivity(VisualInteractivityController controller)
        {
            if (controller != null)
                InteractivityController = controller;
        }

        /// <summary>
        /// The item's selected filter values, one entry per selected row.
        /// </summary>
        public IEnumerable<MasterFilterValues> GetMasterFilterValues()
        {
            // Null values become empty strings, and Truncated is always false here.
            return ItemState.MasterFilterValues.Select(v => new MasterFilterValues(DashboardItemName, v.Select(x => x == null ? string.Empty : x.ToString()), false));
        }

        /// <summary>
        /// Marks the item loaded. There is no engine, so the data holds nothing.
        /// </summary>
        public void LoadData(List<DashboardItemState> masterItemStates, CancellationToken token)
        {
            // A token that is already cancelled throws before any loading flag changes.
            token.ThrowIfCancellationRequested();
            IsLoading = true;
            ItemData = new DashboardItemDataInfo();
            IsLoading = false;
            IsLoaded = true;
        }

        public ItemViewerClientState GetItemClientState()
        {
            return new ItemViewerClientState();
        }

        public ClientExportInfo CreateClientExportInfo()
        {
            return new ClientExportInfo();
        }
    }
}
