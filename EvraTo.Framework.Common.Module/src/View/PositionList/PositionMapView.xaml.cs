/*
 * Code-behind for a user control laid out in XAML; its only logic opens clicked hyperlinks by
 * starting a process with the link address.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace EvraTo.Framework.Common.Module.View.PositionList
{
    /// <summary>
    /// Interaction logic for PositionMapView.xaml
    /// </summary>
    public partial class PositionMapView : UserControl
    {
        public PositionMapView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles RequestNavigate from hyperlinks declared in the XAML.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Passes the full URI text to Process.Start, so the link opens outside this control.
            System.Diagnostics.Process.Start(e.Uri.ToString());
        }
    }
}
