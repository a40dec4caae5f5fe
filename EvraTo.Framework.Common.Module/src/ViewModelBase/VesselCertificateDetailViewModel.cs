/*
 * Wraps a certificate detail as a node in a pickable tree: each instance builds view models for
 * its entity's child certificates, sorted by the section numbers, and wires each child's
 * ChildCertificateSelectionChanged to its own handler. Whether VesselCertificateId is blank sets
 * the starting selected and enabled states of the node and its children. When a child reports a
 * change, the node works out IsParentForSave and tells its owner through SelectionChanged.
 * UnSelect clears picks down the tree while leaving stored certificates selected, and Cleanup
 * drops both callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCertificateDetailViewModel : BaseEntityWrapper<VesselCertificateDetail>
    {
        /// <summary>
        /// Raised with the group's id, which is the parent certificate id when there is one and
        /// otherwise this certificate's id, after IsParentForSave has been recomputed.
        /// </summary>
        public System.Action<string> SelectionChanged;
        /// <summary>
        /// A parent sets this on each child it builds to its own OnChildSelectionChanged, so
        /// calling it on a child makes the parent recompute and report.
        /// </summary>
        public System.Action ChildCertificateSelectionChanged;
        private string _sortNumber;

        /// <summary>
        /// True when this node must be saved as a parent because a child under it was picked; it is
        /// recomputed on child changes and reset by UnSelect.
        /// </summary>
        private bool _isParentForSave;

        /// <summary>
        /// Read by a parent's UnSelect: children with this set stay enabled when the parent is
        /// cleared.
        /// </summary>
        private bool _isParentAlreadyAdded;

        /// <summary>
        /// Set to a new list on every construction, so it is empty rather than null when the entity
        /// has no children.
        /// </summary>
        private List<VesselCertificateDetailViewModel> _childCertificates;

        /// <summary>
        /// Backing value for IsSelected; the methods here set it directly and raise the notice
        /// themselves.
        /// </summary>
        private bool _isSelected;

        private bool _isEnabled;

        /// <summary>
        /// Section1 to Section3 and then ExtendedNumber give the order in which sibling
        /// certificates are listed.
        /// </summary>
        public int? Section1
        {
            get { return this.Entity == null ? default(int?) : this.Entity.Section1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Section1, value))
                    {
                        this.Entity.Section1 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Section1);
                }
            }
        }

        public int? Section2
        {
            get { return this.Entity == null ? default(int?) : this.Entity.Section2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Section2, value))
                    {
                        this.Entity.Section2 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Section2);
                }
            }
        }

        public int? Section3
        {
            get { return this.Entity == null ? default(int?) : this.Entity.Section3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Section3, value))
                    {
                        this.Entity.Section3 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Section3);
                }
            }
        }

        public int? ExtendedNumber
        {
            get { return this.Entity == null ? default(int?) : this.Entity.ExtendedNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExtendedNumber, value))
                    {
                        this.Entity.ExtendedNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExtendedNumber);
                }
            }
        }

        public bool? AllowDuplicate
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.AllowDuplicate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AllowDuplicate, value))
                    {
                        this.Entity.AllowDuplicate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AllowDuplicate);
                }
            }
        }

        /// <summary>
        /// When true the node starts disabled, so it cannot be picked, whatever its
        /// VesselCertificateId.
        /// </summary>
        public bool? ChildIsMandatory
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.ChildIsMandatory; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChildIsMandatory, value))
                    {
                        this.Entity.ChildIsMandatory = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChildIsMandatory);
                }
            }
        }

        public int? CertificateValidity
        {
            get { return this.Entity == null ? default(int?) : this.Entity.CertificateValidity; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CertificateValidity, value))
                    {
                        this.Entity.CertificateValidity = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CertificateValidity);
                }
            }
        }

        public int? CertificateWindowBeforeExpiry
        {
            get { return this.Entity == null ? default(int?) : this.Entity.CertificateWindowBeforeExpiry; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CertificateWindowBeforeExpiry, value))
                    {
                        this.Entity.CertificateWindowBeforeExpiry = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CertificateWindowBeforeExpiry);
                }
            }
        }

        public int? CertificateWindowAfterExpiry
        {
            get { return this.Entity == null ? default(int?) : this.Entity.CertificateWindowAfterExpiry; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CertificateWindowAfterExpiry, value))
                    {
                        this.Entity.CertificateWindowAfterExpiry = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CertificateWindowAfterExpiry);
                }
            }
        }

        public bool? AppendCertificateName
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.AppendCertificateName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppendCertificateName, value))
                    {
                        this.Entity.AppendCertificateName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppendCertificateName);
                }
            }
        }

        public DateTime? IssueDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.IssueDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IssueDate, value))
                    {
                        this.Entity.IssueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IssueDate);
                }
            }
        }

        public DateTime? ExpiryDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.ExpiryDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpiryDate, value))
                    {
                        this.Entity.ExpiryDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpiryDate);
                }
            }
        }


        /// <summary>
        /// Must run after the base constructor so that Entity is in place; it rebuilds
        /// ChildCertificates, so calling it again would replace the child view models.
        /// </summary>
        private void OnInitialised()
        {
            ChildCertificates = new List<VesselCertificateDetailViewModel>();
            if (this.Entity != null && this.Entity.ChildCertificates != null && this.Entity.ChildCertificates.Any())
            {
                // Sorting uses LINQ's default order for nullable ints, so children with null
                // section numbers come first; e.g. sections (1,2), (1,null) and (null,5) list as
                // (null,5), (1,null), (1,2). Children are built with this node's context and get
                // the handler that reports back here.
                ChildCertificates.AddRange(this.Entity.ChildCertificates.OrderBy(y => y.Section1).ThenBy(y => y.Section2).ThenBy(y => y.Section3).ThenBy(y => y.ExtendedNumber).Select(x => new VesselCertificateDetailViewModel(x, this.NavigationContext) { ChildCertificateSelectionChanged = this.OnChildSelectionChanged }).ToList());
                // This runs after each child's own constructor has set its IsEnabled, so it
                // overrides that value: children are pickable only when this certificate has a
                // VesselCertificateId, whatever their own flags.
                ChildCertificates.ToList().ForEach(x => x.SetEnable(!string.IsNullOrWhiteSpace(VesselCertificateId)));
            }
            // Example: with ChildIsMandatory null, treated as false, and a blank
            // VesselCertificateId the node is enabled; a stored certificate or one with mandatory
            // children starts disabled.
            IsEnabled = !ChildIsMandatory.GetValueOrDefault() && string.IsNullOrWhiteSpace(VesselCertificateId);
            // Written straight to the backing field and then notified, so a stored certificate
            // starts selected.
            this._isSelected = !string.IsNullOrWhiteSpace(VesselCertificateId);
            this.RaisePropertyChanged(() => this.IsSelected);
        }
        /// <summary>
        /// Enables or disables the certificate for picking.
        /// </summary>
        public void SetEnable(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Clears picks down the tree: children with no VesselCertificateId are unselected in turn,
        /// which recurses through their own children, and every child not marked
        /// IsParentAlreadyAdded is disabled.
        /// </summary>
        public void UnSelect()
        {
            if (ChildCertificates != null && ChildCertificates.Any())
            {
                ChildCertificates.Where(x => string.IsNullOrWhiteSpace(x.VesselCertificateId)).ToList().ForEach(x => x.UnSelect());
                ChildCertificates.Where(x => !x.IsParentAlreadyAdded).ToList().ForEach(x => x.IsEnabled = false);
            }
            // A certificate with a VesselCertificateId keeps its selection, so it cannot be
            // cleared this way.
            if (string.IsNullOrWhiteSpace(VesselCertificateId))
            {
                _isSelected = false;
                this.RaisePropertyChanged(() => this.IsSelected);
            }
            // Reset whether or not the node stays selected, so a later child change must recompute
            // it.
            IsParentForSave = false;
        }

        /// <summary>
        /// Marks the node selected with a notice, without recomputing IsParentForSave or calling
        /// SelectionChanged.
        /// </summary>
        public void setSelect()
        {
            _isSelected = true;
            this.RaisePropertyChanged(() => this.IsSelected);
        }
        /// <summary>
        /// A child was selected or cleared: this certificate tells its owner again, so it is saved as a
        /// parent when a child of it is picked.
        /// </summary>
        private void OnChildSelectionChanged()
        {
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Called from OnChildSelectionChanged; the flag is set before the owner is told, so the
        /// owner reads the new value.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // Example: a stored certificate starts disabled and its children start enabled, so
            // selecting one child makes this true; if this node is itself enabled it stays false
            // whatever the children do.
            IsParentForSave = !IsEnabled && ChildCertificates != null && ChildCertificates.Any(x => x.IsEnabled && x.IsSelected);
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(string.IsNullOrWhiteSpace(ParentCertificateId) ? CertificateId : ParentCertificateId);
            }
        }

        /// <summary>
        /// Drops both callbacks first so this node no longer calls out to its owner or parent after
        /// cleanup, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }
            if (this.ChildCertificateSelectionChanged != null)
            {
                this.ChildCertificateSelectionChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Raises a notice on every set, even when the value is unchanged.
        /// </summary>
        public bool IsParentForSave
        {
            get { return _isParentForSave; }
            set
            {
                _isParentForSave = value;
                RaisePropertyChanged(() => IsParentForSave);
            }
        }

        public List<VesselCertificateDetailViewModel> ChildCertificates
        {
            get { return _childCertificates; }
            set
            {
                _childCertificates = value;
                RaisePropertyChanged(() => ChildCertificates);
            }
        }

        /// <summary>
        /// Also raises a notice on every set; SetEnable and a parent's UnSelect write it.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public string CertificateId
        {
            get { return Entity != null ? Entity.CertificateId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateId, value))
                    {
                        Entity.CertificateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateId);
                }
            }
        }

        public string ParentCertificateId
        {
            get { return Entity != null ? Entity.ParentCertificateId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentCertificateId, value))
                    {
                        Entity.ParentCertificateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentCertificateId);
                }
            }
        }

        /// <summary>
        /// A non-blank value marks a stored certificate: it starts selected and disabled, its
        /// children become pickable, and UnSelect leaves it selected.
        /// </summary>
        public string VesselCertificateId
        {
            get { return Entity != null ? Entity.VesselCertificateId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCertificateId, value))
                    {
                        Entity.VesselCertificateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCertificateId);
                }
            }
        }

        public bool IsParentAlreadyAdded
        {
            get { return _isParentAlreadyAdded; }
            // MvvmLight's Set raises the notice only when the value actually changes, unlike the
            // other flags here.
            set { Set(() => IsParentAlreadyAdded, ref _isParentAlreadyAdded, value); }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking turned on from the start; children are built
        /// through this overload.
        /// </summary>
        public VesselCertificateDetailViewModel(VesselCertificateDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the overloads that create a fresh entity
        /// pass true; OnInitialised runs last so it sees the entity.
        /// </summary>
        public VesselCertificateDetailViewModel(VesselCertificateDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a freshly created certificate detail, with dirty marking on from the start.
        /// </summary>
        public VesselCertificateDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        public VesselCertificateDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCertificateDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
