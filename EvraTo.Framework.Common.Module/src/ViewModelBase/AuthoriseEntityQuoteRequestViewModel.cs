/*
 * Wraps a quote authorisation request for a wizard and adds state the entity lacks: auxiliary
 * account codes, flags saying which codes are required, supplier details and a grand total.
 * Entity-backed properties write through to Entity and mark the wrapper dirty only on a real
 * change, while the auxiliary code properties live only here and never mark it dirty. The wizard
 * calls AddValidation on entering a step and RemoveValidation on leaving it, and only step 2
 * checks the auxiliary codes against ApplicableAuxFlags. GetEntSupDetails loads supplier figures
 * for the current AccountId and sums them into GrandTotal.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.CargoOps;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{  
    /// <summary>
    /// This is the wrapper to wrap Authorise Entity Quote Request Entity.
    /// </summary>
    public partial class AuthoriseEntityQuoteRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.AuthoriseEntityQuoteRequest>, IWizardSharedData
    {
        /// <summary>
        /// The step 2 rules read this field each time they run, not when AddValidation builds them,
        /// so replacing the flags later changes which codes are required without rebuilding the
        /// rules.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// These code fields are kept only in the view model and never copied into Entity here, so
        /// editing them does not make the wrapper dirty.
        /// </summary>
        private string _entityVesselId;
        private string _expenseId;
        private string _aux7Id;
        private string _aux8Id;
        private string _groupId;
        private string _departmentId;
        private string _projectId;
        private string _employeeId;
        private string _aux9Id;
        private string _hfmC1;
        private string _hfmC3;
        private string _orderType;
        private string _companyCurrencyId;
        /// <summary>
        /// Replaced with a new instance on each successful GetEntSupDetails call and stays null
        /// until the first one.
        /// </summary>
        private EntSupDetailsForQuoteAuthorizationViewModel _entSupDetails;
        /// <summary>
        /// Set from EntSupDetails after a successful load and left as it was when the load is
        /// cancelled.
        /// </summary>
        private decimal _grandTotal;

		 /// <summary>
		///  Order Id.
        /// </summary>
		public System.String OrderId
		{
			get
			{
				return Entity?.OrderId;
			}
			set
			{
				// With no entity the setter does nothing: the value is dropped and no change
				// notice is raised.
				if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, so assigning the current id
                    // again leaves the dirty state alone.
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
					// Raised even when the value is unchanged, so bound controls re-read the id
					// after every assignment.
					RaisePropertyChanged(() => OrderId);
                }
			}
		}

		 /// <summary>
		///  Supplier Order Id.
        /// </summary>
		public System.String SupplierOrderId
		{
			get
			{
				return Entity?.SupplierOrderId;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => SupplierOrderId);
                }
			}
		}

		 /// <summary>
		///  Account Id.
        /// </summary>
		public System.String AccountId
		{
			get
			{
				return Entity?.AccountId;
			}
			set
			{
				// AccountId is also read by GetEntSupDetails when it builds its request, so a new
				// value takes effect on the next load.
				if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => AccountId);
                }
			}
		}

		 /// <summary>
		///  Accruals.
        /// </summary>
		public System.Decimal Accruals
		{
			get
			{
				// Gives 0 when no entity is wrapped, which is the same as a zero accrual.
				return Entity?.Accruals ?? default(System.Decimal);
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.Accruals, value))
                    {
                        Entity.Accruals = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => Accruals);
                }
			}
		}

		 /// <summary>
		///  Auxiliary Detail.
        /// </summary>
		public EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail AuxiliaryDetail
		{
			get
			{
				return Entity?.AuxiliaryDetail;
			}
			set
			{
				if (Entity != null)
                {
                    // object.Equals calls the AuxiliaryDetail type's Equals. If that type has no
                    // override, any different instance counts as a change, even one with the same
                    // content.
                    if (!object.Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => AuxiliaryDetail);
                }
			}
		}

		 /// <summary>
		///  Name of the order.
        /// </summary>
		public System.String OrderName
		{
			get
			{
				return Entity?.OrderName;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => OrderName);
                }
			}
		}

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // stepIndex is ignored here. Any step clears every rule, whichever step was left.
            ResetValidation();
        }

        /// <summary>
        /// Method to perform validation after continue to new stage.
        /// </summary>
        /// <param name="stepIndex">stepIndex property value.</param>
        public void AddValidation(int stepIndex)
        {
            // Clears the rules of the previous step first, so the step 2 requirements do not carry
            // into steps 1 or 3.
            ResetValidation();
            // Only step 2 adds rules. Steps 1 and 3, and any other index, leave the model with no
            // rules after the reset.
            switch (stepIndex)
            {
                // Step 1 only needs the reset done above, so it adds nothing.
                case 1:
                    break;
                case 2:
                    // Each auxiliary rule returns a message only when its flag is set and its
                    // value is null, empty or whitespace. Null means valid.
                    ValidationRules.Add(nameof(EntityVesselId), () =>
                    {
                        // "== true" treats a null flags object as not required, so no auxiliary is
                        // mandatory until the flags are loaded.
                        if (ApplicableAuxFlags?.Vessel == true &&
                            string.IsNullOrWhiteSpace(EntityVesselId))
                            return $"Vessel aux is mandatory.";
                        // A flag that is set and a non-blank code both give null, so this code
                        // passes.
                        return null;
                    });
                    // The rules below use the same pattern: a flag from ApplicableAuxFlags
                    // together with a blank code for that auxiliary gives its message.
                    ValidationRules.Add(nameof(ExpenseId), () =>
                    {
                        if (ApplicableAuxFlags?.Expense == true &&
                            string.IsNullOrWhiteSpace(ExpenseId))
                            return $"Expense aux is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(Aux7Id), () =>
                    {
                        if (ApplicableAuxFlags?.Aux7 == true &&
                            string.IsNullOrWhiteSpace(Aux7Id))
                            return $"Aux 7 is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(Aux8Id), () =>
                    {
                        if (ApplicableAuxFlags?.Aux8 == true &&
                            string.IsNullOrWhiteSpace(Aux8Id))
                            return $"Aux 8 is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(GroupId), () =>
                    {
                        if (ApplicableAuxFlags?.Group == true &&
                            string.IsNullOrWhiteSpace(GroupId))
                            return $"Group aux is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(DepartmentId), () =>
                    {
                        if (ApplicableAuxFlags?.Department == true &&
                            string.IsNullOrWhiteSpace(DepartmentId))
                            return $"Department aux is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(ProjectId), () =>
                    {
                        if (ApplicableAuxFlags?.Project == true &&
                            string.IsNullOrWhiteSpace(ProjectId))
                            return $"Project aux is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(EmployeeId), () =>
                    {
                        if (ApplicableAuxFlags?.Employee == true &&
                            string.IsNullOrWhiteSpace(EmployeeId))
                            return $"Employee aux is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(Aux9Id), () =>
                    {
                        if (ApplicableAuxFlags?.Aux9 == true &&
                            string.IsNullOrWhiteSpace(Aux9Id))
                            return $"Aux 9 is mandatory.";
                        return null;
                    });
                    // HfmC1 and HfmC3 are keyed by their own property names, so their messages
                    // attach to those two bound fields.
                    ValidationRules.Add(nameof(HfmC1), () =>
                    {
                        // "?? false" gives the same result as the "== true" checks above: missing
                        // flags mean not required.
                        if ((ApplicableAuxFlags?.Hfmc1 ?? false) &&
                            string.IsNullOrWhiteSpace(HfmC1))
                            return $"HFM C1 aux is mandatory.";
                        return null;
                    });
                    ValidationRules.Add(nameof(HfmC3), () =>
                    {
                        if ((ApplicableAuxFlags?.Hfmc3 ?? false) &&
                            string.IsNullOrWhiteSpace(HfmC3))
                            return $"HFM C3 aux is mandatory.";
                        return null;
                    });
                    // All eleven rules are now in place. When the flags object is null, every one
                    // of them passes.
                    break;
                // Step 3 adds no rules, so the step 2 requirements no longer apply once the wizard
                // moves on.
                case 3:
                    break;
            }
        }

        /// <summary>
        /// Loads the supplier details for quote authorisation, then totals the cost from them into
        /// GrandTotal.
        /// </summary>
        public async Task GetEntSupDetails(string supplierOrderId)
        {
            // The token is taken before the busy count is raised. A cancelled request ends in the
            // catch, and EntSupDetails is not replaced.
            var cancelToken = GetCurrentCancellationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy count drops again after
            // success, cancellation or any other exception.
            AddIsBusy();

            try
            {
                // AccountId is read at call time, so it must be set before this load for the right
                // account to be queried.
                var request = new GetEntSupDetailsForQuoteAuthRequest
                {
                    SupplierOrderId = supplierOrderId,
                    AccountId = AccountId,
                };

                // The token lets a cancelled view stop the call. A cancellation raises
                // OperationCanceledException, which the catch below handles.
                var entSupDetails = await VMService.DataService.PurchasingDataserviceAPI.GetEntSupDetailsForQuoteAuth(request, cancelToken);
                // This replaces the whole details view model, so anything bound to EntSupDetails
                // rebinds to the new instance.
                EntSupDetails = new EntSupDetailsForQuoteAuthorizationViewModel(entSupDetails, NavigationContext);
            }
            catch (OperationCanceledException)
            {
                // Returning here skips the total below, so GrandTotal keeps its value from the
                // last load.
                return;
            }
            finally
            {
                // This runs before GrandTotal is computed, so the busy indicator clears slightly
                // before the total updates.
                RemoveIsBusy();
            }

            // A null commitment cost counts as 0. For example, commitment 100 + freight accrual 20
            // + quote 500 = 620, with every figure in the PO company currency.
            GrandTotal = EntSupDetails.CommitmentCost.GetValueOrDefault() 
                + EntSupDetails.FreightAccrualInPoCompanyCurrency 
                + EntSupDetails.QuoteAmountInPoCompanyCurrency;

        }

        /// <summary>
        /// Setting this to null makes every step 2 auxiliary rule pass, because each one treats
        /// missing flags as not required.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter always stores and notifies, even with
        /// no entity and even for the same value.
        /// </summary>
        public string EntityVesselId
        {
            get { return _entityVesselId; }
            set
            {
                _entityVesselId = value;
                RaisePropertyChanged(() => EntityVesselId);
            }
        }

        public string ExpenseId
        {
            get { return _expenseId; }
            set
            {
                _expenseId = value;
                RaisePropertyChanged(() => ExpenseId);
            }
        }

        public string Aux7Id
        {
            get { return _aux7Id; }
            set
            {
                _aux7Id = value;
                RaisePropertyChanged(() => Aux7Id);
            }
        }

        public string Aux8Id
        {
            get { return _aux8Id; }
            set
            {
                _aux8Id = value;
                RaisePropertyChanged(() => Aux8Id);
            }
        }

        public string GroupId
        {
            get { return _groupId; }
            set
            {
                _groupId = value;
                RaisePropertyChanged(() => GroupId);
            }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string ProjectId
        {
            get { return _projectId; }
            set
            {
                _projectId = value;
                RaisePropertyChanged(() => ProjectId);
            }
        }

        public string EmployeeId
        {
            get { return _employeeId; }
            set
            {
                _employeeId = value;
                RaisePropertyChanged(() => EmployeeId);
            }
        }

        public string Aux9Id
        {
            get { return _aux9Id; }
            set
            {
                _aux9Id = value;
                RaisePropertyChanged(() => Aux9Id);
            }
        }

        public string HfmC1
        {
            get { return _hfmC1; }
            set
            {
                _hfmC1 = value;
                RaisePropertyChanged(() => HfmC1);
            }
        }

        public string HfmC3
        {
            get { return _hfmC3; }
            set
            {
                _hfmC3 = value;
                RaisePropertyChanged(() => HfmC3);
            }
        }

        /// <summary>
        /// Replacing this object gives bindings the new instance, but GrandTotal is not recomputed
        /// unless the value comes from GetEntSupDetails.
        /// </summary>
        public EntSupDetailsForQuoteAuthorizationViewModel EntSupDetails
        {
            get { return _entSupDetails; }
            set
            {
                _entSupDetails = value;
                RaisePropertyChanged(() => EntSupDetails);
            }
        }

        /// <summary>
        /// Public so bindings can read it. A value written directly is overwritten by the next
        /// successful GetEntSupDetails call.
        /// </summary>
        public decimal GrandTotal
        {
            get { return _grandTotal; }
            set
            {
                _grandTotal = value;
                RaisePropertyChanged(() => GrandTotal);
            }
        }
    }   
}
