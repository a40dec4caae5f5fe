namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Interaction logic for AddChangeOverHoursView.xaml
    /// </summary>
    public partial class AddChangeOverHoursView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddChangeOverHoursView"/> class.
        /// </summary>
        public AddChangeOverHoursView()
        {
            // InitializeComponent loads the XAML and assigns the named fields, so code in the
            // constructor must not touch controls such as ComboBoxRenteviaRegion or ButtonSave before
            // this call.
            this.InitializeComponent();
        }
    }
}
