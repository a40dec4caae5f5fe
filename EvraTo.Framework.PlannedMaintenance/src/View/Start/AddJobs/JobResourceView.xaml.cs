/*
 * WPF user control code-behind whose constructor just loads the layout declared in its XAML
 * markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    using Resource.Controls;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for JobResourceView.xaml
    /// </summary>
    public partial class JobResourceView : UserControl
    {
        public JobResourceView()
        {
            this.InitializeComponent();
        }
    }
}
