using System;
using System.Linq;
using Velvario.MPPPCL.Mpp;
using Velvario.MPPPCL;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists leaf tasks with no progress whose start time has already passed.
    /// </summary>
    public class NotStartedOnTimeTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###NOTSTARTEDONTIME_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0 // lastly select only the tasks not started on time
                                    && !task.IsNull
                                    && !task.Summary.Bool
                                    && IsNotStartedOnTimeTask(task))
            .ToArray();
        }

        /// <summary>
        /// Returns true only when the task is at 0% complete and its start is at or before the
        /// current time.
        /// </summary>
        private static bool IsNotStartedOnTimeTask(Task task)
        {
            // Check if the task has any progress
            if (task.PercentComplete.Percent != 0)
            {
                // Any progress, even partial, means the task has started.
                return false;
            }

            // Check if the task should have not started yet
            if (task.Start.Date > DateTime.Now)
            {
                // A start still in the future is not late yet. A start exactly at the current time
                // counts as not started on time.
                return false;
            }

            return true;
        }
    }
}
