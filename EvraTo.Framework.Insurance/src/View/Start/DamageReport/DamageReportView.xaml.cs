/*
 * WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    public partial class DamageReportView : UserControl
    {
        public DamageReportView()
        {
            InitializeComponent();
        }
    }
}
