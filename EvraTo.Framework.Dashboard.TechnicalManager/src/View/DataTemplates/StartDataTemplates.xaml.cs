/*
 * Code-behind half of a partial class that declares only a public parameterless constructor.
 */
using System.Windows.Controls;
using System.Windows;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Resource.Controls;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using StyleManager = EvraTo.Framework.Resource.Controls.StyleManager;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View.DataTemplates
{
    public partial class StartDataTemplates
    {
        /// <summary>
        /// Empty body, so creating an instance runs no logic of its own here.
        /// </summary>
        public StartDataTemplates()
        {

        }
    }
}
