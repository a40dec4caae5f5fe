/*
 * Plain data shape for a physical drive row: name, description and manufacturer, all strings.
 */
namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class PhysicalDrivesDummyEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Manufacturer { get; set; }
    }
}
