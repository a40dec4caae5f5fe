/*
 * Wraps a defect-manager entity for binding. Six count properties read and write straight through
 * to the entity, and OnInitialised copies those counts into six LandingPageDetails tiles. Every
 * tile's command is bound to ActionMethod, which forwards a clicked tile to whatever
 * ActionCommandMethod the owner has set at that moment. Because the tiles hold a copy of the
 * counts, the entity must carry its counts before OnInitialised runs. Cleanup undoes the wiring:
 * it drops the owner delegate, cleans up and releases each of the six tiles, and then calls the
 * base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectManagerViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VesselDashboard.DefectManager>
    {
        /// <summary>
        /// The owner assigns this to learn which tile was clicked; while it is null, clicks do
        /// nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Every tile's command points here rather than at the delegate itself, so the delegate can
        /// be set or replaced after the tiles are built.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // The field is public and can be assigned or cleared at any time, so it is tested on
            // each click rather than once when the tiles are built. Cleanup sets it to null, so a
            // click on a tile that is still bound after teardown lands here and is dropped.
            if (ActionCommandMethod != null)
            {
                // The tile argument is passed on unchanged. All six tiles share this one handler,
                // so the owner tells them apart by the argument's Type.
                ActionCommandMethod.Invoke(details);
            }
        }

        /// <summary>
        /// Drops the click delegate and cleans up each tile so the owner and tiles no longer hold
        /// each other, then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Each tile is cleaned up before its reference is dropped. The null tests let Cleanup
            // run a second time, or before OnInitialised has built any tiles, without a null
            // dereference.
            if (Due != null)
            {
                Due.Cleanup();
                Due = null;
            }
            if (Overdue != null)
            {
                Overdue.Cleanup();
                Overdue = null;
            }
            if (OpenDefect != null)
            {
                OpenDefect.Cleanup();
                OpenDefect = null;
            }
            if (ClosedDefect != null)
            {
                ClosedDefect.Cleanup();
                ClosedDefect = null;
            }
            if (OffHireRequired != null)
            {
                OffHireRequired.Cleanup();
                OffHireRequired = null;
            }
            if (DefectWithOpenOrder != null)
            {
                DefectWithOpenOrder.Cleanup();
                DefectWithOpenOrder = null;
            }
            // Runs last, so the base cleanup starts when this wrapper no longer holds any tile or
            // owner delegate.
            base.Cleanup();
        }

        /// <summary>
        /// Getter gives zero when no entity is attached, so tiles built then show zero.
        /// </summary>
        public int DueCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.DueCount;
            }
            set
            {
                // With no entity attached, the assigned value is discarded and no change notice is
                // raised, so a binding that pushes a value at that point sees nothing happen.
                if ((base.Entity != null))
                {
                    // object.Equals boxes both ints and compares them by value. For example,
                    // setting 5 over an existing 5 skips both the write and the dirty mark.
                    if ((object.Equals(base.Entity.DueCount, value) == false))
                    {
                        base.Entity.DueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised whenever an entity is present, even when the value was equal and
                    // nothing was written.
                    this.RaisePropertyChanged(() => this.DueCount);
                }
            }
        }

        /// <summary>
        /// OverdueCount and the four count properties after it follow the DueCount pattern exactly,
        /// each mapped to the entity member of the same name.
        /// </summary>
        public int OverdueCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.OverdueCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.OverdueCount, value) == false))
                    {
                        base.Entity.OverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OverdueCount);
                }
            }
        }

        public int TechnicalOpenDefectCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.TechnicalOpenDefectCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.TechnicalOpenDefectCount, value) == false))
                    {
                        base.Entity.TechnicalOpenDefectCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TechnicalOpenDefectCount);
                }
            }
        }

        public int TechnicalClosedDefectCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.TechnicalClosedDefectCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.TechnicalClosedDefectCount, value) == false))
                    {
                        base.Entity.TechnicalClosedDefectCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TechnicalClosedDefectCount);
                }
            }
        }

        public int OffHireRequiredCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.OffHireRequiredCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.OffHireRequiredCount, value) == false))
                    {
                        base.Entity.OffHireRequiredCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OffHireRequiredCount);
                }
            }
        }

        public int DefectWithOpenOrderCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.DefectWithOpenOrderCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.DefectWithOpenOrderCount, value) == false))
                    {
                        base.Entity.DefectWithOpenOrderCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefectWithOpenOrderCount);
                }
            }
        }

        /// <summary>
        /// Each tile copies its count at this moment; later changes to the count properties do not
        /// update the tile values.
        /// </summary>
        void OnInitialised()
        {
            // Assigning the method group ActionMethod creates a delegate bound to this instance.
            // That link from each tile back to the view model is what Cleanup later breaks.
            Due = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DueCount),
                CommandData = ActionMethod,
                Description = DefectManagerType.Due.GetDescription(),
                Type = DefectManagerType.Due
            };
            
            // Suppose the entity reports an OverdueCount of 3 here. The tile then holds 3 even if
            // the setter later writes 4, because only OverdueCount's own change notice fires and
            // nothing rebuilds the tile.
            Overdue = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OverdueCount),
                CommandData = ActionMethod,
                Description = DefectManagerType.Overdue.GetDescription(),
                Type = DefectManagerType.Overdue
            };


            // In every tile, Type and Description come from the same enum member, so a tile's
            // label always matches the type the owner receives on a click.
            OffHireRequired = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OffHireRequiredCount),
                CommandData = ActionMethod,
                Description = DefectManagerType.OffHireRequired.GetDescription(),
                Type = DefectManagerType.OffHireRequired
            };

            // OpenDefect and ClosedDefect leave the word out of their names, but their values are
            // the entity's TechnicalOpenDefectCount and TechnicalClosedDefectCount.
            OpenDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(TechnicalOpenDefectCount),
                CommandData = ActionMethod,
                Description = DefectManagerType.OpenDefect.GetDescription(),
                Type = DefectManagerType.OpenDefect
            };

            ClosedDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(TechnicalClosedDefectCount),
                CommandData = ActionMethod,
                Description = DefectManagerType.ClosedDefect.GetDescription(),
                Type = DefectManagerType.ClosedDefect
            };

            // This tile reuses the Order type and description for defects with an open order.
            DefectWithOpenOrder = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DefectWithOpenOrderCount),
                CommandData = ActionMethod,
                Description = DefectManagerType.Order.GetDescription(),
                Type = DefectManagerType.Order
            };
        }

        /// <summary>
        /// The tile backing fields stay null until OnInitialised assigns them and return to null
        /// after Cleanup, so a binding to a tile can see null outside that span.
        /// </summary>
        private LandingPageDetails _closedDefect;
        public LandingPageDetails ClosedDefect
        {
            get { return _closedDefect; }
            // Set receives the backing field by reference and writes the tile into it. Each tile
            // property below has the same shape.
            set { Set(() => ClosedDefect, ref _closedDefect, value); }
        }

        private LandingPageDetails _defectWithOpenOrder;
        public LandingPageDetails DefectWithOpenOrder
        {
            get { return _defectWithOpenOrder; }
            set { Set(() => DefectWithOpenOrder, ref _defectWithOpenOrder, value); }
        }

        private LandingPageDetails _due;
        public LandingPageDetails Due
        {
            get { return _due; }
            set { Set(() => Due, ref _due, value); }
        }

        private LandingPageDetails _offHireRequired;
        public LandingPageDetails OffHireRequired
        {
            get { return _offHireRequired; }
            set { Set(() => OffHireRequired, ref _offHireRequired, value); }
        }

        private LandingPageDetails _openDefect;
        public LandingPageDetails OpenDefect
        {
            get { return _openDefect; }
            set { Set(() => OpenDefect, ref _openDefect, value); }
        }

        private LandingPageDetails _overdue;
        public LandingPageDetails Overdue
        {
            get { return _overdue; }
            set { Set(() => Overdue, ref _overdue, value); }
        }
    }
}
