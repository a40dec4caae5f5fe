#region using directives





using System.Windows;

using System.Windows.Controls;








using EvraTo.Framework.Resource.Controls;


using Telerik.Windows.Controls;

#endregion

/// <summary>

/// The View.AddHazOcc.SafeAct namespace.

/// </summary>

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.SafeAct
{
    /// <summary>
    /// Interaction logic for AddSafeActDetailTabView.xaml
    /// </summary>
    public partial class AddSafeActDetailTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddSafeActDetailTabView"/> class.
        /// </summary>
        public AddSafeActDetailTabView()
        {
            // InitializeComponent loads the paired XAML; this form has no potential severity or
            // work stopped controls, so code shared with the unsafe act tab must not expect those
            // fields.
            InitializeComponent();
        }
    }
}
