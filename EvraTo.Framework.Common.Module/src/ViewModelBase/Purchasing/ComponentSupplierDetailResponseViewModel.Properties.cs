/*
 * Adapts a supplier detail response for binding. The string properties read through the wrapped
 * entity and write back to it, recording a real change with AddConditionalIsDirty and raising
 * PropertyChanged on every assignment while an entity exists. Alongside these, the wrapper keeps
 * its own state: a deletion flag, the rating breakdown, the average rating and company data, each
 * set through Set so its notification fires only on a change. AverageRating also raises a second
 * notification for RatingWarningTypeColor, so anything bound to the colour refreshes when the
 * average moves. Company details are requested through GetCompanyDetail, which passes a non-blank
 * id on to GetCompanyDetailId.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps a supplier detail record. It also holds data loaded on demand: the rating breakdown
    /// with its average and warning colour, and the company details.
    /// </summary>
    public partial class ComponentSupplierDetailResponseViewModel : BaseEntityWrapper<ComponentSupplierDetailResponse>
    {

        /// <summary>
        /// Every entity-backed string here has the same shape. The getter yields null when Entity
        /// is null, and the setter then does nothing at all, so a value bound before an entity
        /// exists is dropped rather than kept.
        /// </summary>
        public string Cad_AttributeValue
        {
            get { return this.Entity?.Cad_AttributeValue; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares string text. Assigning
                    // null over null, or "A12" over "A12", leaves the dirty state alone, while
                    // "A12" over "a12" marks it dirty.
                    if (!object.Equals(this.Entity.Cad_AttributeValue, value))
                    {
                        this.Entity.Cad_AttributeValue = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised after the write, so a listener reading Cad_AttributeValue in
                    // its handler sees the new value.
                    this.RaisePropertyChanged(() => this.Cad_AttributeValue);
                }
            }
        }

        public string Mla_Id_Attribute
        {
            get { return this.Entity?.Mla_Id_Attribute; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Mla_Id_Attribute, value))
                    {
                        this.Entity.Mla_Id_Attribute = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Mla_Id_Attribute);
                }
            }
        }

        public string CadId
        {
            get { return this.Entity?.CadId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CadId, value))
                    {
                        this.Entity.CadId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CadId);
                }
            }
        }

        public string VlkId
        {
            get { return this.Entity?.VlkId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VlkId, value))
                    {
                        this.Entity.VlkId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VlkId);
                }
            }
        }

        /// <summary>
        /// Av_Rating is a string on the entity and is separate from the numeric AverageRating
        /// below; setting one never updates the other here.
        /// </summary>
        public string Av_Rating
        {
            get { return this.Entity?.Av_Rating; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Av_Rating, value))
                    {
                        this.Entity.Av_Rating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Av_Rating);
                }
            }
        }

        public string Name
        {
            get { return this.Entity?.Name; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string CntId
        {
            get { return this.Entity?.CntId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CntId);
                }
            }
        }

        public string Town
        {
            get { return this.Entity?.Town; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Town, value))
                    {
                        this.Entity.Town = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Town);
                }
            }
        }

        /// <summary>
        /// Held on the wrapper only and never written to the entity.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => this.IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// Replacing the breakdown does not recompute AverageRating or raise
        /// RatingWarningTypeColor; a caller that changes both must set AverageRating itself.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown RatingsBreakdown
        {
            get { return _ratingsBreakdown; }
            set { Set(() => this.RatingsBreakdown, ref _ratingsBreakdown, value); }
        }

        /// <summary>
        /// RatingWarningTypeColor is derived from this value. Its notification is raised only when
        /// Set reports an actual change.
        /// </summary>
        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                // Trace: moving from 3.5 to 4.0 makes Set return true, which raises AverageRating
                // and then RatingWarningTypeColor; assigning 4.0 again returns false and raises
                // neither.
                if (Set(() => this.AverageRating, ref _averageRating, value))
                    RaisePropertyChanged(() => RatingWarningTypeColor);
            }
        }

        /// <summary>
        /// Company and CompanySDocDetail are independent fields, so setting one leaves the other as
        /// it was.
        /// </summary>
        public CompanyEntityDetails Company
        {
            get { return _company; }
            set { Set(() => this.Company, ref _company, value); }
        }

        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get { return this._companySDocDetail; }
            set { Set(() => CompanySDocDetail, ref _companySDocDetail, value); }
        }

        /// <summary>
        /// The constructors that take an entity pass false as the third base argument and wrap the
        /// caller's object, so writes through these properties land on that same instance.
        /// </summary>
        public ComponentSupplierDetailResponseViewModel(ComponentSupplierDetailResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        public ComponentSupplierDetailResponseViewModel(ComponentSupplierDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentSupplierDetailResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// This builds a fresh ComponentSupplierDetailResponse and passes true as the third base
        /// argument, unlike the overloads that receive an entity.
        /// </summary>
        public ComponentSupplierDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentSupplierDetailResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Nothing is passed to the base here. The null checks in every entity-backed getter and
        /// setter keep the properties usable if Entity stays null.
        /// </summary>
        public ComponentSupplierDetailResponseViewModel() { }

        /// <summary>
        /// Blank ids are ignored. The returned task is not awaited, so the load carries on after
        /// this method returns.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // Nothing here waits for or inspects the task, so a caller of GetCompanyDetail
                // cannot tell from this method when the company data has arrived.
                var task = this.GetCompanyDetailId(companyId);
            }
        }
    }
}
