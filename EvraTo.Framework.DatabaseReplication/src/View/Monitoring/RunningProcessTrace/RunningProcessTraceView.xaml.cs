#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.RunningProcessTrace
{
    /// <summary>
    /// Running process trace view.
    /// </summary>
    public partial class RunningProcessTraceView : UserControl
    {
        /// <summary>
        /// Running process trace view constructor.
        /// </summary>
        public RunningProcessTraceView()
        {
            // Builds the tree from the XAML. TextBoxKeyword, RadNumericForNoOfRecord and the grid
            // are null until then, so initialization code belongs below this line.
            this.InitializeComponent();
        }
    }
}
