/*
 * Code-behind for a WPF user control whose only work is building the layout declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel;



namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AddEditComponentGeneralTabView.xaml
    /// </summary>
    public partial class AddEditComponentGeneralTabView : UserControl
    {
        public AddEditComponentGeneralTabView()
        {
            // Loads the XAML and wires its named elements; code touching those elements must come
            // after this call.
            InitializeComponent();
        }
    }
}
