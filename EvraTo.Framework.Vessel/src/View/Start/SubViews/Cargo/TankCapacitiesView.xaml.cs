/*
 * Code-behind for a WPF user control showing tank capacities, which only loads its XAML markup
 * when constructed and adds no behaviour.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Util;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    /// <summary>
    /// Interaction logic for TankCapacitiesView.xaml
    /// </summary>
    public partial class TankCapacitiesView : UserControl
    {
        public TankCapacitiesView()
        {
            // Must run in the constructor so the XAML elements exist before anything uses or
            // displays this control.
            InitializeComponent();
        }
    }
}
