/*
 * Defines a WPF user control whose content comes entirely from its XAML markup; this half of the
 * class only builds that markup.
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
    /// Interaction logic for AddEditCrewView.xaml
    /// </summary>
    public partial class AddEditCrewView : System.Windows.Controls.UserControl
    {
        public AddEditCrewView()
        {
            // Loads the XAML and creates its named elements, so any constructor code that uses
            // them must come after this call.
            InitializeComponent();
        }
    }
}
