/*
 * Code-behind for a WPF user control holding no logic of its own; construction only loads the
 * control's layout from its XAML partial, so any behaviour must come from that markup and its
 * bindings.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Model;
using EvraTo.Framework.Resource.Resources.Language;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.CertificatesOnVessel
{
    /// <summary>
    /// AddEditCertificateDetailsDialogView
    /// </summary>
    public partial class AddEditCertificateDetailsDialogView : UserControl
    {
        /// <summary>
        /// AddEditCertificateDetailsDialogView
        /// </summary>
        public AddEditCertificateDetailsDialogView()
        {
            // Builds the element tree declared in the XAML; named elements from the markup stay
            // null until this call returns.
            InitializeComponent();
        }
    }
}
