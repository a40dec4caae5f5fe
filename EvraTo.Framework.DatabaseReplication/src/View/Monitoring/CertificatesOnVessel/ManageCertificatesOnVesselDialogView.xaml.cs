/*
 * Code-behind for a WPF user control whose constructor only loads the XAML layout; the markup and
 * its bindings supply everything shown or done.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Resources.Language;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.CertificatesOnVessel
{
    /// <summary>
    /// ManageCertificatesOnVesselDialogView
    /// </summary>
    public partial class ManageCertificatesOnVesselDialogView : UserControl
    {
        /// <summary>
        /// ManageCertificatesOnVesselDialogView
        /// </summary>
        public ManageCertificatesOnVesselDialogView()
        {
            // Loads the XAML-defined elements; code added after this line can use named elements,
            // code placed before it cannot.
            InitializeComponent();
        }
    }
}
