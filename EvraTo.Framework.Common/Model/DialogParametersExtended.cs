using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// A dialog with a header, a message, an icon and any number of buttons.
    /// </summary>
    public class DialogParametersExtended
    {
        /// <summary>
        /// Creates the dialog description.
        /// </summary>
        public DialogParametersExtended(string header, string content, string iconContent, params ButtonCommand[] buttons)
        {
            Header = header;
            Content = content;
            IconContent = iconContent;
            Buttons = new List<ButtonCommand>(buttons ?? new ButtonCommand[0]);
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        public string Header { get; private set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// Gets the icon resource key.
        /// </summary>
        public string IconContent { get; private set; }

        /// <summary>
        /// Gets the buttons, in order.
        /// </summary>
        public IList<ButtonCommand> Buttons { get; private set; }
    }
}
