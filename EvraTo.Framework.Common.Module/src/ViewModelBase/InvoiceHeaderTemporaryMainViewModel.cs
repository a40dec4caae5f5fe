/*
 * Wraps an InvoiceHeaderTemporaryMain entity as a bindable view model, with one property for each
 * entity field. Each getter returns the entity's value, or the type's default when no entity is
 * attached. Each setter does nothing at all when Entity is null. Otherwise it writes to the entity
 * only when the value really differs, marks the wrapper dirty, runs the matching partial Changed
 * hook where one is declared, and raises property change in every case. A few string setters first
 * pass the incoming value by ref through a Changing hook, which may rewrite it before the
 * comparison; PaymentTermValue and Equals build on these properties.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;

#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class InvoiceHeaderTemporaryMainViewModel : BaseEntityWrapper<InvoiceHeaderTemporaryMain>
	{
		/// <summary>
		/// Int32 field; with no entity attached the getter yields 0, which a caller cannot tell
		/// apart from a stored 0.
		/// </summary>
		public System.Int32 Attribute
		{
		    // Reads straight through to the entity on every call, so there is no cached copy that
		    // could drift from Entity.
		    get 
		    { 
		        return (Entity != null ? Entity.Attribute : default(System.Int32));
		    }
		    set
		    {
		        // With no entity the assignment is dropped silently, and not even a
		        // property-change notification is raised.
		        if (Entity != null)
		        {
					// object.Equals boxes both Int32 values and compares them by value, so setting
					// 5 over a stored 5 neither marks the wrapper dirty nor fires
					// OnAttributeChanged.
					if (!object.Equals(Entity.Attribute, value))
					{
						Entity.Attribute = value;
						// Dirty marking comes before the Changed hook, so a hook implementation
						// already sees the wrapper flagged as modified.
						this.AddConditionalIsDirty();
						this.OnAttributeChanged();
					}
					// Raised even when the value was unchanged, so a binding that pushed an equal
					// value is still refreshed.
					this.RaisePropertyChanged(() => this.Attribute);
				}
			}
		}

		public System.String ClientAccountingCompanyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.ClientAccountingCompanyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
                    // The Changing hook takes the value by ref and runs before the comparison, so
                    // whatever it rewrites the value to is what gets compared and stored. If it
                    // turns the input into the value already held, nothing is marked dirty. When
                    // no part of the class implements the hook, the call does nothing.
                    OnClientAccountingCompanyIdChanging(ref value);
					if (!object.Equals(Entity.ClientAccountingCompanyId, value))
					{
						Entity.ClientAccountingCompanyId = value;
						this.AddConditionalIsDirty();
						this.OnClientAccountingCompanyIdChanged();
					}
					// Notifies bound views even when the Changing hook made the assignment a
					// no-op, which lets a view show the corrected value.
					this.RaisePropertyChanged(() => this.ClientAccountingCompanyId);
				}
			}
		}

		public System.String ClientCompanyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.ClientCompanyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
                    // The same ref-based Changing step as ClientAccountingCompanyId, applied
                    // before the equality test.
                    OnClientCompanyIdChanging(ref value);
					if (!object.Equals(Entity.ClientCompanyId, value))
					{
						Entity.ClientCompanyId = value;
						this.AddConditionalIsDirty();
						this.OnClientCompanyIdChanged();
					}
					this.RaisePropertyChanged(() => this.ClientCompanyId);
				}
			}
		}

		public System.String CurrencyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.CurrencyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
                    // A Changing hook implementation can replace or normalise the currency value;
                    // the replaced value is the one stored and compared.
                    OnCurrencyIdChanging(ref value);
					if (!object.Equals(Entity.CurrencyId, value))
					{
						Entity.CurrencyId = value;
						this.AddConditionalIsDirty();
						this.OnCurrencyIdChanged();
					}
					this.RaisePropertyChanged(() => this.CurrencyId);
				}
			}
		}

		public System.String CustomerAccountingCompanyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.CustomerAccountingCompanyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
                    // The Changing hook runs before the comparison, so a rewritten value decides
                    // whether anything changes.
                    OnCustomerAccountingCompanyIdChanging(ref value);
					if (!object.Equals(Entity.CustomerAccountingCompanyId, value))
					{
						Entity.CustomerAccountingCompanyId = value;
						this.AddConditionalIsDirty();
						this.OnCustomerAccountingCompanyIdChanged();
					}
					this.RaisePropertyChanged(() => this.CustomerAccountingCompanyId);
				}
			}
		}

		public System.String CustomerCompanyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.CustomerCompanyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
                    // The Changing hook gets the first chance to alter the value; only the result
                    // reaches the entity.
                    OnCustomerCompanyIdChanging(ref value);
					if (!object.Equals(Entity.CustomerCompanyId, value))
					{
						Entity.CustomerCompanyId = value;
						this.AddConditionalIsDirty();
						this.OnCustomerCompanyIdChanged();
					}
					this.RaisePropertyChanged(() => this.CustomerCompanyId);
				}
			}
		}

		public System.String CustomerCompanyName
		{
		    get 
		    { 
		        return (Entity != null ? Entity.CustomerCompanyName : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// Ordinary string comparison by value: null and an empty string count as
					// different, so switching between them marks the wrapper dirty.
					if (!object.Equals(Entity.CustomerCompanyName, value))
					{
						Entity.CustomerCompanyName = value;
						this.AddConditionalIsDirty();
						this.OnCustomerCompanyNameChanged();
					}
					this.RaisePropertyChanged(() => this.CustomerCompanyName);
				}
			}
		}

		public System.String CustomerReferenceNumber
		{
		    get 
		    { 
		        return (Entity != null ? Entity.CustomerReferenceNumber : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.CustomerReferenceNumber, value))
					{
						Entity.CustomerReferenceNumber = value;
						this.AddConditionalIsDirty();
						this.OnCustomerReferenceNumberChanged();
					}
					this.RaisePropertyChanged(() => this.CustomerReferenceNumber);
				}
			}
		}

		public System.String DefaultTaxCode
		{
		    get 
		    { 
		        return (Entity != null ? Entity.DefaultTaxCode : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.DefaultTaxCode, value))
					{
						Entity.DefaultTaxCode = value;
						this.AddConditionalIsDirty();
						this.OnDefaultTaxCodeChanged();
					}
					this.RaisePropertyChanged(() => this.DefaultTaxCode);
				}
			}
		}

		public System.String DepartmentId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.DepartmentId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.DepartmentId, value))
					{
						Entity.DepartmentId = value;
						this.AddConditionalIsDirty();
						this.OnDepartmentIdChanged();
					}
					this.RaisePropertyChanged(() => this.DepartmentId);
				}
			}
		}

		/// <summary>
		/// Nullable DateTime compared with object.Equals: two nulls are equal, while a null and a
		/// date are not. A DateTime compare also checks the time part, so the same day with a
		/// different time counts as a change.
		/// </summary>
		public System.Nullable<System.DateTime> InhSrvPeriodFrom
		{
		    get 
		    { 
		        // Returns null when no entity is attached, the same as an entity whose period
		        // start is unset.
		        return (Entity != null ? Entity.InhSrvPeriodFrom : default(System.DateTime?));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InhSrvPeriodFrom, value))
					{
						Entity.InhSrvPeriodFrom = value;
						this.AddConditionalIsDirty();
						this.OnInhSrvPeriodFromChanged();
					}
					this.RaisePropertyChanged(() => this.InhSrvPeriodFrom);
				}
			}
		}

		public System.Nullable<System.DateTime> InhSrvPeriodTo
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InhSrvPeriodTo : default(System.DateTime?));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InhSrvPeriodTo, value))
					{
						Entity.InhSrvPeriodTo = value;
						this.AddConditionalIsDirty();
						this.OnInhSrvPeriodToChanged();
					}
					this.RaisePropertyChanged(() => this.InhSrvPeriodTo);
				}
			}
		}

		public System.String InvoiceAddressPreamblePreamble
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceAddressPreamblePreamble : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InvoiceAddressPreamblePreamble, value))
					{
						Entity.InvoiceAddressPreamblePreamble = value;
						this.AddConditionalIsDirty();
						this.OnInvoiceAddressPreamblePreambleChanged();
					}
					this.RaisePropertyChanged(() => this.InvoiceAddressPreamblePreamble);
				}
			}
		}

		public System.String InvoiceCreditNoteReason
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceCreditNoteReason : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// Unlike most setters, this one has no Changed hook; a real change only marks
					// the wrapper dirty and raises notification.
					if (!object.Equals(Entity.InvoiceCreditNoteReason, value))
					{
						Entity.InvoiceCreditNoteReason = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InvoiceCreditNoteReason);
				}
			}
		}

		public System.String InvoiceCreditNoteReasonCategoryId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceCreditNoteReasonCategoryId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// No hook is declared for this field, so nothing beyond dirty marking and
					// notification reacts to it.
					if (!object.Equals(Entity.InvoiceCreditNoteReasonCategoryId, value))
					{
						Entity.InvoiceCreditNoteReasonCategoryId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InvoiceCreditNoteReasonCategoryId);
				}
			}
		}

		public System.Nullable<System.DateTime> InvoiceDate
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceDate : default(System.DateTime?));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// Same nullable-date rule as InhSrvPeriodFrom: clearing a set date to null
					// counts as a change and fires OnInvoiceDateChanged.
					if (!object.Equals(Entity.InvoiceDate, value))
					{
						Entity.InvoiceDate = value;
						this.AddConditionalIsDirty();
						this.OnInvoiceDateChanged();
					}
					this.RaisePropertyChanged(() => this.InvoiceDate);
				}
			}
		}

		public System.String InvoiceDocumentId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceDocumentId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InvoiceDocumentId, value))
					{
						Entity.InvoiceDocumentId = value;
						this.AddConditionalIsDirty();
						this.OnInvoiceDocumentIdChanged();
					}
					this.RaisePropertyChanged(() => this.InvoiceDocumentId);
				}
			}
		}

		/// <summary>
		/// InvoiceId is the key that Equals compares. Its setter has no hook, so changing it
		/// notifies bindings but runs no further logic.
		/// </summary>
		public System.String InvoiceId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InvoiceId, value))
					{
						Entity.InvoiceId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InvoiceId);
				}
			}
		}

		public System.String InvoiceNoteNote
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceNoteNote : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InvoiceNoteNote, value))
					{
						Entity.InvoiceNoteNote = value;
						this.AddConditionalIsDirty();
						this.OnInvoiceNoteNoteChanged();
					}
					this.RaisePropertyChanged(() => this.InvoiceNoteNote);
				}
			}
		}

		public System.String InvoiceNumber
		{
		    get 
		    { 
		        return (Entity != null ? Entity.InvoiceNumber : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.InvoiceNumber, value))
					{
						Entity.InvoiceNumber = value;
						this.AddConditionalIsDirty();
						this.OnInvoiceNumberChanged();
					}
					this.RaisePropertyChanged(() => this.InvoiceNumber);
				}
			}
		}

		public System.Nullable<System.DateTime> IssueDate
		{
		    get 
		    { 
		        return (Entity != null ? Entity.IssueDate : default(System.DateTime?));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.IssueDate, value))
					{
						Entity.IssueDate = value;
						this.AddConditionalIsDirty();
						this.OnIssueDateChanged();
					}
					this.RaisePropertyChanged(() => this.IssueDate);
				}
			}
		}

		/// <summary>
		/// Non-nullable Int32 backing for PaymentTermValue. A direct set here raises change only
		/// for PaymentTerm, not for PaymentTermValue.
		/// </summary>
		public System.Int32 PaymentTerm
		{
		    get 
		    { 
		        return (Entity != null ? Entity.PaymentTerm : default(System.Int32));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.PaymentTerm, value))
					{
						Entity.PaymentTerm = value;
						this.AddConditionalIsDirty();
						this.OnPaymentTermChanged();
					}
					this.RaisePropertyChanged(() => this.PaymentTerm);
				}
			}
		}

		public System.String PoNumber
		{
		    get 
		    { 
		        return (Entity != null ? Entity.PoNumber : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
                    // The purchase-order number passes through its Changing hook by ref before it
                    // is compared with the stored value.
                    OnPoNumberChanging(ref value);
					if (!object.Equals(Entity.PoNumber, value))
					{
						Entity.PoNumber = value;
						this.AddConditionalIsDirty();
						this.OnPoNumberChanged();
					}
					this.RaisePropertyChanged(() => this.PoNumber);
				}
			}
		}

		public System.String ProjectId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.ProjectId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.ProjectId, value))
					{
						Entity.ProjectId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ProjectId);
				}
			}
		}

		public System.Int32 ReversedInvoiceAttribute
		{
		    get 
		    { 
		        return (Entity != null ? Entity.ReversedInvoiceAttribute : default(System.Int32));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// Int32 compared by value through boxing. With no entity attached the getter
					// returns 0.
					if (!object.Equals(Entity.ReversedInvoiceAttribute, value))
					{
						Entity.ReversedInvoiceAttribute = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ReversedInvoiceAttribute);
				}
			}
		}

		public System.String ReversedInvoiceId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.ReversedInvoiceId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.ReversedInvoiceId, value))
					{
						Entity.ReversedInvoiceId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ReversedInvoiceId);
				}
			}
		}

		public System.String SalesOrderNo
		{
		    get 
		    { 
		        return (Entity != null ? Entity.SalesOrderNo : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.SalesOrderNo, value))
					{
						Entity.SalesOrderNo = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.SalesOrderNo);
				}
			}
		}

		public System.String SupplierAccountingCompanyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.SupplierAccountingCompanyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.SupplierAccountingCompanyId, value))
					{
						Entity.SupplierAccountingCompanyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.SupplierAccountingCompanyId);
				}
			}
		}

		public System.String SupplierBankId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.SupplierBankId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// A real change marks the wrapper dirty, then fires OnSupplierBankIdChanged;
					// an equal value only re-raises notification.
					if (!object.Equals(Entity.SupplierBankId, value))
					{
						Entity.SupplierBankId = value;
						this.AddConditionalIsDirty();
						this.OnSupplierBankIdChanged();
					}
					this.RaisePropertyChanged(() => this.SupplierBankId);
				}
			}
		}

		public System.String SupplierCompanyId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.SupplierCompanyId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.SupplierCompanyId, value))
					{
						Entity.SupplierCompanyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.SupplierCompanyId);
				}
			}
		}

		public System.Nullable<System.DateTime> TaxPointDate
		{
		    get 
		    { 
		        return (Entity != null ? Entity.TaxPointDate : default(System.DateTime?));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// Nullable date: null to null is no change, while any switch between null and
					// a date, or between two dates, is a change.
					if (!object.Equals(Entity.TaxPointDate, value))
					{
						Entity.TaxPointDate = value;
						this.AddConditionalIsDirty();
						this.OnTaxPointDateChanged();
					}
					this.RaisePropertyChanged(() => this.TaxPointDate);
				}
			}
		}

		public System.String TemplateId
		{
		    get 
		    { 
		        return (Entity != null ? Entity.TemplateId : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.TemplateId, value))
					{
						Entity.TemplateId = value;
						this.AddConditionalIsDirty();
						this.OnTemplateIdChanged();
					}
					this.RaisePropertyChanged(() => this.TemplateId);
				}
			}
		}

		/// <summary>
		/// Nullable decimal compared through object.Equals, which compares the numbers and ignores
		/// scale. For example, setting 1.00 when 1.0 is stored counts as unchanged, so the entity
		/// keeps 1.0 and OnTotalAmountChanged does not run.
		/// </summary>
		public System.Nullable<System.Decimal> TotalAmount
		{
		    get 
		    { 
		        return (Entity != null ? Entity.TotalAmount : default(System.Decimal?));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.TotalAmount, value))
					{
						Entity.TotalAmount = value;
						this.AddConditionalIsDirty();
						this.OnTotalAmountChanged();
					}
					this.RaisePropertyChanged(() => this.TotalAmount);
				}
			}
		}

		public System.String VoucherNumber
		{
		    get 
		    { 
		        return (Entity != null ? Entity.VoucherNumber : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.VoucherNumber, value))
					{
						Entity.VoucherNumber = value;
						this.AddConditionalIsDirty();
						this.OnVoucherNumberChanged();
					}
					this.RaisePropertyChanged(() => this.VoucherNumber);
				}
			}
		}

		/// <summary>
		/// Boolean field; with no entity the getter reports false.
		/// </summary>
		public System.Boolean IsCustomerAPEnabled
		{
		    get 
		    { 
		        return (Entity != null ? Entity.IsCustomerAPEnabled : default(System.Boolean));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					if (!object.Equals(Entity.IsCustomerAPEnabled, value))
					{
						Entity.IsCustomerAPEnabled = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsCustomerAPEnabled);
				}
			}
		}

		public System.String DepartmentByOrigin
		{
		    get 
		    { 
		        return (Entity != null ? Entity.DepartmentByOrigin : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// No hook for this field; only dirty marking and notification follow a real
					// change.
					if (!object.Equals(Entity.DepartmentByOrigin, value))
					{
						Entity.DepartmentByOrigin = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DepartmentByOrigin);
				}
			}
		}

		public System.String SOProjectName
		{
		    get 
		    { 
		        return (Entity != null ? Entity.SOProjectName : default(System.String));
		    }
		    set
		    {
		        if (Entity != null)
		        {
					// Same plain pattern as DepartmentByOrigin, with no hook.
					if (!object.Equals(Entity.SOProjectName, value))
					{
						Entity.SOProjectName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.SOProjectName);
				}
			}
		}

		/// <summary>
		/// Compares two view models by InvoiceId alone, using string equality by value. It is an
		/// overload taking this type and does not replace object.Equals(object). The argument must
		/// not be null, since its InvoiceId is read directly. Two wrappers that both lack an entity
		/// compare equal, because both ids are null.
		/// </summary>
		public bool Equals(InvoiceHeaderTemporaryMainViewModel vm)
		{
			return object.Equals(vm.InvoiceId, this.InvoiceId);
		}

		/// <summary>
		/// Nullable view of PaymentTerm for controls that bind to int?. The getter never returns
		/// null, because PaymentTerm is Int32 and is 0 when no entity is attached.
		/// </summary>
		public System.Int32? PaymentTermValue
		{
		    get
		    {
                return this.PaymentTerm;
            }
		    set
		    {
		        // Without an entity, nothing is written and no notification is raised, the same as
		        // in the other setters.
		        if (Entity != null)
		        {
					// A value such as 30 is stored as-is. A null from a cleared input becomes 0,
					// so the getter afterwards returns 0, not null.
					if ( value.HasValue )
					{
						// Goes through the PaymentTerm setter rather than the entity, so dirty
						// marking, OnPaymentTermChanged and the PaymentTerm notification all
						// apply.
						PaymentTerm = value.Value;
					}
					else
					{
						PaymentTerm = 0;
					}
					
					// Raised after the inner PaymentTerm notification. Bindings on the nullable
					// property refresh even when the value was unchanged, such as null over an
					// existing 0.
					this.RaisePropertyChanged(() => this.PaymentTermValue);
				}
			}
		}
		/// <summary>
		/// Declarations of the partial hooks that the setters call. A hook with no implementing
		/// part does nothing when called. The Changing hooks take the value by ref so an
		/// implementation can replace it, and each Changed hook runs only after a real write to the
		/// entity.
		/// </summary>
		partial void OnAttributeChanged();
		partial void OnClientAccountingCompanyIdChanging(ref System.String value);
		partial void OnClientAccountingCompanyIdChanged();
		partial void OnClientCompanyIdChanging(ref System.String value);
		partial void OnClientCompanyIdChanged();
		partial void OnCurrencyIdChanging(ref System.String value);
		partial void OnCurrencyIdChanged();
		partial void OnCustomerAccountingCompanyIdChanging(ref System.String value);
		partial void OnCustomerAccountingCompanyIdChanged();
		partial void OnCustomerCompanyIdChanging(ref System.String value);
		partial void OnCustomerCompanyIdChanged();
		partial void OnCustomerCompanyNameChanged();
		partial void OnCustomerReferenceNumberChanged();
		partial void OnDefaultTaxCodeChanged();
		partial void OnDepartmentIdChanged();
		partial void OnInhSrvPeriodFromChanged();
		partial void OnInhSrvPeriodToChanged();
		partial void OnInvoiceAddressPreamblePreambleChanged();
		partial void OnInvoiceDateChanged();
		partial void OnInvoiceDocumentIdChanged();
		partial void OnInvoiceNoteNoteChanged();
		partial void OnInvoiceNumberChanged();
		partial void OnIssueDateChanged();
		partial void OnPaymentTermChanged();
		/// <summary>
		/// Only the five string setters that call a Changing hook declare one; every other field is
		/// either reported after the change or has no hook at all.
		/// </summary>
		partial void OnPoNumberChanging(ref System.String value);
		partial void OnPoNumberChanged();
		partial void OnSupplierBankIdChanged();
		partial void OnTaxPointDateChanged();
		partial void OnTemplateIdChanged();
		partial void OnTotalAmountChanged();
		/// <summary>
		/// Last Changed hook. Fields without a declared hook, such as InvoiceId or ProjectId, give
		/// nothing here to extend.
		/// </summary>
		partial void OnVoucherNumberChanged();
	}
}

#pragma warning restore 1591
