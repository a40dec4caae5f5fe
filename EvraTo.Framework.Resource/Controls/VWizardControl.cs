using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Hosts a wizard: shows its data context (the wizard view model) through its data template.
    /// </summary>
    public class VWizardControl : ContentControl
    {
        public VWizardControl()
        {
            // Shows the view model it is given as data context through its data template.
            SetBinding(ContentProperty, new Binding());
        }
    }
}
