namespace EvraTo.Framework.GrossPayroll.View.Start
{
    /// <summary>
    /// Interaction logic for AddEditPayscaleItemView.xaml
    /// </summary>
    public partial class AddEditPayscaleItemView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditPayscaleItemView"/> class.
        /// </summary>
        public AddEditPayscaleItemView()
        {
            // Loads the XAML layout and wires its named elements; any code touching those elements
            // must run after this call, or they are still null.
            this.InitializeComponent();
        }
    }
}
