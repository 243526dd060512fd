/*
 * A plain stand-in for the host: only the members the plug-in calls. example/ and tests fill ListEnabled().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;

namespace EPiServer
{
    public interface ISelectionFactory
    {
        IEnumerable<SelectListItem> GetSelectListItems(Type property);
    }
}

namespace EPiServer.DataAbstraction
{
    public class LanguageBranch
    {
        private static readonly List<LanguageBranch> enabled = new List<LanguageBranch>();

        public string LanguageID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gives the one static list, empty until a caller adds to it, so additions last for the
        /// whole process; the host's ListEnabled reads enabled languages from its own store
        /// instead.
        /// </summary>
        public static List<LanguageBranch> ListEnabled()
        {
            return enabled;
        }
    }
}

namespace EPiServer.Filters
{
    public abstract class CriterionBase<TModel>
    {
        public TModel Model { get; set; }

        public abstract bool IsMatch(IPrincipal principal, HttpContextBase httpContext);
    }
}

namespace EPiServer.Personalization.VisitorGroups
{
    public interface ICriterionModel
    {
        ICriterionModel Copy();
    }

    public abstract class CriterionModelBase : ICriterionModel
    {
        public abstract ICriterionModel Copy();

        protected ICriterionModel ShallowCopy()
        {
            return (ICriterionModel)MemberwiseClone();
        }
    }

    public class VisitorGroupCriterionAttribute : Attribute
    {
        public string Category { get; set; }

        public string Description { get; set; }

        public string DisplayName { get; set; }
    }
}

namespace EPiServer.Web.Mvc.VisitorGroups
{
    public class DojoWidgetAttribute : Attribute
    {
        public Type SelectionFactoryType { get; set; }
    }

    public class EnumSelectionFactory : ISelectionFactory
    {
        public IEnumerable<SelectListItem> GetSelectListItems(Type property)
        {
            return Enum.GetNames(property).Select(n => new SelectListItem() { Value = n, Text = n });
        }
    }
}
