/*
 * Code-behind for a WPF user control that adds no logic of its own; all content and bindings come
 * from its paired XAML markup.
 */
#region Namespace Directives

using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Resource.Views;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    #region Code

    /// <summary>
    /// Summary description for AddEditJobNavigationView.
    /// </summary>
    public partial class AddEditJobNavigationView : UserControl
    {
        #region Constructors and Destructors

        public AddEditJobNavigationView()
        {
            // Builds the element tree from that markup; skipping this call leaves the control
            // empty.
            this.InitializeComponent();
        }

        #endregion
    }

    #endregion
}
