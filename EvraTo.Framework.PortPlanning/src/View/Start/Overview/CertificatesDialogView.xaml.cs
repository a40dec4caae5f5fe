namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Interaction logic for CertificatesDialogView.xaml
    /// </summary>
    public partial class CertificatesDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CertificatesDialogView"/> class.
        /// Certificates Dialog View.
        /// </summary>
        public CertificatesDialogView()
        {
            // Loading the XAML here creates the grid and the radio buttons; any code touching
            // GridViewOrders or RadioButtonBoth must come after this call.
            this.InitializeComponent();
        }
    }
}
