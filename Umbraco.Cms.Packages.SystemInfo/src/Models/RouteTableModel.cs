/*
 * Holds a URL to test alongside a route collection that MVC model binding never fills from the
 * request.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;

namespace Umbraco.Cms.Packages.SystemInfo.Models
{
    /// <summary>
    /// Excluding Routes from binding means posted data can only set TestUrl, so code must assign
    /// Routes itself.
    /// </summary>
    [BindAttribute(Exclude = "Routes")]
    public class RouteTableModel
    {
        public string TestUrl { get; set; }

        [Editable(false)]
        [ReadOnly(true)]
        public RouteCollection Routes { get; set; }
    }
}
