// Stand-in for Telerik's PDF viewer: the viewer's bookmark commands.
using System;
using System.Windows.Input;
using Telerik.Windows.Documents.Fixed.Model.Navigation;

namespace Telerik.Windows.Controls.FixedDocumentViewers
{
    public class FixedDocumentViewerCommandDescriptors
    {
        internal FixedDocumentViewerCommandDescriptors(RadPdfViewer viewer)
        {
            ActivateBookmarkItemCommandDescriptor = new CommandDescriptor(new ViewerCommand(p => viewer.ActivateBookmark(p as BookmarkItem)));
            SyncCurrentBookmarkItemCommandDescriptor = new CommandDescriptor(new ViewerCommand(p => viewer.SyncBookmark(p as BookmarkItem)));
        }

        /// <summary>Goes to the bookmark's page (parameter: the bookmark; null does nothing).</summary>
        public CommandDescriptor ActivateBookmarkItemCommandDescriptor { get; }

        /// <summary>Marks the bookmark as the current one (parameter: the bookmark or null).</summary>
        public CommandDescriptor SyncCurrentBookmarkItemCommandDescriptor { get; }

        private sealed class ViewerCommand : ICommand
        {
            private readonly Action<object> _execute;

            public ViewerCommand(Action<object> execute)
            {
                _execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                _execute(parameter);
            }
        }
    }
}
