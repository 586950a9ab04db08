/*
 * Lists non-null tasks of the open project, other than UniqueID 0, that are at least 80 percent
 * done but not completed; summary tasks are not excluded.
 */
using Velvario.MPPPCL.Mpp;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class NearlyCompletedTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get { return "###NEARLYCOMPLETED_TASKS_LIST###"; }
        }

        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // For example 80 and 95 percent pass, 79 fails, and a completed task drops out.
            return mppFile.GetAllTasks().Cast<Velvario.MPPPCL.Mpp.Task>()
                    .Where(task => task.UniqueID != 0 &&
                                    !task.IsNull &&
                                    task.PercentComplete.Percent >= 80 &&
                                    !task.PercentComplete.IsCompleted).ToArray();
        }
    }
}
