/*
 * Defines a WPF user control built wholly from its XAML markup, with the constructor loading that
 * markup and no other logic.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls.DocumentViewer;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    /// <summary>
    /// Interaction logic for COBConfigurationNavigationView.xaml
    /// </summary>
    public partial class COBConfigurationNavigationView : System.Windows.Controls.UserControl
    {
        public COBConfigurationNavigationView()
        {
            // Builds the visual tree from the XAML, so any later constructor code that reads named
            // controls must come after it.
            InitializeComponent();
        }
    }
}
