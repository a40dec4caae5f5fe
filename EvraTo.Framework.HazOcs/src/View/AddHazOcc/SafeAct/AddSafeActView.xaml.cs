#region using directives





using System.Windows;

using System.Windows.Controls;









#endregion

/// <summary>

/// The View.AddHazOcc.SafeAct namespace.

/// </summary>

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.SafeAct
{
    /// <summary>
    /// Interaction logic for AddSafeActView.xaml
    /// </summary>
    public partial class AddSafeActView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddSafeActView"/> class.
        /// </summary>
        public AddSafeActView()
        {
            // InitializeComponent builds the save and cancel frame and fills the VTabControl
            // field; code that adds the details tab to VTabControl must run after this call.
            InitializeComponent();
        }
    }
}
