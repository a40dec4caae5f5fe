using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.User
{
    /// <summary>
    /// Interaction logic for MapVettingCategoryView.xaml.
    /// </summary>
    public partial class MapVettingCategoryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapVettingCategoryView" /> class.
        /// </summary>
        public MapVettingCategoryView()
        {
            // Builds the two category grids from the markup; named fields like
            // GridViewMappedRolesList stay null until this has run.
            this.InitializeComponent();
        }
    }
}
