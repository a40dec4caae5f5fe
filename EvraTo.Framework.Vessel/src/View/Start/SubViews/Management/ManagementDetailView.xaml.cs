/*
 * Code-behind for a WPF user control that only loads its XAML layout and adds no state, handlers
 * or members of its own.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Translation;
using EvraTo.Framework.Resource.Utils;

using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.CodeControls;


namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManagementDetailView.xaml
    /// </summary>
    public partial class ManagementDetailView : UserControl
    {
        #region Constructors
        /// <summary>
        /// parameterless constructor
        /// </summary>
        public ManagementDetailView()
        {
            // Loads the markup from ManagementDetailView.xaml and connects its named elements, so
            // these elements are null until this call finishes.
            InitializeComponent();
        }

        #endregion
    }
}
