
namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    /// <summary>
    /// Interaction logic for CrewUnionAddEditDialogView.xaml
    /// </summary>
    public partial class CrewUnionAddEditDialogView
    {
        /// <summary>
        /// The base class is set by the markup root, UserControl, not by this partial declaration.
        /// </summary>
        public CrewUnionAddEditDialogView()
        {
            // Must run before the type box, number box or date pickers are read.
            InitializeComponent();
        }
    }
}
