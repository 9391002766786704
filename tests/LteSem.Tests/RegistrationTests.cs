/*
 * Checks how the host finds and uses the plug-in's factory for the Lte mode. Each
 * CreateMeasurement call gives a separate measurement, and the measurement-enabled attribute stays
 * null until CreateAttributes makes it as the one attribute whose Id matches the factory's
 * identifier.
 */
using NationalInstruments.InstrumentFramework.RFmx.Lte;
using NationalInstruments.InstrumentFramework.RFmx.Lte.Sem;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Xunit;

namespace LteSem.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void TheLteModeFindsTheFactoryAndGetsANewNamedMeasurementPerCall()
        {
            IMeasurementFactory factory = MeasurementHost.FindFactory(typeof(MeasurementFactory).Assembly, "Lte");
            var modeAttributes = LteMode.CreateAttributes();
            var markers = new MarkerCollection();

            IMeasurement first = factory.CreateMeasurement(modeAttributes, markers);
            IMeasurement second = factory.CreateMeasurement(modeAttributes, markers);

            // Both calls get the same mode attributes and markers, yet return two distinct
            // objects.
            Assert.NotSame(first, second);
            Assert.Equal("Spectral Emission Mask", factory.MeasurementName);
            Assert.Equal(3178496, factory.MeasurementEnabledAttributeIdentifier);
            Assert.Equal("Spectral Emission Mask", first.Name);
            Assert.Equal("SEM", first.ShortName);
            Assert.True(first.SupportsCompositeMeasurement);
            // Nothing is created before CreateAttributes, so the property is null at first.
            Assert.Null(first.MeasurementEnabledAttribute);
            var attributes = first.CreateAttributes();
            // The filtered Assert.Single proves that exactly one created attribute has the
            // identifier, and Assert.Same that the property refers to that very instance.
            Assert.Same(first.MeasurementEnabledAttribute, Assert.Single(attributes, attribute => attribute.Id == 3178496));
            Assert.Equal("MeasurementEnabled", first.MeasurementEnabledAttribute.Tag);
        }
    }
}
