/*
 * Backs a WPF user control with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    public partial class ManagementAuthorizationView : UserControl
    {
        public ManagementAuthorizationView()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
