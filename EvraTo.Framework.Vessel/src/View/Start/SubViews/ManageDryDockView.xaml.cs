/*
 * Code-behind for the dry dock management control, holding only a constructor that loads its XAML
 * layout through InitializeComponent.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews
{
    using System.Windows.Controls;
    #region Interaction logic for ManageDryDockView.xaml

    /// <summary> ManageDryDockData Logic </summary>
    public partial class ManageDryDockView : UserControl
    {
        public ManageDryDockView()
        {
            InitializeComponent();
        }
    }
    #endregion Interaction logic for ManageDryDockView.xaml
}
