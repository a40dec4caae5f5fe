#region using directives





using System.Windows;

using System.Windows.Controls;









#endregion

/// <summary>

/// The View.AddHazOcc.NearMiss namespace.

/// </summary>

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.NearMiss
{
    /// <summary>
    /// Interaction logic for AddNearMissView.xaml
    /// </summary>
    public partial class AddNearMissView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddNearMissView"/> class.
        /// </summary>
        public AddNearMissView()
        {
            // InitializeComponent builds the save and cancel frame and fills the VTabControl
            // field; code that adds the details tab to VTabControl must run after this call.
            InitializeComponent();
        }
    }
}
