/*
 * WPF user control code-behind; layout and bindings live in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Attachments
{
    public partial class SupportingDocumentsAddEditView : UserControl
    {
        #region Constructor

        public SupportingDocumentsAddEditView()
        {
            // Loads the markup; any later constructor code must follow this call.
            InitializeComponent();
        }

        #endregion
    }
}
