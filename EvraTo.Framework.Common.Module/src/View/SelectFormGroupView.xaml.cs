/*
 * Only runs the generated component initialisation, so the control's appearance comes entirely
 * from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for SelectFormGroupView.xaml
    /// </summary>
    public partial class SelectFormGroupView : UserControl
    {
        public SelectFormGroupView()
        {
            InitializeComponent();
        }
    }
}
