using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.Tabs
{
    /// <summary>
    /// Interaction logic for RoleMappedUserView.xaml
    /// </summary>
    public partial class RoleMappedUserView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public RoleMappedUserView()
        {
            // The busy indicator, toolbar and user grid named in markup exist only after this
            // call, so later setup belongs below it.
            InitializeComponent();
        }
    }
}
