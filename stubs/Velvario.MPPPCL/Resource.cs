// Stand-in for the maker's project-file library: resources and assignments of a Microsoft
// Project XML file.
using System;
using System.Linq;
using System.Xml.Linq;

namespace Velvario.MPPPCL.Mpp {
    public enum MPPResourceTypeEnum {
        Material,
        Work,
        Cost
    }

    public class MPPResourceType {
        public MPPResourceTypeEnum ResourceType { get; private set; }

        internal MPPResourceType(MPPResourceTypeEnum resourceType) {
            ResourceType = resourceType;
        }
    }

    public class Resource {
        private readonly MPPFile m_File;

        internal int UniqueID { get; private set; }
        public int ID { get; private set; }
        public string Name { get; private set; }
        public bool IsNull { get; private set; }
        public string EmailAddress { get; private set; }
        public MPPResourceType Type { get; private set; }
        public MPPWork Work { get; private set; }
        public MPPPercent MaxUnits { get; private set; }

        internal Resource(MPPFile file, XElement resource) {
            m_File = file;
            UniqueID = (int)MPPFile.Number(resource, "UID", 0);
            ID = (int)MPPFile.Number(resource, "ID", 0);
            Name = MPPFile.Text(resource, "Name");
            IsNull = MPPFile.Flag(resource, "IsNull");
            EmailAddress = MPPFile.Text(resource, "EmailAddress");
            // Type 0 is material and 1 is work; a cost resource is flagged apart.
            var type = MPPFile.Number(resource, "Type", 1) == 0 ? MPPResourceTypeEnum.Material : MPPResourceTypeEnum.Work;
            Type = new MPPResourceType(MPPFile.Flag(resource, "IsCostResource") ? MPPResourceTypeEnum.Cost : type);
            Work = MPPFile.Text(resource, "Work") == null ? null : new MPPWork(MPPFile.Span(resource, "Work"));
            MaxUnits = new MPPPercent(MPPFile.Number(resource, "MaxUnits", 1) * 100);
        }

        public bool IsWork() {
            return Type.ResourceType == MPPResourceTypeEnum.Work;
        }

        /// <summary>
        /// The highest sum of units of this resource's assignments that run at the same time.
        /// </summary>
        public MPPPercent Peak {
            get {
                var assignments = m_File.GetAllAssignments().Where(assignment => assignment.Resource == this).ToList();
                var peak = assignments
                    .Select(current => assignments.Where(other => other.Start <= current.Start && current.Start < other.Finish).Sum(other => other.Units))
                    .DefaultIfEmpty(0).Max();
                return new MPPPercent(peak * 100);
            }
        }
    }

    public class ResourceAssignment {
        internal Task Task { get; private set; }
        internal decimal Units { get; private set; }
        internal DateTime Start { get; private set; }
        internal DateTime Finish { get; private set; }
        public Resource Resource { get; private set; }

        internal ResourceAssignment(MPPFile file, XElement assignment) {
            var taskUid = (int)MPPFile.Number(assignment, "TaskUID", -1);
            var resourceUid = (int)MPPFile.Number(assignment, "ResourceUID", -65535);

            Task = file.GetAllTasks().FirstOrDefault(task => task.UniqueID == taskUid);
            // Null when the assignment names no resource (-65535).
            Resource = file.GetAllResources().FirstOrDefault(resource => resource.UniqueID == resourceUid);
            Units = MPPFile.Number(assignment, "Units", 1);
            Start = MPPFile.Text(assignment, "Start") == null && Task != null ? Task.Start.Date : MPPFile.Date(assignment, "Start");
            Finish = MPPFile.Text(assignment, "Finish") == null && Task != null ? Task.Finish.Date : MPPFile.Date(assignment, "Finish");
        }
    }
}
