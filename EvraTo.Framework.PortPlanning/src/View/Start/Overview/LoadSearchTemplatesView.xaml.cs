namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for LoadSearchTemplatesView.xaml
    /// </summary>
    public partial class LoadSearchTemplatesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadSearchTemplatesView"/> class.
        /// Load Search Templates View.
        /// </summary>
        public LoadSearchTemplatesView()
        {
            // This call loads the XAML; SidListControlTemplates, the detail fields and
            // GridViewCountryList are null until it returns, so later setup must come after it.
            this.InitializeComponent();
        }
    }
}
