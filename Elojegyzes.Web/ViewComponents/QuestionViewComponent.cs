/*
 * Passes a title and message to the component's default Question view; the component only wraps
 * the two strings.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class QuestionViewComponent : ViewComponent
    {
        public class Question
        {
            public string Title { get; set; }
            public string Message { get; set; }
        }
        /// <summary>
        /// Strings are stored as given, null included.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(string title, string message)
        {
            var model = new Question
            {
                Title = title,
                Message= message
            };
            return View(model);
        }
    }
}
