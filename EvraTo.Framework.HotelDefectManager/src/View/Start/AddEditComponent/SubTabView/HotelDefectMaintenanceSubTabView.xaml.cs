/*
 * Code-behind for a WPF user control; the constructor's single call builds the whole control from
 * its XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.UserControls;


namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HotelDefectMaintenanceSubTabView : UserControl
    {
        #region Constructor


        public HotelDefectMaintenanceSubTabView()
        {
            // Named elements are usable only after this.
            InitializeComponent();
        }

        #endregion
    }
}
