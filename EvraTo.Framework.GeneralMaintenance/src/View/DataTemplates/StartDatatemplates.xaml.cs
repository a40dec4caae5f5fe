/*
 * Code-behind for a WPF resource dictionary of data templates; its constructor does no work.
 */
using System.Windows;


namespace EvraTo.Framework.GeneralMaintenance.View.DataTemplates
{
    public partial class StartDataTemplates : ResourceDictionary
    {
        public StartDataTemplates()
        {
        }
    }
}
