/*
 * Maps OrderState values to fixed German labels for WPF bindings and back. Both directions use one
 * dictionary, filled with five entries in the constructor.
 */
using ZALROVO;
using ZALROVO.Models;
using System;
using System.Windows.Data;
using System.Collections.Generic;
using System.Linq;

namespace ZALROVO.Converters
{

    public class OrderStateLocalizationConverter : BaseConverter, IValueConverter
    {
        private Dictionary<OrderState, String> _germanLookup = new Dictionary<OrderState, String>();

        public OrderStateLocalizationConverter()
        {
            this._germanLookup[OrderState.Created] = "Erstellt";
            this._germanLookup[OrderState.Processing] = "In Bearbeitung";
            this._germanLookup[OrderState.Payed] = "Bezahlt";
            this._germanLookup[OrderState.Sent] = "An Kunde gesendet";
            this._germanLookup[OrderState.Closed] = "Abgeschlossen";
        }

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            OrderState orderState = (OrderState)value;
            // The unboxing cast throws for a value that is not an OrderState, and a state without
            // a label throws KeyNotFoundException.
            return this._germanLookup[orderState];
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverse lookup by linear search over the entries. A text matching no label, e.g.
            // "Offen", makes First throw InvalidOperationException.
            return this._germanLookup.First(o => o.Value == (String)value).Key;
        }

    }

}
