using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Hosts the crew bio-data navigation: shows its data context through its data template.
    /// </summary>
    public class CrewBioDataNavigationControl : ContentControl
    {
        public CrewBioDataNavigationControl()
        {
            // Shows the view model it is given as data context through its data template.
            SetBinding(ContentProperty, new Binding());
        }
    }
}
