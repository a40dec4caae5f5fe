/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.CloseWorkOrder
{
    public partial class HmmCloseWorkOrderDialogView : UserControl
    {
        #region Constructor


        public HmmCloseWorkOrderDialogView()
        {
            // Builds the content declared in the XAML; without it the control renders empty and
            // its named elements stay null.
            InitializeComponent();
        }
        #endregion
    }
}
