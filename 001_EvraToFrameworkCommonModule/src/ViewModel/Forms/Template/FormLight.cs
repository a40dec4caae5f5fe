namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Template
{
    /// <summary>
    /// A generated form as the form lists show it: its id, name and whether it is in use.
    /// </summary>
    public class FormLight
    {
        /// <summary>
        /// The form's id; empty until the form is first saved.
        /// </summary>
        public string FormId { get; set; }

        /// <summary>
        /// The form's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether the form can be allocated and filled in.
        /// </summary>
        public bool IsActive { get; set; }
    }
}
