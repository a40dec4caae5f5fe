/*
 * Code-behind for a WPF user control with no C# logic. Its content comes from the paired XAML
 * file, which the constructor loads.
 */
using System.Runtime.ExceptionServices;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Resource;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;

namespace EvraTo.Framework.Dashboard.EntitySeniorManager.View
{
    /// <summary>
    /// Interaction logic for EntitySeniorMgmtJournalDetailView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtJournalDetailView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtJournalDetailView()
        {
            // Loads the compiled XAML for this control. Until this returns, the elements it
            // declares do not exist.
            InitializeComponent();
        }
    }
}
