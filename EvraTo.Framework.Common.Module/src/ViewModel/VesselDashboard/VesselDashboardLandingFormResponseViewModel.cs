/*
 * Wraps a VesselDashboardLandingFormResponse entity, exposing its vessel id and three landing-form
 * counts as change-notifying properties and presenting each count as a LandingPageDetails tile.
 * The constructor creates a new entity and builds all three tiles at once, copying each count into
 * the tile's ValueData and pointing its command at ActionMethod. ActionMethod forwards the
 * activated tile to the ActionCommandMethod delegate the owner supplies. Cleanup clears that
 * delegate and cleans up and releases every tile.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls.Docking;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using FrameworkModel = EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    /// <summary>
    /// This is Entity Wrapper class for the entity 'VesselDashboardLandingFormResponse'.<br/>
    /// </summary>
    public partial class VesselDashboardLandingFormResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardLandingFormResponse>
    {
        /// <summary>
        /// Delegate that receives activated tiles. It is null until the owner assigns it, and
        /// Cleanup resets it to null.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Prism Wrapper Properties
		/// <summary>
		/// With no Entity, the getter returns null and the setter ignores the value. Otherwise
		/// OnVesselIdChanging may adjust the value by ref, and a value that differs under
		/// object.Equals is stored, marked dirty and reported to OnVesselIdChanged. PropertyChanged
		/// is raised in every case.
		/// </summary>
		public string VesselId
		{
            get { return Entity != null ? Entity.VesselId : default(string); }
			set
			{
            if (Entity != null)
            {
					OnVesselIdChanging(ref value);
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => VesselId);
            }
			}
		}
		/// <summary>
		/// The count properties follow the same guarded pattern: assigning 3 when the entity
		/// already holds 3 stores nothing and marks nothing dirty, but still notifies.
		/// </summary>
		public int PortAssignedCount
		{
            get { return Entity != null ? Entity.PortAssignedCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnPortAssignedCountChanging(ref value);
					if (!object.Equals(Entity.PortAssignedCount, value))
					{
						Entity.PortAssignedCount = value;
						AddConditionalIsDirty();
						OnPortAssignedCountChanged();
					}
					RaisePropertyChanged(() => PortAssignedCount);
            }
			}
		}
		public int PortUnassignedCount
		{
            get { return Entity != null ? Entity.PortUnassignedCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnPortUnassignedCountChanging(ref value);
					if (!object.Equals(Entity.PortUnassignedCount, value))
					{
						Entity.PortUnassignedCount = value;
						AddConditionalIsDirty();
						OnPortUnassignedCountChanged();
					}
					RaisePropertyChanged(() => PortUnassignedCount);
            }
			}
		}
		public int ExpectedItemToBeReturnCount
		{
            get { return Entity != null ? Entity.ExpectedItemToBeReturnCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnExpectedItemToBeReturnCountChanging(ref value);
					if (!object.Equals(Entity.ExpectedItemToBeReturnCount, value))
					{
						Entity.ExpectedItemToBeReturnCount = value;
						AddConditionalIsDirty();
						OnExpectedItemToBeReturnCountChanged();
					}
					RaisePropertyChanged(() => ExpectedItemToBeReturnCount);
            }
			}
		}
		#endregion

        #region Constructor & the Init method
        /// <summary>
        /// Always starts from a new entity. OnCreated runs before the tiles are built, so the tiles
        /// copy the counts as they stand after it.
        /// </summary>
        public VesselDashboardLandingFormResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardLandingFormResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// All three tiles are always created, even for a count of zero.
        /// </summary>
        private void OnInitialised()
        {
            // ValueData is a copy taken now: if PortAssignedCount is 4 here, the tile holds 4 and
            // keeps 4 after the property is set to 7, because the setter above does not touch the
            // tile.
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
            ExpectedItemToBeReturn = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ExpectedItemToBeReturnCount),
                CommandData = ActionMethod,
                Type = LandingFormCount.ExpectedReturn
            };
        }
        /// <summary>
        /// Tiles bind to this method at construction, while ActionCommandMethod is still null.
        /// Calling through it means the delegate current at activation time is used, and a null
        /// delegate makes the call a no-op.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion
        #region Cleanup Method
        /// <summary>
        /// Clears the callback, then cleans up each tile and nulls it through its setter, raising a
        /// property change. The null checks make a repeated call skip work already done.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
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
        #endregion
        /// <summary>
        /// Optional hooks used by the setters; the Changing hooks receive the value by ref and may
        /// replace it. Under C# rules, unimplemented partial methods and their calls are removed.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnPortAssignedCountChanging(ref int value);
        partial void OnPortAssignedCountChanged();
        partial void OnPortUnassignedCountChanging(ref int value);
        partial void OnPortUnassignedCountChanged();
        partial void OnExpectedItemToBeReturnCountChanging(ref int value);
        partial void OnExpectedItemToBeReturnCountChanged();

        /// <summary>
        /// Backing field for the port-assigned tile. Each tile property notifies on every
        /// assignment without comparing values.
        /// </summary>
        private LandingPageDetails _portAssigned;

        public LandingPageDetails PortAssigned
        {
            get { return _portAssigned; }
            set
            {
                _portAssigned = value;
                RaisePropertyChanged(() => PortAssigned);
            }
        }

        private LandingPageDetails _portUnassigned;

        public LandingPageDetails PortUnassigned
        {
            get { return _portUnassigned; }
            set
            {
                _portUnassigned = value;
                RaisePropertyChanged(() => PortUnassigned);
            }
        }

        private LandingPageDetails _expectedItemToBeReturn;

        public LandingPageDetails ExpectedItemToBeReturn
        {
            get { return _expectedItemToBeReturn; }
            set
            {
                _expectedItemToBeReturn = value;
                RaisePropertyChanged(() => ExpectedItemToBeReturn);
            }
        }

    }
}
