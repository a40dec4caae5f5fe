/*
 * Wraps a linked insurance claim record for a list row, forwarding each claim field to the wrapped
 * Entity. Each setter follows the same pattern: check for a change, mark the record dirty, then
 * notify bindings. Constructors either take an existing claim or create a blank one, and they let
 * the caller choose whether dirty marking starts immediately; the shorter overloads choose true.
 * Rows expose selection and deletion flags for the owning list, plus a command that opens the
 * claim in the insurance claims view, keyed by vessel, claim id and claim date.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region USING STATEMENTS

    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.Insurance;
    using ViewModel;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Services;
    #endregion USING STATEMENTS

    /// <summary>
    ///     LinkedInsuranceClaimResponseViewModel Entity class
    /// </summary>
    public class LinkedInsuranceClaimResponseViewModel : BaseEntityWrapper<LinkedInsuranceClaimResponse>
    {
        /// <summary>
        /// The main entity constructor; the two-argument overload routes here, and
        /// isStartMarkingDirty is forwarded as the base wrapper's fourth argument.
        /// </summary>
        public LinkedInsuranceClaimResponseViewModel(LinkedInsuranceClaimResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public LinkedInsuranceClaimResponseViewModel(LinkedInsuranceClaimResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        //entity properties start
        /// <summary>
        /// The on is selected
        /// </summary>
        public System.Action OnIsSelected;

        /// <summary>
        /// Same pattern as every entity property here: returns null when Entity is missing, and a
        /// set writes and calls AddConditionalIsDirty only when object.Equals finds a difference. A
        /// change notification is raised on each set while Entity exists.
        /// </summary>
        public string ClaimId
        {
            get { return Entity != null ? Entity.ClaimId : null; }
            set
            {
                if (Entity != null)
                {
                    // Skipping equal values keeps rebinding from marking an untouched claim as
                    // edited.
                    if (!object.Equals(Entity.ClaimId, value))
                    {
                        Entity.ClaimId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimId);
                }
            }
        }

        public string ClaimNumber
        {
            get { return Entity != null ? Entity.ClaimNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClaimNumber, value))
                    {
                        Entity.ClaimNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimNumber);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string ClaimType
        {
            get { return Entity != null ? Entity.ClaimType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClaimType, value))
                    {
                        Entity.ClaimType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimType);
                }
            }
        }

        public System.DateTime? OpenDate
        {
            get { return Entity != null ? Entity.OpenDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpenDate, value))
                    {
                        Entity.OpenDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenDate);
                }
            }
        }

        public System.DateTime? ClosedDate
        {
            get { return Entity != null ? Entity.ClosedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares numeric value, so setting 10.00 over 10.0 does not mark the
        /// record dirty.
        /// </summary>
        public decimal? Cost
        {
            get { return Entity != null ? Entity.Cost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cost);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VmaId
        {
            get { return Entity != null ? Entity.VmaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }

        /// <summary>
        /// ClaimDate is also sent as the FromDate entry when the claim details view opens.
        /// </summary>
        public System.DateTime? ClaimDate
        {
            get { return Entity != null ? Entity.ClaimDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClaimDate, value))
                    {
                        Entity.ClaimDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimDate);
                }
            }
        }
        //entity properties end
        #region PRIVATE MEMBERS

        //private member fields start
        private bool _isSelected;
        private bool _isSelectionEnabled;
        private bool _isDeleted;

        private RelayCommand _navigateClaimDetailsCommand;
        /// <summary>
        /// Built once on first access with no CanExecute, so the command is always enabled; the
        /// outer assignment just stores the same instance again.
        /// </summary>
        public RelayCommand NavigateClaimDetailsCommand =>
            _navigateClaimDetailsCommand =
                _navigateClaimDetailsCommand ?? (_navigateClaimDetailsCommand = new RelayCommand(NavigateClaimDetails));

        //private member fields end

        #endregion PRIVATE MEMBERS

        /// <summary>
        /// Gets or sets whether the claim can be picked; a claim already linked cannot.
        /// </summary>
        public bool IsSelectionEnabled
        {
            // Unlike IsDeleted, which uses Set, this setter raises PropertyChanged on every
            // assignment, even when the value is unchanged.
            get { return _isSelectionEnabled; }
            set
            {
                _isSelectionEnabled = value;
                RaisePropertyChanged(() => IsSelectionEnabled);
            }
        }
        
        private void NavigateClaimDetails()
        {
            // Each key is added once, so Add does not hit a duplicate-key error; values may be
            // null when the claim lacks a vessel, id or date.
            var param = new Dictionary<string,object>();
            param.Add("VesselId", VesselId);
            param.Add("ClaimId", ClaimId);
            // The claim date is sent under the key FromDate, not ClaimDate.
            param.Add("FromDate", ClaimDate);
            VMService.ModuleNavigationService.Insurance.NavigateInsuranceClaimsView(param);
        }

        /// <summary>
        /// Wraps a new empty claim with dirty marking on from the start.
        /// </summary>
        public LinkedInsuranceClaimResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Passes a fresh LinkedInsuranceClaimResponse, so Entity is not null for rows built this
        /// way. It also passes true as the third base argument, where the entity overloads pass
        /// false.
        /// </summary>
        public LinkedInsuranceClaimResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedInsuranceClaimResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Set raises PropertyChanged only when the flag actually changes; it touches no entity
        /// field and does not call AddConditionalIsDirty.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }
    }
}
