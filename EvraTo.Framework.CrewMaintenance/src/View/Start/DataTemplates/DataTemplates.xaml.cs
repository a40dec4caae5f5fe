/*
 * Code-behind for a resource dictionary, and its empty constructor adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.DataTemplates
{
    public partial class DataTemplates : ResourceDictionary
    {
        public DataTemplates()
        {
        }
    }
}
