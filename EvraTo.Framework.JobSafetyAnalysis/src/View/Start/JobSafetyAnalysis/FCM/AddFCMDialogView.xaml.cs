/*
 * Code-behind whose constructor only loads the controls declared in XAML.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.FCM
{
    public partial class AddFCMDialogView
    {
        public AddFCMDialogView()
        {
            InitializeComponent();
        }
    }
}
