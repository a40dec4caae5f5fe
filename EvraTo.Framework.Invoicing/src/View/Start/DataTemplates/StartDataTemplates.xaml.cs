/*
 * Code-behind class for a XAML resource dictionary; its constructor is empty and adds no resources
 * itself.
 */
using System.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.Invoicing.View.Start.DataTemplates
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        public StartDataTemplates()
        {
        }
    }
}
