using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
    /// <summary>
    /// Interaction logic for HotelDefectHeadOfDepartmentView.xaml
    /// </summary>
    public partial class HotelDefectHeadOfDepartmentView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectHeadOfDepartmentView"/> class.
        /// </summary>
        public HotelDefectHeadOfDepartmentView()
        {
            // InitializeComponent loads the XAML and assigns the named fields; any code touching
            // RibbonHotelDefects, GridViewDefectBasket or other named controls must run after this
            // call, or those fields are still null.
            InitializeComponent();
        }
        #endregion
    }
}
