/*
 * Lets XAML compute a double from two operands. The converter on IExpression turns attribute text
 * into a DoubleValue, and AddExtension or SubtractExtension adds or subtracts the two operands'
 * values when ProvideValue runs. A DoubleValue can also be written as a nested markup extension,
 * because its ProvideValue hands back the object itself as the operand.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Markup;

namespace Norrovio.Utils.Extensions 
{
    /// <summary>
    /// Parses the text with DoubleConverter and wraps the number in a DoubleValue. ConvertTo does
    /// the reverse and expects its value to be a DoubleValue.
    /// </summary>
    public class ExpressionConverter : DoubleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return new DoubleValue((double)base.ConvertFrom(context, culture, value));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var underlying = (DoubleValue)value;
            return base.ConvertTo(context, culture, underlying.CalculateValue(), destinationType);
        }
    }

    /// <summary>
    /// Putting the converter on the interface lets properties typed IExpression accept plain
    /// numbers such as "4" in markup.
    /// </summary>
    [TypeConverter(typeof(ExpressionConverter))]
    public interface IExpression
    {
        double CalculateValue();
    }

    public class DoubleValue : MarkupExtension, IExpression
    {
        public double? Value { get; set; }
        
        public DoubleValue() { }

        public DoubleValue(double newValue)
        {
            this.Value = newValue;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public double CalculateValue()
        {
            // A DoubleValue made with the parameterless constructor and never given a Value cannot
            // be evaluated.
            if (Value == null) throw new ArgumentException("Value");
            return Value.Value;
        }
    }

    public class AddExtension : MarkupExtension
    {
        public IExpression Value1 { get; set; }
        public IExpression Value2 { get; set; }

        public AddExtension() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Both operands must be set before this runs. For example, Value1="10" and Value2="4"
            // give 14 here and 6 in SubtractExtension.
            return Value1.CalculateValue() + Value2.CalculateValue();
        }        
    }

    public class SubtractExtension : MarkupExtension
    {
        public IExpression Value1 { get; set; }
        public IExpression Value2 { get; set; }

        public SubtractExtension() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Value1.CalculateValue() - Value2.CalculateValue();
        }
    }
}
