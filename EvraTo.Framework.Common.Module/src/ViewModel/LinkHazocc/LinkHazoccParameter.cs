/*
 * Carries the inputs for linking hazocc records to a parent: already linked ids, the request,
 * selection and save mode flags, the vessel and association type, and a callback.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkHazocc
{
    public  class LinkHazoccParameter
    {
        public string ParentId { get; set; }
        public List<string> LinkHazoccIds { get; set; }
        public LinkHazzocRequest Request { get; set; }
        /// <summary>
        /// This is a public field rather than a property; the caller assigns it to receive the
        /// chosen items.
        /// </summary>
        public Action<IEnumerable<HazoccLinkResponseViewModel>> SelectedHazoccsToLink;
        public bool IsFinalSave { get; set; }
        public bool IsSingleSelect { get; set; }
        public bool IsOffhireType { get; set; }
        public bool IsCheckModuleAssociationAlreadyExists{ get; set; }
        public string VesselId { get; set; }
        public string VlkIdAssociationType { get; set; }
    }
}
