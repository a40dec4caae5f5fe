/*
 * Code-behind for a WPF user control; its constructor only turns the XAML markup into the
 * control's content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AddEditComponentSparesTabView.xaml
    /// </summary>
    public partial class AddEditComponentSparesTabView : UserControl
    {
        public AddEditComponentSparesTabView()
        {
            // Without this call the control stays empty and its named-element fields stay null.
            InitializeComponent();
        }
    }
}
