using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.MapSystemArea;

namespace EvraTo.Framework.ProcurementTOM.View.TypeMaintainer.MapSystemArea
{
    /// <summary>
    /// Interaction logic for MapSystemAreasToTOMTypeView.xaml.
    /// </summary>
    public partial class MapSystemAreasToTOMTypeView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapSystemAreasToTOMTypeView"/> class.
        /// </summary>
        public MapSystemAreasToTOMTypeView()
        {
            // Builds the type header, system area tree and Save/Cancel buttons from XAML. Named
            // elements are null before this call.
            this.InitializeComponent();
        }
    }
}
