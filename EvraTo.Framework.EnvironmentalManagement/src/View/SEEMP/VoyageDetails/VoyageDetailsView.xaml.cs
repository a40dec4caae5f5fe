/*
 * WPF user control whose code-behind only runs the generated InitializeComponent, so its content
 * and layout come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.VoyageDetails;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.VoyageDetails
{
    /// <summary>
    /// VoyageDetailsView.xaml
    /// </summary>
    public partial class VoyageDetailsView : UserControl
    {
        #region Constructors
        public VoyageDetailsView()
        {
            // InitializeComponent must run before any named XAML element is used, because those
            // elements stay null until it completes.
            this.InitializeComponent();
        }
        #endregion


    }
}
