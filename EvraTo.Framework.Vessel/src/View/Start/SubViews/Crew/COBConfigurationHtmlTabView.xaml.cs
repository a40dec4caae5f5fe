/*
 * Defines a WPF user control whose layout and bindings live in its XAML markup; this class adds no
 * behaviour beyond building it.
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
    /// Interaction logic for COBConfigurationHtmlTabView.xaml
    /// </summary>
    public partial class COBConfigurationHtmlTabView : System.Windows.Controls.UserControl
    {
        public COBConfigurationHtmlTabView()
        {
            // Creates the elements declared in the XAML; before this call, fields for named
            // elements are still null.
            InitializeComponent();
        }
    }
}
