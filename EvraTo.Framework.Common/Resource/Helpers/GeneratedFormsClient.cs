/*
 * Wraps the generated-forms routes of the VesselAPI web API as typed calls on the WebApiService
 * base, which receives the base address, the token and the logger once in the constructor. Read
 * methods go through Get, with any ids placed in the query string. Save methods go through
 * PostAsJSon, with the object as the JSON body. Each method returns the base call's Task directly
 * without awaiting it, so the caller awaits the request itself. The cancellation token is handed
 * through unchanged on every call.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Calls the generated-forms routes of the VesselAPI web API, at the address in
    /// appSettings["VesselServiceCoreAPI"]: one route per method of <see cref="GeneratedFormsHelper"/>.
    /// </summary>
    internal class GeneratedFormsClient : WebApiService
    {
        /// <summary>
        /// The address is read from appSettings each time a client is built. requiresToken: true is
        /// passed together with the token, telling the base that these routes need it.
        /// </summary>
        public GeneratedFormsClient(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<FormLight>> GetAllForms(CancellationToken cancellationToken)
        {
            // These routes take no parameters; the three GetAll methods differ only in route and
            // result type.
            return this.Get<List<FormLight>>("api/v1/VesselAPI/GetAllForms", cancellationToken);
        }

        public Task<List<FormCategoryLight>> GetAllFormCategories(CancellationToken cancellationToken)
        {
            return this.Get<List<FormCategoryLight>>("api/v1/VesselAPI/GetAllFormCategories", cancellationToken);
        }

        public Task<List<FormTemplateLight>> GetAllFormTemplates(CancellationToken cancellationToken)
        {
            return this.Get<List<FormTemplateLight>>("api/v1/VesselAPI/GetAllFormTemplates", cancellationToken);
        }

        public Task<List<FormTemplateLight>> GetFormTemplatesByName(string name, CancellationToken cancellationToken)
        {
            // The {0} placeholder is filled with the value that QueryString.Value(name) gives. The
            // route text is relative to the configured address.
            return this.Get<List<FormTemplateLight>>("api/v1/VesselAPI/GetFormTemplatesByName?name={0}", cancellationToken, QueryString.Value(name));
        }

        public Task<List<FormLight>> GetAllocatedFormsForVessel(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<FormLight>>("api/v1/VesselAPI/GetAllocatedFormsForVessel?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<FormTemplate> GetFormTemplate(string formTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<FormTemplate>("api/v1/VesselAPI/GetFormTemplate?formTemplateId={0}", cancellationToken, QueryString.Value(formTemplateId));
        }

        public Task<List<FormTemplateArrangementLight>> GetFormTemplateArrangementByFormId(string formId, CancellationToken cancellationToken)
        {
            return this.Get<List<FormTemplateArrangementLight>>("api/v1/VesselAPI/GetFormTemplateArrangementByFormId?formId={0}", cancellationToken, QueryString.Value(formId));
        }

        public Task<FormAssignmentResponse> GetFormAssignmentById(string formAssignmentId, CancellationToken cancellationToken)
        {
            return this.Get<FormAssignmentResponse>("api/v1/VesselAPI/GetFormAssignmentById?formAssignmentId={0}", cancellationToken, QueryString.Value(formAssignmentId));
        }

        public Task<List<FormAssignmentLight>> GetFormAssignmentsByParent(string parentId, string parentTableId, CancellationToken cancellationToken)
        {
            // Two placeholders are filled in argument order: parentId fills {0} and parentTableId
            // fills {1}. Swapping the arguments would send each value under the other's name.
            return this.Get<List<FormAssignmentLight>>("api/v1/VesselAPI/GetFormAssignmentsByParent?parentId={0}&parentTableId={1}", cancellationToken, QueryString.Value(parentId), QueryString.Value(parentTableId));
        }

        public Task<FormGroup> GetFormGroupById(string formGroupId, CancellationToken cancellationToken)
        {
            return this.Get<FormGroup>("api/v1/VesselAPI/GetFormGroupById?formGroupId={0}", cancellationToken, QueryString.Value(formGroupId));
        }

        public Task<List<FormGroupLight>> GetFormGroupByGroupingId(string groupingId, string groupTableId, CancellationToken cancellationToken)
        {
            // Follows the same two-placeholder pattern as GetFormAssignmentsByParent: groupingId
            // fills {0} and groupTableId fills {1}.
            return this.Get<List<FormGroupLight>>("api/v1/VesselAPI/GetFormGroupByGroupingId?groupingId={0}&groupTableId={1}", cancellationToken, QueryString.Value(groupingId), QueryString.Value(groupTableId));
        }

        public Task<UpdateResponse<FormLight>> SaveForm(FormLight form, CancellationToken cancellationToken)
        {
            // The first type argument of PostAsJSon is the response type and the second is the
            // body type; the result wraps the saved form in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<FormLight>, FormLight>("api/v1/VesselAPI/SaveForm", form, cancellationToken);
        }

        public Task<UpdateResponse<FormTemplate>> SaveFormTemplate(FormTemplate template, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FormTemplate>, FormTemplate>("api/v1/VesselAPI/SaveFormTemplate", template, cancellationToken);
        }

        public Task<UpdateResponse<FormTemplateArrangementLight>> SaveFormTemplateArrangement(FormTemplateArrangementLight arrangement, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FormTemplateArrangementLight>, FormTemplateArrangementLight>("api/v1/VesselAPI/SaveFormTemplateArrangement", arrangement, cancellationToken);
        }

        public Task<UpdateResponse<FormAssignmentResponse>> SaveFormAssignment(FormAssignmentResponse assignment, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FormAssignmentResponse>, FormAssignmentResponse>("api/v1/VesselAPI/SaveFormAssignment", assignment, cancellationToken);
        }

        public Task<UpdateResponse<FormGroupLight>> SaveFormGroup(FormGroupLight group, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<FormGroupLight>, FormGroupLight>("api/v1/VesselAPI/SaveFormGroup", group, cancellationToken);
        }

        public Task<UpdateResponse<FormVesselAllocation>> SaveFormVesselAllocation(FormVesselAllocation allocation, CancellationToken cancellationToken)
        {
            // The allocation object is posted whole as the body, and the same type comes back
            // inside UpdateResponse.
            return this.PostAsJSon<UpdateResponse<FormVesselAllocation>, FormVesselAllocation>("api/v1/VesselAPI/SaveFormVesselAllocation", allocation, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteFormArrangement(string templateArrangementId, CancellationToken cancellationToken)
        {
            // Deletes by arrangement id through a GET with the id in the query string, not through
            // a POST body. The result is an UpdateResponse<bool>.
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteFormArrangement?templateArrangementId={0}", cancellationToken, QueryString.Value(templateArrangementId));
        }

        public Task<UpdateResponse<bool>> DeleteFormTemplateControl(string formTemplateControlId, CancellationToken cancellationToken)
        {
            // Works like DeleteFormArrangement, a GET with the control id as the only query value.
            return this.Get<UpdateResponse<bool>>("api/v1/VesselAPI/DeleteFormTemplateControl?formTemplateControlId={0}", cancellationToken, QueryString.Value(formTemplateControlId));
        }

        public Task<UpdateResponse<bool>> DeleteFormAssignment(FormAssignmentResponse assignment, CancellationToken cancellationToken)
        {
            // Unlike the two deletes above, this one posts the whole assignment as a JSON body
            // instead of sending an id in the query string.
            return this.PostAsJSon<UpdateResponse<bool>, FormAssignmentResponse>("api/v1/VesselAPI/DeleteFormAssignment", assignment, cancellationToken);
        }
    }
}
