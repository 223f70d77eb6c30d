/*
 * Checks how SpinLabel reads typed lengths and shows them in the chosen unit scale. TypedLabel, a
 * subclass, reaches the protected CommitText and the ValueText and UnitText members.
 */
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using Xunit;

namespace Tests.SytarexControls.Graphite
{
    public class SpinLabelTests
    {
        private class TypedLabel : SpinLabel
        {
            public string Shown { get { return ValueText + " " + UnitText; } }

            public bool Type(string Text)
            {
                return CommitText(Text);
            }
        }

        /// <summary>
        /// Value is stored in millimetres, so 2 in becomes 2 × 25.4 = 50.8. Text that does not
        /// parse returns false and leaves Value unchanged.
        /// </summary>
        [Theory]
        [InlineData(UnitsScales.None, "2", 2f, "2.00 mm")]
        [InlineData(UnitsScales.mm, "2 mm", 2f, "2.00 mm")]
        [InlineData(UnitsScales.US, "2 in", 50.8f, "2.00 in")]
        public void LengthsAreTypedAndShownInTheirUnit(UnitsScales Scale, string Typed, float Stored, string Shown)
        {
            TypedLabel label = new TypedLabel { UnitMode = UnitModes.Length, UnitScale = Scale, Format = "0.00", Max = 1000 };
            Assert.True(label.Type(Typed));
            Assert.Equal(Stored, label.Value, 3);
            Assert.Equal(Shown, label.Shown);
            Assert.False(label.Type("two"));
            Assert.Equal(Stored, label.Value, 3);
        }
    }
}
