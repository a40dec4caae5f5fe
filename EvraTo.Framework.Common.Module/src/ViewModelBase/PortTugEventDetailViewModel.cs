/*
 * Wraps a PortTugEventDetail so its attached PortEvent and its cargo flag can be bound. Reads fall
 * back to null or false without an entity. Writes mark the wrapper dirty only on a real change and
 * always notify while an entity exists. Constructors follow the same pattern: wrap a given detail
 * or a new one.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortTugEventDetailViewModel : BaseEntityWrapper<PortTugEventDetail>
    {
        #region Public Properties

        public PortEvent PortEventDetail
        {
            get { return Entity != null ? Entity.PortEventDetail : null; }

            set
            {
                if (Entity != null)
                {
                    // object.Equals defers to PortEvent's Equals, which is reference equality
                    // unless that type overrides it. Assigning an equal but distinct event may
                    // therefore still mark the wrapper dirty.
                    if (!object.Equals(Entity.PortEventDetail, value))
                    {
                        Entity.PortEventDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortEventDetail);
                }
            }
        }

        public Boolean IsCargoAddedFromService
        {
            get { return Entity != null ? Entity.IsCargoAddedFromService : false; }

            set
            {
                // Ignored entirely when no entity is attached, including the notification.
                if (Entity != null)
                {
                    if (!Entity.IsCargoAddedFromService.Equals(value))
                    {
                        Entity.IsCargoAddedFromService = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCargoAddedFromService);
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        public PortTugEventDetailViewModel(PortTugEventDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing details are passed with false as the third base argument, while new ones
        /// created below get true.
        /// </summary>
        public PortTugEventDetailViewModel(PortTugEventDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public PortTugEventDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public PortTugEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortTugEventDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity. If Entity stays null, both properties read as null or false and
        /// their setters do nothing.
        /// </summary>
        public PortTugEventDetailViewModel()
        {
        }
        #endregion Constructors
    }
}
