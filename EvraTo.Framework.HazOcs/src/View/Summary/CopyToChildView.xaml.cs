using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Summary
{
    /// <summary>
    /// Interaction logic for CopyToChildView.xaml
    /// </summary>
    public partial class CopyToChildView : UserControl
    {
        public CopyToChildView()
        {
            InitializeComponent();
        }
    }
}
