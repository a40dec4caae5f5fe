using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A combo box of the delivery sources of a side-run inventory item.
    /// </summary>
    public class SideRunInventoryDeliverySourcesComboBox : ComboBox
    {
    }
}
