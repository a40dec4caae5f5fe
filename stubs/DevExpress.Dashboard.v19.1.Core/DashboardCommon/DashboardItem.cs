// Stand-in for the DevExpress dashboard model's DashboardItem: one item of a dashboard.
using System.ComponentModel;

namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// InteractivityOptions is one instance per item, made with it; BeginInit and EndInit do
    /// nothing here.
    /// </summary>
    public abstract class DashboardItem : ISupportInitialize
    {
        private readonly DashboardItemInteractivityOptions _interactivityOptions = new DashboardItemInteractivityOptions();

        public string ComponentName { get; set; }

        public string Name { get; set; }

        public bool ShowCaption { get; set; }

        public DashboardItem ParentContainer { get; set; }

        public DashboardItemInteractivityOptions InteractivityOptions
        {
            get { return _interactivityOptions; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
