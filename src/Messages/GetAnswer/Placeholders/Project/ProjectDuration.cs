/*
 * Resolves ###PROJECT_DURATION### to the Duration field of the current file's ProjectTask, not its
 * actual or remaining duration, and returns it as an MPPDuration.
 */
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectDuration : AbstractDurationPlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_DURATION###";
            }
        }

        public override MPPDuration GetMppDuration()
        {
            // The file is fetched per call, so the value tracks the current file.
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile.ProjectTask.Duration;
        }
    }
}
