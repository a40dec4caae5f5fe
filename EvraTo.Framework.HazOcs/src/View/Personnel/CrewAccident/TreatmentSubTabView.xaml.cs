/*
 * Constructing TreatmentSubTabView loads its markup, and Connect assigns each named field by
 * connection id.
 */
namespace EvraTo.Framework.HazOcs.View.Personnel.CrewAccident
{
    /// <summary>
    /// TreatmentSubTabView
    /// </summary>
    public partial class TreatmentSubTabView
    {
        public TreatmentSubTabView()
        {
            InitializeComponent();
        }
    }
}
