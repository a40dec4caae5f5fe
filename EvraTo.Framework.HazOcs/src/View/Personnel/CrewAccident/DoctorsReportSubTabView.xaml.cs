/*
 * WPF user control defined by its XAML markup, with no added logic here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.CrewAccident
{
    /// <summary>
    /// Doctor's report sub tab.
    /// </summary>
    public partial class DoctorsReportSubTabView : UserControl
    {
        public DoctorsReportSubTabView()
        {
            // Must run before any element named in the XAML can be used.
            InitializeComponent();
        }
    }
}
