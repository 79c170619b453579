/*
 * Adds the CultureInfo behind a language entry, visible only inside this assembly.
 */
using System.Globalization;

namespace Localization.Helpers;

public class LanguageInfoEx : Models.LanguageInfo
{
   /// <summary>
   /// Culture
   /// </summary>
   internal CultureInfo Culture { get; set; }
}
