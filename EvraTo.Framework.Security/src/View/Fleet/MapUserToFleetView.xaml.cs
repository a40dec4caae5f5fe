using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet
{
    /// <summary>
    /// Interaction logic for MapUserToFleetView.xaml
    /// </summary>
    public partial class MapUserToFleetView : UserControl
    {
        #region Constructor

        /// <summary>
        ///Initializes a new instance of the <see cref="MapUserToFleetView"/> class.
        /// </summary>
        public MapUserToFleetView()
            : base()
        {
            // The explicit base() call changes nothing, since UserControl's parameterless
            // constructor runs anyway. This builds both user grids and the search fields.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
