// Stand-in for the maker's project-file library: a task of a Microsoft Project XML file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Velvario.MPPPCL.Mpp {
    public class Task {
        public MPPFile ParentFile { get; private set; }
        public int UniqueID { get; private set; }
        public string Name { get; private set; }
        public bool IsNull { get; private set; }
        public int OutlineLevel { get; private set; }
        public MPPBool Summary { get; private set; }
        public MPPBool Milestone { get; private set; }
        public MPPBool Critical { get; private set; }
        public bool IsManual { get; private set; }
        public MPPPercent PercentComplete { get; private set; }
        public MPPDate Start { get; private set; }
        public MPPDate Finish { get; private set; }
        public MPPDuration Duration { get; private set; }
        public MPPDuration ActualDuration { get; private set; }
        public MPPDuration RemainingDuration { get; private set; }
        public MPPWork Work { get; private set; }
        public MPPWork ActualWork { get; private set; }
        public MPPWork RemainingWork { get; private set; }
        public MPPCost Cost { get; private set; }
        public MPPCost ActualCost { get; private set; }
        public MPPCost RemainingCost { get; private set; }
        internal Dictionary<int, string> CustomFields { get; private set; }

        internal Task(MPPFile file, XElement task) {
            ParentFile = file;
            UniqueID = (int)MPPFile.Number(task, "UID", 0);
            Name = MPPFile.Text(task, "Name");
            IsNull = MPPFile.Flag(task, "IsNull");
            OutlineLevel = (int)MPPFile.Number(task, "OutlineLevel", 0);
            Summary = new MPPBool(MPPFile.Flag(task, "Summary"));
            Milestone = new MPPBool(MPPFile.Flag(task, "Milestone"));
            Critical = new MPPBool(MPPFile.Flag(task, "Critical"));
            IsManual = MPPFile.Flag(task, "Manual");
            PercentComplete = new MPPPercent(MPPFile.Number(task, "PercentComplete", 0));
            Start = new MPPDate(file, MPPFile.Date(task, "Start"));
            Finish = new MPPDate(file, MPPFile.Date(task, "Finish"));
            Duration = new MPPDuration(file, MPPFile.Span(task, "Duration"));
            ActualDuration = new MPPDuration(file, MPPFile.Span(task, "ActualDuration"));
            RemainingDuration = new MPPDuration(file, MPPFile.Span(task, "RemainingDuration"));
            Work = new MPPWork(MPPFile.Span(task, "Work"));
            ActualWork = new MPPWork(MPPFile.Span(task, "ActualWork"));
            RemainingWork = new MPPWork(MPPFile.Span(task, "RemainingWork"));
            // Costs are written in hundredths of the currency unit.
            Cost = MPPFile.Text(task, "Cost") == null ? null : new MPPCost(file, MPPFile.Number(task, "Cost", 0) / 100);
            ActualCost = new MPPCost(file, MPPFile.Number(task, "ActualCost", 0) / 100);
            RemainingCost = new MPPCost(file, MPPFile.Number(task, "RemainingCost", 0) / 100);
            CustomFields = task.Elements(MPPFile.Ns + "ExtendedAttribute")
                .ToDictionary(field => (int)MPPFile.Number(field, "FieldID", -1), field => MPPFile.Text(field, "Value"));
        }

        public List<ResourceAssignment> ResourceAssignments {
            get { return ParentFile.GetAllAssignments().Where(assignment => assignment.Task == this).ToList(); }
        }

        public List<string> ResourceNames {
            get { return ResourceAssignments.Where(assignment => assignment.Resource != null).Select(assignment => assignment.Resource.Name).ToList(); }
        }

        public bool Unassigned {
            get { return !ResourceAssignments.Any(assignment => assignment.Resource != null); }
        }

        public MPPStatus Status {
            get { return new MPPStatus(this, DateTime.Now); }
        }
    }

    public class MPPBool {
        public bool Bool { get; private set; }

        internal MPPBool(bool value) {
            Bool = value;
        }
    }

    public enum MPPStatusTypeEnum {
        Complete,
        FutureTask,
        Late,
        OnSchedule
    }

    public class MPPStatus {
        public MPPStatusTypeEnum StatusType { get; private set; }

        /// <summary>
        /// Late when the point the task's progress has reached lies before now.
        /// </summary>
        internal MPPStatus(Task task, DateTime now) {
            var start = task.Start.Date;
            var reached = start.AddTicks((long)((task.Finish.Date - start).Ticks * task.PercentComplete.Percent / 100));

            if (task.PercentComplete.IsCompleted)
                StatusType = MPPStatusTypeEnum.Complete;
            else if (start > now)
                StatusType = MPPStatusTypeEnum.FutureTask;
            else if (reached < now)
                StatusType = MPPStatusTypeEnum.Late;
            else
                StatusType = MPPStatusTypeEnum.OnSchedule;
        }
    }
}
