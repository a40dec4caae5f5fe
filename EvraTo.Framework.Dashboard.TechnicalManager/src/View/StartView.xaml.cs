/*
 * WPF user control whose code-behind holds a single constructor that loads its markup and does
 * nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Dashboard.TechnicalManager.View.Overview;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    public partial class StartView : UserControl
    {        
        public StartView()
        {
            // Instantiates the XAML content; code placed after this call can reach named elements,
            // while before it they are null.
            InitializeComponent();
        }
    }
}
