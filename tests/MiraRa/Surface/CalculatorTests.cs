/*
 * Checks the expression calculator: operator precedence, left-to-right subtraction, and unary
 * minus. It also checks FormatException for unbalanced, incomplete or unknown input, and
 * DivideByZeroException for a zero divisor.
 */
using System;
using MiraRa.ExpressionEvaluator;
using Xunit;

namespace Tests.MiraRa.Surface
{
    public class CalculatorTests
    {
        [Theory]
        [InlineData("2+3*4", 14)]
        [InlineData("(2+3)*4", 20)]
        [InlineData("10-4-3", 3)]
        [InlineData("-2.5*-(1+1)", 5)]
        public void EvaluatesWithPrecedence(string Expression, double Expected)
        {
            // 10-4-3 gives 3 only if subtraction groups to the left; grouping to the right would
            // give 9.
            Assert.Equal(Expected, new Calculator().Evaluate(Expression), 9);
        }

        [Theory]
        [InlineData("(1+2")]
        [InlineData("1+")]
        [InlineData("2*x")]
        public void MalformedInputThrows(string Expression)
        {
            Assert.Throws<FormatException>(() => new Calculator().Evaluate(Expression));
        }

        [Fact]
        public void DivisionByZeroThrows()
        {
            Assert.Throws<DivideByZeroException>(() => new Calculator().Evaluate("1/(2-2)"));
        }
    }
}
