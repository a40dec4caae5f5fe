/*
 * Declares the code-behind half of StartDataTemplates, whose parameterless constructor does no
 * initialisation work of its own.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;

namespace EvraTo.Framework.EngineLogBook.View.DataTemplates
{
    public partial class StartDataTemplates
    {
        public StartDataTemplates()
        {
        }
    }
}
