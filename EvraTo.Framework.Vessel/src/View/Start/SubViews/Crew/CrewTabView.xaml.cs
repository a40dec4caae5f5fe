/*
 * Code-behind for a WPF user control that holds no logic of its own; the constructor just builds
 * the tree declared in markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    /// <summary>
    /// Interaction logic for CrewTabView.xaml
    /// </summary>
    public partial class CrewTabView : UserControl
    {
        public CrewTabView()
        {
            // InitializeComponent creates the elements declared in XAML, so named parts stay null
            // until this call returns.
            InitializeComponent();
        }
    }
}
