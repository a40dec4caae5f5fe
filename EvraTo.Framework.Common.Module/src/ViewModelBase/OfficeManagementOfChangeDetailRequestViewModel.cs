/*
 * Wraps an OfficeManagementOfChangeDetailRequest so a vessel id and an optional temporary flag can
 * be bound and edited, with each change written straight into Entity.
 */
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region OfficeManagementOfChangeDetailRequestViewModel
    /// <summary>
    /// Both properties ignore writes while Entity is null and mark the wrapper dirty only when the
    /// value differs. They raise PropertyChanged on every write made while Entity is set.
    /// </summary>
    public class OfficeManagementOfChangeDetailRequestViewModel : BaseEntityWrapper<OfficeManagementOfChangeDetailRequest>
    {

        #region Mapped Properties

        #region VesselId

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion
        #region IsTemporary

        /// <summary>
        /// The flag is nullable, so null, true and false are three distinct values. A null Entity
        /// also reads as null, which looks the same as an unset flag.
        /// </summary>
        public bool? IsTemporary
        {
            get => Entity?.IsTemporary;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTemporary, value))
                    {
                        Entity.IsTemporary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemporary);
                }
            }
        }

        #endregion
        #endregion
    }
    #endregion
}
