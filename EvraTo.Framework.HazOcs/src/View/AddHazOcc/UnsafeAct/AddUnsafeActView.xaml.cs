#region using directives





using System.Windows;

using System.Windows.Controls;









#endregion

/// <summary>

/// The View.AddHazOcc.UnsafeAct namespace.

/// </summary>

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.UnsafeAct
{
    /// <summary>
    /// Interaction logic for AddUnsafeActView.xaml
    /// </summary>
    public partial class AddUnsafeActView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddUnsafeActView"/> class.
        /// </summary>
        public AddUnsafeActView()
        {
            // InitializeComponent builds the save and cancel frame and fills the VTabControl
            // field; code that adds the details tab to VTabControl must run after this call.
            InitializeComponent();
        }
    }
}
