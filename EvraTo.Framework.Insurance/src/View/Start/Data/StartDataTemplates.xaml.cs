/*
 * Code-behind for a WPF resource dictionary defined in XAML, so that the dictionary can be created
 * from code.
 */
using System.Windows;



namespace EvraTo.Framework.Insurance.View.Start.Data
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        public StartDataTemplates()
        {
            // Loads the resources declared in the markup into this dictionary.
            this.InitializeComponent();
        }
    }
}
