using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// Describes a module as the shell lists it: its name, icon and docking preference.
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// Creates the description of a module.
        /// </summary>
        /// <param name="name">The module name; views are registered under the same name.</param>
        /// <param name="icon">The icon shown in the module list.</param>
        /// <param name="layoutAnchorable">Whether the module opens as an anchorable pane.</param>
        public ModuleInfo(string name, BaseIconViewModel icon, bool layoutAnchorable = false)
        {
            Name = name;
            Icon = icon;
            LayoutAnchorable = layoutAnchorable;
        }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the icon of the module.
        /// </summary>
        public BaseIconViewModel Icon { get; private set; }

        /// <summary>
        /// Gets whether the module opens as an anchorable pane.
        /// </summary>
        public bool LayoutAnchorable { get; private set; }

        /// <summary>
        /// Gets or sets the name of the view opened when the module is chosen; when not set the module
        /// service picks the module's start view by name.
        /// </summary>
        public string StartViewName { get; set; }

        /// <summary>
        /// Gets or sets the file name of the assembly the module comes from ("EvraTo.Framework.Dashboard.CMP.dll").
        /// </summary>
        public string ModuleFilename { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return Name;
        }
    }
}
