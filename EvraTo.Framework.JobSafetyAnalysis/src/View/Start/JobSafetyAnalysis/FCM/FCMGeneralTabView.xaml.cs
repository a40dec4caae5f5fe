/*
 * Code-behind whose sole work is loading its XAML-declared layout on construction.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.FCM
{
    public partial class FCMGeneralTabView
    {
        public FCMGeneralTabView()
        {
            InitializeComponent();
        }
    }
}
