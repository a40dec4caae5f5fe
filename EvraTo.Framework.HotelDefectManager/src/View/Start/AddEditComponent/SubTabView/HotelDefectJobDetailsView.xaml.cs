/*
 * WPF user control whose code-behind only loads its XAML markup in the constructor.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common;



namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HotelDefectJobDetailsView : UserControl
    {
        #region Constructor

        public HotelDefectJobDetailsView()
        {
            // Loads the paired markup.
            InitializeComponent();
        }

        #endregion
    }
}
