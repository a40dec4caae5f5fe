namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// Names used when building menus: the module whose security keys a menu checks and the icon
    /// geometries of the menu items.
    /// </summary>
    public static class MenuConstant
    {
        public const string Vessel = "Vessel";
        public const string ChangeSupplierGeometry = "ChangeSupplierGeometry";
    }
}
