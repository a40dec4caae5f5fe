/*
 * WPF code-behind for a user control whose only work is loading its XAML-defined layout when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    /// <summary>
    /// Interaction logic for CrewListView.xaml
    /// </summary>
    public partial class CrewListView : UserControl
    {
        public CrewListView()
        {
            InitializeComponent();
        }
    }
}
