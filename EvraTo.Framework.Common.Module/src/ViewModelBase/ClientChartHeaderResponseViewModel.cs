/*
 * Wraps a ClientChartHeaderResponse entity, exposing header id, description, company type and a
 * deleted flag, plus three read-only status values derived from that flag. Setters follow the
 * shared pattern. Nothing happens while Entity is null, a differing value is stored and followed
 * by AddConditionalIsDirty, and PropertyChanged is raised after every accepted write. StatusColor,
 * Status and StatusDescription have no backing field and are recomputed from IsDeleted on each
 * read.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartHeaderResponseViewModel : BaseEntityWrapper<ClientChartHeaderResponse>
    {
        #region Properties

        public string ClientChartHeaderId
        {
            get { return Entity?.ClientChartHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientChartHeaderId, value))
                    {
                        Entity.ClientChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientChartHeaderId);
                }
            }
        }

        public string ClientChartHeaderDescription
        {
            get { return Entity?.ClientChartHeaderDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientChartHeaderDescription, value))
                    {
                        Entity.ClientChartHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientChartHeaderDescription);
                }
            }
        }

        public string ClientChartCoyType
        {
            get { return Entity?.ClientChartCoyType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientChartCoyType, value))
                    {
                        Entity.ClientChartCoyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientChartCoyType);
                }
            }
        }

        /// <summary>
        /// Falls back to false when there is no entity, so the derived status members below then
        /// report their active values.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Maps the flag onto the KPI enum, giving Bad when deleted and Good otherwise.
        /// </summary>
        public KPI StatusColor
        {
            get
            {
                
                return IsDeleted ? KPI.Bad : KPI.Good;
              
            }
        }

        public string Status
        {
            get
            {
                // Returns a single-letter code, "I" when deleted and "A" otherwise.
                return IsDeleted ? "I" : "A";

            }
        }

        /// <summary>
        /// Gives the long form that matches Status, so IsDeleted true yields "Inactive" here and
        /// "I" from Status.
        /// </summary>
        public string StatusDescription
        {
           get
            {
                if (IsDeleted)
                    {
                        return "Inactive";
                    }
                    else
                    {
                        return "Active";
                    }
           }
        }
        #endregion
    }
}
