namespace EvraTo.Framework.Vessel.View.Start.SubViews.General {
    public partial class AddEditSurveyAndServicesDetailsDialogView : System.Windows.Controls.UserControl {
    }
}
