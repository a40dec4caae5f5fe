using System;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// A button of a custom dialog: its caption and what it does.
    /// </summary>
    public class ButtonCommand
    {
        /// <summary>
        /// Creates a button.
        /// </summary>
        public ButtonCommand(string content, Action action, object parameter = null)
        {
            Content = content;
            Action = action;
            Parameter = parameter;
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// Gets the action run when the button is pressed.
        /// </summary>
        public Action Action { get; private set; }

        /// <summary>
        /// Gets the value the button stands for.
        /// </summary>
        public object Parameter { get; private set; }
    }
}
