/*
 * Does the host's part for one request. Arguments: CONDITION LANGUAGE QUERY [ID=NAME ...]
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using EPiServer;
using EPiServer.DataAbstraction;
using EPiServer.Personalization.VisitorGroups;
using EPiServer.Web.Mvc.VisitorGroups;

namespace CriteriaPack.SelectedLanguageCriterion.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Each argument after the third is split at '=' into an ID and a name, so "sv=Svenska"
            // enables ID "sv" named "Svenska"; an argument without '=' makes pair[1] throw, and a
            // name holding a further '=' is cut there.
            foreach (var pair in args.Skip(3).Select(a => a.Split('=')))
            {
                // ListEnabled hands back the one shared list here, so these additions are what the
                // model's language factory later offers.
                LanguageBranch.ListEnabled().Add(new LanguageBranch() { LanguageID = pair[0], Name = pair[1] });
            }

            var found = typeof(SelectedLanguageCriterion).GetCustomAttribute<VisitorGroupCriterionAttribute>();
            Console.WriteLine("{0} / {1}: {2}", found.Category, found.DisplayName, found.Description);
            // Prints, for each public model property, the choices its DojoWidgetAttribute factory
            // gives; every property needs that attribute and a factory with a parameterless
            // constructor.
            foreach (var property in typeof(SelectedLanguageModel).GetProperties())
            {
                var factory = (ISelectionFactory)Activator.CreateInstance(property.GetCustomAttribute<DojoWidgetAttribute>().SelectionFactoryType);
                Console.WriteLine(property.Name + ": " + string.Join(", ", factory.GetSelectListItems(property.PropertyType).Select(i => i.Value + "=" + i.Text)));
            }

            // Enum.Parse matches names case-sensitively, so args[0] must read like "IsViewingIn",
            // and an unknown name throws ArgumentException.
            var model = new SelectedLanguageModel() { Condition = (SelectedLanguageCondition)Enum.Parse(typeof(SelectedLanguageCondition), args[0]), SelectedLanguage = args[1] };
            try
            {
                // Passing true checks every validation attribute, not only the required ones; the
                // first failure ends the run with exit code 1.
                Validator.ValidateObject(model, new ValidationContext(model), true);
            }
            catch (ValidationException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }

            // The criterion gets a copy of the model, as the tests also build it.
            var criterion = new SelectedLanguageCriterion() { Model = (SelectedLanguageModel)model.Copy() };
            // The third argument is the query string, such as "epslanguage=sv"; the file name and
            // URL are fixed.
            var request = new HttpRequest("", "http://localhost/", args[2]);
            Console.WriteLine("Match: " + criterion.IsMatch(null, new HttpContextWrapper(new HttpContext(request, new HttpResponse(TextWriter.Null)))));
            return 0;
        }
    }
}
