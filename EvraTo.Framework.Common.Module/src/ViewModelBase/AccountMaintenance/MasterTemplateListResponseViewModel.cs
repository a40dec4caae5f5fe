/*
 * Adds the active flag of a master template and three read-only status views derived from it: a
 * dashboard indicator, a one-letter code and a label. Each view is recomputed on every read.
 */
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using KPI = EvraTo.Framework.Common.Model.KPI;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class MasterTemplateListResponseViewModel : BaseEntityWrapper<MasterTemplateListResponse>
    {

        /// <summary>
        /// The setter announces only HMI_Active. Bindings to HMIStatus, HMIStatusId or
        /// HMIActiveInActive get no notification of their own and show the new status only when
        /// they read again.
        /// </summary>
        public bool? HMI_Active
        {
            get => Entity?.HMI_Active;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HMI_Active, value))
                    {
                        Entity.HMI_Active = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMI_Active);
                }
            }
        }

        public KPI HMIStatus
        {
            get
            {
                // A null HMI_Active is treated as inactive by all three status properties.
                if (HMI_Active == true)
                    return KPI.Normal;
                else
                    return KPI.None;
            }
        }

        public string HMIStatusId
        {
            get
            {
                if (HMI_Active == true)
                    return "A";
                else
                    return "I";
            }
        }
        /// <summary>
        /// The inactive label is spelled "InActive" with a capital I, so any text comparison
        /// against it has to use that exact spelling.
        /// </summary>
        public string HMIActiveInActive
        {
            get
            {
                if (HMI_Active == true)
                    return "Active";
                else
                    return "InActive";
            }
        }
    }
}
