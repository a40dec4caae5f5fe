/*
 * Wraps a data correction history response so that its update timestamps, local and UTC, can be
 * bound and edited.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public class GetDataCorrectionHistoryResponseViewModel : BaseEntityWrapper<GetDataCorrectionHistoryResponse>
    {
        public DateTime UpdatedOn
        {
            // With no entity, this returns default(DateTime), which is DateTime.MinValue, instead
            // of null.
            get { return Entity != null ? Entity.UpdatedOn : default; }
            // Marks the wrapper dirty through the conditional variant, and only when the value
            // actually differs.
            set { if (Entity != null) { if (!Equals(Entity.UpdatedOn, value)) { Entity.UpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedOn); } }
        }
        public DateTime UpdatedOnUTC
        {
            get { return Entity != null ? Entity.UpdatedOnUTC : default; }
            set { if (Entity != null) { if (!Equals(Entity.UpdatedOnUTC, value)) { Entity.UpdatedOnUTC = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedOnUTC); } }
        }
    }
}
