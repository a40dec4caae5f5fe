/*
 * Code-behind for a WPF user control, holding no logic beyond XAML loading.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Attachments
{
    public partial class AttachmentsNavigationView : UserControl
    {
        #region Constructor

        public AttachmentsNavigationView()
        {
            // Named XAML elements can only be used after this call returns.
            InitializeComponent();
        }

        #endregion
    }
}
