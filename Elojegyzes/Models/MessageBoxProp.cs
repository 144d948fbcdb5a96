/*
 * Outer class holding a nested MessageBoxprop that pairs a MessageBoxClass with an optional list
 * of dropdown entries.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes.Models
{
    public class MessageBoxProp
    {
        public MessageBoxprop messageBoxprop { get; set; }

        public class MessageBoxprop
        {
            public MessageBoxClass messageBoxClass { get; set; }
            /// <summary>
            /// Marked nullable, so code reading DD must allow for no list.
            /// </summary>
            public List<SelectListItem>? DD { get; set; }
        }
    }
}
