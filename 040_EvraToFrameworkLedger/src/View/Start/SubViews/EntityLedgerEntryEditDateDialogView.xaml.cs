using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Core.Helpers;
using EvraTo.Framework.Ledger.Core;
using EvraTo.Framework.Ledger.Core.Common;
using Unity;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Ledger.Core.Constant;
using EvraTo.Core.Templates.LogExceptions;
using EvraTo.Framework.Ledger.Core.Common.Handlers;
using EvraTo.DataServices.Shared.Files;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for EntityLedgerEntryEditDateDialogView.xaml
    /// </summary>
    public partial class EntityLedgerEntryEditDateDialogView : UserControl
    {
        /// <summary>
        /// Dialog for setting a new entry date, a reversal date and a reason; the constructor does
        /// nothing but load the markup.
        /// </summary>
        public EntityLedgerEntryEditDateDialogView()
        {
            // DateTimePickerSelectDate, DateTimePickerSelectDateReversal and TextBoxReason exist
            // only after this call, so any setup of them must come later.
            InitializeComponent();
        }
       
            
    }
}
