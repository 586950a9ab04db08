/*
 * Resolves ###PROJECT_ACTUAL_DURATION### to the ActualDuration of the current file's ProjectTask,
 * handed to AbstractDurationPlaceholder as an MPPDuration through the public GetMppDuration
 * override.
 */
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectActualDuration : AbstractDurationPlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_ACTUAL_DURATION###";
            }
        }

        public override MPPDuration GetMppDuration()
        {
            // This is read fresh on each call, so switching the current file changes the result.
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile.ProjectTask.ActualDuration;
        }
    }
}
