/*
 * Binds the nullable IsFetchImplementationRequired flag of a wrapped ReportStandardControl,
 * writing edits through to the entity and calling AddConditionalIsDirty only on an actual change.
 */
#region Using

using System;

using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportStandardControlViewModel : BaseEntityWrapper<ReportStandardControl>
    {
        #region Override Properies


        public bool? IsFetchImplementationRequired
        {
            get { return Entity == null ? default(bool?) : Entity.IsFetchImplementationRequired; }
            set
            {
                // Assignments made before an entity is wrapped are dropped silently and raise no
                // notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFetchImplementationRequired, value))
                    {
                        Entity.IsFetchImplementationRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchImplementationRequired);
                }
            }
        }
        #endregion
    }
}
