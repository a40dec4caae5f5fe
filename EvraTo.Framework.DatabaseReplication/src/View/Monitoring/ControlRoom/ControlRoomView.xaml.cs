using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ControlRoom
{
    /// <summary>
    /// Interaction logic for ControlRoomView.xaml
    /// </summary>
    public partial class ControlRoomView : UserControl
    {
        /// <summary>
        /// Initialize class instances here
        /// </summary>
        public ControlRoomView()
        {
            // Loads the XAML; the named search controls, grid and column groups stay null until
            // this call returns.
            this.InitializeComponent();
        }
    }
}
