/*
 * Drives the bridge end to end the way the host does. Each message goes through Send, which calls
 * Setup with a fresh LocalApp holding the chosen plan and email, so no test depends on what an
 * earlier one left behind. The message is then routed through HandleMessageFromErix as an escaped
 * URL. LoadPlan builds each plan from Plan.xml, with its dates shifted relative to today. Answer
 * and Items cut the GetAnswer reply down to the text the assertions compare.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

using GarnoRen.src;

using Velvario.MPPPCL.Mpp;

// The bridge is static, so the tests must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarnoRen.Tests {
    /// <summary>
    /// Each test goes the host's way: Setup, a URL through HandleMessageFromErix, the reply's JSON.
    /// </summary>
    public class BridgeTests {
        /// <summary>
        /// Settable properties let each call to Send choose the plan and the sign-in state
        /// independently.
        /// </summary>
        private class LocalApp : ILocalApp {
            public bool IsSignedIn { get; set; }
            public string UpsEmail { get; set; }
            public MPPFile CurrentMppFile { get; set; }
        }

        /// <summary>
        /// The JSON message is appended after this prefix, escaped with Uri.EscapeDataString, so
        /// its braces, quotes and spaces survive inside the URL.
        /// </summary>
        private const string Url = "http://localhost/Erix/Local/";

        private static MPPFile LoadPlan(string riskAlias = "Risk", string currencySymbol = "€") {
            var today = DateTime.Today;
            // A Wednesday inside the window that ###NEXTWEEK_TASKS_LIST### looks at.
            var nextWeek = today.AddDays((7 - (int)today.DayOfWeek) % 7 + 3).AddHours(12);
            var xml = File.ReadAllText("Plan.xml")
                .Replace("@LASTWEEK@", today.AddDays(-7).ToString("s"))
                .Replace("@NEXTWEEK@", nextWeek.ToString("s"))
                .Replace("<Alias>Risk</Alias>", "<Alias>" + riskAlias + "</Alias>")
                .Replace("<CurrencySymbol>€", "<CurrencySymbol>" + currencySymbol);
            // MPPFile takes only a file name, so the rewritten XML has to go to disk first.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            var plan = new MPPFile(path);
            // Deleting at once is fine because the constructor loads the whole document with
            // XDocument.Load before it returns.
            File.Delete(path);
            return plan;
        }

        /// <summary>
        /// Signed in means any non-null email. A null reply from the bridge comes back as null here
        /// instead of throwing.
        /// </summary>
        private static string Send(string message, MPPFile plan, string email = "Ann@Example.com") {
            ErixLocalBridge.Setup(new LocalApp { CurrentMppFile = plan, IsSignedIn = email != null, UpsEmail = email });
            var result = ErixLocalBridge.HandleMessageFromErix(Url + Uri.EscapeDataString(message));
            return result?.ToJson();
        }

        /// <summary>
        /// Id "7" must be echoed in the reply. The HTML field arrives URL-escaped, so it is
        /// unescaped before callers compare it. JObject.Parse throws if Send gave null, so use this
        /// only for messages that get a reply.
        /// </summary>
        private static string Answer(string template, string riskAlias = "Risk", string email = "Ann@Example.com", string currencySymbol = "€") {
            var message = new JObject { ["Name"] = "GetAnswer", ["Id"] = "7", ["Answer"] = template };
            var reply = JObject.Parse(Send(message.ToString(), LoadPlan(riskAlias, currencySymbol), email));
            Assert.Equal("7", (string)reply["Id"]);
            return Uri.UnescapeDataString((string)reply["HTML"]);
        }

        /// <summary>
        /// The lazy (.*?) stops each capture at the nearest &lt;/li&gt;, so adjacent items stay
        /// apart. The captured texts are joined with "|" in page order, and HTML with no items
        /// gives an empty string.
        /// </summary>
        private static string Items(string html) {
            return string.Join("|", Regex.Matches(html, "<li>(.*?)</li>").Select(m => m.Groups[1].Value));
        }

        /// <summary>
        /// The prefix may sit under any scheme and host, as the second case shows. Null and empty
        /// input must give false rather than throw.
        /// </summary>
        [Theory]
        [InlineData(Url + "{}", true)]
        [InlineData("https://chat.example/app/Erix/Local/{}", true)]
        [InlineData("http://localhost/Erix/{}", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void IsLocalBridgeUrl_LooksForThePrefix(string url, bool expected) {
            Assert.Equal(expected, ErixLocalBridge.IsLocalBridgeUrl(url));
        }

        /// <summary>
        /// An unknown name, an empty name and text that is not JSON must all give a null reply
        /// rather than an exception.
        /// </summary>
        [Theory]
        [InlineData("{\"Name\":\"NoSuchMessage\",\"Id\":\"1\"}")]
        [InlineData("{\"Name\":\"\",\"Id\":\"1\"}")]
        [InlineData("not json")]
        public void HandleMessageFromErix_GivesNullForMessagesItCannotRoute(string message) {
            Assert.Null(Send(message, LoadPlan()));
        }

        [Fact]
        public void HasProjectInfoSupport_IsTrue() {
            // No plan is passed, so this answer must not depend on an open project. Value is a
            // JSON string, not a boolean.
            Assert.Equal("{\"Id\":\"1\",\"Value\":\"true\"}", Send("{\"Name\":\"HasProjectInfoSupport\",\"Id\":\"1\"}", null));
        }

        [Theory]
        [InlineData(true, "true")]
        [InlineData(false, "false")]
        public void IsProjectOpened_TellsWhetherAPlanIsOpen(bool withPlan, string expected) {
            var reply = Send("{\"Name\":\"IsProjectOpened\",\"Id\":\"2\"}", withPlan ? LoadPlan() : null);
            Assert.Equal("{\"Id\":\"2\",\"Value\":\"" + expected + "\"}", reply);
        }

        [Theory]
        [InlineData("Risk", "true")]
        [InlineData("Notes", "false")]
        public void IsRiskManagementEnabled_FollowsTheRiskField(string riskAlias, string expected) {
            // With the alias "Notes", no field carries the alias "Risk", so the plan reports risk
            // management off.
            var reply = Send("{\"Name\":\"IsRiskManagementEnabled\",\"Id\":\"3\"}", LoadPlan(riskAlias));
            Assert.Equal("{\"Id\":\"3\",\"Value\":\"" + expected + "\"}", reply);
        }

        [Theory]
        [InlineData("ann@example.com", "true")]
        [InlineData(null, "false")]
        public void IsSignedIn_FollowsTheHost(string email, string expected) {
            // A null email leaves the host signed out.
            var reply = Send("{\"Name\":\"IsSignedIn\",\"Id\":\"4\"}", LoadPlan(), email);
            Assert.Equal("{\"Id\":\"4\",\"Value\":\"" + expected + "\"}", reply);
        }

        /// <summary>
        /// These strings fix the reply formats. Dates use "ddd M/d/yy". Costs are the symbol
        /// followed by "#,##0.00". Durations are in working days, with "day" only for exactly 1.
        /// The currency is shown as its English name followed by the symbol in brackets.
        /// </summary>
        [Theory]
        [InlineData("###PROJECT_START_DATE###", "Mon 3/1/21")]
        [InlineData("###PROJECT_FINISH_DATE###", "Fri 3/12/21")]
        [InlineData("###PROJECT_DURATION###", "10 days")]
        [InlineData("###PROJECT_PERCENT_COMPLETE###", "45%")]
        [InlineData("###PROJECT_CURRENCY###", "Euro (€)")]
        [InlineData("###PROJECT_ACTUAL_COST###", "€1,500.00")]
        [InlineData("###PROJECT_ACTUAL_DURATION###", "1 day")]
        [InlineData("###PROJECT_ACTUAL_WORK###", "16 hrs")]
        [InlineData("###PROJECT_REMAINING_COST###", "€2,500.50")]
        [InlineData("###PROJECT_REMAINING_DURATION###", "2.5 days")]
        [InlineData("###PROJECT_REMAINING_WORK###", "24 hrs")]
        public void GetAnswer_FillsProjectFigures(string placeholder, string expected) {
            Assert.Equal("<p>" + expected + "</p>", Answer("<p>" + placeholder + "</p>"));
        }

        // The symbol is written into the plan's XML, so "&lt;b&gt;€" is read as "<b>€".
        [Theory]
        [InlineData("###PROJECT_CURRENCY###", "Euro (&lt;b&gt;€)")]
        [InlineData("###PROJECT_ACTUAL_COST###", "&lt;b&gt;€1,500.00")]
        public void GetAnswer_EncodesTheCurrencySymbol(string placeholder, string expected) {
            // The expected text keeps "&lt;b&gt;", so the "<b>" read from the plan must come back
            // HTML-encoded and never as a live tag.
            Assert.Equal(expected, Answer(placeholder, currencySymbol: "&lt;b&gt;€"));
        }

        [Fact]
        public void GetAnswer_KeepsPlusSignsInTheAnswer() {
            // The "+" between the two placeholders must still be a literal plus once the reply is
            // unescaped.
            Assert.Equal("16 hrs + 24 hrs", Answer("###PROJECT_ACTUAL_WORK### + ###PROJECT_REMAINING_WORK###"));
        }

        // Names are HTML-encoded: "Design <b>" comes back as "Design &lt;b&gt;".
        [Theory]
        [InlineData("###LATE_TASKS_LIST###", "Review|Book room")]
        [InlineData("###MILESTONE_TASKS_LIST###", "Kickoff")]
        [InlineData("###CRITICAL_TASKS_LIST###", "Design &lt;b&gt;|Ship")]
        [InlineData("###MANUAL_TASKS_LIST###", "Book room")]
        [InlineData("###COMPLETED_TASKS_LIST###", "Design &lt;b&gt;|Kickoff")]
        [InlineData("###HIGHESTCOST_TASKS_LIST###", "€5,000.00 - Build|€3,000.00 - Ship|€1,000.00 - Design &lt;b&gt;|€400.00 - Audit|€200.00 - Review")]
        [InlineData("###HIGHRISK_TASKS_LIST###", "Build")]
        [InlineData("###MORETHAN1RES_TASKS_LIST###", "Build|Ship|Audit")]
        [InlineData("###MY_TASKS_LIST###", "Design &lt;b&gt;|Build")]
        [InlineData("###NEARLYCOMPLETED_TASKS_LIST###", "Build")]
        [InlineData("###NEXTWEEK_TASKS_LIST###", "Book room")]
        [InlineData("###NOTSTARTEDONTIME_TASKS_LIST###", "Book room")]
        [InlineData("###TOP_LEVEL1_TASKS_LIST###", "Phase A|Phase B")]
        [InlineData("###UNASSIGNED_TASKS_LIST###", "Kickoff|Book room")]
        public void GetAnswer_ListsTasks(string placeholder, string expected) {
            // Order matters, because Items keeps page order. For example, the cost list is "cost -
            // name", highest first.
            Assert.Equal(expected, Items(Answer(placeholder)));
        }

        [Theory]
        [InlineData("###ALL_RESOURCES_LIST###", "Ann|Ben|Cal|Dan|Steel")]
        [InlineData("###COST_RESOURCES_LIST###", "Crane\\Hoist")]
        [InlineData("###MATERIAL_RESOURCES_LIST###", "Steel")]
        [InlineData("###WORK_RESOURCES_LIST###", "Ann|Ben|Cal|Dan")]
        [InlineData("###MOSTASSIGNED_RESOURCES_LIST###", "48 hrs - Dan|40 hrs - Ann|32 hrs - Ben")]
        [InlineData("###OVERALLOCATED_RESOURCES_LIST###", "Dan")]
        public void GetAnswer_ListsResources(string placeholder, string expected) {
            // In C# source "Crane\\Hoist" is Crane\Hoist with a single backslash. The
            // most-assigned list is "hours - name", highest first.
            Assert.Equal(expected, Items(Answer(placeholder)));
        }

        [Fact]
        public void GetAnswer_AsksForAnUpdateWhenAnyPlaceholderIsUnknown() {
            // A single unknown placeholder replaces the whole answer with an update prompt, so
            // even the known start date must not appear.
            var html = Answer("###PROJECT_START_DATE### ###PROJECT_BUDGET###");
            Assert.Contains("update your application", html);
            Assert.DoesNotContain("3/1/21", html);
        }

        [Theory]
        [InlineData(null, "<p>This questions requires you to be signed in!</p>")]
        [InlineData("zoe@example.com", "<p>No tasks found for resource with email 'zoe@example.com'!</p>")]
        public void GetAnswer_MyTasksNeedsASignedInResource(string email, string expected) {
            // Signed out gives one message. An email that matches no resource gives another, which
            // quotes that email.
            Assert.Equal(expected, Answer("###MY_TASKS_LIST###", email: email));
        }

        [Fact]
        public void GetAnswer_HighRiskTasksNeedRiskManagement() {
            // Without a field aliased "Risk", the answer explains the missing Risk Management
            // System instead of listing tasks.
            Assert.Contains("<b>Risk Management System</b>", Answer("###HIGHRISK_TASKS_LIST###", riskAlias: "Notes"));
        }

        [Theory]
        [InlineData("###ALL_RESOURCES_LIST###", "Crane\\Hoist", "following resources")]
        [InlineData("###HIGHESTCOST_TASKS_LIST###", "€0.00 - Kickoff", "following tasks")]
        public void GetAnswer_ShowsFiveItemsAndPagesTheRest(string placeholder, string lastItem, string prompt) {
            // Only the first five items are shown as <li>. The rest are embedded as JSON in the
            // page script, and for resources too they sit under the key "Tasks".
            var html = Answer(placeholder);
            // The page reads the JSON from a single-quoted string literal, which takes one level of
            // backslashes off first.
            var script = Regex.Unescape(Regex.Match(html, "JSON.parse\\('(.*?)'\\)").Groups[1].Value);

            Assert.Equal(5, Items(html).Split('|').Length);
            Assert.Contains("next</span> to receive the " + prompt, html);
            // Trace of Crane\Hoist: JSON writes it as Crane\\Hoist, and the single-quoted literal
            // doubles that to four backslashes. Regex.Unescape takes it back to two, and
            // JObject.Parse back to one.
            Assert.Equal(lastItem, JObject.Parse(script)["Tasks"].Last().Value<string>());
        }

        [Fact]
        public void GetAnswer_WithoutAnAnswerGivesTheErrorText() {
            // A GetAnswer message with no Answer field still gets a reply with Id "5", carrying
            // the generic error paragraph.
            var reply = JObject.Parse(Send("{\"Name\":\"GetAnswer\",\"Id\":\"5\"}", LoadPlan()));
            Assert.Equal("<p>There was an error while processing your request!</p>", Uri.UnescapeDataString((string)reply["HTML"]));
        }
    }
}
