using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
	/// <summary>
	/// Interaction logic for FreightOrderMemoView.xaml
	/// </summary>
    public partial class FreightOrderMemoView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreightOrderMemoView"/> class.
        /// </summary>
        public FreightOrderMemoView()
        {
            // InitializeComponent loads the markup and creates its named elements; until it runs,
            // fields declared in the XAML are null, so anything using them goes after this call.
            this.InitializeComponent();
        }
	}
}
