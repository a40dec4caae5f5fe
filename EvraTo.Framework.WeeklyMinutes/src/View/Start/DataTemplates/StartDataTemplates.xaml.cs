/*
 * Code-behind for the start screen's data-template resource dictionary, which adds no logic.
 */
using System.Windows;

namespace EvraTo.Framework.WeeklyMinutes.View.Start.DataTemplates
{
    /// <summary>
    /// StartDataTemplates.xaml 的交互逻辑
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        public StartDataTemplates()
        {
        }
    }
}
