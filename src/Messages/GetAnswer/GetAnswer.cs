/*
 * Answers a GetAnswer message by filling the placeholders in its Answer HTML with values from the
 * open project. The constructor registers every placeholder handler by name. Handle first rejects
 * text that holds any ###...### token without a handler, then passes the text through each handler
 * whose name occurs in it. Known exceptions become their own explanatory HTML and anything else
 * becomes a generic error paragraph, so a result is always returned. GetAnswerMessageResult then
 * percent-encodes the HTML and wraps it, with the Id, in JSON.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using GarnoRen.src.Exceptions;
using GarnoRen.src.Messages.GetAnswer.Placeholders;
using GarnoRen.src.Messages.GetAnswer.Placeholders.Project;
using GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList;
using GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList;

using Velvario.MPPPCL.src.support.Tracking;

namespace GarnoRen.src.Messages.GetAnswer {
    public class GetAnswer : ErixMessageHandler {
        public override string Name {
            get { return "GetAnswer"; }
        }

        /// <summary>
        /// Maps each placeholder name, ### delimiters included, to the handler that replaces it.
        /// </summary>
        private readonly Dictionary<string, AbstractPlaceholder> m_PlaceholderHandlers = new Dictionary<string, AbstractPlaceholder>();
        /// <summary>
        /// Holds the same names as the dictionary's keys and is used only by the unsupported-token
        /// check.
        /// </summary>
        private readonly HashSet<string> m_SupportedPlaceholders = new HashSet<string>();

        public GetAnswer() {
            RegisterPlaceholders();
        }

        private void RegisterPlaceholders() {
            // Placeholders for Project info
            RegisterPlaceholderHandler(new ProjectStartDate());
            RegisterPlaceholderHandler(new ProjectFinishDate());
            RegisterPlaceholderHandler(new ProjectDuration());

            RegisterPlaceholderHandler(new ProjectPercentComplete());

            RegisterPlaceholderHandler(new ProjectCurrency());
            RegisterPlaceholderHandler(new ProjectActualCost());
            RegisterPlaceholderHandler(new ProjectActualDuration());
            RegisterPlaceholderHandler(new ProjectActualWork());
            RegisterPlaceholderHandler(new ProjectRemainingCost());
            RegisterPlaceholderHandler(new ProjectRemainingDuration());
            RegisterPlaceholderHandler(new ProjectRemainingWork());

            // Placeholders for Task Lists
            RegisterPlaceholderHandler(new LateTasks());
            RegisterPlaceholderHandler(new Milestones());
            RegisterPlaceholderHandler(new CriticalTasks());
            RegisterPlaceholderHandler(new ManualTasks());
            RegisterPlaceholderHandler(new CompletedTasks());
            RegisterPlaceholderHandler(new HighestCostTasks());
            RegisterPlaceholderHandler(new HighRiskTasks());
            RegisterPlaceholderHandler(new MoreThan1ResourceTasks());
            RegisterPlaceholderHandler(new MyTasks());
            RegisterPlaceholderHandler(new NearlyCompletedTasks());
            RegisterPlaceholderHandler(new NextWeekTasks());
            RegisterPlaceholderHandler(new NotStartedOnTimeTasks());
            RegisterPlaceholderHandler(new TopLevel1Tasks());
            RegisterPlaceholderHandler(new UnassignedTasks());

            // Placeholders for Resource Lists
            RegisterPlaceholderHandler(new AllResources());
            RegisterPlaceholderHandler(new CostResources());
            RegisterPlaceholderHandler(new MaterialResources());
            RegisterPlaceholderHandler(new WorkResources());
            RegisterPlaceholderHandler(new MostAssignedResources());
            RegisterPlaceholderHandler(new OverallocatedResources());
        }

        /// <summary>
        /// A repeated name keeps the first handler and is skipped in both collections, so the two
        /// stay in step.
        /// </summary>
        private void RegisterPlaceholderHandler(AbstractPlaceholder placeholderHandler) {
            if (m_PlaceholderHandlers.ContainsKey(placeholderHandler.PlaceholderName)) {
                Debug.WriteLine(string.Format("[ErixLocalEngine] A placeholder handler with the same name is already registered: '{0}'", placeholderHandler.PlaceholderName));
                return;
            }

            m_PlaceholderHandlers.Add(placeholderHandler.PlaceholderName, placeholderHandler);
            m_SupportedPlaceholders.Add(placeholderHandler.PlaceholderName);
        }

        /// <summary>
        /// Returns true as soon as one ###...### token is not registered. Empty text, and any regex
        /// failure such as the ten-second timeout, count as having no unsupported token.
        /// </summary>
        private bool AnyUnsupportedPlaceholder(string text) {
            try {
                if (string.IsNullOrEmpty(text))
                    return false;

                // Because of [^#]+ a token ends at the first #, so "###A###B###" yields only
                // "###A###".
                MatchCollection matches = Regex.Matches(text, @"###[^#]+###", RegexOptions.None, TimeSpan.FromSeconds(10));

                foreach (Match m in matches) {
                    if (!m_SupportedPlaceholders.Contains(m.Value)) {
                        return true;
                    }
                }
            } catch (Exception e) {
                Debug.WriteLine("[ErixLocalEngine] Failed to extract all placeholders: " + e.ToString());
                Tracking.TrackError(e);
            }

            return false;
        }

        public override MessageResult Handle(JObject message) {
            var htmlContent = string.Empty;
            var id = string.Empty;

            try {
                // Answer is read before Id, so if reading Answer throws, the reply carries an
                // empty Id.
                htmlContent = message["Answer"].Value<string>()
                        .Replace("\r\n", "");

                id = message["Id"].Value<string>();

                // Example: "Done: ###PROJECT_PERCENT_COMPLETE###" passes, while "###XYZ###" with
                // no handler turns the whole answer into the update notice.
                if (AnyUnsupportedPlaceholder(htmlContent))
                    throw new NotAvailableInCurrentAppVersionException();

                // Handlers run in the dictionary's enumeration order, and each replaces every
                // occurrence of its own name.
                foreach (var keyValuePair in m_PlaceholderHandlers) {
                    if (htmlContent.Contains(keyValuePair.Key)) {
                        htmlContent = keyValuePair.Value.Handle(htmlContent);
                    }
                }
                
            } catch(NotAvailableInCurrentAppVersionException e) {
                // An exception raised anywhere in the try, including inside a placeholder's
                // GetValue, replaces the entire answer, not just the placeholder.
                htmlContent = e.GetHtmlAnswer();
            } catch (NotSignedInException e) {
                htmlContent = e.GetHtmlAnswer();
            } catch (RiskManagementRequiredException e) {
                htmlContent = e.GetHtmlAnswer();
            }catch (Exception) {
                // Any other failure yields this fixed paragraph, for example no open file when a
                // placeholder reads it.
                htmlContent = "<p>There was an error while processing your request!</p>";
            }

            return new GetAnswerMessageResult(id, htmlContent);
        }

        /// <summary>
        /// Carries the message Id and the finished HTML back to the caller through ToJson.
        /// </summary>
        public class GetAnswerMessageResult : MessageResult {
            private string m_HtmlContent;

            public override string Id {
                get {
                    return m_Id;
                }
            }

            private string m_Id = string.Empty;

            public GetAnswerMessageResult(string id, string htmlAnswer) {
                m_Id = id;
                m_HtmlContent = htmlAnswer;
            }

            public override string ToJson() {
                // Percent-encoding leaves only unreserved characters and % escapes, for example
                // "<p>" becomes "%3Cp%3E", so the HTML needs no JSON escaping.
                var messageResult = new {
                    Id = m_Id,
                    HTML = Uri.EscapeDataString(m_HtmlContent)
                };

                return JsonConvert.SerializeObject(messageResult, Formatting.None, new JsonSerializerSettings {
                    StringEscapeHandling = StringEscapeHandling.EscapeHtml
                });
            }
        }
    }
}
