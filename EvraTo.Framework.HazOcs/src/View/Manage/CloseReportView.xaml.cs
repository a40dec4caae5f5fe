/*
 * Constructing CloseReportView loads its markup and binds the named controls it declares.
 */
namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// CloseReportView
    /// </summary>
    public partial class CloseReportView
    {
        public CloseReportView()
        {
            InitializeComponent();
        }
    }
}
