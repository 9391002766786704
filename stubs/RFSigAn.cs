// Stand-in for the host application's measurement interfaces (NationalInstruments.InstrumentFramework.RFSigAn):
// what a measurement plug-in hands the host, and the host's settings panel builders. Not the real host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A setting or result as the host keeps it: its description and current value.
    /// </summary>
    public interface IDriverAttribute
    {
        int Id { get; }
        IReadOnlyDictionary<string, int> Selector { get; }
        string DisplayName { get; }
        string Tag { get; }
        string Folder { get; }
        AttributeAccess Access { get; }
        IStateChecker StateChecker { get; }
        Units Units { get; }
        /// <summary>
        /// double, long (integers and enums), bool, or what a fetch returned.
        /// </summary>
        object Value { get; set; }
        /// <summary>
        /// The value with its unit; enums by name.
        /// </summary>
        string Text { get; }
        /// <summary>
        /// Parses and checks the text; a user may not set a read-only attribute.
        /// </summary>
        void SetValue(string text, bool fromUser = true);
    }

    public interface IStateChecker
    {
        bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag);
    }

    public interface IRepeatedAttributesCollection
    {
        IDriverAttribute CountAttribute { get; }
        IDriverAttribute IndexAttribute { get; }
        /// <summary>
        /// As many groups as the count attribute's current value.
        /// </summary>
        IReadOnlyList<IRepeatedAttributeGroup> Groups { get; }
    }

    public interface IRepeatedAttributeGroup
    {
        IReadOnlyList<IDriverAttribute> Attributes { get; }
        IReadOnlyList<IRepeatedAttributesCollection> Collections { get; }
    }

    public interface ITrace
    {
        string Label { get; }
        IDriverAttribute Spectrum { get; }
        IDriverAttribute Mask { get; }
        IDriverAttribute OffsetStartFrequency { get; }
        IDriverAttribute OffsetStopFrequency { get; }
        IEnumerable<IDriverAttribute> AvailabilityAttributes { get; }
    }

    public interface IMarkerCollection
    {
    }

    /// <summary>
    /// The mode's markers; the plug-in only passes them on.
    /// </summary>
    public sealed class MarkerCollection : IMarkerCollection
    {
    }

    public interface IMeasurementFactory
    {
        IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection);
        string MeasurementName { get; }
        int MeasurementEnabledAttributeIdentifier { get; }
    }

    public interface IMeasurement
    {
        string Name { get; }
        string ShortName { get; }
        bool SupportsCompositeMeasurement { get; }
        IDriverAttribute MeasurementEnabledAttribute { get; }
        IMeasurementSettingsPanel SettingsPanel { get; }
        IEnumerable<ITrace> DefaultVisibleTraces { get; }
        IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }
        IEnumerable<IDriverAttribute> CreateAttributes();
        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();
        IEnumerable<IDriverAttribute> CreateResults();
        IMeasurementResultsFormatter CreateResultsFormatter();
        IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();
        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();
        IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    public interface IMeasurementResultsFormatter
    {
        IEnumerable<string> GetRepeatedAttributesSubgrouping(string groupIdentifier);
        IEnumerable<Tuple<string, string>> GetAttributeIdentifierAndDisplayNamePairListForSubGroup(string subGroupIdentifier);
    }

    public interface IMeasurementSettingsPanel
    {
        IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    public interface IMeasurementSettingsPanelMultipleMeasurements : IMeasurementSettingsPanel
    {
        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>
    /// A settings panel row: its group label, its label and its attributes.
    /// </summary>
    public interface IViewModelAttribute
    {
        string GroupLabel { get; }
        string Label { get; }
        IReadOnlyList<IDriverAttribute> Attributes { get; }
    }

    public interface ITierOneSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> rows, Dictionary<string, IDriverAttribute> attributeDictionary);
        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, List<(string, string)> autoSwitchAndValueTags);
    }

    public interface ITierTwoSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, List<(string, string)> autoSwitchAndValueTags);
        IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IList<string>> tagsByGroup);
        IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string groupLabel, IEnumerable<IViewModelAttribute> attributes);
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string collectionTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> tags);
    }

    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();

    public interface IInstrumentPanelsTierTwoListItem
    {
        string Label { get; }
        string MeasurementName { get; }
        ViewModelAttributeListCreatorDelegate ViewModelAttributeListCreator { get; }
    }

    public static class InstrumentPanelsTierTwoListItemFactory
    {
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string label, string measurementName, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator)
        {
            return new TierTwoListItem(label, measurementName, viewModelAttributeListCreator);
        }

        private sealed record TierTwoListItem(string Label, string MeasurementName, ViewModelAttributeListCreatorDelegate ViewModelAttributeListCreator) : IInstrumentPanelsTierTwoListItem;
    }

    /// <summary>
    /// The host's builder of settings panel rows, for both tiers.
    /// </summary>
    public sealed class SettingsPanelBuilder : ITierOneSettingsPanelBuilder, ITierTwoSettingsPanelBuilder
    {
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> rows, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return rows.Select(row => Row(string.Empty, row.Select(tag => attributeDictionary.Get(tag)).ToArray())).ToList();
        }

        public IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, List<(string, string)> autoSwitchAndValueTags)
        {
            return autoSwitchAndValueTags.Select(pair => Row(string.Empty, attributeDictionary.Get(pair.Item1), attributeDictionary.Get(pair.Item2))).ToList();
        }

        public IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IList<string>> tagsByGroup)
        {
            return tagsByGroup.SelectMany(group => group.Value.Select(tag => Row(group.Key, attributeDictionary.Get(tag)))).ToList();
        }

        public IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string groupLabel, IEnumerable<IViewModelAttribute> attributes)
        {
            return attributes.Select(row => Row(groupLabel, row.Attributes.ToArray())).ToList();
        }

        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string collectionTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> tags)
        {
            return attributeCollectionDictionary.Get(collectionTag).Groups
                .SelectMany(group => tags.Select(tag => Row(string.Empty, RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(group.Attributes, tag))))
                .ToList();
        }

        /// <summary>
        /// A row is labelled by its last attribute, the value of an auto composite pair.
        /// </summary>
        private static IViewModelAttribute Row(string groupLabel, params IDriverAttribute[] attributes)
        {
            return new ViewModelAttribute(groupLabel, attributes[^1].DisplayName, attributes);
        }

        private sealed record ViewModelAttribute(string GroupLabel, string Label, IReadOnlyList<IDriverAttribute> Attributes) : IViewModelAttribute;
    }
}

namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
    /// <summary>
    /// The host's display strings.
    /// </summary>
    public static class Strings
    {
        public const string SpectralEmissionMask = "Spectral Emission Mask";
        public const string SEM = "SEM";
        public const string TraceLabel = "SEM";
        public const string OffsetMeasurementStatusColumnHeaderLabel = "Measurement Status";
        public const string OffsetStartFrequencyColumnHeaderLabel = "Start Frequency";
        public const string OffsetStopFrequencyColumnHeaderLabel = "Stop Frequency";
        public const string OffsetMarginColumnHeaderLabel = "Margin";
        public const string OffsetMarginAbsolutePowerColumnHeaderLabel = "Margin Absolute Power";
        public const string OffsetMarginRelativePowerColumnHeaderLabel = "Margin Relative Power";
        public const string OffsetMarginFrequencyColumnHeaderLabel = "Margin Frequency";
        public const string OffsetAbsoluteIntegratedPowerColumnHeaderLabel = "Absolute Integrated Power";
        public const string OffsetRelativeIntegratedPowerColumnHeaderLabel = "Relative Integrated Power";
        public const string OffsetAbsolutePeakPowerColumnHeaderLabel = "Absolute Peak Power";
        public const string OffsetRelativePeakPowerColumnHeaderLabel = "Relative Peak Power";
        public const string OffsetPeakFrequencyColumnHeaderLabel = "Peak Frequency";
    }
}
