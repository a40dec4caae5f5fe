using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    ///  View Control for closing the Work Basket alert Popup
    /// </summary>
    public partial class CounterNotUpdatedDialogView : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public CounterNotUpdatedDialogView()
        {
            // InitializeComponent loads the paired XAML and assigns the named elements, such as
            // GridViewComponentList and ButtonClose; code that uses them must run after this call.
            InitializeComponent();
        }
        #endregion
    }
}
