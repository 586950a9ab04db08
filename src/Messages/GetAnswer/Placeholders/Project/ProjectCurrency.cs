using System.Net;

using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    /// <summary>
    /// Placeholder for the project currency.
    /// </summary>
    public class ProjectCurrency : AbstractPlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_CURRENCY###";
            }
        }

        /// <summary>
        /// Output looks like the currency name followed by the symbol in brackets, HTML-encoded.
        /// </summary>
        public override string GetValue()
        {
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Get the symbols
            return WebUtility.HtmlEncode(string.Format("{0} ({1})", MppFile.CurrencySettings.getCurrencyName(), MppFile.CurrencySettings.CurrencySymbol));
        }
    }
}
