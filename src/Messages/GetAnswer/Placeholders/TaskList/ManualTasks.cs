/*
 * Lists manually scheduled, non-summary, non-null tasks of the open project, skipping the task
 * with UniqueID 0.
 */
using Velvario.MPPPCL.Mpp;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class ManualTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get { return "###MANUAL_TASKS_LIST###"; }
        }

        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Cast throws if GetAllTasks yields anything other than a Task, so every item is
            // expected to be one.
            return mppFile.GetAllTasks().Cast<Velvario.MPPPCL.Mpp.Task>()
                    .Where(task => task.UniqueID != 0 &&
                            !task.IsNull &&
                            !task.Summary.Bool &&
                            task.IsManual).ToArray();
        }
    }
}
