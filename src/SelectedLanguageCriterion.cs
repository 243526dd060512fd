/*
 * Decides whether a request matches the editor's language choice. It reads the epslanguage
 * query-string value and compares it with SelectedLanguage, ignoring case under the current
 * culture.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Principal;
using System.Web;
using EPiServer.Filters;
using EPiServer.Personalization.VisitorGroups;

namespace CriteriaPack.SelectedLanguageCriterion
{
    [VisitorGroupCriterion(
        Category = "Site Criteria",
        Description = "Inspects the language that the user is viewing a page in when using fallbacks",
        DisplayName = "Selected Language")]
    public class SelectedLanguageCriterion : CriterionBase<SelectedLanguageModel>
    {
        public override bool IsMatch(IPrincipal principal, HttpContextBase httpContext)
        {
            NameValueCollection qsCollection = httpContext.Request.QueryString;

            // A missing parameter falls through to false, so IsNotViewingIn does not match
            // requests that carry no language at all.
            if (qsCollection.AllKeys.Contains("epslanguage"))
            {
                switch (Model.Condition)
                {
                    case SelectedLanguageCondition.IsViewingIn:
                        // Example: ?epslanguage=SV with SelectedLanguage "sv" matches. A repeated
                        // parameter is read comma-joined, e.g. "sv,en", which equals no single
                        // language.
                        return qsCollection["epslanguage"].Equals(Model.SelectedLanguage, StringComparison.CurrentCultureIgnoreCase);
                    case SelectedLanguageCondition.IsNotViewingIn:
                        return !qsCollection["epslanguage"].Equals(Model.SelectedLanguage, StringComparison.CurrentCultureIgnoreCase);

                    // Reached only for an enum value outside the two defined ones.
                    default:
                        return false;
                }
            }

            return false;
        }
    }

    public enum SelectedLanguageCondition
    {
        IsViewingIn,
        IsNotViewingIn
    }
}
