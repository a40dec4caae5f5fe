using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.Vessel.View.Start.SubViews.Maintainer
{
    /// <summary>
    /// Interaction logic for SetupVesselMaintainerAuditLogTabView.xaml
    /// </summary>
    public partial class SetupVesselMaintainerAuditLogTabView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupVesselMaintainerAuditLogTabView"/> class.
        /// </summary>
        public SetupVesselMaintainerAuditLogTabView()
        {
            // InitializeComponent builds the audit log grid with its action, date, user,
            // description, new value and old value columns. GridLogList is null before this call.
            InitializeComponent();

        }
        #endregion
    }
}
