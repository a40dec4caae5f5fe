using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for ViewLinkedServiceRequisitiondialogView.xaml
    /// </summary>
    public partial class ViewLinkedServiceRequisitionDialogView : UserControl
    {
    }
}
