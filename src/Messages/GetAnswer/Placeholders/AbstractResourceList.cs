/*
 * Renders a subclass's resources as an HTML list for a placeholder. It formats each resource,
 * shows the first five as list items and embeds the full formatted list as JSON in a script
 * variable named after a fresh list id. With more than five it adds a prompt whose click passes
 * that variable to ShowNextItems, plus a script that hides earlier prompts.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

using Velvario.MPPPCL.Mpp;

using Newtonsoft.Json;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders {
    public abstract class AbstractResourceList : AbstractPlaceholder {
        protected abstract Resource[] GetResources();

        /// <summary>
        /// Overrides must return HTML-safe text, because the result goes into the &lt;li&gt; and
        /// the JSON without further encoding.
        /// </summary>
        protected virtual string GetFormattedResource(Resource resource) {
            return WebUtility.HtmlEncode(resource.Name);
        }

        public override string GetValue() {
            return GetHtmlContent(GetResources());
        }

        private string GetHtmlContent(Resource[] resources) {
            StringBuilder htmlBuilder = new StringBuilder();

            // An empty array gives only plain text, with no list or script.
            if (resources.Length == 0) {
                htmlBuilder.Append("No resources found!");
            } else {
                // A new Guid on each call keeps the ids and script names distinct when several
                // lists share a page.
                var listId = $"list-{Guid.NewGuid()}";
                htmlBuilder.AppendFormat("<ul id=\"{0}\">", listId);

                var listResources = resources.Select(resource => GetFormattedResource(resource)).ToArray();

                for (int i = 0; i < listResources.Count() && i < 5; i++) {
                    htmlBuilder.AppendFormat("<li>{0}</li>", listResources.ElementAt(i));
                }

                htmlBuilder.Append("</ul>");

                // Hyphens are not valid in JavaScript identifiers, so list-1a2b-... becomes
                // js_list_1a2b_....
                var jsonVariableName = "js_" + listId.Replace("-", "_");

                var listResourcesJson = new
                {
                    ListId = listId,
                    Tasks = listResources,
                    CurrentIndex = 0
                };

                // Backslashes are doubled so the JSON comes through the single-quoted JSON.parse
                // literal unchanged.
                var jsonString = JsonConvert.SerializeObject(listResourcesJson, Formatting.None, new JsonSerializerSettings {
                    StringEscapeHandling = StringEscapeHandling.EscapeHtml
                }).Replace("\\", "\\\\");

                htmlBuilder.Append("<script>" + "var " + jsonVariableName + " = JSON.parse('" + jsonString + "'); " + "</script>");

                // Example: seven resources give five list items, all seven in the JSON, and the
                // prompt. Exactly five give no prompt.
                if (resources.Length > 5) {
                    htmlBuilder.Append("<div class=\"list-next-msg\">Type <span style=\"cursor: pointer; color: #307429;\" onclick=\"ShowNextItems(" + jsonVariableName + ");\">next</span> to receive the following resources.</div>");

                    var methodNameToCall = listId.Replace("-", "_");

                    // Defines a function that hides every .list-next-msg except the last, and the
                    // hidden 1x1 image added next calls it from onload.
                    htmlBuilder.Append("<script>function " + methodNameToCall + " () {$('.list-next-msg').not(':last').hide();}</script>");
                    htmlBuilder.Append("<img onload=\"" + methodNameToCall + "();\" src=\"data:image/gif;base64,R0lGODlhAQABAAAAACH5BAEKAAEALAAAAAABAAEAAAICTAEAOw==\" width=\"1\" height=\"1\" style=\"display: none;\" />");
                }
            }

            return htmlBuilder.ToString();
        }
    }
}
