using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;
using ZennoRia.UTObjects;

namespace Tests.Resources
{
    public class ResourceTests
    {
        /// <summary>
        /// Every property of a Properties.Resources class, and every entry of the designers'
        /// resources embedded beside it, loads (images through System.Resources.Extensions).
        /// </summary>
        private static void AssertAllLoad(Type resources, params string[] designers)
        {
            foreach (PropertyInfo p in resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType != typeof(ResourceManager) && p.PropertyType != typeof(CultureInfo)))
            {
                Assert.True(p.GetValue(null, null) != null, p.Name);
            }

            foreach (string baseName in designers)
            {
                ResourceSet set = new ResourceManager(baseName, resources.Assembly)
                    .GetResourceSet(CultureInfo.InvariantCulture, true, false);
                int count = 0;
                foreach (DictionaryEntry entry in set)
                {
                    Assert.True(entry.Value != null, baseName + " " + entry.Key);
                    count++;
                }
                Assert.True(count > 0, baseName);
            }
        }

        [Fact]
        public void ZennoRiaResourcesLoad()
        {
            AssertAllLoad(typeof(global::ZennoRia.Properties.Resources), "ZennoRia.frmMain",
                "ZennoRia.Controls.DropDown.ProbePicker", "ZennoRia.PA.PAProbeUIBox",
                "ZennoRia.Reporting.ReportPreview");
        }

        [Fact]
        public void MiraRaResourcesLoad()
        {
            AssertAllLoad(typeof(global::MiraRa.Properties.Resources), "MiraRa.CADSurface");
        }

        /// <summary>
        /// The table gives, for each pulse-echo dB drop, the K of sin(angle) = K * wavelength / D
        /// for a square element: its one-way directivity sin(pi K)/(pi K), squared, is that drop.
        /// </summary>
        [Fact]
        public void KFactorTableMatchesSquareElementDirectivity()
        {
            utTableLookup table = new utTableLookup();
            Assert.Equal(new[] { -6, -12, -20 }, table.DBDropVaues.OrderByDescending(d => d).ToArray());
            foreach (int db in table.DBDropVaues)
            {
                double x = Math.PI * table.GetKFactor(db);
                double drop = 40 * Math.Log10(Math.Sin(x) / x);
                Assert.InRange(drop, db - 0.3, db + 0.3);
            }
            Assert.Equal(0.44f, table.GetKFactor(-6));
            Assert.Equal(0f, table.GetKFactor(-7));
        }
    }
}
