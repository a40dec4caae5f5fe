/*
 * Wraps a DoctorVisitReport entity for editing. Seven string properties forward to the entity
 * through one guarded setter pattern: skip a null entity, run a Changing hook that may rewrite the
 * value, store and mark dirty only on a real change, run a Changed hook, then always raise
 * PropertyChanged. A VisitType list of Lookup items lives on the view model, not the entity.
 * Construction starts from a new DoctorVisitReport and calls OnCreated before OnInitialised.
 */
using System;

using System.Collections.Generic;


using System.Diagnostics.SymbolStore;



using System.Windows;



using EvraTo.Framework.Common;

using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;

using EvraTo.Framework.Common.Events;

using EvraTo.Framework.Common.View;

using System.Linq.Expressions;

using System.Linq;

using EvraTo.Framework.Common.Services;

using EvraTo.DataServices.Shared.Contracts;







using EvraTo.DataServices.Shared.Contracts.Common;

using System.Windows.Controls;



using EvraTo.DataServices.Shared.Contracts.Marine;





namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc

{
    public partial class OfficeDoctorVisitReportViewModel : BaseEntityWrapper<DoctorVisitReport>

    {

        /// <summary>
        /// isStartMarkingDirty is passed through to the base while the other flags are fixed at
        /// true. OnCreated runs before OnInitialised, so the second sees whatever state the first
        /// leaves.
        /// </summary>
        public OfficeDoctorVisitReportViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DoctorVisitReport(), context, true, isStartMarkingDirty, true)

        {

            this.OnCreated();

            this.OnInitialised();

        }

        #region Properties

        /// <summary>
        /// Not part of the entity, so replacing this list never goes through AddConditionalIsDirty.
        /// </summary>
        private List<Lookup> _visitType;

        
        public List<Lookup> VisitType

        {

            get

            {

                return this._visitType;

            }

            set

            {

                // What Set sees here is a new list reference; adding or removing items in the same
                // List instance does not pass through this setter.
                this.Set(() => this.VisitType, ref this._visitType, value);

            }

        }

        #endregion

        /// <summary>
        /// object.Equals compares strings by value, so assigning an equal string skips storing and
        /// dirty marking but still raises ImrId.
        /// </summary>
        public string ImrId
        {
            get => this.Entity?.ImrId;

            set
            {
                // With no entity the value is discarded and no notification is raised.
                if (this.Entity == null)
                {
                    return;
                }

                OnImrIdChanging(ref value);
                if (!object.Equals(this.Entity.ImrId, value))
                {
                    this.Entity.ImrId = value;
                    this.AddConditionalIsDirty();
                    OnImrIdChanged();
                }
                RaisePropertyChanged(() => ImrId);
            }
        }

        public string MmrId
        {
            get => this.Entity?.MmrId;

            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                OnMmrIdChanging(ref value);
                if (!object.Equals(this.Entity.MmrId, value))
                {
                    this.Entity.MmrId = value;
                    this.AddConditionalIsDirty();
                    OnMmrIdChanged();
                }
                RaisePropertyChanged(() => MmrId);
            }
        }

        public string MmvId
        {
            get => this.Entity?.MmvId;

            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                OnMmvIdChanging(ref value);
                if (!object.Equals(this.Entity.MmvId, value))
                {
                    this.Entity.MmvId = value;
                    this.AddConditionalIsDirty();
                    OnMmvIdChanged();
                }
                RaisePropertyChanged(() => MmvId);
            }
        }

        /// <summary>
        /// LimitationId and Limitation are stored independently; setting one through these setters
        /// leaves the other unchanged.
        /// </summary>
        public string LimitationId
        {
            get => this.Entity?.LimitationId;

            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                OnLimitationIdChanging(ref value);
                if (!object.Equals(this.Entity.LimitationId, value))
                {
                    this.Entity.LimitationId = value;
                    this.AddConditionalIsDirty();
                    OnLimitationIdChanged();
                }
                RaisePropertyChanged(() => LimitationId);
            }
        }

        public string Limitation
        {
            get => this.Entity?.Limitation;

            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                OnLimitationChanging(ref value);
                if (!object.Equals(this.Entity.Limitation, value))
                {
                    this.Entity.Limitation = value;
                    this.AddConditionalIsDirty();
                    OnLimitationChanged();
                }
                RaisePropertyChanged(() => Limitation);
            }
        }

        /// <summary>
        /// TypeId and Type are likewise independent; neither setter touches VisitType or the other
        /// property.
        /// </summary>
        public string TypeId
        {
            get => this.Entity?.TypeId;

            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                OnTypeIdChanging(ref value);
                if (!object.Equals(this.Entity.TypeId, value))
                {
                    this.Entity.TypeId = value;
                    this.AddConditionalIsDirty();
                    OnTypeIdChanged();
                }
                RaisePropertyChanged(() => TypeId);
            }
        }

        public string Type
        {
            get => this.Entity?.Type;

            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                OnTypeChanging(ref value);
                if (!object.Equals(this.Entity.Type, value))
                {
                    this.Entity.Type = value;
                    this.AddConditionalIsDirty();
                    OnTypeChanged();
                }
                RaisePropertyChanged(() => Type);
            }
        }
        /// <summary>
        /// Each Changing hook receives value by ref, so an implementation can swap the value before
        /// it is compared and stored. A hook with no body anywhere in the class has no effect.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnMmrIdChanging(ref string value);
        partial void OnMmrIdChanged();
        partial void OnMmvIdChanging(ref string value);
        partial void OnMmvIdChanged();
        partial void OnLimitationIdChanging(ref string value);
        partial void OnLimitationIdChanged();
        partial void OnLimitationChanging(ref string value);
        partial void OnLimitationChanged();
        partial void OnTypeIdChanging(ref string value);
        partial void OnTypeIdChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
    }

}
