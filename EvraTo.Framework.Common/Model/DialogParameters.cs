using System;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// What an alert or confirmation dialog shows and what happens when it closes.
    /// </summary>
    public class DialogParameters
    {
        /// <summary>
        /// Gets or sets the header (title) of the dialog.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the content: a message or an element to show.
        /// </summary>
        public object Content { get; set; }

        /// <summary>
        /// Gets or sets the caption of the OK button.
        /// </summary>
        public object OkButtonContent { get; set; }

        /// <summary>
        /// Gets or sets the caption of the Cancel button.
        /// </summary>
        public object CancelButtonContent { get; set; }

        /// <summary>
        /// Gets or sets the icon resource key.
        /// </summary>
        public string IconContent { get; set; }

        /// <summary>
        /// Gets or sets the action called with the result when the dialog closes (true for OK).
        /// </summary>
        public Action<bool?> Closed { get; set; }

        /// <summary>
        /// Gets or sets the action called when the dialog opens.
        /// </summary>
        public Action Opened { get; set; }
    }
}
