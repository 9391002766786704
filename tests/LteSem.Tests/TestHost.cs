/*
 * Builds a MeasurementHost from the plug-in's factory found for the Lte mode and the mode's
 * attributes and collections. It applies the given Tag=Value settings and fails the test if any is
 * refused. Setting finds a settings attribute by its tag.
 */
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.Lte;
using NationalInstruments.InstrumentFramework.RFmx.Lte.Sem;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Xunit;

namespace LteSem.Tests
{
    /// <summary>
    /// The host with the LTE mode and the plug-in's factory, as the host joins them.
    /// </summary>
    internal static class TestHost
    {
        public static MeasurementHost Create(params string[] settings)
        {
            MeasurementHost host = new MeasurementHost(MeasurementHost.FindFactory(typeof(MeasurementFactory).Assembly, "Lte"), LteMode.CreateAttributes(), LteMode.CreateCollections());
            Assert.Empty(host.ApplySettings(settings));
            return host;
        }

        public static IDriverAttribute Setting(this MeasurementHost host, string tag)
        {
            // First throws if no setting has the tag, and returns the first match when several do.
            return host.Settings().First(attribute => attribute.Tag == tag);
        }
    }
}
