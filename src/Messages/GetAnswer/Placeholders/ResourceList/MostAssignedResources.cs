/*
 * Lists the resources that appear in at least one assignment of the current file, heaviest Work
 * first, each shown as its work followed by its HTML-encoded name.
 */
using System;
using System.Linq;
using System.Net;
using System.Resources;
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class MostAssignedResources : AbstractResourceList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###MOSTASSIGNED_RESOURCES_LIST###";
            }
        }

        // Get the resource list
        protected override Resource[] GetResources()
        {
            // get the current project
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Distinct collapses a resource assigned to several tasks into one entry, and
            // resources with null Work are skipped. Ties on Span() fall back to ascending ID, so
            // spans 40, 40 and 8 with IDs 5, 2 and 9 come out as 2, 5, 9.
            return MppFile
                        .GetAllAssignments()
                        .Where(ra => ra.Resource != null)
                        .Select(ra => ra.Resource)
                        .Distinct()
                        .Where(resource => resource.Work != null)
                        .OrderByDescending(resource => resource.Work.Span())
                        .ThenBy(resource => resource.ID)
                        .ToArray();
        }

        protected override string GetFormattedResource(Resource resource)
        {
            // Only the name is HTML-encoded; the Work text is output as is.
            return string.Format("{0} - {1}", resource.Work.ToString(), WebUtility.HtmlEncode(resource.Name));
        }
    }
}
