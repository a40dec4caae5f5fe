/*
 * Hosts a WPF user control whose whole content and behaviour come from its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.ImportExportRequest
{
    /// <summary>
    /// Interaction logic for ImportExportRequestPackageView.xaml
    /// </summary>
    public partial class ImportExportRequestPackageView : UserControl
    {
        #region Constructor

        public ImportExportRequestPackageView()
        {
            // The generated InitializeComponent creates the child elements from markup, so any
            // code touching them must follow this call.
            InitializeComponent();
        }

        #endregion
    }
}
