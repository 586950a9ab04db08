/*
 * Lists every resource in the current file that is not a null entry and has a name, sorted by ID,
 * for ###ALL_RESOURCES_LIST###. AbstractResourceList builds the HTML.
 */
using System.Linq;

using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList {
    public class AllResources : AbstractResourceList {
        public override string PlaceholderName {
            get { return "###ALL_RESOURCES_LIST###"; }
        }

        protected override Resource[] GetResources() {
            var mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            return mppFile.GetAllResources()
                .Cast<Resource>()
                .Where(resource => !resource.IsNull && !string.IsNullOrEmpty(resource.Name))
                .OrderBy(resource => resource.ID).ToArray();
        }
    }
}
