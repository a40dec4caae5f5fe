/*
 * Wraps a CrewServiceTrackingDetailsUpdateRequest entity and exposes its Notes for binding. It
 * follows the same pattern as the other entity wrappers: a null-safe getter, a setter ignored when
 * no entity is attached, dirty marking only on a real change, and PropertyChanged raised on every
 * accepted set.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Sdcontracts;

using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.ShipSure.DAL.DataAccess;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>Wrapper for CrewServiceTrackingDetailsUpdateRequest</summary>
    public class CrewServiceTrackingDetailsUpdateRequestViewModel : BaseEntityWrapper<CrewServiceTrackingDetailsUpdateRequest>
    {
        /// <summary> set crew service tracking details request</summary>
        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value, so re-entering identical notes does not mark the
                    // request dirty but still notifies listeners.
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
    }
}
