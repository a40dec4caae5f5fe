/*
 * Wraps a vessel landing-form response. A vessel id and three counts pass straight through to the
 * entity, and OnInitialised copies the three counts into LandingPageDetails tiles whose commands
 * all point at ActionMethod. A click on any tile reaches ActionMethod, which hands the tile to the
 * owner's ActionCommandMethod if one is set. The tiles carry a LandingFormCount type but no
 * description, so the owner tells them apart by Type alone. Cleanup drops the delegate and
 * releases the tiles. The counts must be on the entity before OnInitialised runs for the tiles to
 * show them.
 */
using EvraTo.Contracts.Custom.VesselDashboard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesselDashboardLandingFormResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardLandingFormResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDashboardLandingFormResponseViewModel : BaseEntityWrapper<VesselDashboardLandingFormResponse>
    {
        /// <summary>
        /// Set by the owner to receive tile clicks; it is read only when a click happens, so it may
        /// be assigned after OnInitialised.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        public string VesselId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.VesselId;
            }
            set
            {
                // As with the count setters below, when no entity is attached the value is dropped
                // and no notice is raised.
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.VesselId, value) == false))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Each count reads 0 without an entity. The three count properties share one shape, each
        /// tied to the entity member of the same name.
        /// </summary>
        public int PortAssignedCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.PortAssignedCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    // If the entity holds 2 and the setter gets 2, nothing is written and there is
                    // no dirty mark, but the notice after this block still fires. If the setter
                    // gets 3, the entity becomes 3 and the wrapper is marked dirty.
                    if ((object.Equals(base.Entity.PortAssignedCount, value) == false))
                    {
                        base.Entity.PortAssignedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortAssignedCount);
                }
            }
        }

        public int PortUnassignedCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.PortUnassignedCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.PortUnassignedCount, value) == false))
                    {
                        base.Entity.PortUnassignedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortUnassignedCount);
                }
            }
        }

        public int ExpectedItemToBeReturnCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.ExpectedItemToBeReturnCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.ExpectedItemToBeReturnCount, value) == false))
                    {
                        base.Entity.ExpectedItemToBeReturnCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpectedItemToBeReturnCount);
                }
            }
        }
        /// <summary>
        /// Builds the three port-form tiles from the counts as they are now; none of these tiles is
        /// given a description, only a type.
        /// </summary>
        void OnInitialised()
        {
            // The tile's value is the count at this moment. With no entity the value is 0, yet the
            // tile is still built and typed.
            PortAssigned = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(PortAssignedCount),
                CommandData = ActionMethod,
                Type = LandingFormCount.PortAssigned
            };
            PortUnassigned = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(PortUnassignedCount),
                CommandData = ActionMethod,
                Type = LandingFormCount.PortUnAssigned
            };
            // ExpectedItemToBeReturn maps to LandingFormCount.ExpectedReturn. All three tiles
            // share ActionMethod, so only Type distinguishes them on a click.
            ExpectedItemToBeReturn = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ExpectedItemToBeReturnCount),
                CommandData = ActionMethod,
                Type = LandingFormCount.ExpectedReturn
            };
        }

        /// <summary>
        /// Forwards a tile click to the owner and is a no-op while no delegate is set.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // After Cleanup this field is null, so a click on a tile that is still bound is
            // ignored here.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod.Invoke(details);
            }
        }
        /// <summary>
        /// Releases the delegate and tiles; unlike the defect wrapper this override does not call
        /// base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Each tile is cleaned up, then its property is set to null through Set. The null
            // checks let Cleanup run before OnInitialised or more than once.
            if (PortAssigned != null)
            {
                PortAssigned.Cleanup();
                PortAssigned = null;
            }
            if (PortUnassigned != null)
            {
                PortUnassigned.Cleanup();
                PortUnassigned = null;
            }
            if (ExpectedItemToBeReturn != null)
            {
                ExpectedItemToBeReturn.Cleanup();
                ExpectedItemToBeReturn = null;
            }
        }

        /// <summary>
        /// Tile properties hold null until OnInitialised assigns them and again after Cleanup
        /// clears them.
        /// </summary>
        private LandingPageDetails _expectedItemToBeReturn;
        public LandingPageDetails ExpectedItemToBeReturn
        {
            get { return _expectedItemToBeReturn; }
            set { Set(() => ExpectedItemToBeReturn, ref _expectedItemToBeReturn, value); }
        }

        private LandingPageDetails _portAssigned;
        public LandingPageDetails PortAssigned
        {
            get { return _portAssigned; }
            set { Set(() => PortAssigned, ref _portAssigned, value); }
        }

        private LandingPageDetails _portUnassigned;
        public LandingPageDetails PortUnassigned
        {
            get { return _portUnassigned; }
            set { Set(() => PortUnassigned, ref _portUnassigned, value); }
        }
    }

}
