/*
 * Renders a subclass's tasks as an HTML list for a placeholder, in the same layout as the resource
 * list. It shows five visible items and puts all formatted tasks as JSON in a uniquely named
 * script variable. Beyond five it adds a next prompt and a script that hides older prompts. A
 * NoTasksFoundForEmailException from GetTasks becomes its own message instead of a list.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

using Newtonsoft.Json;

using Velvario.MPPPCL.Mpp;
using GarnoRen.src.Exceptions;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders {
    public abstract class AbstractTaskList : AbstractPlaceholder {
        protected abstract Task[] GetTasks();

        /// <summary>
        /// The default HTML-encodes the name. Overrides must keep their output HTML-safe, because
        /// it is not encoded again.
        /// </summary>
        protected virtual string GetFormattedTask(Task task) {
            return WebUtility.HtmlEncode(task.Name);
        }

        public override string GetValue() {
            try {
                return GetHtmlContent(GetTasks());
            } catch (NoTasksFoundForEmailException e) {
                return e.GetHtmlAnswer();
            }
        }

        private string GetHtmlContent(Task[] tasks) {
            StringBuilder htmlBuilder = new StringBuilder();

            // Zero tasks give the plain text only.
            if(tasks.Length == 0) {
                htmlBuilder.Append("No tasks found!");
            } else {
                var listId = $"list-{Guid.NewGuid()}";
                htmlBuilder.AppendFormat("<ul id=\"{0}\">", listId);

                var listTasks = tasks.Select(task => GetFormattedTask(task)).ToArray();

                // Shows at most the first five, so for three tasks the loop stops at i = 3.
                for(int i = 0; i < listTasks.Count() && i < 5; i++) {
                    htmlBuilder.AppendFormat("<li>{0}</li>", listTasks.ElementAt(i));
                }

                htmlBuilder.Append("</ul>");

                // Example: list-ab12-... becomes js_list_ab12_..., a valid JavaScript identifier.
                var jsonVariableName = "js_" + listId.Replace("-","_");

                var listTasksJson = new
                {
                    ListId = listId,
                    Tasks = listTasks,
                    CurrentIndex = 0
                };

                // EscapeHtml escapes quotes and apostrophes and the backslashes are doubled, so the
                // JSON comes through the single-quoted JSON.parse literal unchanged.
                var jsonString = JsonConvert.SerializeObject(listTasksJson, Formatting.None, new JsonSerializerSettings {
                    StringEscapeHandling = StringEscapeHandling.EscapeHtml
                }).Replace("\\", "\\\\");

                htmlBuilder.Append("<script>" + "var " + jsonVariableName + " = JSON.parse('" + jsonString + "'); " +"</script>");

                // The prompt appears only with six or more tasks, and its onclick passes the
                // variable to ShowNextItems.
                if(tasks.Length > 5) {
                    htmlBuilder.Append("<div class=\"list-next-msg\">Type <span style=\"cursor: pointer; color: #307429;\" onclick=\"ShowNextItems(" + jsonVariableName + ");\">next</span> to receive the following tasks.</div>");

                    var methodNameToCall = listId.Replace("-", "_");

                    // The function, named from the list id, hides all but the last .list-next-msg
                    // and runs from the hidden image's onload.
                    htmlBuilder.Append("<script>function " + methodNameToCall + " () {$('.list-next-msg').not(':last').hide();}</script>");
                    htmlBuilder.Append("<img onload=\"" + methodNameToCall + "();\" src=\"data:image/gif;base64,R0lGODlhAQABAAAAACH5BAEKAAEALAAAAAABAAEAAAICTAEAOw==\" width=\"1\" height=\"1\" style=\"display: none;\" />");
                }
            }

            return htmlBuilder.ToString();
        }
    }
}
