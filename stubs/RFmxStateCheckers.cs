// Stand-in for the host application's state checkers (NationalInstruments.InstrumentFramework.RFmx.RFSigAn):
// each decides from the attributes, by tag, whether an attribute applies. Not the real host.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    public enum RFmxLinkDirection
    {
        Uplink,
        Downlink,
        Sidelink,
        Transmit
    }

    public sealed class DefaultStateChecker : IStateChecker
    {
        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return true;
        }
    }

    public sealed class ReadOnlyStateChecker : IStateChecker
    {
        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return false;
        }
    }

    /// <summary>
    /// Enabled while the measurement's enabled attribute is true.
    /// </summary>
    public sealed class MeasurementResultStateChecker : IStateChecker
    {
        private readonly string measurementEnabledTag;

        public MeasurementResultStateChecker(string measurementEnabledTag)
        {
            this.measurementEnabledTag = measurementEnabledTag;
        }

        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return attributesByTag.Get(measurementEnabledTag).Value is true;
        }
    }

    public sealed class MeasurementTraceStateChecker : IStateChecker
    {
        private readonly string measurementEnabledTag;
        private readonly string traceEnabledTag;

        public MeasurementTraceStateChecker(string measurementEnabledTag, string traceEnabledTag)
        {
            this.measurementEnabledTag = measurementEnabledTag;
            this.traceEnabledTag = traceEnabledTag;
        }

        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return attributesByTag.Get(measurementEnabledTag).Value is true && attributesByTag.Get(traceEnabledTag).Value is true;
        }
    }

    /// <summary>
    /// Enabled while the link direction attribute equals the expected direction.
    /// </summary>
    public sealed class LinkDirectionStateChecker : IStateChecker
    {
        private readonly string tag;
        private readonly RFmxLinkDirection expectedLinkDirection;

        public LinkDirectionStateChecker(string tag, RFmxLinkDirection expectedLinkDirection)
        {
            this.tag = tag;
            this.expectedLinkDirection = expectedLinkDirection;
        }

        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return attributesByTag.Get(tag).Value is long direction && direction == (long)expectedLinkDirection;
        }
    }

    /// <summary>
    /// The sweep time applies while the automatic sweep time is off.
    /// </summary>
    public sealed class SweepTimeStateChecker : IStateChecker
    {
        private readonly string autoSweepTimeTag;

        public SweepTimeStateChecker(string autoSweepTimeTag)
        {
            this.autoSweepTimeTag = autoSweepTimeTag;
        }

        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return attributesByTag.Get(autoSweepTimeTag).Value is false;
        }
    }

    /// <summary>
    /// Enabled while every one of its checkers is.
    /// </summary>
    public sealed class VisibilityStateChecker : IStateChecker
    {
        private readonly IStateChecker[] stateCheckers;

        public VisibilityStateChecker(IEnumerable<IStateChecker> stateCheckers)
        {
            this.stateCheckers = stateCheckers.ToArray();
        }

        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            return stateCheckers.All(stateChecker => stateChecker.IsEnabled(attributesByTag));
        }
    }
}
