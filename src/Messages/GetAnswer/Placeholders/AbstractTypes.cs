/*
 * Base placeholders that turn one project value of a given library type into text. Each subclass
 * supplies the value, and GetValue formats it through ToString. The date format can be overridden,
 * and costs are HTML-encoded.
 */
using System.Net;

using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders {
    public abstract class AbstractDatePlaceholder : AbstractPlaceholder {
        protected abstract MPPDate GetMppDate();

        public AbstractDatePlaceholder() { }

        public override string GetValue() {
            return GetFormattedDate(GetMppDate());
        }

        /// <summary>
        /// Subclasses can override this to change the date format, and the default is the value's
        /// ToString.
        /// </summary>
        protected virtual string GetFormattedDate(MPPDate mppDate) {
            return mppDate.ToString();
        }
    }

    /// <summary>
    /// Cost text comes from the cost type's ToString, HTML-encoded because it carries the currency
    /// symbol.
    /// </summary>
    public abstract class AbstractCostPlaceholder : AbstractPlaceholder {
        /// <summary>
        /// Called once per Handle, because Handle calls GetValue once for all occurrences.
        /// </summary>
        protected abstract MPPCost GetMppCost();

        public override string GetValue() {
            return WebUtility.HtmlEncode(GetMppCost().ToString());
        }
    }

    public abstract class AbstractDurationPlaceholder : AbstractPlaceholder {
        public abstract MPPDuration GetMppDuration();

        public override string GetValue() {
            return GetMppDuration().ToString();
        }
    }

    public abstract class AbstractPercentCompletePlaceholder : AbstractPlaceholder {
        protected abstract MPPPercent GetMppPercentComplete();

        public override string GetValue() {
            return GetMppPercentComplete().ToString();
        }
    }

    public abstract class AbstractWorkPlaceholder : AbstractPlaceholder {
        public abstract MPPWork GetMppWork();

        public override string GetValue() {
            return GetMppWork().ToString();
        }
    }
}
