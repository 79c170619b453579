/*
 * Childless text label in the layout tree whose title can be replaced from a localization key.
 */
using System.Collections.Generic;
using Configurator.LayoutModels.Localization;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels
{
    public class Label : Localized, ILayoutElement
    {
        public int Id { get; set; }
        public string Title { get; set; }

        public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;

        /// <summary>
        /// Leaves Title as is when no key is set and otherwise uses the key as fallback;
        /// base.Translate is not called.
        /// </summary>
        public override void Translate(IConfigurationTranslator translator)
        {
            if (string.IsNullOrEmpty(LocalizationKey))
            {
                return;
            }
            
            Title = translator.GetString(LocalizationKey, LocalizationKey);
        }
    }
}
