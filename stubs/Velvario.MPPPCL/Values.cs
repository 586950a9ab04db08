// Stand-in for the maker's project-file library: the value types of task and resource fields.
using System;
using System.Globalization;

namespace Velvario.MPPPCL.Mpp {
    public class MPPDate {
        public DateTime Date { get; private set; }

        public MPPDate(MPPFile file, DateTime date) {
            Date = date;
        }

        public override string ToString() {
            return Date.ToString("ddd M/d/yy", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Shown in working days of the plan's minutes per day.
    /// </summary>
    public class MPPDuration {
        private readonly MPPFile m_File;
        private readonly TimeSpan m_Span;

        internal MPPDuration(MPPFile file, TimeSpan span) {
            m_File = file;
            m_Span = span;
        }

        public override string ToString() {
            var days = (decimal)m_Span.TotalMinutes / m_File.MinutesPerDay;
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1}", days, days == 1 ? "day" : "days");
        }
    }

    public class MPPWork {
        private readonly TimeSpan m_Span;

        public decimal Work {
            get { return (decimal)m_Span.TotalHours; }
        }

        internal MPPWork(TimeSpan span) {
            m_Span = span;
        }

        public TimeSpan Span() {
            return m_Span;
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##} hrs", Work);
        }
    }

    public class MPPCost {
        private readonly MPPFile m_File;

        public decimal Cost { get; private set; }

        internal MPPCost(MPPFile file, decimal cost) {
            m_File = file;
            Cost = cost;
        }

        public override string ToString() {
            return m_File.CurrencySettings.CurrencySymbol + Cost.ToString("#,##0.00", CultureInfo.InvariantCulture);
        }
    }

    public class MPPPercent {
        public decimal Percent { get; private set; }

        public bool IsCompleted {
            get { return Percent >= 100; }
        }

        internal MPPPercent(decimal percent) {
            Percent = percent;
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##}%", Percent);
        }
    }
}
