/*
 * Holds a material name with its longitudinal and shear velocities.
 */
namespace MiraRa
{
    public class MaterialInfo
    {
        public string MaterialName = "Steel";
        public float VelocityLong = 5.89f;
        public float VelocityShear = 3.24f;
    }
}
