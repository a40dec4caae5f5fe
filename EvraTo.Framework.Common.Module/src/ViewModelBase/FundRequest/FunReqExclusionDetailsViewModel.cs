/*
 * Wraps a FunReqExclusionDetails entity as a bindable view model whose nullable flag properties
 * read and write the entity, mark it dirty only on a real change, and raise a change notification
 * on every set. The flags are linked in groups. IsComparator feeds three comparator statuses,
 * IsAdvances feeds five advance statuses, and IsAgentSupLedger feeds IsAdvances plus ten agent
 * statuses. In the other direction, clearing some children to null switches their parent off, and
 * making all ten agent statuses true switches IsAgentSupLedger on. The equality check in each
 * setter is what ends these mutual updates; a separate part expands or collapses every node of the
 * account tree in Children at once.
 */
#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EvraTo.Framework.Common.Helpers;
	using EvraTo.Framework.Common.Model.Finance;
	using EvraTo.Framework.Common.ViewModel;

	using Contracts;

	public partial class FunReqExclusionDetailsViewModel: BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.FunReqExclusionDetails>
	{
	    #region Fields
	    /// <summary>
	    /// Backing store for IsNodesExpanded; ShowOrHideAllTreeNodes reads the property to choose
	    /// between expanding and collapsing the tree.
	    /// </summary>
	    private bool _isNodesExpanded;
        private bool _toggleProperty;
        private bool _isShowHideButtonEnabled;
	    /// <summary>
	    /// Written through the AgentStatuesReadOnly setter, which ReadOnlyToggle calls; the getter
	    /// of that property computes its answer from IsAgentSupLedger instead of returning this
	    /// field.
	    /// </summary>
	    private bool _agentStatuesReadOnly;
        #endregion Fields        

        /// <summary>
        /// Every flag follows this pattern: with no entity it reads as null and a write is dropped
        /// without any notification.
        /// </summary>
        public bool? IsComparator
		{
			get { return base.Entity == null ? null : base.Entity.IsComparator; }
			set
			{
				if(base.Entity != null)
				{
					// The hook runs before the equality check, so the comparator statuses are
					// pushed even when IsComparator keeps its current value.
					OnIsComparatorChanging(ref value);
					// object.Equals treats two nulls as equal, so writing the same value touches
					// neither the entity nor the dirty state; this guard is also what stops the
					// linked flags from updating each other forever.
					if(!object.Equals(base.Entity.IsComparator, value))
					{
													
						base.Entity.IsComparator = value;
						AddConditionalIsDirty();
					}
					// Raised on every write while an entity exists, whether or not the value
					// changed.
					RaisePropertyChanged(() => IsComparator);
				}
			}
		}

		/// <summary>
		/// Anything but false (true or null) is copied into the three comparator statuses; false
		/// leaves them alone. The value is taken by ref but not altered here. Trace: with
		/// IsComparator true, writing null sets IsCompStatus11 to null, whose hook still sees true
		/// in the entity and writes false into IsComparator; the outer setter then compares false
		/// with null and stores null.
		/// </summary>
		private void OnIsComparatorChanging(ref bool? value)
		{
			if (value != false)
			{
				IsCompStatus11 = value;
				IsCompStatus12 = value; 
                IsCompStatus13 = value;                          
            }
				
		}

		/// <summary>
		/// Plain flag outside every linked group; changing it triggers no other property. The same
		/// holds for IsDisputed, IsAccrualNonPoInv, IsAgentAccount, IsInvAvailForPost and both
		/// IsNonPoInv statuses.
		/// </summary>
		public bool? IsInsurance
		{
			get { return base.Entity == null ? null : base.Entity.IsInsurance; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsInsurance, value))
					{
													
						base.Entity.IsInsurance = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsInsurance);
				}
			}
		}

		public bool? IsDisputed
		{
			get { return base.Entity == null ? null : base.Entity.IsDisputed; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsDisputed, value))
					{
													
						base.Entity.IsDisputed = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDisputed);
				}
			}
		}

		public bool? IsAccrualNonPoInv
		{
			get { return base.Entity == null ? null : base.Entity.IsAccrualNonPoInv; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAccrualNonPoInv, value))
					{
													
						base.Entity.IsAccrualNonPoInv = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsAccrualNonPoInv);
				}
			}
		}

		public bool? IsAgentAccount
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentAccount; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentAccount, value))
					{
													
						base.Entity.IsAgentAccount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsAgentAccount);
				}
			}
		}

		/// <summary>
		/// Reading this property has side effects. When the entity holds true, StatusToggle writes
		/// true into IsAdvances and the ten agent statuses before the value is returned.
		/// </summary>
		public bool? IsAgentSupLedger
		{
			get 
			{
				if (base.Entity != null)
					StatusToggle(base.Entity.IsAgentSupLedger);
				return (base.Entity == null ? null : base.Entity.IsAgentSupLedger);
			}
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentSupLedger, value))
					{
													
						base.Entity.IsAgentSupLedger = value;
						AddConditionalIsDirty();
						// Called only on a real change and after the entity holds the new value,
						// so the dependents copy the new value and not the old one.
						OnIsAgentSupLedgerChanged();
					}
					RaisePropertyChanged(() => IsAgentSupLedger);
				}
			}
		}

		/// <summary>
		/// ReadOnlyToggle runs first so AgentStatuesReadOnly reflects the new value. IsAdvances is
		/// written next, which can fan a true or null value into its five statuses, and then all
		/// ten agent statuses are written. With true, the statuses' change hooks call back into
		/// IsAgentSupLedger = true once all ten are true. That call is a no-op because the value is
		/// already stored. With false, no hook changes anything further.
		/// </summary>
		private void OnIsAgentSupLedgerChanged()
		{
            ReadOnlyToggle();

            IsAdvances = IsAgentSupLedger;
            IsAgentAdvStatus5 = IsAgentSupLedger;
            IsAgentAdvStatus6 = IsAgentSupLedger;
            IsAgentAdvStatus10 = IsAgentSupLedger;
            IsAgentStatus5 = IsAgentSupLedger;
            IsAgentStatus6 = IsAgentSupLedger;
            IsAgentStatus10 = IsAgentSupLedger;
            IsAdvancesStatus24 = IsAgentSupLedger;
            IsAgentInvStatus24 = IsAgentSupLedger;
            IsAdvancesStatus20 = IsAgentSupLedger;
            IsAgentInvStatus20 = IsAgentSupLedger;
        }

		public bool? IsInvAvailForPost
		{
			get { return base.Entity == null ? null : base.Entity.IsInvAvailForPost; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsInvAvailForPost, value))
					{
													
						base.Entity.IsInvAvailForPost = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsInvAvailForPost);
				}
			}
		}

		public bool? IsCompStatus11
		{
			get { return base.Entity == null ? null : base.Entity.IsCompStatus11; }
			set
			{
				if(base.Entity != null)
				{
					OnIsCompStatus11Changing(ref value);
					if(!object.Equals(base.Entity.IsCompStatus11, value))
					{
													
						base.Entity.IsCompStatus11 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCompStatus11);
				}
			}
		}

		/// <summary>
		/// When a comparator status is cleared to null while IsComparator is true, IsComparator
		/// becomes false. Because the new value is false and not null, OnIsComparatorChanging does
		/// not push it back into the statuses.
		/// </summary>
		private void OnIsCompStatus11Changing(ref bool? value)
		{
			if (IsComparator == true && value == null)
                {
                    IsComparator = false;
                }
		}

		public bool? IsCompStatus12
		{
			get { return base.Entity == null ? null : base.Entity.IsCompStatus12; }
			set
			{
				if(base.Entity != null)
				{
					OnIsCompStatus12Changing(ref value);
					if(!object.Equals(base.Entity.IsCompStatus12, value))
					{
													
						base.Entity.IsCompStatus12 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCompStatus12);
				}
			}
		}

		/// <summary>
		/// Same rule as for IsCompStatus11: a null here switches a true IsComparator to false.
		/// </summary>
		private void OnIsCompStatus12Changing(ref bool? value)
		{
			if (IsComparator == true && value == null)
                {
                    IsComparator = false;
                }
		}

		public bool? IsCompStatus13
		{
			get { return base.Entity == null ? null : base.Entity.IsCompStatus13; }
			set
			{
				if(base.Entity != null)
				{
					OnIsCompStatus13Changing(ref value);
					if(!object.Equals(base.Entity.IsCompStatus13, value))
					{
													
						base.Entity.IsCompStatus13 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCompStatus13);
				}
			}
		}

		/// <summary>
		/// Same rule again; the three comparator hooks are independent copies, so a change to one
		/// must be repeated in the others.
		/// </summary>
		private void OnIsCompStatus13Changing(ref bool? value)
		{
			if (IsComparator == true && value == null)
                {
                    IsComparator = false;
                }
		}

		public bool? IsAgentStatus5
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentStatus5; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentStatus5, value))
					{
													
						base.Entity.IsAgentStatus5 = value;
						AddConditionalIsDirty();
						// Runs only when the stored value actually changed, so writing true again
						// does not re-run the all-true check.
						OnIsAgentStatus5Changed();
					}
					RaisePropertyChanged(() => IsAgentStatus5);
				}
			}
		}

		/// <summary>
		/// IsAgentSupLedger becomes true only when all ten agent statuses are true. A false or null
		/// in any of them leaves it untouched, so this check can switch the ledger flag on but
		/// never off.
		/// </summary>
		private void OnIsAgentStatus5Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsAgentStatus6
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentStatus6; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentStatus6, value))
					{
													
						base.Entity.IsAgentStatus6 = value;
						AddConditionalIsDirty();
						OnIsAgentStatus6Changed();
					}
					RaisePropertyChanged(() => IsAgentStatus6);
				}
			}
		}

		/// <summary>
		/// Identical all-ten check; each status that has such a hook carries its own copy.
		/// </summary>
		private void OnIsAgentStatus6Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsAgentStatus10
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentStatus10; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentStatus10, value))
					{
													
						base.Entity.IsAgentStatus10 = value;
						AddConditionalIsDirty();
						OnIsAgentStatus10Changed();
					}
					RaisePropertyChanged(() => IsAgentStatus10);
				}
			}
		}

		/// <summary>
		/// Identical all-ten check, run after IsAgentStatus10 changes.
		/// </summary>
		private void OnIsAgentStatus10Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsAdvances
		{
			get { return base.Entity == null ? null : base.Entity.IsAdvances; }
			set
			{
				if(base.Entity != null)
				{
					OnIsAdvancesChanging(ref value);
					if(!object.Equals(base.Entity.IsAdvances, value))
					{
													
						base.Entity.IsAdvances = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsAdvances);
				}
			}
		}

		/// <summary>
		/// Same pattern as the comparator group, but over the five advance statuses only. Because
		/// those statuses run the all-ten check when they change, writing true here can switch
		/// IsAgentSupLedger on if the other five agent statuses are already true.
		/// </summary>
		private void OnIsAdvancesChanging(ref bool? value)
		{
			if (value != false)
			{
				IsAgentAdvStatus5 = value;
				IsAgentAdvStatus6 = value;
				IsAgentAdvStatus10 = value;
				IsAdvancesStatus24 = value;
				IsAdvancesStatus20 = value;
			}
				
		}

		public bool? IsAgentAdvStatus5
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentAdvStatus5; }
			set
			{
				if(base.Entity != null)
				{
					OnIsAgentAdvStatus5Changing(ref value);
					if(!object.Equals(base.Entity.IsAgentAdvStatus5, value))
					{
													
						base.Entity.IsAgentAdvStatus5 = value;
						AddConditionalIsDirty();
						OnIsAgentAdvStatus5Changed();
					}
					RaisePropertyChanged(() => IsAgentAdvStatus5);
				}
			}
		}

		/// <summary>
		/// A null written here while IsAdvances is true turns IsAdvances false. False does not fan
		/// out, so the other advance statuses keep their values.
		/// </summary>
		private void OnIsAgentAdvStatus5Changing(ref bool? value)
		{
			if (IsAdvances == true && value == null)
                {
                    IsAdvances = false;
                }
		}
		/// <summary>
		/// All-ten check, reached both from direct edits and from the IsAdvances fan-out.
		/// </summary>
		private void OnIsAgentAdvStatus5Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }            
		}

		public bool? IsAgentAdvStatus6
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentAdvStatus6; }
			set
			{
				if(base.Entity != null)
				{
					OnIsAgentAdvStatus6Changing(ref value);
					if(!object.Equals(base.Entity.IsAgentAdvStatus6, value))
					{
													
						base.Entity.IsAgentAdvStatus6 = value;
						AddConditionalIsDirty();
						OnIsAgentAdvStatus6Changed();
					}
					RaisePropertyChanged(() => IsAgentAdvStatus6);
				}
			}
		}

		/// <summary>
		/// Same null rule as IsAgentAdvStatus5.
		/// </summary>
		private void OnIsAgentAdvStatus6Changing(ref bool? value)
		{
			if (IsAdvances == true && value == null)
                {
                    IsAdvances = false;
                }
		}
		private void OnIsAgentAdvStatus6Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsAgentAdvStatus10
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentAdvStatus10; }
			set
			{
				if(base.Entity != null)
				{
					OnIsAgentAdvStatus10Changing(ref value);
					if(!object.Equals(base.Entity.IsAgentAdvStatus10, value))
					{
													
						base.Entity.IsAgentAdvStatus10 = value;
						AddConditionalIsDirty();
						OnIsAgentAdvStatus10Changed();
					}
					RaisePropertyChanged(() => IsAgentAdvStatus10);
				}
			}
		}

		/// <summary>
		/// Same null rule as IsAgentAdvStatus5.
		/// </summary>
		private void OnIsAgentAdvStatus10Changing(ref bool? value)
		{
			if (IsAdvances == true && value == null)
                {
                    IsAdvances = false;
                }
		}
		/// <summary>
		/// All-ten check after IsAgentAdvStatus10 changes.
		/// </summary>
		private void OnIsAgentAdvStatus10Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsNonPoInvStatus24
		{
			get { return base.Entity == null ? null : base.Entity.IsNonPoInvStatus24; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsNonPoInvStatus24, value))
					{
													
						base.Entity.IsNonPoInvStatus24 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsNonPoInvStatus24);
				}
			}
		}

		public bool? IsAdvancesStatus24
		{
			get { return base.Entity == null ? null : base.Entity.IsAdvancesStatus24; }
			set
			{
				if(base.Entity != null)
				{
					OnIsAdvancesStatus24Changing(ref value);
					if(!object.Equals(base.Entity.IsAdvancesStatus24, value))
					{
													
						base.Entity.IsAdvancesStatus24 = value;
						AddConditionalIsDirty();
						OnIsAdvancesStatus24Changed();
					}
					RaisePropertyChanged(() => IsAdvancesStatus24);
				}
			}
		}

		/// <summary>
		/// Same null rule, so this status can also switch IsAdvances off.
		/// </summary>
		private void OnIsAdvancesStatus24Changing(ref bool? value)
		{
			if (IsAdvances == true && value == null)
                {
                    IsAdvances = false;
                }
		}
		/// <summary>
		/// All-ten check after IsAdvancesStatus24 changes.
		/// </summary>
		private void OnIsAdvancesStatus24Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsAgentInvStatus24
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentInvStatus24; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentInvStatus24, value))
					{
													
						base.Entity.IsAgentInvStatus24 = value;
						AddConditionalIsDirty();
						OnIsAgentInvStatus24Changed();
					}
					RaisePropertyChanged(() => IsAgentInvStatus24);
				}
			}
		}

		/// <summary>
		/// All-ten check; this status is driven by IsAgentSupLedger but not by IsAdvances.
		/// </summary>
		private void OnIsAgentInvStatus24Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

		public bool? IsNonPoInvStatus20
		{
			get { return base.Entity == null ? null : base.Entity.IsNonPoInvStatus20; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsNonPoInvStatus20, value))
					{
													
						base.Entity.IsNonPoInvStatus20 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsNonPoInvStatus20);
				}
			}
		}

		public bool? IsAdvancesStatus20
		{
			get { return base.Entity == null ? null : base.Entity.IsAdvancesStatus20; }
			set
			{
				if(base.Entity != null)
				{
					// No hook runs before this check, unlike the other four advance statuses, so
					// clearing this one to null leaves IsAdvances as it is.
					if(!object.Equals(base.Entity.IsAdvancesStatus20, value))
					{
													
						base.Entity.IsAdvancesStatus20 = value;
						AddConditionalIsDirty();
						OnIsAdvancesStatus20Changed();
					}
					RaisePropertyChanged(() => IsAdvancesStatus20);
				}
			}
		}

		/// <summary>
		/// All-ten check after IsAdvancesStatus20 changes.
		/// </summary>
		private void OnIsAdvancesStatus20Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }

        }

		public bool? IsAgentInvStatus20
		{
			get { return base.Entity == null ? null : base.Entity.IsAgentInvStatus20; }
			set
			{
				if(base.Entity != null)
				{
					if(!object.Equals(base.Entity.IsAgentInvStatus20, value))
					{
													
						base.Entity.IsAgentInvStatus20 = value;
						AddConditionalIsDirty();
						OnIsAgentInvStatus20Changed();
					}
					RaisePropertyChanged(() => IsAgentInvStatus20);
				}
			}
		}

		/// <summary>
		/// All-ten check after IsAgentInvStatus20 changes; it is the last of the ten copies.
		/// </summary>
		private void OnIsAgentInvStatus20Changed()
		{
            if ((IsAgentAdvStatus5 == true) &&
                (IsAgentAdvStatus6 == true) &&
                (IsAgentAdvStatus10 == true) &&
                (IsAgentStatus5 == true) &&
                (IsAgentStatus6 == true) &&
                (IsAgentStatus10 == true) &&
                (IsAdvancesStatus24 == true) &&
                (IsAgentInvStatus24 == true) &&
                (IsAdvancesStatus20 == true) &&
                (IsAgentInvStatus20 == true))
            {
                IsAgentSupLedger = true;
            }
        }

        #region Read-only properties
        public bool IsNodesExpanded
        {
            get
            {
                return this._isNodesExpanded;
            }

            set
            {
                // Stores the value through the base Set helper; expanding or collapsing happens
                // only when ShowOrHideAllTreeNodes runs.
                this.Set(() => IsNodesExpanded, ref this._isNodesExpanded, value);
            }
        }

        private List<FundRequestAccountTreeView> _children;

        /// <summary>
        /// Gets or sets the top nodes of the account tree the exclusions are picked from.
        /// </summary>
        public List<FundRequestAccountTreeView> Children
        {
            get { return _children; }
            set { Set(() => Children, ref _children, value); }
        }

        /// <summary>
        /// Takes an unused object parameter. If Children is null it does nothing. Otherwise it
        /// gathers every node at any depth, then expands them all or collapses all but one. The
        /// flat list is needed because IsExpanded is set on each node separately rather than once
        /// on the roots.
        /// </summary>
        private void ShowOrHideAllTreeNodes(object parameter)
        {
            if (Children != null)
            {
                var treeList = new List<FundRequestAccountTreeView>();
                GetAllChildrens(Children, treeList);
                // OrderBy is stable and sorts by TreeId, so the nodes are visited by id and not in
                // the children-first order in which they were gathered.
                treeList = treeList.OrderBy(t => t.TreeId).ToList();

                if (IsNodesExpanded)
                {
                    treeList.ForEach(e =>
                    {
                        e.IsExpanded = true;
                    });
                }
                else
                {
                    treeList.ForEach(e =>
                    {
                        // The node with TreeId 1 stays expanded when collapsing. For example, ids
                        // 1, 2 and 5 end up as 1 expanded, 2 and 5 collapsed.
                        if (e.TreeId != 1)
                            e.IsExpanded = false;
                    });
                }
            }
        }

        /// <summary>
        /// Depth-first walk that adds each node after all of its descendants. For root A with child
        /// B, and B with child C, the list grows as C, B, A. Nodes are added to the caller's list,
        /// and any nodes already in it are kept.
        /// </summary>
        private static void GetAllChildrens(List<FundRequestAccountTreeView> treeList, List<FundRequestAccountTreeView> assetsTreeList)
        {
            treeList.ForEach(e =>
            {
                // A null or empty Children list ends the recursion for that node, and the node
                // itself is still added.
                if (e.Children != null && e.Children.Any())
                {
                    GetAllChildrens(e.Children, assetsTreeList);
                }

                // A node reachable twice in the tree would be added twice; nothing here removes
                // duplicates.
                assetsTreeList.Add(e);
            });
        }

        /// <summary>
        /// Marks the agent statuses as read-only unless IsAgentSupLedger is true.
        /// </summary>
        public bool AgentStatuesReadOnly
        {
            get
            {
                // Called before the result is computed. It reads IsAgentSupLedger, which can
                // itself write the dependent flags, and writes this property through its setter.
                ReadOnlyToggle();
                // Example: no entity gives true, null gives true, false gives true, and only true
                // gives false.
                return (base.Entity == null || (IsAgentSupLedger == null) || IsAgentSupLedger != true);
            }

            set
            {
                this.Set(() => AgentStatuesReadOnly, ref this._agentStatuesReadOnly, value);
            }
        }

        /// <summary>
        /// Only a true argument does anything; false or null leaves every flag as it is. Each write
        /// goes through the normal setter, so the equality guard makes repeated calls cheap once
        /// the flags are already true.
        /// </summary>
        public void StatusToggle(bool? isAgentSupLedger)
        {
            if (isAgentSupLedger == true)
            {
                // IsAdvances is written first, and its fan-out already sets the five advance
                // statuses to true; the writes to those five below then match and change nothing.
                IsAdvances          = true;
                IsAgentAdvStatus5   = true;
                IsAgentAdvStatus6   = true;
                IsAgentAdvStatus10  = true;
                // Once the last of the ten becomes true, its hook writes IsAgentSupLedger = true,
                // which matches the stored value and ends the chain.
                IsAgentStatus5      = true;
                IsAgentStatus6      = true;
                IsAgentStatus10     = true;
                IsAdvancesStatus24  = true;
                IsAgentInvStatus24  = true;
                IsAdvancesStatus20  = true;
                IsAgentInvStatus20  = true;
            }
        }

        /// <summary>
        /// Maps IsAgentSupLedger onto AgentStatuesReadOnly through the setter, so only true makes
        /// the statuses editable. The three branches cover every value of a bool?, and false and
        /// null give the same result.
        /// </summary>
        public void ReadOnlyToggle()
        {
            if (IsAgentSupLedger == true)
            {
                AgentStatuesReadOnly = false;
            }
            else if (IsAgentSupLedger == false)
            {
                AgentStatuesReadOnly = true;
            }
            else if(IsAgentSupLedger == null)
            {
                AgentStatuesReadOnly = true;
            }
        }
        #endregion Read-only properties
	}	
}
#pragma warning restore 1591
