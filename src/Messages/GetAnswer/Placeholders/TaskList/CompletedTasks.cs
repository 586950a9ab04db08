using System.Linq;
using Velvario.MPPPCL.Mpp;
using Velvario.MPPPCL;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists the completed tasks.
    /// </summary>
    public class CompletedTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###COMPLETED_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // UniqueID 0 is left out, the same as in the other task lists. Summary tasks are left
            // out too, so that only leaf tasks are counted.
            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0 // lastly select only the completed ones
                                    && !task.IsNull
                                    && !task.Summary.Bool
                                    && task.PercentComplete.IsCompleted)
            .ToArray();
        }
    }
}
