namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Interaction logic for CrewLineupDialogView.xaml
    /// </summary>
    public partial class CrewLineupDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewLineupDialogView"/> class.
        /// Crew Lineup.
        /// </summary>
        public CrewLineupDialogView()
        {
            // Until this call loads the XAML, GridViewCrewLineup and the sign-on and sign-off
            // radio buttons are null, so later setup must follow it.
            this.InitializeComponent();
        }
    }
}
