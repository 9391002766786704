// Stand-in for the host application's mode layer (NationalInstruments.InstrumentFramework.RFmx.Mode):
// the export attribute a mode finds measurement factories by, and the host's run of one
// measurement: its settings, a measurement on the analyzer, the results grid and the trace.
// Not the real host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportMeasurementFactoryAttribute : Attribute
    {
        public ExportMeasurementFactoryAttribute(string measurementName, string modeName)
        {
            MeasurementName = measurementName;
            ModeName = modeName;
        }

        public string MeasurementName { get; }
        public string ModeName { get; }
    }

    /// <summary>
    /// One table of the results grid: a row per group of the folder, a column per header.
    /// </summary>
    public sealed record ResultsTable(string Folder, string Subgroup, IReadOnlyList<string> Headers, IReadOnlyList<IDriverAttribute[]> Rows);

    /// <summary>
    /// What the host does with a measurement it has created with the mode's attributes.
    /// </summary>
    public sealed class MeasurementHost
    {
        private List<IDriverAttribute> results;

        public MeasurementHost(IMeasurementFactory factory, IEnumerable<IDriverAttribute> modeAttributes, Dictionary<string, IRepeatedAttributesCollection> modeCollections)
        {
            IMarkerCollection markers = new MarkerCollection();
            ModeAttributes = modeAttributes.ToList();
            Measurement = factory.CreateMeasurement(ModeAttributes, markers);
            Attributes = Measurement.CreateAttributes().ToList();
            AttributeCollections = Measurement.CreateAttributeCollections().ToList();
            ResultCollections = Measurement.CreateResultCollections().ToList();
            Traces = Measurement.CreateTraces(ModeAttributes, ResultCollections, markers).ToList();
            Formatter = Measurement.CreateResultsFormatter();
            AttributeDictionary = ModeAttributes.Concat(Attributes).ToDictionary(attribute => attribute.Tag);
            CollectionDictionary = new Dictionary<string, IRepeatedAttributesCollection>(modeCollections);
            foreach (IRepeatedAttributesCollection collection in AttributeCollections)
            {
                CollectionDictionary.Add(collection.CountAttribute.Tag, collection);
            }
        }

        public IMeasurement Measurement { get; }
        public List<IDriverAttribute> ModeAttributes { get; }
        public List<IDriverAttribute> Attributes { get; }
        public List<IRepeatedAttributesCollection> AttributeCollections { get; }
        /// <summary>
        /// Created when the host first shows or reads the results.
        /// </summary>
        public List<IDriverAttribute> Results => results ??= Measurement.CreateResults().ToList();
        public List<IRepeatedAttributesCollection> ResultCollections { get; }
        public List<ITrace> Traces { get; }
        public IMeasurementResultsFormatter Formatter { get; }
        public Dictionary<string, IDriverAttribute> AttributeDictionary { get; }
        public Dictionary<string, IRepeatedAttributesCollection> CollectionDictionary { get; }

        /// <summary>
        /// The factory that the assembly exports for the mode.
        /// </summary>
        public static IMeasurementFactory FindFactory(Assembly plugIn, string modeName)
        {
            Type factoryType = plugIn.GetTypes().Single(type => type.GetCustomAttribute<ExportMeasurementFactoryAttribute>()?.ModeName == modeName);
            return (IMeasurementFactory)Activator.CreateInstance(factoryType);
        }

        /// <summary>
        /// Each collection's count, index and groups, walked lazily so that a count is used
        /// before its groups are made.
        /// </summary>
        public static IEnumerable<IDriverAttribute> Walk(IEnumerable<IRepeatedAttributesCollection> collections)
        {
            foreach (IRepeatedAttributesCollection collection in collections)
            {
                yield return collection.CountAttribute;
                yield return collection.IndexAttribute;
                foreach (IRepeatedAttributeGroup group in collection.Groups)
                {
                    foreach (IDriverAttribute attribute in group.Attributes.Concat(Walk(group.Collections)))
                    {
                        yield return attribute;
                    }
                }
            }
        }

        /// <summary>
        /// The mode's and the measurement's settings, repeated groups included.
        /// </summary>
        public IEnumerable<IDriverAttribute> Settings()
        {
            return ModeAttributes.Concat(Attributes).Concat(Walk(CollectionDictionary.Values));
        }

        public bool IsEnabled(IDriverAttribute attribute)
        {
            return attribute.StateChecker.IsEnabled(AttributeDictionary);
        }

        /// <summary>
        /// Runs "Tag=Value" and "Tag@selector=Value" lines in order; returns each refused line
        /// with its reason.
        /// </summary>
        public List<string> ApplySettings(IEnumerable<string> lines)
        {
            List<string> refused = new List<string>();
            foreach (string line in lines)
            {
                string setting = line.Split('#')[0].Trim();
                if (setting.Length == 0)
                {
                    continue;
                }
                try
                {
                    string[] parts = setting.Split('=', 2);
                    if (parts.Length < 2)
                    {
                        throw new FormatException("expected Tag=Value");
                    }
                    string[] target = parts[0].Trim().Split('@', 2);
                    List<IDriverAttribute> matches = Settings().Where(attribute => attribute.Tag == target[0] && (target.Length == 1 || SelectorStringUtility.ToText(attribute.Selector) == target[1])).ToList();
                    if (matches.Count == 0)
                    {
                        throw new FormatException($"no setting is {parts[0].Trim()}");
                    }
                    matches.ForEach(attribute => attribute.SetValue(parts[1]));
                }
                catch (Exception error) when (error is ArgumentException or FormatException or InvalidOperationException or OverflowException)
                {
                    refused.Add($"{line}: {error.Message}");
                }
            }
            return refused;
        }

        /// <summary>
        /// Reads every enabled result from the analyzer, counts before their groups, then fetches
        /// the traces that are shown.
        /// </summary>
        public void Measure(Analyzer analyzer)
        {
            foreach (IDriverAttribute result in Results.Concat(Walk(ResultCollections)))
            {
                if (IsEnabled(result) && analyzer.TryRead(result.Id, SelectorStringUtility.ToText(result.Selector), out string value))
                {
                    result.SetValue(value, fromUser: false);
                }
            }
            foreach (ITrace trace in Traces.Where(IsShown))
            {
                foreach (IDriverAttribute spectrum in new[] { trace.Spectrum, trace.Mask })
                {
                    spectrum.Value = ((IRFmxAttribute)spectrum).Fetch(analyzer, SelectorStringUtility.ToText(spectrum.Selector));
                }
            }
        }

        public static bool IsShown(ITrace trace)
        {
            return trace.AvailabilityAttributes.All(attribute => attribute.Value is true);
        }

        /// <summary>
        /// For each folder of the result collections, a table per subgroup the formatter gives it.
        /// </summary>
        public List<ResultsTable> ResultsGrid()
        {
            Dictionary<string, List<IRepeatedAttributeGroup>> groupsByFolder = new Dictionary<string, List<IRepeatedAttributeGroup>>();
            void Collect(IEnumerable<IRepeatedAttributesCollection> collections)
            {
                foreach (IRepeatedAttributesCollection collection in collections)
                {
                    string folder = collection.IndexAttribute.Folder;
                    groupsByFolder.TryAdd(folder, new List<IRepeatedAttributeGroup>());
                    foreach (IRepeatedAttributeGroup group in collection.Groups)
                    {
                        groupsByFolder[folder].Add(group);
                        Collect(group.Collections);
                    }
                }
            }
            Collect(ResultCollections);
            return groupsByFolder
                .SelectMany(folder => Formatter.GetRepeatedAttributesSubgrouping(folder.Key).Select(subgroup =>
                {
                    List<Tuple<string, string>> columns = Formatter.GetAttributeIdentifierAndDisplayNamePairListForSubGroup(subgroup).ToList();
                    List<IDriverAttribute[]> rows = folder.Value.Select(group => columns.Select(column => AttributeUtility.GetAttributeFromTag(group.Attributes, column.Item1)).ToArray()).ToList();
                    return new ResultsTable(folder.Key, subgroup, columns.Select(column => column.Item2).ToList(), rows);
                }))
                .ToList();
        }
    }
}
