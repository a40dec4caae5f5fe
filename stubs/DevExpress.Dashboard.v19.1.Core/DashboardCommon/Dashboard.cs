// Stand-in for the DevExpress dashboard model's Dashboard: the items, data sources, parameters and layout a dashboard is built from. No engine: nothing is computed or drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon
{
    public class Dashboard : Component, ISupportInitialize
    {
        private readonly List<DashboardItem> _items = new List<DashboardItem>();
        private readonly List<IDashboardDataSource> _dataSources = new List<IDashboardDataSource>();
        private readonly List<DashboardParameter> _parameters = new List<DashboardParameter>();
        private readonly DashboardTitle _title = new DashboardTitle();
        private XDocument _xml;

        public List<DashboardItem> Items
        {
            get { return _items; }
        }

        public List<IDashboardDataSource> DataSources
        {
            get { return _dataSources; }
        }

        public List<DashboardParameter> Parameters
        {
            get { return _parameters; }
        }

        public DashboardTitle Title
        {
            get { return _title; }
        }

        public DashboardLayoutGroup LayoutRoot { get; set; }

        public bool EnableAutomaticUpdates { get; set; }

        /// <summary>
        /// The pages of the tab containers among the items, looked up by component name.
        /// </summary>
        public DashboardTabPageCollection TabPages
        {
            get
            {
                DashboardTabPageCollection pages = new DashboardTabPageCollection(null);
                foreach (DashboardItem item in _items)
                {
                    TabContainerDashboardItem container = item as TabContainerDashboardItem;
                    if (container != null)
                        pages.AddRange(container.TabPages);
                    DashboardTabPage page = item as DashboardTabPage;
                    if (page != null && !pages.Contains(page))
                        pages.Add(page);
                }
                return pages;
            }
        }

        public event DashboardDataLoadingEventHandler DataLoading;

        /// <summary>
        /// Reads the dashboard file and keeps its XML. A file that is not there loads nothing, and
        /// the items built in code stay as they are.
        /// </summary>
        public void LoadFromXml(string filePath)
        {
            if (File.Exists(filePath))
                _xml = XDocument.Load(filePath);
        }

        /// <summary>
        /// The title view model made from the current title settings.
        /// </summary>
        public DevExpress.DashboardCommon.ViewModel.DashboardTitleViewModel CreateTitleViewModel()
        {
            return new DevExpress.DashboardCommon.ViewModel.DashboardTitleViewModel(_title.Text, _title.Visible, _title.ShowMasterFilterState);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
