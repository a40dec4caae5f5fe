/*
 * Presents one inspection rating history record for binding, with each entity field exposed as a
 * property that reads from and writes back to the wrapped entity. A setter marks the wrapper dirty
 * only when the value actually differs, but raises change notification either way. The constructor
 * works out Location once, from whether ToPort holds text. Location is kept in a field and not on
 * the entity, so changing it never marks the wrapper dirty.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Interface;
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.Common.Module.Model.Enums;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionRatingHistoryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<InspectionRatingHistoryDetail>
    {
        /// <summary>
        /// Backing field for Location. It holds one of two fixed labels chosen at construction and
        /// is not written to the entity.
        /// </summary>
        private string _location;

        #region Properties

        /// <summary>
        /// Every entity property here has the same shape. When Entity is null, the getter yields
        /// null and the setter does nothing, not even a notification. The comparison goes through
        /// object.Equals, so null compares without throwing.
        /// </summary>
        public string VisId { get { return this.Entity?.VisId; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.VisId, value)) { this.Entity.VisId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => VisId); } } }
        public string VstId { get { return this.Entity?.VstId; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.VstId, value)) { this.Entity.VstId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => VstId); } } }
        public string InspectionType { get { return this.Entity?.InspectionType; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.InspectionType, value)) { this.Entity.InspectionType = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionType); } } }
        /// <summary>
        /// Equals on a nullable returns true when both sides are null, so clearing an already empty
        /// date does not mark the wrapper dirty.
        /// </summary>
        public DateTime? InspectionStartDate { get { return this.Entity?.InspectionStartDate; } set { if (this.Entity != null) { if (!(this.Entity.InspectionStartDate).Equals(value)) { this.Entity.InspectionStartDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionStartDate); } } }
        public string InspectedBy { get { return this.Entity?.InspectedBy; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.InspectedBy, value)) { this.Entity.InspectedBy = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectedBy); } } }
        public string InspectorRank { get { return this.Entity?.InspectorRank; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.InspectorRank, value)) { this.Entity.InspectorRank = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectorRank); } } }
        public string FromPort { get { return this.Entity?.FromPort; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.FromPort, value)) { this.Entity.FromPort = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => FromPort); } } }
        public string ToPort { get { return this.Entity?.ToPort; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.ToPort, value)) { this.Entity.ToPort = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ToPort); } } }
        public int? VstVersionNo { get { return this.Entity?.VstVersionNo; } set { if (this.Entity != null) { if (!(this.Entity.VstVersionNo).Equals(value)) { this.Entity.VstVersionNo = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => VstVersionNo); } } }

        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // A ToPort with text selects "At Sailing", and null, empty or whitespace selects "In
            // Port". The ToPort setter does not call this again, so Location keeps the value
            // chosen here.
            if (!string.IsNullOrWhiteSpace(this.ToPort))
            {
                this.Location = "At Sailing";
            }
            else
            {
                this.Location = "In Port";
            }
        }

        #endregion

        public string Location
        {
            get { return _location; }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionRatingHistoryDetailViewModel"/> over an existing entity.
        /// </summary>
        public InspectionRatingHistoryDetailViewModel(InspectionRatingHistoryDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Runs after the base constructor has stored the entity, because Location is derived
            // from ToPort on it.
            OnInitialised();
        }
}
}
