using System;
using System.Windows.Markup;

namespace ZALROVO.Converters
{
    /// <summary>
    /// Lets a converter be written inline in XAML, e.g. Converter={conv:OrderStateLocalizationConverter}.
    /// </summary>
    public abstract class BaseConverter : MarkupExtension
    {
        public override Object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
