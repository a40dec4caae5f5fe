using EvraTo.Framework.Common.DataServiceContracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model.DefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DefectManager
{
    /// <summary>
    /// ViewModel class representing DocManLinkedDefectWODetailResponse.
    /// </summary>
    public partial class DocManLinkedDefectWODetailResponseViewModel : BaseEntityWrapper<DocManLinkedDefectWODetailResponse>
    {
        public System.Nullable<System.DateTime> ReportedDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.ReportedDate;
            }
            set
            {
                if (Entity != null)
                {
                    // The changing hook runs before the equality check and may replace the
                    // incoming value, so the comparison and the stored value use what the hook
                    // returns.
                    OnReportedDateChanging(ref value);
                    if (!object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                        // The changed hook runs only when the stored date actually differs, after
                        // the dirty flag is set.
                        OnReportedDateChanged();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }
    }
}
