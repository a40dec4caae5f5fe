/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout for copying
 * components across a cabin area.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.CopyHDMComponentsToCabins
{
    /// <summary>
    /// Interaction logic for CopyComponentsAcrossCabinAreaView.xaml
    /// </summary>
    public partial class CopyComponentsAcrossCabinAreaView : UserControl
    {
        public CopyComponentsAcrossCabinAreaView()
        {
            InitializeComponent();
        }
    }
}
