// Stand-in for Telerik's PDF viewer: a viewer command as toolbars reach it.
using System.Windows.Input;

namespace Telerik.Windows.Controls.FixedDocumentViewers
{
    public class CommandDescriptor
    {
        public CommandDescriptor(ICommand command)
        {
            Command = command;
        }

        public ICommand Command { get; }
    }
}
