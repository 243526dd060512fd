/*
 * Holds an editor's settings for the selected-language criterion and fills its language drop-down.
 * Both settings are required; Condition offers the enum's values and SelectedLanguage the site's
 * enabled languages.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using EPiServer;
using EPiServer.DataAbstraction;
using EPiServer.Personalization.VisitorGroups;
using EPiServer.Web.Mvc.VisitorGroups;

namespace CriteriaPack.SelectedLanguageCriterion
{
    public class SelectedLanguageModel : CriterionModelBase
    {
        [Required]
        [DojoWidget(SelectionFactoryType = typeof(EnumSelectionFactory))]
        public SelectedLanguageCondition Condition { get; set; }

        [DojoWidget(SelectionFactoryType = typeof(EnabledLanguageFactory))]
        [Required]
        public string SelectedLanguage { get; set; }

        public override ICriterionModel Copy()
        {
            // An enum and a string are all this model holds, so a member-wise copy shares nothing
            // mutable.
            return ShallowCopy();
        }
    }

    public class EnabledLanguageFactory : ISelectionFactory
    {
        IEnumerable<SelectListItem> ISelectionFactory.GetSelectListItems(System.Type property)
        {
            // Each enabled language becomes one item whose value is its LanguageID, the string
            // SelectedLanguage stores; the query runs only when the caller enumerates the list.
            return LanguageBranch.ListEnabled().Select(l => new SelectListItem()
            {
                Value = l.LanguageID,
                Text = l.Name
            });
        }
    }
}
