using System.Linq;
using Velvario.MPPPCL.Mpp;
using Velvario.MPPPCL;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists the tasks whose status is late.
    /// </summary>
    public class LateTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###LATE_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Unlike most task lists, summary tasks are kept here, so a late summary task is
            // listed alongside its subtasks. UniqueID 0 is still left out.
            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0 // lastly select only the late ones
                                    && !task.IsNull
                                    && task.Status.StatusType == MPPStatusTypeEnum.Late)
            .ToArray();
        }
    }
}
