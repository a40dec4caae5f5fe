/*
 * Code-behind for a WPF user control that defines no fields, handlers or properties, so all of its
 * layout and bindings come from the XAML it loads.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using Unity;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.Resource.UserControls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HdmSparesSubTabView : UserControl
    {
        #region Constructor

        public HdmSparesSubTabView()
        {
            // Code added to this constructor should come after this call to reach named elements.
            InitializeComponent();
            
        }




        #endregion
    }
}
