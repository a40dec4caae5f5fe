/*
 * Code-behind for a WPF user control that adds no members, so the XAML alone defines it.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HdmPurchaseHistorySubTabView : UserControl
    {
        #region Constructor

        public HdmPurchaseHistorySubTabView()
        {
            // Creates the markup's elements.
            InitializeComponent();
        }

        #endregion
    }
}
