/*
 * Code-behind for a user control that builds its interface from XAML and adds no logic or state.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI.ColorPickers;

namespace EvraTo.Framework.Common.Module.View.HazOcc
{
    /// <summary>
    /// Interaction logic for ViewAccidentReportsDialogView.xaml
    /// </summary>
    public partial class ViewAccidentReportsDialogView : UserControl
    {
        #region Constructor

        public ViewAccidentReportsDialogView()
        {
            // Loads the compiled XAML markup; without this call the control shows nothing.
            InitializeComponent();
        }

        #endregion
    }
}
