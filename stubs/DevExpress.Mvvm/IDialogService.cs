// Stand-in for the DevExpress MVVM library's IDialogService: a service that shows a view in a dialog.
namespace DevExpress.Mvvm
{
    public interface IDialogService
    {
    }
}
