using System;

namespace ZennoRia.UTObjects.Base
{
    /// <summary>
    /// Custom attribute used to place engineering units on properties and fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MeasurementAttribute : Attribute
    {
        public string Unit;
        public bool ConvertImperial;

        public MeasurementAttribute(string unit, bool convert)
        {
            this.Unit = unit;
            this.ConvertImperial = convert;
        }
    }
}
