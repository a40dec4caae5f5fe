/*
 * Code-behind for a WPF user control whose constructor only loads the companion XAML markup, so
 * its layout and bindings live in that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Resource.ControlCustomizations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.ViewModel.Search;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.AddEumrv
{
    /// <summary>
    /// Interaction logic for GenerateVoyageNavigationView.xaml
    /// </summary>
    public partial class GenerateVoyageNavigationView : UserControl
    {
        public GenerateVoyageNavigationView()
        {
            // InitializeComponent is generated from the XAML at build time and builds the element
            // tree this control shows.
            InitializeComponent();
        }
    }
}
