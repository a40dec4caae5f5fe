#region using directives





using System.Windows;

using System.Windows.Controls;








using EvraTo.Framework.Resource.Controls;


using Telerik.Windows.Controls;

#endregion

/// <summary>

/// The View.AddHazOcc.UnsafeAct namespace.

/// </summary>

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.UnsafeAct
{
    /// <summary>
    /// Interaction logic for AddUnsafeActDetailTabView.xaml
    /// </summary>
    public partial class AddUnsafeActDetailTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddUnsafeActDetailTabView"/> class.
        /// </summary>
        public AddUnsafeActDetailTabView()
        {
            // InitializeComponent loads the paired XAML and assigns the named fields such as
            // ComboBoxClassification, ComboBoxPotentialSeverity and ItemsControlVRules; any access
            // to those fields before this call sees null.
            InitializeComponent();
        }
    }
}
