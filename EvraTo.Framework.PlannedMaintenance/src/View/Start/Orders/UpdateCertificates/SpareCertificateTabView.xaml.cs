/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML markup when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders.UpdateCertificates
{
    public partial class SpareCertificateTabView : UserControl
    {
        #region Constructor
        public SpareCertificateTabView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
