/*
 * Wraps one CrewPendingPushToAPSHeaderDetails entity for binding. Each property reads from the
 * entity or returns a default when none is attached, and writes back to it. The base's
 * AddConditionalIsDirty call runs only on a real change, while notifications are raised on every
 * write that reaches an entity. The constructor passes the entity, context and isNew flag to the
 * base.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
/// <summary>
/// The view model for entity CrewPendingPushToAPSHeaderDetails. 
/// </summary>
public class CrewPendingPushToAPSHeaderDetailsViewModel : BaseEntityWrapper<CrewPendingPushToAPSHeaderDetails>
{
#region Entity members


    #region ClientId

        /// <summary>
        /// The entity property binding for ClientId.
        /// </summary>
        public string ClientId
        {
            get
            {
                // With no entity this yields null rather than throwing, so headers can bind before
                // data loads.
                return this.Entity is null ? default(string) : this.Entity.ClientId;
            }
            set
            {
                // Writes made while no entity is attached are discarded, with no dirty mark and no
                // notification.
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientId);
                }
            }
        }

        #endregion

    #region ClientName

        /// <summary>
        /// The entity property binding for ClientName.
        /// </summary>
        public string ClientName
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.ClientName;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!object.Equals(this.Entity.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        #endregion

    #region CurrrencyId

        /// <summary>
        /// The entity property binding for CurrrencyId.
        /// </summary>
        public string CurrrencyId
        {
            get
            {
                return this.Entity is null ? default(string) : this.Entity.CurrrencyId;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // The entity's CurrrencyId spelling is kept as is. The comparison is ordinal
                    // and case-sensitive, so a change of case counts as a change.
                    if (!object.Equals(this.Entity.CurrrencyId, value))
                    {
                        this.Entity.CurrrencyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrrencyId);
                }
            }
        }

        #endregion

    #region IsVesselRegisteredWithAPS

        /// <summary>
        /// The entity property binding for IsVesselRegisteredWithAPS.
        /// </summary>
        public bool IsVesselRegisteredWithAPS
        {
            get
            {
                // Reads false when no entity is attached, the same as a real false.
                return this.Entity is null ? default(bool) : this.Entity.IsVesselRegisteredWithAPS;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    // Only an actual flip of the flag reaches the dirty call; writing the current
                    // value does not.
                    if (!this.Entity.IsVesselRegisteredWithAPS.Equals(value))
                    {
                        this.Entity.IsVesselRegisteredWithAPS = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsVesselRegisteredWithAPS);
                }
            }
        }

        #endregion

    #region IsImportAllowedOnAPSVessel

        /// <summary>
        /// The entity property binding for IsImportAllowedOnAPSVessel.
        /// </summary>
        public bool IsImportAllowedOnAPSVessel
        {
            get
            {
                return this.Entity is null ? default(bool) : this.Entity.IsImportAllowedOnAPSVessel;
            }
            set
            {
                if (!(this.Entity is null))
                {
                    if (!this.Entity.IsImportAllowedOnAPSVessel.Equals(value))
                    {
                        this.Entity.IsImportAllowedOnAPSVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even for unchanged values, so bound controls re-read the flag on
                    // every write.
                    this.RaisePropertyChanged(() => this.IsImportAllowedOnAPSVessel);
                }
            }
        }

        #endregion

#endregion

    /// <summary>
    /// The base receives the entity, navigation context and isNew flag unchanged.
    /// </summary>
    public CrewPendingPushToAPSHeaderDetailsViewModel(CrewPendingPushToAPSHeaderDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
        : base(entity, context, isNew)
    {
    }
}
}
