/*
 * Lays out the LTE SEM settings panel in two tiers from fixed tag tables. Tier one is a flat list
 * built in three steps: plain rows, then auto-composite controls that pair an automatic switch
 * with its value, then more plain rows. Tier two is one list item whose attribute list comes from
 * a delegate. That list holds a grouped averaging section, three blocks of per-collection settings
 * read from the EmissionsOffsets collection, a sweep time group built from the same auto-switch
 * pairs as tier one, and finally the downlink and advanced groups. Each table's order sets the
 * order of its controls.
 */
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
    using Resources = NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    /// <summary>
    /// The SettingsPanel class represents the structure and content of the Settings Panel within Lte Sem mode.
    /// </summary>
    class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /* Block Labels */
        private const string SubblockBlock = "Subblock";
        private const string CarrierBlock = "Component Carrier";
        private const string OffsetBlock = "Offset";

        /* Group Labels */
        private const string SweepTimeGroup = "Sweep Time";
        /// <summary>
        /// AveragingGroup, AdvancedGroup and DownlinkGroup are keys of the tier-two group
        /// dictionaries below. SweepTimeGroup is instead passed straight to
        /// CreateGroupWithAttributes.
        /// </summary>
        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";
        private const string DownlinkGroup = "Downlink";

        /* Layout Lists */
        private static readonly AttributeTag[][] Tier1TagsBeforeAutoCompositeControls =
            {
                new[]{ AttributeTag.EmissionsMeasurementTimingType },
                new[]{ AttributeTag.EmissionsAveragingEnabled },
                new[]{ AttributeTag.EmissionsAveragingAutomatic },
                new[]{ AttributeTag.EmissionsAveragingCount }
            };

        /// <summary>
        /// Each inner array is one row, and every row here holds a single tag. Rows are converted
        /// to tag strings before they reach the builder.
        /// </summary>
        private static readonly AttributeTag[][] Tier1TagsAfterAutoCompositeControls =
            {
                new[]{ AttributeTag.EmissionsAutoSweepEnabled},
                new[]{ AttributeTag.ModeDuplexScheme},
                new[]{ AttributeTag.ModeDownlinkLocationRanges}
            };


        /// <summary>
        /// These count tags are not placed in any layout list used by the methods below.
        /// </summary>
        private static readonly AttributeTag[] Tier2TagsWithEmptyHeader =
        {
            AttributeTag.ModeSubBlocksCount,
            AttributeTag.ModeComponentCarriersCount,
            AttributeTag.EmissionsOffsetsCount
        };

        /// <summary>
        /// Controls placed in the Downlink group, which follows the sweep time group in tier two.
        /// </summary>
        private static readonly AttributeTag[] Tier2DownlinkTags =
        {
            AttributeTag.ModeDoesTddMaskSelectionAutomatically,
            AttributeTag.ModeBandwidthClassFddAutomatically,
            AttributeTag.ModeSpectrumBlockEnableDssResourcesAutomatically,
            AttributeTag.ModeActiveCarrierBandwidthClass
        };

        /// <summary>
        /// Each pair is (automatic switch tag, value tag). The same three pairs feed
        /// CreateAutoCompositeViewModelAttributes in both tiers, so editing this list changes tier
        /// one and the tier-two sweep time group together.
        /// </summary>
        private static readonly List<(string, string)> SweepTimeTagsWithAutoSwitch = new List<(string, string)>
        {
            (AttributeTag.EmissionsRmsDetectorTimeAutomatic.ToString(),  AttributeTag.EmissionsRmsDetectorTime.ToString()),
            (AttributeTag.EmissionsResolutionBandwidthAutomatic.ToString(),  AttributeTag.EmissionsResolutionBandwidth.ToString()),
            (AttributeTag.EmissionsNumberOfResolutionBandwidthsAutomatic.ToString(),  AttributeTag.EmissionsNumberOfResolutionBandwidths.ToString())
        };

        /// <summary>
        /// Must be declared above Tier2TagsByGroupBeforeSubblock, which reads it during static
        /// initialization. Because initializers run in textual order, declaring it later would
        /// leave it null at that point.
        /// </summary>
        private static readonly AttributeTag[] Tier2AveragingAttributeTags =
        {
            AttributeTag.EmissionsAveragingType
        };

        /// <summary>
        /// The order here is the order of controls in the Advanced group.
        /// </summary>
        private static readonly AttributeTag[] Tier2AdvancedTags =
        {
            AttributeTag.EmissionsNumberOfSweeps,
            AttributeTag.EmissionsSweepTimeAuto,
            AttributeTag.EmissionsSweepTimeInterval,
            AttributeTag.EmissionsDynamicRangeMode,
            AttributeTag.EmissionsMaximumRmsDetectorTimeEnabled,
            AttributeTag.EmissionsMaximumRmsDetectorTime,
            AttributeTag.EmissionsNoiseCorrectionEnabled,
            AttributeTag.ModeTriggerMinimumQuietTime,
        };

        /// <summary>
        /// Tag names passed to CreateViewModelAttributesFromCollection to pick the Subblock block's
        /// controls from the EmissionsOffsets collection.
        /// </summary>
        private static readonly string[] SubblockConfigTags = new[]
        {
            AttributeTag.ModeChannelBandwidthAuto.ToString(),
            AttributeTag.EmissionsTriggerType.ToString(),
            AttributeTag.EmissionsAdjacentChannelMeasurementEnabled.ToString(),
            AttributeTag.EmissionsAlternateChannelMeasurementEnabled.ToString(),
            AttributeTag.EmissionsNoiseCorrectionEnabled.ToString(),
        };


        /// <summary>
        /// Start and stop frequency tags shown in the Component Carrier block.
        /// </summary>
        private static readonly string[] CarrierConfigTags = new[]
        {
            AttributeTag.EmissionsOffsetStartFrequency.ToString(),
            AttributeTag.EmissionsOffsetStopFrequency.ToString()
        };

        /// <summary>
        /// Per-offset segment, limit, attenuation and enable tags shown in the Offset block.
        /// </summary>
        private static readonly string[] OffsetConfigTags = new[]
        {
            AttributeTag.EmissionsOffsetSegmentRangeCheckEnabled.ToString(),
            AttributeTag.EmissionsOffsetSegmentStartFrequency.ToString(),
            AttributeTag.EmissionsOffsetSegmentStopFrequency.ToString(),
            AttributeTag.EmissionsOffsetLimitFailMask.ToString(),
            AttributeTag.EmissionsOffsetLimitStart.ToString(),
            AttributeTag.EmissionsOffsetLimitStop.ToString(),
            AttributeTag.EmissionsOffsetRelativeAttenuation.ToString(),
            AttributeTag.EmissionsOffsetEnabled.ToString()
        };

        /// <summary>
        /// Maps a group name to its tag-name list. The AttributeTag values are converted with
        /// ToString so the builder works with plain strings.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> Tier2TagsByGroupBeforeSubblock = new Dictionary<string, IList<string>>
        {
            { AveragingGroup, new List<AttributeTag>(Tier2AveragingAttributeTags).ConvertAll(x=>x.ToString())},
        };

        /// <summary>
        /// Holds the Downlink and Advanced groups that close the tier-two list, after the sweep
        /// time group.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> Tier2TagsByGroupAfterAutoCompositeControls = new Dictionary<string, IList<string>>
        {
            { DownlinkGroup, new List<AttributeTag>(Tier2DownlinkTags).ConvertAll(x=>x.ToString())},
            { AdvancedGroup, new List<AttributeTag>(Tier2AdvancedTags).ConvertAll(x=>x.ToString())},
        };

        /// <summary>
        /// Create a List of Tier1 ViewModelAttributes which represent the attributes that appear on the Tier1 panel.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">panelBuilder helps in controlling builder behavior.</param>
        /// <param name="attributeDictionary">Dictionary of IDriverAttribute's</param>
        /// <param name="attributeCollectionDictionary">Dictionary of IRepeatedAttributeCollection</param>
        /// <returns>List of IViewModelAttribute's</returns>
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Built in three appends so the auto-composite controls sit between the two sets of
            // plain rows.
            var attributes = new List<IViewModelAttribute>();
            // Each row array becomes a sequence of tag strings. The inner Select is lazy, so the
            // conversion happens only when the builder enumerates the rows.
            attributes.AddRange(
                tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(Tier1TagsBeforeAutoCompositeControls
                    .Select(row => row.Select(column => column.ToString())), attributeDictionary));
            // Adds the composite controls for the pairs in SweepTimeTagsWithAutoSwitch, linking
            // each automatic switch tag with its value tag.
            attributes.AddRange(tierOneSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, SweepTimeTagsWithAutoSwitch));
            attributes.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(Tier1TagsAfterAutoCompositeControls
                   .Select(row => row.Select(column => column.ToString())), attributeDictionary));
            return attributes;
        }

        /// <summary>
        /// Create a List of Tier2 ViewModelAttributes which represent the attributes that appear on the Tier2 panel.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">panelBuilder helps in controlling builder behavior.</param>
        /// <param name="attributeDictionary">Dictionary of IDriverAttribute's</param>
        /// <param name="attributeCollectionDictionary">Dictionary of IRepeatedAttributeCollection</param>
        /// <returns>List of IInstrumentPanelsTierTwoListItem's</returns>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The lambda captures the builder and both dictionaries, so nothing is built while
            // CreateTierTwoListItems runs. Each call of the delegate produces a fresh list that
            // reflects the dictionaries' contents at that moment.
            ViewModelAttributeListCreatorDelegate viewModelListCreator = () =>
            {
                var attributes = new List<IViewModelAttribute>();

                // The averaging group comes first, ahead of the three blocks.
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, Tier2TagsByGroupBeforeSubblock));

                // Subblock group
                IEnumerable<IViewModelAttribute> subblockConfigAttributes = tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(
                                                                            SubblockBlock,
                                                                            tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(
                                                                                AttributeTag.EmissionsOffsets.ToString(),
                                                                                attributeCollectionDictionary,
                                                                                SubblockConfigTags));
                // All three blocks draw from the EmissionsOffsets collection and differ only in
                // the block name and tag list passed.
                attributes.AddRange(subblockConfigAttributes);

                // Carrier group
                IEnumerable<IViewModelAttribute> carrierConfigAttributes = tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(
                                                                            CarrierBlock,
                                                                            tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(
                                                                                AttributeTag.EmissionsOffsets.ToString(),
                                                                                attributeCollectionDictionary,
                                                                                CarrierConfigTags));
                attributes.AddRange(carrierConfigAttributes);

                // Offset group
                IEnumerable<IViewModelAttribute> offsetConfigAttributes = tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(
                                                                            OffsetBlock,
                                                                            tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(
                                                                                AttributeTag.EmissionsOffsets.ToString(),
                                                                                attributeCollectionDictionary,
                                                                                OffsetConfigTags));
                attributes.AddRange(offsetConfigAttributes);

                // Uses the same auto-switch pairs as tier one, here wrapped under the Sweep Time
                // heading.
                var autoCompositesForGroup = tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, SweepTimeTagsWithAutoSwitch);
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(SweepTimeGroup, autoCompositesForGroup));
                // The Downlink and Advanced groups close the list.
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, Tier2TagsByGroupAfterAutoCompositeControls));
                return attributes;
            };

            // A single list item titled with the SEM resource string and keyed by
            // Measurement.MeasurementName. It carries the delegate rather than an already built
            // list.
            return new[] { InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Resources.Strings.SEM, Measurement.MeasurementName, viewModelListCreator) };
        }

    }
}
