/*
 * One breadcrumb step, made of a folder's id and name plus the command bound to navigate to that
 * folder.
 */
using System.Windows.Input;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class BreadcrumbItem
    {
        public string FolderId { get; set; }
        public string FolderName { get; set; }
        public ICommand NavigationCommand { get; set; }
    }
}
