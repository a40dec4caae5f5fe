/*
 * Code-behind for a WPF user control that only builds its XAML-defined content and adds no logic
 * of its own.
 */
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ControlRoom
{
    public partial class ChangeVesselConfigurationView : UserControl
    {
        /// <summary>
        /// Initializes new instance
        /// </summary>
        public ChangeVesselConfigurationView()
        {
            // Loads the control's XAML, so named elements stay null until this call has run.
            this.InitializeComponent();
        }
    }
}
