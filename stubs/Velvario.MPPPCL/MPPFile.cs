// Stand-in for the maker's project-file library: reads a Microsoft Project XML file (MSPDI) and
// offers only the members the bridge calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Velvario.MPPPCL.Mpp {
    /// <summary>
    /// One plan read from a Microsoft Project XML file.
    /// </summary>
    public class MPPFile {
        internal static readonly XNamespace Ns = "http://schemas.microsoft.com/project";

        private readonly List<Task> m_Tasks;
        private readonly List<Resource> m_Resources;
        private readonly List<ResourceAssignment> m_Assignments;

        public Task ProjectTask { get; private set; }
        public ProjectHeader ProjectHeader { get; private set; }
        public CurrencySettings CurrencySettings { get; private set; }
        public RiskManagement RiskManagement { get; private set; }
        internal decimal MinutesPerDay { get; private set; }

        public MPPFile(string fileName) {
            var project = XDocument.Load(fileName).Root;

            MinutesPerDay = Number(project, "MinutesPerDay", 480);
            ProjectHeader = new ProjectHeader(Date(project, "StartDate"), Date(project, "FinishDate"));
            CurrencySettings = new CurrencySettings(Text(project, "CurrencySymbol"), Text(project, "CurrencyCode"));
            RiskManagement = new RiskManagement(project);

            // Tasks and resources come first, because an assignment looks both up.
            m_Tasks = Children(project, "Tasks", "Task").Select(e => new Task(this, e)).ToList();
            m_Resources = Children(project, "Resources", "Resource").Select(e => new Resource(this, e)).ToList();
            m_Assignments = Children(project, "Assignments", "Assignment").Select(e => new ResourceAssignment(this, e)).ToList();
            ProjectTask = m_Tasks.FirstOrDefault(task => task.UniqueID == 0);
        }

        public List<Task> GetAllTasks() {
            return m_Tasks;
        }

        public List<Resource> GetAllResources() {
            return m_Resources;
        }

        public List<ResourceAssignment> GetAllAssignments() {
            return m_Assignments;
        }

        private static IEnumerable<XElement> Children(XElement parent, string listName, string itemName) {
            var list = parent.Element(Ns + listName);
            return list == null ? Enumerable.Empty<XElement>() : list.Elements(Ns + itemName);
        }

        internal static string Text(XElement element, string name) {
            return element.Element(Ns + name)?.Value;
        }

        // Booleans are written as 0 and 1.
        internal static bool Flag(XElement element, string name) {
            return Text(element, name) == "1";
        }

        internal static decimal Number(XElement element, string name, decimal absent) {
            var text = Text(element, name);
            return text == null ? absent : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal static DateTime Date(XElement element, string name) {
            var text = Text(element, name);
            return text == null ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        // Durations and work are written as xs:duration, such as PT16H0M0S.
        internal static TimeSpan Span(XElement element, string name) {
            var text = Text(element, name);
            return text == null ? TimeSpan.Zero : XmlConvert.ToTimeSpan(text);
        }
    }

    public class ProjectHeader {
        public DateTime StartDate { get; private set; }
        public DateTime FinishDate { get; private set; }

        internal ProjectHeader(DateTime startDate, DateTime finishDate) {
            StartDate = startDate;
            FinishDate = finishDate;
        }
    }

    public class CurrencySettings {
        private readonly string m_CurrencyCode;

        public string CurrencySymbol { get; private set; }

        internal CurrencySettings(string currencySymbol, string currencyCode) {
            CurrencySymbol = currencySymbol;
            m_CurrencyCode = currencyCode;
        }

        /// <summary>
        /// The English name of the ISO currency code, or the code itself when no region uses it.
        /// </summary>
        public string getCurrencyName() {
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures)) {
                var region = new RegionInfo(culture.Name);
                if (region.ISOCurrencySymbol == m_CurrencyCode)
                    return region.CurrencyEnglishName;
            }

            return m_CurrencyCode;
        }
    }

    /// <summary>
    /// Risk levels live in a task custom field; it is enabled when a field has the alias "Risk".
    /// </summary>
    public class RiskManagement {
        public bool Enabled { get; private set; }
        public int RiskFieldId { get; private set; }

        internal RiskManagement(XElement project) {
            var field = project.Element(MPPFile.Ns + "ExtendedAttributes")?
                .Elements(MPPFile.Ns + "ExtendedAttribute")
                .FirstOrDefault(attribute => MPPFile.Text(attribute, "Alias") == "Risk");

            Enabled = field != null;
            RiskFieldId = field == null ? -1 : (int)MPPFile.Number(field, "FieldID", -1);
        }

        public string[] GetDefaultRiskLevels() {
            return new[] { "Low", "Medium", "High" };
        }
    }

    public static class MPPFields {
        /// <summary>
        /// The value of the task's custom field with that id, or null when it has none.
        /// </summary>
        public static string GetTaskPropertyValue(int fieldId, Task task) {
            string value;
            return task.CustomFields.TryGetValue(fieldId, out value) ? value : null;
        }
    }
}
