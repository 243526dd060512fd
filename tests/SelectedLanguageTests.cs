/*
 * Runs the criterion and its model as the host does.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Web;
using EPiServer;
using EPiServer.DataAbstraction;
using Xunit;

namespace CriteriaPack.SelectedLanguageCriterion.Tests
{
    public class SelectedLanguageTests
    {
        /// <summary>
        /// Fixes the chosen language at "sv" and runs the criterion on a request with only the
        /// given query string and no principal.
        /// </summary>
        private static bool Match(SelectedLanguageCondition condition, string query)
        {
            var model = new SelectedLanguageModel() { Condition = condition, SelectedLanguage = "sv" };
            var criterion = new SelectedLanguageCriterion() { Model = (SelectedLanguageModel)model.Copy() };
            var request = new HttpRequest("", "http://localhost/", query);
            return criterion.IsMatch(null, new HttpContextWrapper(new HttpContext(request, new HttpResponse(TextWriter.Null))));
        }

        [Fact]
        public void MatchesTheRequestLanguage()
        {
            // "SV" against "sv" is expected to match, so the language comparison must ignore case.
            Assert.True(Match(SelectedLanguageCondition.IsViewingIn, "epslanguage=SV"));
            Assert.True(Match(SelectedLanguageCondition.IsNotViewingIn, "epslanguage=en"));
            // With no epslanguage parameter neither condition matches, so IsNotViewingIn is not
            // the plain negation of IsViewingIn.
            Assert.False(Match(SelectedLanguageCondition.IsViewingIn, "x=1"));
            Assert.False(Match(SelectedLanguageCondition.IsNotViewingIn, "x=1"));
        }

        [Fact]
        public void OffersEnabledLanguagesAndRequiresOne()
        {
            // The enabled list is static, so this entry stays for later tests in the same process;
            // the exact expected text assumes nothing else was added first.
            LanguageBranch.ListEnabled().Add(new LanguageBranch() { LanguageID = "sv", Name = "Svenska" });
            var items = ((ISelectionFactory)new EnabledLanguageFactory()).GetSelectListItems(typeof(string));
            Assert.Equal("sv=Svenska", string.Join(",", items.Select(i => i.Value + "=" + i.Text)));
            var model = new SelectedLanguageModel();
            // A fresh model has no selected language, and validation must reject it.
            Assert.False(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
        }
    }
}
