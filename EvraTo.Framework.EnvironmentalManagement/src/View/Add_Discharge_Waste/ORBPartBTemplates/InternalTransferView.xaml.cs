namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Interaction logic for InternalTransferView.xaml.
    /// </summary>
    public partial class InternalTransferView : System.Windows.Controls.UserControl
    {    
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalTransferView"/> class.
        /// </summary>
        public InternalTransferView()
        {
            // InitializeComponent loads the XAML and assigns the named element fields, so code
            // using those elements must run after this call.
            InitializeComponent();
        }
        #endregion
    }
}
