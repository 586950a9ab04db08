using System;
using System.Linq;
using Velvario.MPPPCL.Mpp;
using Velvario.MPPPCL;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists tasks finishing between the coming Sunday and the end of the
    /// following Saturday.
    /// </summary>
    public class NextWeekTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###NEXTWEEK_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // get next week date references
            DateTime nwSun;
            // Both bounds are in local time, to match DateTime.Now.
            DateTime nwSat;
            // The week window is computed once, before the filter runs, rather than once for each
            // task.
            GetNextWeekDates(out nwSun, out nwSat);

            // Both bounds are inclusive, and summary tasks are kept.
            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0 // lastly select only the "next week" tasks
                                    && !task.IsNull
                                    && task.Finish.Date >= nwSun
                                    && task.Finish.Date <= nwSat)
            .ToArray();
        }

        // Dates calculation logic
        private static void GetNextWeekDates(out DateTime sunday, out DateTime saturday)
        {
            // date normalized to day
            DateTime today = DateTime.Now.Date;
            // days to next sunday
            int daysToNextWeek = 0 - (int)DateTime.Now.DayOfWeek;

            // if we are past sunday, let's take then the next sunday
            if (daysToNextWeek < 0)
            {
                // Example: on a Wednesday the offset is 0 - 3 = -3, which becomes 4, so the week
                // starts on the coming Sunday. On a Sunday the offset stays 0, so today's week is
                // used.
                daysToNextWeek += 7;
            }

            // so, next sunday is
            sunday = today.AddDays(daysToNextWeek);
            // and next saturday (also end of day) is
            saturday = sunday.AddDays(7).AddSeconds(-1);
        }
    }
}
