/*
 * Checks three small helpers: flattening an exception's nested messages, the add and subtract
 * extensions over DoubleValue operands, and filling a string's numbered placeholders.
 */
using System;
using Norrovio.Utils.Extensions;
using Norrovio.Utils.Helpers;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Utils
{
    public class UtilsTests
    {
        [Fact]
        public void NestedMessagesJoinOutermostFirst()
        {
            var e = new InvalidOperationException("outer", new ArgumentException("inner"));
            // Messages run from outermost to innermost, and each one, the last included, is
            // followed by a newline; a null exception gives an empty string instead of throwing.
            Assert.Equal("outer" + Environment.NewLine + "inner" + Environment.NewLine, e.GetNestedMessages());
            Assert.Equal(string.Empty, ((Exception)null).GetNestedMessages());
        }

        [Fact]
        public void ExpressionsAddAndSubtractInOrder()
        {
            var add = new AddExtension { Value1 = new DoubleValue(10), Value2 = new DoubleValue(2.5) };
            var subtract = new SubtractExtension { Value1 = new DoubleValue(10), Value2 = new DoubleValue(2.5) };
            // ProvideValue gets a null service provider and returns a boxed result, which is cast
            // back to double: 10 + 2.5 gives 12.5 and 10 - 2.5 gives 7.5.
            Assert.Equal(12.5, (double)add.ProvideValue(null));
            Assert.Equal(7.5, (double)subtract.ProvideValue(null));
            // A DoubleValue built without a number is expected to throw ArgumentException when it
            // is calculated.
            Assert.Throws<ArgumentException>(() => new DoubleValue().CalculateValue());
        }

        [Fact]
        public void FillWithFillsThePlaceholders()
        {
            Assert.Equal("Class 'News' has 3 properties", "Class '{0}' has {1} properties".FillWith("News", 3));
        }
    }
}
