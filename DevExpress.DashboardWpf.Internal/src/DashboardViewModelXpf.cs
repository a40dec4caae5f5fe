/*
 * Acts as the WPF view model for a whole dashboard: it turns the layout tree from an IXPFService
 * into DashboardItemWrapper nodes, creates one view model per dashboard item and re-raises each
 * item's mouse, drill, filter and selection events as its own. Every item view model goes into the
 * models dictionary; those that are not groups also go into interactivityItems, which is what the
 * DashboardDependencyController sees through IDashboardInteractivityItemProvider when it loads and
 * invalidates data. The same dictionaries feed the DashboardState and ViewerState snapshots used
 * for export, printing and print preview. It also writes pane sizes to an XML layout tree, reads
 * them back, and applies a saved DashboardState to parameters and items.
 */
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Layout;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Native.DashboardRestfulService;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.DashboardExport;
using DevExpress.Data;
using DevExpress.DataAccess;
using DevExpress.DataAccess.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Dashboard;
using DevExpress.Xpf.Dashboard.Themes;
using DevExpress.Xpf.Docking;
using DevExpress.DashboardWpf;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DevExpress.DashboardWpf.Internal {
    public partial class DashboardViewModelXpf : BaseViewModelXpf, IBaseDashboardViewModel, IDashboardInteractivityItemProvider {
        /// <summary>
        /// Gets the name from a lambda instead of a string literal, so it follows a rename of the
        /// Title property.
        /// </summary>
        public static readonly string TitlePropertyName = ExpressionHelper.GetPropertyName<DashboardViewModelXpf>(x => x.Title);
        /// <summary>
        /// Set only by the public constructor. On an instance built through the parameterless
        /// constructor it stays null, so the members that delegate to it need the public
        /// constructor to have run.
        /// </summary>
        readonly DashboardDependencyController dependencyController;

        /// <summary>
        /// Explicit interface members that expose Title and Layout under the interface's more
        /// general types.
        /// </summary>
        BindableBase IBaseDashboardViewModel.Title { get { return Title; } }
        IDashboardItemWrapper IBaseDashboardViewModel.Layout { get { return Layout; } }

        public virtual DashboardTitleViewModelXpf Title { get; protected set; }
        public virtual bool AllowPrintDashboard { get; set; }
        public virtual bool AllowPrintDashboardItems { get; set; }
        public virtual bool AllowMaximizeDashboardItems { get; set; }
        /// <summary>
        /// True only when a DashboardControl is attached, its ShowParametersButton is on, and its
        /// dashboard has at least one parameter. A missing control or dashboard falls through to
        /// the false fallbacks of Return.
        /// </summary>
        public virtual bool AllowParameters {
            get {
                return DashboardControl.Return(x => x.ShowParametersButton, () => false) &&
                       DashboardControl.With(x => x.Dashboard).Return(x => x.Parameters.Any(), () => false);
            }
        }
        public virtual ParametersViewModel ParametersViewModel { get; set; }
        public virtual ExportViewModel ExportViewModel { get; set; }
        public virtual DashboardErrorViewModel DashboardError { get; set; }
        /// <summary>
        /// Reads Title.Title, so Title must already exist; the public constructor creates it.
        /// </summary>
        public override string ExportTitle { get { return Title.Title; } }
        public DashboardItemWrapper Layout { get; private set; }
        protected internal DashboardControl DashboardControl { get; set; }

        /// <summary>
        /// Covers only non-group items. With no such items, All returns true.
        /// </summary>
        public bool IsLoaded {
            get { return interactivityItems.Values.All(x => x.IsLoaded); }
        }

        public virtual bool AllowLoading {
            get { return true; }
        }

        /// <summary>
        /// Exposes the full item-model map so that Assign on another instance can read it.
        /// </summary>
        internal Dictionary<string, BaseDashboardItemViewModelXpf> Models {
            get { return models; }
        }

        /// <summary>
        /// Kept here so CreateViewModel can copy it into items created later, and
        /// SetUseNeutralFilterMode can push it to items that already exist.
        /// </summary>
        bool UseNeutralFilterMode { get; set; }

        public event DashboardCommon.DrillActionEventHandler DrillDownPerformed;
        public event DashboardCommon.DrillActionEventHandler DrillUpPerformed;
        public event DashboardCommon.MasterFilterClearedEventHandler MasterFilterCleared;
        public event DashboardCommon.MasterFilterSetEventHandler MasterFilterSet;
        public event DashboardItemMouseWpfEventHandler ItemMouseWheel;
        public event DashboardItemMouseWpfEventHandler ItemMouseEnter;
        public event DashboardItemMouseWpfEventHandler ItemMouseLeave;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseDoubleClick;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseUp;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseDown;
        public event DashboardItemMouseActionWpfEventHandler ItemMouseMove;
        public event DashboardItemVisualInteractivityWpfEventHandler ItemVisualInteractivity;
        public event DashboardItemSelectionChangedWpfEventHandler ItemSelectionChanged;
        public event EventHandler LayoutChanged;
        public event ContentArrangerCreatingEventHandler ItemContentArrangerCreating;

        /// <summary>
        /// Holds only item view models whose IsGroup is false, keyed by dashboard item name. Data
        /// loading, export client info and master filter values all iterate this map.
        /// </summary>
        protected readonly Dictionary<string, IDashboardInteractivityItem> interactivityItems = new Dictionary<string, IDashboardInteractivityItem>();
        /// <summary>
        /// Holds every item view model, groups, tab pages and tab containers included, under the
        /// same keys. Logical layout groups without an item name are kept out of both maps.
        /// </summary>
        protected readonly Dictionary<string, BaseDashboardItemViewModelXpf> models = new Dictionary<string, BaseDashboardItemViewModelXpf>();

        // For mvvm
        protected DashboardViewModelXpf() {
            // ViewModelSource.Create builds the POCO proxy, so the error model's virtual
            // properties raise change notifications.
            DashboardError = ViewModelSource.Create(() => new DashboardErrorViewModel());
        }

        /// <summary>
        /// The two services are registered before the layout is built, because building the layout
        /// is the step that creates and initializes every item view model. The dependency
        /// controller comes last, after models and interactivityItems are filled, and its two
        /// events are wired up straight away.
        /// </summary>
        public DashboardViewModelXpf(IXPFService dataService, bool isFullscreenMode) : this() {
            base.ServiceContainer.RegisterService(new DashboardService(dataService));
            base.ServiceContainer.RegisterService(new DispatcherService());
            Layout = CreateLayout(dataService.GetLayout(), isFullscreenMode);
            Title = ViewModelSource.Create(() => new DashboardTitleViewModelXpf(this, dataService.Dashboard.CreateTitleViewModel()));
            dependencyController = new DashboardDependencyController(dataService.Dashboard, this);
            dependencyController.OnItemUpdated += OnItemUpdated;
            dependencyController.OnLoadData += OnLoadData;
        }

        /// <summary>
        /// Does nothing when no control is attached. Otherwise it invalidates the control first and
        /// then hands it the action.
        /// </summary>
        void IBaseDashboardViewModel.Invalidate(Action action) {
            DashboardControl.Do(x => {
                x.Invalidate();
                x.Add(action);
            });
        }


        void IBaseDashboardViewModel.RaiseLayoutChanged() {
            LayoutChanged?.Invoke(this, new EventArgs());
        }   

        /// <summary>
        /// Hands the error view model to the dependency controller along with the load request.
        /// </summary>
        public virtual void LoadData() {
            dependencyController.LoadData(DashboardError);
        }     
        
        public void InvalidateAllItems() {
            dependencyController.InvalidateItems();
        }

        public void InvalidateItems(IEnumerable<string> items) {
            dependencyController.InvalidateItems(items);
        }

        /// <summary>
        /// Returns without doing anything when no control is attached or ds is null. Otherwise it
        /// asks the data service to reload every data set of that source by component name, passing
        /// the dashboard's current parameter values.
        /// </summary>
        public void ReloadDataSource(IDashboardDataSource ds) {
            if(DashboardControl == null)
                return;
            if(ds != null) {
                string[] dataSetNames = ds.GetDataSourceInternal().GetDataSets().ToArray();
                XpfDataService.ReloadDataSource(ds.ComponentName, dataSetNames, GetActualParameters());
            }
        }

        /// <summary>
        /// Converts each current parameter state into a DashboardParameter with the same name, type
        /// and value. The list is empty when the control has no dashboard.
        /// </summary>
        List<IParameter> GetActualParameters() {
            List<IParameter> parameters = new List<IParameter>();
            foreach(DashboardParameterState state in GetParametersStates()) {
                parameters.Add(new DashboardParameter(state.Name, state.Type, state.Value));
            }

            return parameters;
        }

        /// <summary>
        /// Like ReloadDataSource, it is a no-op without a control or a source. The schema lists are
        /// built only for the given items and then sent with the source's component name.
        /// </summary>
        public void RefreshDataSource(IDashboardDataSource ds, IEnumerable<DataDashboardItem> items) {
            if(DashboardControl == null)
                return;
            if(ds != null) {
                Dictionary<string, List<string>> schemaLists = ExternalSchemaConsumerHelper.GetSchemaLists(items, DashboardControl, ds);
                XpfDataService.RefreshDataSource(ds.ComponentName, schemaLists);
            }            
        }

        /// <summary>
        /// Builds a single-item image export. The state carries every dashboard parameter but only
        /// this item's state, and the viewer state is sized at a fixed 1920x1080 and covers only
        /// this item.
        /// </summary>
        public IPrintable GetPrintableComponent(string dashboardItemName) {
            DashboardState dashboardState = new DashboardState();
            foreach(var parameter in XpfDataService.Dashboard.Parameters) {
                dashboardState.Parameters.Add(new DashboardParameterState(parameter.Name, parameter.Value, parameter.Type));
            }
            // The indexer throws KeyNotFoundException for a name that is not in
            // interactivityItems, which includes group-kind items.
            var itemModel = interactivityItems[dashboardItemName];
            var state = itemModel.ItemState;
            if(state != null) {
                dashboardState.Items.Add(state);
            }
            var exportInfo = DashboardExportModelConfigurator.CreateExportInfo(DashboardControl.Dashboard, dashboardItemName, String.Empty, ExtendedExportFormat.Image, DashboardExportMode.SingleItem, dashboardState, GetViewerState(new System.Windows.Size(1920, 1080), new List<string> { dashboardItemName }), null, null);
            return XpfDataService.GetPrintableComponent(exportInfo, dashboardState, GetExportStateOwner());
        }

        /// <summary>
        /// Whole-dashboard export to a caller-supplied stream. It uses the rendered size of the
        /// layout manager and only the items on visible tab pages.
        /// </summary>
        internal void PerformExport(Stream stream, DashboardExportFormat format, IDashboardExportOptions options) {
            PerformExport(stream, null, ExportTitle, format, DashboardExportMode.EntireDashboard, options, GetExportSize(), GetAffectedItems());
        }

        /// <summary>
        /// Runs synchronously and leaves the stream open; the caller owns it.
        /// </summary>
        internal void PerformExport(Stream stream, string itemName, string title, DashboardExportFormat format, DashboardExportMode exportMode, IDashboardExportOptions options, Size size, IEnumerable<string> affectedItems) {
            DashboardState dashboardState = GetDashboardState();
            ExportInfo exportInfo = DashboardExportModelConfigurator.CreateExportInfo(DashboardControl.Dashboard, itemName, title, ExportHelper.ConvertToExportFormat(format), exportMode, dashboardState, GetViewerState(size, affectedItems), options, null);
            XpfDataService.PerformExport(stream, exportInfo, dashboardState, GetExportStateOwner());
        }

        internal override void PerformExport(string filePath, string title, DashboardExportFormat format, IDashboardExportOptions options) {
            PerformExport(filePath, null, title, format, DashboardExportMode.EntireDashboard, options, GetExportSize(), GetAffectedItems(), true);
        }

        /// <summary>
        /// File variant. FileMode.Create creates the file or truncates an existing one before any
        /// export work begins.
        /// </summary>
        internal void PerformExport(string filePath, string itemName, string title, DashboardExportFormat format, DashboardExportMode exportMode, IDashboardExportOptions options, Size size, IEnumerable<string> affectedItems, bool useAsyncExport) {
            FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            // Both states are gathered on the calling thread before the action runs, so an
            // asynchronous export works from the values read at call time.
            DashboardState dashboardState = GetDashboardState();
            ViewerState viewerState = GetViewerState(size, affectedItems);
            ExportInfo exportInfo = DashboardExportModelConfigurator.CreateExportInfo(DashboardControl.Dashboard, itemName, title, ExportHelper.ConvertToExportFormat(format), exportMode, dashboardState, viewerState, options, null);
            // The stream is closed inside the action, only after the export has finished writing.
            Action action = () => {
                XpfDataService.PerformExport(stream, exportInfo, dashboardState, GetExportStateOwner());
                stream.Close();
            };
            // In async mode the export is queued on the thread pool and the method returns at
            // once. The synchronous branch closes the stream, deletes the partly written file on
            // failure and rethrows with the original stack.
            if(useAsyncExport) {
                System.Threading.Tasks.Task.Factory.StartNew(action);
            } else {
                try {
                    action();
                } catch {
                    stream.Close();
                    File.Delete(filePath);
                    throw;
                }
            }
        }

        /// <summary>
        /// Previews the whole dashboard at its rendered size, with only the items on visible tab
        /// pages.
        /// </summary>
        public virtual void ShowPreview() {
            ShowPreview(DashboardExportMode.EntireDashboard, null, GetExportSize(), GetAffectedItems());
        }

        /// <summary>
        /// Prefers an IDialogService registered on the control's ViewModelBase data context. It
        /// falls back to a temporary default dialog when the data context is not a ViewModelBase or
        /// has no such service.
        /// </summary>
        internal void ShowPreview(DashboardExportMode mode, string itemName, Size size, IEnumerable<string> affectedItems) {
            DashboardState state = GetDashboardState();
            ViewerState viewerState = GetViewerState(size, affectedItems);
            ViewModelBase viewModelBase = DashboardControl.DataContext as ViewModelBase;
            if(viewModelBase != null) {                
                
                var dialogService = viewModelBase.GetService<IDialogService>();
                if(dialogService != null) {
                    ShowPrintPreviewDialog(dialogService, state, mode, itemName, viewerState);
                } else {
                    ShowDefaultPreviewDialog(state, mode, itemName, viewerState);
                }
            } else {
                ShowDefaultPreviewDialog(state, mode, itemName, viewerState);
            }
        }

        /// <summary>
        /// Builds a DialogService from the theme's preview window template and attaches it as a
        /// behavior of the control, which gives it a visual to host the dialog.
        /// </summary>
        void ShowDefaultPreviewDialog(DashboardState state, DashboardExportMode mode, string itemName, ViewerState viewerState) {
            DialogService dialogService = new DialogService();
            dialogService.ViewTemplate = (DataTemplate)DashboardControl.FindResource(new DashboardControlThemeKeyExtension() { ResourceKey = DashboardControlThemeKeys.PreviewWindowTemplate });
            BehaviorCollection behaviors = Interaction.GetBehaviors(DashboardControl);
            behaviors.Add(dialogService);
            ShowPrintPreviewDialog(dialogService, state, mode, itemName, viewerState);
            // Detached once ShowPrintPreviewDialog returns, so each call attaches a fresh service
            // instead of accumulating behaviors.
            behaviors.Remove(dialogService);
        }

        /// <summary>
        /// A null item type stands for the whole dashboard and gets the dashboard-level properties
        /// model.
        /// </summary>
        protected virtual TitlePrintPreviewPropertiesViewModel CreatePrintPreviewViewModel(DashboardItemType? itemType) {
            if (!itemType.HasValue)
                return ViewModelSource.Create(() => new DashboardPrintPreviewPropertiesViewModel());
            // Several item types share one properties model; for example Gauge, Card and Kpi all
            // get KpiPrintPreviewPropertiesViewModel. Any type not listed gets null.
            switch (itemType) {
                case DashboardItemType.Grid:
                    return ViewModelSource.Create(() => new GridPrintPreviewPropertiesViewModel());
                case DashboardItemType.Pivot:
                    return ViewModelSource.Create(() => new PivotPrintPreviewPropertiesViewModel());
                case DashboardItemType.Chart:
                case DashboardItemType.ScatterChart:
                    return ViewModelSource.Create(() => new ChartPrintPreviewPropertiesViewModel());
                case DashboardItemType.Gauge:
                case DashboardItemType.Card:
                case DashboardItemType.Kpi:
                    return ViewModelSource.Create(() => new KpiPrintPreviewPropertiesViewModel());
                case DashboardItemType.Treemap:
                    return ViewModelSource.Create(() => new TreemapPrintPreviewPropertiesViewModel());
                case DashboardItemType.ChoroplethMap:
                    return ViewModelSource.Create(() => new MapPrintPreviewPropertiesViewModel());
                case DashboardItemType.Range:
                    return ViewModelSource.Create(() => new RangePrintPreviewPropertiesViewModel());
                case DashboardItemType.Title:
                    return ViewModelSource.Create(() => new TitlePrintPreviewPropertiesViewModel());
                case DashboardItemType.Pie:
                case DashboardItemType.Image:
                case DashboardItemType.TextBox:
                case DashboardItemType.BoundImage:
                    return ViewModelSource.Create(() => new DashboardPrintPreviewPropertiesViewModel());
                default:
                    return null;
            }
        }

        /// <summary>
        /// The three ExportTo methods differ only in the format. Each points ExportViewModel at
        /// this dashboard before ShowOptions, so ExportViewModel must have been assigned already,
        /// for example from CreateExportViewModel.
        /// </summary>
        public void ExportToPdf() {
            ExportViewModel.ElementModel = this;
            ExportViewModel.ExportFormat = DashboardExportFormat.PDF;
            ExportViewModel.ShowOptions();
        }

        public void ExportToImage() {
            ExportViewModel.ElementModel = this;
            ExportViewModel.ExportFormat = DashboardExportFormat.Image;
            ExportViewModel.ShowOptions();
        }

        public void ExportToExcel() {
            ExportViewModel.ElementModel = this;
            ExportViewModel.ExportFormat = DashboardExportFormat.Excel;
            ExportViewModel.ShowOptions();
        }

        /// <summary>
        /// Uses the layout manager's actual rendered width and height, so it needs an attached
        /// control that has been laid out.
        /// </summary>
        Size GetExportSize() {
            var layoutManager = DashboardControl.GetLayoutManager();
            return new Size(layoutManager.ActualWidth, layoutManager.ActualHeight);
        }

        public ExportViewModel CreateExportViewModel() {
            return ViewModelSource.Create(() => new ExportViewModel(this));
        }

        /// <summary>
        /// The stream is checked first. When no control is attached, GetDashboardLayout returns
        /// null and nothing is written.
        /// </summary>
        public void SaveDashboardLayout(Stream stream) {
            XmlHelper.CheckStream(stream);
            var dashboardLayout = GetDashboardLayout();
            if (dashboardLayout != null) {
                var layoutTreeDocument = new XDocument(DashboardLayoutSerializer.SaveLayoutToXml(dashboardLayout));
                XmlHelper.SaveXmlToStream(stream, layoutTreeDocument);
            }
        }

        public DashboardPane GetDashboardLayout() {
            return DashboardControl.Return(x => GetDashboardLayout(x.GetLayoutManager().LayoutRoot), () => null);
        }

        /// <summary>
        /// Recursively mirrors the live layout tree: groups become LayoutGroup panes that keep
        /// their name, orientation and children in order, and every other item becomes an Element
        /// pane.
        /// </summary>
        DashboardPane GetDashboardLayout(BaseLayoutItem baseLayoutItem) {
            DashboardPane dashboardPane = null;
            var layoutGroup = baseLayoutItem as DashboardLayoutGroup;
            if (layoutGroup != null) {
                dashboardPane = new DashboardPane() {
                    Type = DashboardLayoutNodeType.LayoutGroup,
                    Name = layoutGroup.Name,
                    Panes = new List<DashboardPane>(),
                    Orientation = layoutGroup.Orientation == System.Windows.Controls.Orientation.Vertical ? DashboardLayoutGroupOrientation.Vertical : DashboardLayoutGroupOrientation.Horizontal
                };
                // Children are visited in layout order, so the saved pane order matches the
                // on-screen order.
                foreach (var item in layoutGroup.Items) {
                    dashboardPane.Panes.Add(GetDashboardLayout(item));
                }
            } else {
                dashboardPane = new DashboardPane() {
                    Type = DashboardLayoutNodeType.Element,
                    Name = baseLayoutItem.Name
                };
            }
            // The size is taken along the axis on which the parent stacks its items: height in a
            // vertical group, width in a horizontal one. For example, two items at 1* and 2* in a
            // horizontal group are saved as 1 and 2. The root has no parent and gets no size.
            if (baseLayoutItem.Parent != null) {
                if (baseLayoutItem.Parent.Orientation == System.Windows.Controls.Orientation.Vertical) {
                    dashboardPane.Size = (double)baseLayoutItem.ItemHeight.Value;
                }
                else {
                    dashboardPane.Size = (double)baseLayoutItem.ItemWidth.Value;
                }
            }
            return dashboardPane;
        }

        /// <summary>
        /// Reads the root element named LayoutTree. Only sizes are restored; items are matched by
        /// name and the live structure is not rebuilt.
        /// </summary>
        public void LoadDashboardLayout(Stream stream) {
            XmlHelper.CheckStream(stream);
            XElement doc = XmlHelper.LoadXmlFromStream(stream, "LayoutTree");
            DashboardPane pane = DashboardLayoutSerializer.LoadLayoutFromXml(doc, new DashboardPaneFactory()) as DashboardPane;
            if (pane != null) {
                LoadDashboardLayoutItem(pane, this.DashboardControl.GetLayoutManager());
            }
        }

        /// <summary>
        /// Sets each named child's star size on the axis of its live parent, which mirrors how the
        /// sizes were saved. The pane passed in is not sized itself, which matches the root having
        /// no saved size.
        /// </summary>
        void LoadDashboardLayoutItem(DashboardPane pane, DashboardLayoutManager layoutManager) {
            foreach (var child in pane.Panes) {
                // Unnamed children are skipped for sizing, but if they are groups their own
                // children are still walked below.
                if (!string.IsNullOrEmpty(child.Name)) {
                    var item = layoutManager.GetItem(child.Name);
                    if (item.Parent.Orientation == System.Windows.Controls.Orientation.Vertical) {
                        item.ItemHeight = new GridLength(child.Size, GridUnitType.Star);
                    }
                    else {
                        item.ItemWidth = new GridLength(child.Size, GridUnitType.Star);
                    }
                }
                if (child.Type == DashboardLayoutNodeType.LayoutGroup) {
                    LoadDashboardLayoutItem(child, layoutManager);
                }
            }
        }

        /// <summary>
        /// Sets the dashboard flag and copies it to every item model, groups included.
        /// </summary>
        internal void SetAllowPrintDashboardItems(bool value) {
            AllowPrintDashboardItems = value;
            foreach(var item in models.Values) {
                item.AllowPrintDashboardItems = value;
            }
        }

        internal void SetAllowMaximizeDashboardItems(bool value) {
            AllowMaximizeDashboardItems = value;
            foreach(var item in models.Values) {
                item.AllowMaximizeDashboardItems = value;
            }
        }

        /// <summary>
        /// Items are touched only when the value actually changes.
        /// </summary>
        internal void SetUseNeutralFilterMode(bool value) {
            if(UseNeutralFilterMode != value) {
                UseNeutralFilterMode = value;
                foreach(var item in models.Values) {
                    item.UseNeutralFilterMode = value;
                }
            }
        }

        /// <summary>
        /// Hides the caption of the item that a tab page shows in its own place, so the caption
        /// does not appear twice. In every other case the requested showCaption is returned
        /// unchanged.
        /// </summary>
        internal virtual bool GetItemShowCaption(bool showCaption, string itemName) {
            TabPageViewModelXpf tabPageViewModel = GetParentPageViewModel(itemName);
            if(tabPageViewModel != null) {
                if(GetActualPageCommandViewModel(tabPageViewModel.DashboardItemName).DashboardItemName == itemName) {
                    return false;
                }
            }
            return showCaption;
        }

        /// <summary>
        /// Finds the wrapper that contains the item. It returns that wrapper's model only when the
        /// wrapper is a named node whose model is a TabPageViewModelXpf; a group parent or an
        /// unnamed node gives null.
        /// </summary>
        internal TabPageViewModelXpf GetParentPageViewModel(string itemName) {
            DashboardItemWrapper tabPage = GetLayoutNode(Layout, Layout, itemName, true);
            return (tabPage != null && !String.IsNullOrEmpty(tabPage.DashboardLayoutNode.DashboardItemName)) ? models[tabPage.DashboardLayoutNode.DashboardItemName] as TabPageViewModelXpf : null;
        }

        /// <summary>
        /// A page with ShowChildItemAsParent and exactly one named, non-group child lets that child
        /// stand in for it; otherwise the page model itself is returned. For example, a page
        /// holding only a grid returns the grid's model, while a page holding a grid and a chart
        /// returns the page.
        /// </summary>
        internal BaseDashboardItemViewModelXpf GetActualPageCommandViewModel(string tabPageName) {
            BaseDashboardItemViewModelXpf result = models[tabPageName];
            if(result.ShowChildItemAsParent) {
                DashboardItemWrapper child = GetLayoutNode(Layout, Layout, tabPageName, false);
                if(child != null) {
                    List<DashboardItemWrapper> children = child.Children.ToList();
                    if(children.Count == 1 && !String.IsNullOrEmpty(children[0].DashboardLayoutNode.DashboardItemName)) {
                        BaseDashboardItemViewModelXpf childModel = models[children[0].DashboardLayoutNode.DashboardItemName];
                        if(!childModel.IsGroup) {
                            return childModel;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Depth-first, pre-order search where the first match wins. With returnParent it returns
        /// the wrapper that contains the match, and for a match at the root that is the root
        /// itself, because callers pass Layout as both arguments. The result is null when no node
        /// has the name.
        /// </summary>
        DashboardItemWrapper GetLayoutNode(DashboardItemWrapper parent, DashboardItemWrapper node, string name, bool returnParent) {
            if(node.DashboardLayoutNode.DashboardItemName == name) {
                return returnParent ? parent : node;
            }
            else {
                foreach(DashboardItemWrapper item in node.Children) {
                    DashboardItemWrapper child = GetLayoutNode(node, item, name, returnParent);
                    if(child != null)
                        return child;
                }
                return null;
            }
        }

        /// <summary>
        /// Copies client state from the items of another dashboard view model that have the same
        /// names here; names that are missing here are ignored.
        /// </summary>
        internal bool Assign(DashboardViewModelXpf viewModel) {
            bool result = false;
            foreach(KeyValuePair<string, BaseDashboardItemViewModelXpf> pair in viewModel.Models) {
                if(models.ContainsKey(pair.Key)) {
                    BaseDashboardItemViewModelXpf model = models[pair.Key];
                    BaseDashboardItemViewModelXpf assigningModel = pair.Value;
                    model.AssignClientState(assigningModel);
                    IDashboardInteractivityItem interactivityItem = model;
                    if(interactivityItem != null) {
                        // When the interactivity state actually changed, the item is invalidated
                        // even if the controller would otherwise treat it as current.
                        bool isDirty = interactivityItem.Assign(assigningModel);
                        if(isDirty) {
                            dependencyController.ForceInvalidateItem(pair.Key);
                        }
                        // The result is true once any matching item is assigned, whether or not it
                        // was dirty.
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Select returns a lazy sequence, so each enumeration reads the parameter values current
        /// at that moment. An empty array is returned when the control has no dashboard.
        /// </summary>
        internal IEnumerable<DashboardParameterState> GetParametersStates() {
            DashboardCommon.Dashboard dashboard = this.DashboardControl.Dashboard;
            if (dashboard != null) {
                return dashboard.Parameters.Select(p => new DashboardParameterState(p.Name, p.Value, p.Type));
            }
            return new DashboardParameterState[0];
        }

        internal DashboardState GetDashboardState() {
            DashboardState dashboardState = new DashboardState();
            dashboardState.Parameters.AddRange(GetParametersStates());
            // Only items with a non-null, non-empty state are kept, so the snapshot stays limited
            // to items that carry interactivity.
            dashboardState.Items = models.Values.Where(i => i.ItemState != null && !i.ItemState.IsEmpty()).Select(i => i.ItemState).ToList();

            return dashboardState;
        }

        /// <summary>
        /// Starts from every model name and removes what is not on screen. For a tab container with
        /// pages A (selected) and B, it removes the container itself, page B and the items inside
        /// B, and keeps A and its contents.
        /// </summary>
        List<string> GetAffectedItems() {
            List<string> result = models.Keys.ToList();
            DashboardCommon.Dashboard dashboard = this.DashboardControl.Dashboard;
            if(dashboard != null) {
                foreach(DashboardItem item in dashboard.Items) {
                    TabContainerDashboardItem containerItem = item as TabContainerDashboardItem;
                    if(containerItem != null) {
                        result.Remove(containerItem.ComponentName);
                        DashboardLayoutGroup tabContainerControl = LayoutHelper.FindElementByName(this.DashboardControl, containerItem.ComponentName) as DashboardLayoutGroup;
                        // The selected page is read from the live layout group of the container
                        // and then looked up in the dashboard's TabPages by that group's name.
                        DashboardTabPage selectedPage = dashboard.TabPages[(tabContainerControl.SelectedItem as DashboardLayoutGroup).Name];
                        foreach(DashboardTabPage page in dashboard.TabPages.Where(p => p.TabContainer.ComponentName == tabContainerControl.Name && p != selectedPage)) {
                            result.Remove(page.ComponentName);
                            DashboardExportModelConfigurator.RemoveInvisibleItems(result, dashboard, page);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one client state per affected name; a name without a model makes the indexer
        /// throw.
        /// </summary>
        ViewerState GetViewerState(Size size, IEnumerable<string> affectedItems) {
            Dictionary<string, ItemViewerClientState> itemClientState = new Dictionary<string, ItemViewerClientState>();
            foreach(string item in affectedItems) {
                itemClientState.Add(item, models[item].GetItemClientState());
            }
            // The title height is the rendered height of the title presenter, or 40 when no
            // element with that name is found.
            var titlePresenter = LayoutHelper.FindElementByName(this.DashboardControl, "DashboardTitlePresenter");
            return new ViewerState() {
                ItemsState = itemClientState,
                Size = size.ConvertSize(),
                TitleHeight = titlePresenter != null ? (int)titlePresenter.ActualHeight : 40,
                ItemPadding = new DashboardItemPadding(0),
                GroupPadding = new DashboardItemPadding(0)
            };
        }

        /// <summary>
        /// The public path forces a parameter apply once the state is set.
        /// </summary>
        internal void SetDashboardState(DashboardState state) {
            SetDashboardState(state, true);
        }

        /// <summary>
        /// A null state is ignored.
        /// </summary>
        void SetDashboardState(DashboardState state, bool forceReload) {
            if (state == null) return;
            // Parameters are first reset, then the ones named in the state get its values;
            // parameters absent from the state keep their reset values.
            if (state.Parameters != null && state.Parameters.Count > 0) {
                ParametersViewModel.Reset();
                foreach (ParameterViewModel parameterModel in ParametersViewModel.ItemViewModels) {
                    var parameterState = state.Parameters.FirstOrDefault(p => p.Name == parameterModel.Name);
                    if (parameterState != null) {
                        parameterModel.Value = parameterState.Value;
                    }
                }
            }

            // CanApply is checked after the parameter values are set but before the item states
            // are applied.
            bool performForceReload = forceReload && ParametersViewModel.CanApply();
            if (state.Items != null) {
                foreach (BaseDashboardItemViewModelXpf itemModel in models.Values) {
                    // An item missing from the state gets an empty state, so applying a state
                    // clears interactivity on every item it does not mention.
                    var stateValue = state.Items.FirstOrDefault(s => s.ItemName == itemModel.DashboardItemName)
                        ?? new DashboardItemState(itemModel.DashboardItemName);
                    // Only items whose current state differs are updated, which avoids needless
                    // reloads of items that already match.
                    if (itemModel.ItemState == null || !itemModel.ItemState.IsEquals(stateValue)) {
                        if (!models.ContainsKey(stateValue.ItemName)) {
                            throw new InvalidOperationException(String.Format("Cannot find a specific DashboardItem with the following name: {0}", stateValue.ItemName));
                        }
                        models[stateValue.ItemName].SetItemState(stateValue);
                    }
                }
            }

            // Apply runs last, after item states are in place. The interface path passes false, so
            // it never triggers Apply.
            if (performForceReload) {
                ParametersViewModel.Apply();
            }
        }
        internal void SetSelectedTabPage(string tabContainerName, string tabPageName, bool isSelected) {
            models[tabContainerName].SetSelectedTabPage(tabPageName, isSelected);
        }

        /// <summary>
        /// Looks up which tab container owns the page through the dashboard, then forwards the
        /// selection to that container's model.
        /// </summary>
        internal void RaiseSelectedTabChanged(string tabPageName, bool isSelected) {
            DashboardCommon.Dashboard dashboard = this.DashboardControl.Dashboard;
            SetSelectedTabPage(dashboard.TabPages[tabPageName].TabContainer.ComponentName, tabPageName, isSelected);
        }

        internal List<DashboardItemState> GetMasterItemsState(string itemName) {
            return dependencyController.GetMasterItemsState(itemName);
        }

        public virtual ParametersViewModel CreateParametersViewModel() {
            return ViewModelSource.Create(() => new ParametersViewModel(this));
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing, unlike the dictionary indexers
        /// used elsewhere.
        /// </summary>
        public BaseDashboardItemViewModelXpf GetItemModel(string dashboardItemName) {
            BaseDashboardItemViewModelXpf result = null;
            if (models.TryGetValue(dashboardItemName, out result))
                return result;
            return null;
        }

        /// <summary>
        /// Raised by the dependency controller. The sender must be an item view model, since it is
        /// cast without a check.
        /// </summary>
        void OnItemUpdated(object sender, EventArgs e) {
            // The title's master filter text is rebuilt from every item, not only the sender,
            // because filters on any master item show up in the title.
            Title.MasterFilterValues = GetActualMasterFilterValues();
            ((BaseDashboardItemViewModelXpf)sender).UpdateCaption();
        }

        /// <summary>
        /// Returns one bare value when there is exactly one filter with one value, the list of
        /// filters when there are more, and null when there are none.
        /// </summary>
        object GetActualMasterFilterValues() {
            var masterFilterValues = new List<TitleMasterFilterValue>();
            foreach(var item in interactivityItems.Values) {
                foreach(var masterFilterValue in item.GetMasterFilterValues()) {
                    TitleMasterFilterValue filterValue = new TitleMasterFilterValue(masterFilterValue);
                    masterFilterValues.Add(filterValue);
                    // The ellipsis is added to Values, so it counts toward the single-value check
                    // below. One filter holding USA returns just USA, but the same filter when
                    // truncated holds USA and the ellipsis and returns the list.
                    if(masterFilterValue.Truncated) {
                        filterValue.Values.Add("...");
                    }
                }
            }
            if(masterFilterValues.Count == 1 && masterFilterValues[0].Values.Count == 1)
                return masterFilterValues[0].Values[0];
            return masterFilterValues.Any() ? masterFilterValues : null;
        }

        /// <summary>
        /// Invalidates the attached control so it redraws after the controller loads data; without
        /// a control it does nothing.
        /// </summary>
        void OnLoadData(object sender, EventArgs e) {
            this.With(x => x.DashboardControl).Do(x => { x.Invalidate(); });
        }

        /// <summary>
        /// Builds the wrapper tree recursively and depth-first, so models and interactivityItems
        /// are filled in pre-order. Children are walked only for group nodes.
        /// </summary>
        DashboardItemWrapper CreateLayout(IDashboardLayoutNode layoutNode, bool isFullscreenMode) {
            DashboardItemWrapper wrapper = new DashboardItemWrapper();
            wrapper.DashboardLayoutNode = layoutNode;
            string dashboardItemName = layoutNode.DashboardItemName;
            DashboardLayoutNodeType nodeType = layoutNode.NodeType;
            if(nodeType == DashboardLayoutNodeType.Element) {
                wrapper.ViewModel = CreateViewModel(dashboardItemName, isFullscreenMode);
            }
            else {
                // A group node without an item name is a purely logical group. It gets a
                // LayoutGroupViewModel and is not registered in either dictionary.
                if(String.IsNullOrEmpty(dashboardItemName)) {
                    wrapper.ViewModel = CreateLogicalGroupViewModel();
                }
                else {
                    wrapper.ViewModel = CreateViewModel(dashboardItemName, isFullscreenMode);
                }
                foreach(IDashboardLayoutNode child in layoutNode.ChildNodes) {
                    wrapper.AddChild(CreateLayout(child, isFullscreenMode));
                }
            }
            return wrapper;
        }

        protected internal virtual ILayoutItemViewModel CreateLogicalGroupViewModel() {
            return ViewModelSource.Create(() => new LayoutGroupViewModel(this));
        }

        /// <summary>
        /// Maps the item type string from the data service to a concrete view model. Chart, scatter
        /// chart and pie also receive the DashboardItem, and the four map types share
        /// MapItemViewModelXpf.
        /// </summary>
        protected virtual ILayoutItemViewModel CreateViewModel(string itemName, bool isFullscreenMode) {
            var itemModel = XpfDataService.GetItemModel(itemName);

            BaseDashboardItemViewModelXpf viewModelXpf;
            switch(itemModel.ItemType) {
                case "GROUP":
                    viewModelXpf = ViewModelSource.Create(() => new GroupViewModelXpf(this, itemName));
                    break;
                case "TABPAGE":
                    viewModelXpf = ViewModelSource.Create(() => new TabPageViewModelXpf(this, itemName));
                    break;
                case "TABCONTAINER":
                    viewModelXpf = ViewModelSource.Create(() => new TabContainerViewModelXpf(this, itemName));
                    break;
                case "TEXT":
                    viewModelXpf = ViewModelSource.Create(() => new TextBoxItemViewModelXpf(this, itemName));
                    break;
                case "IMAGE":
                    viewModelXpf = ViewModelSource.Create(() => new ImageItemViewModelXpf(this, itemName));
                    break;
                case "BOUNDIMAGE":
                    viewModelXpf = ViewModelSource.Create(() => new BoundImageItemViewModelXpf(this, itemName));
                    break;
                case "GRID":
                    viewModelXpf = ViewModelSource.Create(() => new GridItemViewModelXpf(this, itemName));
                    break;
                case "CHART":
                    viewModelXpf = ViewModelSource.Create(() => new ChartItemViewModelXpf(this, itemName, itemModel.DashboardItem));
                    break;
                case "SCATTERCHART":
                    viewModelXpf = ViewModelSource.Create(() => new ScatterChartItemViewModelXpf(this, itemName, itemModel.DashboardItem));
                    break;
                case "COMBOBOX":
                    viewModelXpf = ViewModelSource.Create(() => new ComboBoxDashboardItemViewModelXpf(this, itemName));
                    break;
                case "LISTBOX":
                    viewModelXpf = ViewModelSource.Create(() => new ListBoxDashboardItemViewModelXpf(this, itemName));
                    break;
                case "TREEVIEW":
                    viewModelXpf = ViewModelSource.Create(() => new TreeViewDashboardItemViewModelXpf(this, itemName));
                    break;
                case "DATEFILTER":
                    viewModelXpf = ViewModelSource.Create(() => new DateFilterDashboardItemViewModelXpf(this, itemName));
                    break;
                case "RANGEFILTER":
                    viewModelXpf = ViewModelSource.Create(() => new RangeItemViewModelXpf(this, itemName));
                    break;
                case "TREEMAP":
                    viewModelXpf = ViewModelSource.Create(() => new TreemapItemViewModelXpf(this, itemName));
                    break;
                case "CARD":
                    viewModelXpf = ViewModelSource.Create(() => new CardItemViewModelXpf(this, itemName));
                    break;
                case "GAUGE":
                    viewModelXpf = ViewModelSource.Create(() => new GaugeItemViewModelXpf(this, itemName));
                    break;
                case "PIVOT":
                    viewModelXpf = ViewModelSource.Create(() => new PivotItemViewModelXpf(this, itemName));
                    break;
                case "CHOROPLETHMAP":
                case "GEOPOINTMAP":
                case "BUBBLEMAP":
                case "PIEMAP":
                    viewModelXpf = ViewModelSource.Create(() => new MapItemViewModelXpf(this, itemName));
                    break;
                case "PIE":
                    viewModelXpf = ViewModelSource.Create(() => new PieItemViewModelXpf(this, itemName, itemModel.DashboardItem));
                    break;
                case "CUSTOMITEM":
                    viewModelXpf = ViewModelSource.Create(() => new CustomItemViewModelXpf(this, itemName));
                    break;
                default:
                    viewModelXpf = null;
                    break;
            }
            // The flags are set before Initialize(itemModel) runs, and the events are subscribed
            // after it.
            viewModelXpf.UseNeutralFilterMode = UseNeutralFilterMode;
            // Group-kind models are kept out of interactivityItems, so data loading, master
            // filters and export client info skip them.
            if(!viewModelXpf.IsGroup) {
                interactivityItems[itemName] = viewModelXpf;
            }
            // A repeated item name replaces the earlier entry in both dictionaries.
            models[itemName] = viewModelXpf;
            viewModelXpf.IsFullscreenMode = isFullscreenMode;
            viewModelXpf.Initialize(itemModel);
            SubscribeEvents(viewModelXpf);
            return viewModelXpf;
        }

        /// <summary>
        /// Each handler checks the dashboard-level event at the moment it fires, so subscribers
        /// added after the item was created still get the event. The item stays the sender.
        /// </summary>
        void SubscribeEvents(BaseDashboardItemViewModelXpf viewModelXpf) {
            viewModelXpf.DrillDownPerformed += (s, e) => { if(DrillDownPerformed != null) DrillDownPerformed(s, e); };
            viewModelXpf.DrillUpPerformed += (s, e) => { if(DrillUpPerformed != null) DrillUpPerformed(s, e); };
            viewModelXpf.MasterFilterCleared += (s, e) => { if(MasterFilterCleared != null) MasterFilterCleared(s, e); };
            viewModelXpf.MasterFilterSet += (s, e) => { if(MasterFilterSet != null) MasterFilterSet(s, e); };
            viewModelXpf.ItemMouseUp += (s, e) => { if(ItemMouseUp != null) ItemMouseUp(s, e); };
            viewModelXpf.ItemMouseDown += (s, e) => { if(ItemMouseDown != null) ItemMouseDown(s, e); };
            viewModelXpf.ItemMouseDoubleClick += (s, e) => { if(ItemMouseDoubleClick != null) ItemMouseDoubleClick(s, e); };
            viewModelXpf.ItemMouseMove += (s, e) => { if(ItemMouseMove != null) ItemMouseMove(s, e); };
            viewModelXpf.ItemMouseWheel += (s, e) => { if(ItemMouseWheel != null) ItemMouseWheel(s, e); };
            viewModelXpf.ItemMouseEnter += (s, e) => { if(ItemMouseEnter != null) ItemMouseEnter(s, e); };
            viewModelXpf.ItemMouseLeave += (s, e) => { if(ItemMouseLeave != null) ItemMouseLeave(s, e); };
            viewModelXpf.ItemVisualInteractivity += (s, e) => { if(ItemVisualInteractivity != null) ItemVisualInteractivity(s, e); };
            viewModelXpf.ItemSelectionChanged += (s, e) => { if(ItemSelectionChanged != null) ItemSelectionChanged(s, e); };
            viewModelXpf.ContentArrangerCreating += (sender, e) => { if(ItemContentArrangerCreating != null) ItemContentArrangerCreating(sender, e); };
        }

        /// <summary>
        /// Applies to every model, groups and tab pages included.
        /// </summary>
        public void ActualizeInteractivity() {
            foreach(var model in models.Values) {
                model.ActualizeInteractivityController();
            }
        }

        /// <summary>
        /// Takes the interactivity controller of the same-named item in the other view model; items
        /// missing there are skipped.
        /// </summary>
        public void AssignVisualInteractivity(DashboardViewModelXpf dashboardViewModel) {
            foreach(var model in models.Values) {
                BaseDashboardItemViewModelXpf itemModel = dashboardViewModel.GetItemModel(model.DashboardItemName);
                if (itemModel == null)
                    continue;
                var controller = itemModel.InteractivityController;
                model.AssignVisualInteractivity(controller);
            }
        }

        #region IDashboardInteractivityItemProvider
        IDashboardControl IDashboardInteractivityItemProvider.DashboardControl {
            get {
                return DashboardControl;
            }
        }
        /// <summary>
        /// Lists only non-group item names, which is the set the dependency controller works with.
        /// </summary>
        IEnumerable<string> IDashboardInteractivityItemProvider.GetItems() {
            return this.interactivityItems.Keys;
        }
        /// <summary>
        /// Evaluated lazily, so it reflects each item's IsLoading at the time the caller enumerates
        /// it.
        /// </summary>
        IEnumerable<string> IDashboardInteractivityItemProvider.GetLoadingItems() {
            return interactivityItems.Where(p => p.Value.IsLoading).Select(p => p.Key);
        }
        IDashboardInteractivityItem IDashboardInteractivityItemProvider.GetItem(string name) {
            return GetItem(name);
        }
        IDashboardInteractivityItem IDashboardInteractivityItemProvider.GetMasterItem(string name) {
            return GetMasterItem(name);
        }
        /// <summary>
        /// Override point that lets a subclass supply a different master item; by default it is the
        /// same lookup as GetItem.
        /// </summary>
        protected virtual IDashboardInteractivityItem GetMasterItem(string name) {
            return GetItem(name);
        }

        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        IDashboardInteractivityItem GetItem(string name) {
            if(!interactivityItems.ContainsKey(name)) {
                return null;
            }
            return interactivityItems[name];
        }
        DashboardItemDataInfo IDashboardInteractivityItemProvider.GetItemData(string name, List<DashboardItemState> masterItemStates, System.Threading.CancellationToken token) {
            return GetItemData(name, masterItemStates, token);
        }
        /// <summary>
        /// Loads the item with the states of its master items and the caller's token, then returns
        /// the data the item now holds. The name must belong to a non-group item, since a null
        /// result from GetItem is not checked.
        /// </summary>
        protected virtual DashboardItemDataInfo GetItemData(string name, List<DashboardItemState> masterItemStates, System.Threading.CancellationToken token) {
            IDashboardInteractivityItem itemModel = GetItem(name);
            itemModel.LoadData(masterItemStates, token);
            return itemModel.ItemData;
        }
        DashboardState IDashboardInteractivityItemProvider.GetDashboardState() {
            return this.GetDashboardState();
        }
        /// <summary>
        /// Passes false, so an initial state coming through the provider never calls
        /// ParametersViewModel.Apply.
        /// </summary>
        void IDashboardInteractivityItemProvider.SetDashboardState(DashboardState initialState) {
            this.SetDashboardState(initialState, false);
        }

        /// <summary>
        /// Returns the same args object, so the caller sees any InitialState that handlers
        /// replaced.
        /// </summary>
        SetInitialDashboardStateBaseEventArgs IDashboardInteractivityItemProvider.RaiseInitialState(DashboardCommon.Dashboard dashboard, DashboardState initialState) {
            SetInitialDashboardStateWpfEventArgs eventArgs = new SetInitialDashboardStateWpfEventArgs(dashboard) { InitialState = initialState };
            RaiseInitialState(eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// The control raises its event first, and handlers may replace InitialState. The parameter
        /// values are then copied by name from the resulting state into the dashboard's parameters;
        /// parameters it does not name keep their values.
        /// </summary>
        protected virtual void RaiseInitialState(SetInitialDashboardStateWpfEventArgs args) {
            if (this.DashboardControl != null) {
                this.DashboardControl.RaiseInitialState(args);
                if (this.DashboardControl.Dashboard != null && args.InitialState != null && args.InitialState.Parameters != null) {
                    foreach (DashboardCommon.DashboardParameter parameter in this.DashboardControl.Dashboard.Parameters) {
                        DashboardParameterState parameterState = args.InitialState.Parameters.FirstOrDefault(p => p.Name == parameter.Name);
                        if (parameterState != null) {
                            parameter.Value = parameterState.Value;
                        }
                    }
                }
            }
        }
        #endregion

        public override IList<string> GetPdfProperties() {
            return PdfPropertiesContainer.ExportToPdfDashboardOptions;
        }

        public override IList<string> GetExcelProperties() {
            return ExcelPropertiesContainer.ExportToExcelDashboardOptions;
        }

        /// <summary>
        /// Builds client export info for each non-group item, keyed by item name.
        /// </summary>
        public ClientExportInfoOwner GetExportStateOwner() {
            Dictionary<string, ClientExportInfo> clientExportInfo = new Dictionary<string, ClientExportInfo>();
            foreach(var itemName in this.interactivityItems.Keys) {
                clientExportInfo.Add(itemName, models[itemName].CreateClientExportInfo());
            }
            return new ClientExportInfoOwner(clientExportInfo);
        }
    }
}
