// Stand-in for the host application's measurement layer (NationalInstruments.InstrumentFramework.RFmx.RFSigAn):
// the measurement and formatter base classes, repeated collections, the SEM trace and the fetches
// that read traces from the analyzer. Not the real host.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    public abstract class BaseMeasurement : IMeasurement
    {
        protected BaseMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection)
        {
            ModeAttributes = modeAttributes;
            ModeMarkerCollection = modeMarkerCollection;
        }

        protected IEnumerable<IDriverAttribute> ModeAttributes { get; }
        protected IMarkerCollection ModeMarkerCollection { get; }

        public abstract string Name { get; }
        public abstract string ShortName { get; }
        public abstract bool SupportsCompositeMeasurement { get; }
        public abstract IDriverAttribute MeasurementEnabledAttribute { get; }
        public abstract IMeasurementSettingsPanel SettingsPanel { get; }
        public abstract IEnumerable<ITrace> DefaultVisibleTraces { get; }
        public abstract IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }
        public abstract IEnumerable<IDriverAttribute> CreateAttributes();
        public abstract IEnumerable<string> GetDataCaptureConfigurationAttributesTag();
        public abstract IEnumerable<IDriverAttribute> CreateResults();
        public abstract IMeasurementResultsFormatter CreateResultsFormatter();
        public abstract IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();
        public abstract IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();
        public abstract IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    public abstract class BaseMeasurementResultsFormatter : IMeasurementResultsFormatter
    {
        public abstract IEnumerable<string> GetRepeatedAttributesSubgrouping(string groupIdentifier);
        public abstract IEnumerable<Tuple<string, string>> GetAttributeIdentifierAndDisplayNamePairListForSubGroup(string subGroupIdentifier);
    }

    public static class RepeatedAttributesCollectionFactory
    {
        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(IRFmxAttribute countAttribute, IRFmxAttribute indexAttribute, Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> createInstance)
        {
            return new RepeatedAttributesCollection(countAttribute, indexAttribute, createInstance);
        }

        private sealed class RepeatedAttributesCollection : IRepeatedAttributesCollection
        {
            private readonly List<IRepeatedAttributeGroup> groups = new List<IRepeatedAttributeGroup>();
            private readonly Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> createInstance;

            public RepeatedAttributesCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> createInstance)
            {
                CountAttribute = countAttribute;
                IndexAttribute = indexAttribute;
                this.createInstance = createInstance;
            }

            public IDriverAttribute CountAttribute { get; }
            public IDriverAttribute IndexAttribute { get; }

            /// <summary>
            /// Adds groups by calling the instance method with the next index, and drops them from
            /// the end, until there are as many as the count's current value.
            /// </summary>
            public IReadOnlyList<IRepeatedAttributeGroup> Groups
            {
                get
                {
                    int count = (int)(long)CountAttribute.Value;
                    while (groups.Count < count)
                    {
                        groups.Add(createInstance(this, groups.Count));
                    }
                    groups.RemoveRange(count, groups.Count - count);
                    return groups.ToArray();
                }
            }
        }
    }

    public static class RepeatedAttributeGroupFactory
    {
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(List<IDriverAttribute> attributes, List<IRepeatedAttributesCollection> collections)
        {
            return new RepeatedAttributeGroup(attributes, collections);
        }

        private sealed record RepeatedAttributeGroup(IReadOnlyList<IDriverAttribute> Attributes, IReadOnlyList<IRepeatedAttributesCollection> Collections) : IRepeatedAttributeGroup;
    }

    public static class TraceFactory
    {
        public static ITrace CreateSemTrace(IDriverAttribute spectrum, IDriverAttribute mask, IDriverAttribute offsetStartFrequency, IDriverAttribute offsetStopFrequency, IEnumerable<IDriverAttribute> availabilityAttributes, bool isComposite, IMarkerCollection markerCollection, long traceIndex, string label, string configurationName)
        {
            return new SemTrace(spectrum, mask, offsetStartFrequency, offsetStopFrequency, availabilityAttributes.ToList(), isComposite, markerCollection, traceIndex, label, configurationName);
        }

        private sealed record SemTrace(IDriverAttribute Spectrum, IDriverAttribute Mask, IDriverAttribute OffsetStartFrequency, IDriverAttribute OffsetStopFrequency, IEnumerable<IDriverAttribute> AvailabilityAttributes, bool IsComposite, IMarkerCollection MarkerCollection, long TraceIndex, string Label, string ConfigurationName) : ITrace;
    }

    public static class ConfigurationLexicon
    {
        public const string SEMTrace = "SEM Trace";
    }

    /// <summary>
    /// A trace: the first point's frequency, the step between points, and the values.
    /// </summary>
    public sealed record Spectrum(double StartFrequency, double FrequencyStep, IReadOnlyList<double> Values);

    public delegate Spectrum SpectrumFetchMethod(Analyzer analyzer, string selector);

    /// <summary>
    /// The mode's fetches of measured traces from the analyzer.
    /// </summary>
    public static class StaticModeOperations
    {
        public static Spectrum FetchSemSpectrum(Analyzer analyzer, string selector)
        {
            return analyzer.Fetch("spectrum", selector);
        }

        public static Spectrum FetchSemAbsoluteMaskTrace(Analyzer analyzer, string selector)
        {
            return analyzer.Fetch("mask", selector);
        }
    }
}
