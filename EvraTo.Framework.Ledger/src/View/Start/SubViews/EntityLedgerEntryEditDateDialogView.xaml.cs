/*
 * WPF code-behind for a dialog user control that adds no logic of its own; everything it shows
 * comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Unity;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for EntityLedgerEntryEditDateDialogView.xaml
    /// </summary>
    public partial class EntityLedgerEntryEditDateDialogView : UserControl
    {
        public EntityLedgerEntryEditDateDialogView()
        {
            // Builds the element tree from the markup; until this returns, the control has no
            // visual content.
            InitializeComponent();
        }
       
            
    }
}
