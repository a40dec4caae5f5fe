#region using directives





using System.Windows;

using System.Windows.Controls;








using EvraTo.Framework.Resource.Controls;


using Telerik.Windows.Controls;

#endregion

/// <summary>

/// The View.AddHazOcc.NearMiss namespace.

/// </summary>

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.NearMiss
{
    /// <summary>
    /// Interaction logic for AddNearMissDetailTabView.xaml
    /// </summary>
    public partial class AddNearMissDetailTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddNearMissDetailTabView"/> class.
        /// </summary>
        public AddNearMissDetailTabView()
        {
            // InitializeComponent loads the paired XAML; here the details group is named
            // GroupBoxDetials, and there is a category combo and an activity combo but no rule
            // checkbox list.
            InitializeComponent();
        }
    }
}
