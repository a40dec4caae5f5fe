using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentRotation
{
    /// <summary> 
    /// Interaction logic for AddComponentRotationView.xaml 
    /// 
    /// </summary>
    public partial class AddComponentRotationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddComponentRotationView"/> class.
        /// </summary>
        public AddComponentRotationView()
        {
            // InitializeComponent creates every named control in the XAML, so code reaching those
            // fields must run after this call.
            InitializeComponent();
        }
    }
}
