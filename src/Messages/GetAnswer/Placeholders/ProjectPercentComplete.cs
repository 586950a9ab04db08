/*
 * Supplies the project-level percent complete for ###PROJECT_PERCENT_COMPLETE###, read from the
 * current file's project task. With no open file the null dereference throws.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders {
    public class ProjectPercentComplete : AbstractPercentCompletePlaceholder {
        public override string PlaceholderName {
            get { return "###PROJECT_PERCENT_COMPLETE###"; }
        }

        protected override MPPPercent GetMppPercentComplete() {
            var mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile.ProjectTask.PercentComplete;
        }
    }
}
