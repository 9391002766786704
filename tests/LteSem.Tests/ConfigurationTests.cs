/*
 * Drives the SEM plug-in through the host that TestHost builds and checks its settings. The tests
 * cover the flat attributes and their range and enum checks, which settings the host enables under
 * each link direction, mask and sweep setting, and how subblock, carrier and offset counts shape
 * the repeated groups and their selectors. They also cover the rows the settings panel builds and
 * the tags that shape a data capture. Each test builds its own host and applies "Tag=Value"
 * settings through ApplySettings, which returns one message per refused setting. It then asks the
 * host for attributes, groups or enabled states, which follow the settings applied so far.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Xunit;

namespace LteSem.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void CreateAttributesGivesTheFourteenSettingsOfTheSemFolder()
        {
            // Create fails the test unless all three settings are accepted, so the checks below
            // see them applied; the Dlmask text shows the enum value read back by its name.
            MeasurementHost host = TestHost.Create("MeasurementEnabled=True", "SpectrumAveragingCount=20", "Dlmask=Custom");

            // Fourteen counts host.Attributes alone; the subblock, carrier and offset groups are
            // reached through host.AttributeCollections in the tests below.
            Assert.Equal(14, host.Attributes.Count);
            Assert.All(host.Attributes, attribute => Assert.Equal("Spectral Emission Mask", attribute.Folder));
            // Reads the value back through the measurement's own MeasurementEnabledAttribute, so
            // that property has to refer to the attribute ApplySettings changed.
            Assert.Equal(true, host.Measurement.MeasurementEnabledAttribute.Value);
            Assert.Equal("20", host.Setting("SpectrumAveragingCount").Text);
            Assert.Equal("Custom", host.Setting("Dlmask").Text);
        }

        [Fact]
        public void ValuesOutsideARangeOrTheEnumValuesAreRefusedAndLeaveTheValue()
        {
            MeasurementHost host = TestHost.Create("AggregatedMaximumPower=20");

            // Twenty is accepted at creation and 25 is refused, so the one message names the
            // setting by its display name and the stored value stays 20.0.
            string refused = Assert.Single(host.ApplySettings(new[] { "AggregatedMaximumPower=25" }));
            Assert.Contains("Aggregated Maximum Power", refused);
            Assert.Equal(20.0, host.Setting("AggregatedMaximumPower").Value);
            // Each refused setting gives exactly one message: 3 is not one of Dlmask's values and
            // 11 is outside the thread count's range, and both keep their values as created, as
            // the next two lines check.
            Assert.Single(host.ApplySettings(new[] { "Dlmask=3" }));
            Assert.Single(host.ApplySettings(new[] { "NumberOfAnalysisThreads=11" }));
            Assert.Equal(0L, host.Setting("Dlmask").Value);
            Assert.Equal(1L, host.Setting("NumberOfAnalysisThreads").Value);
        }

        [Fact]
        public void EachMaskTypeAppliesOnlyForItsBaseLinkDirection()
        {
            MeasurementHost host = TestHost.Create();
            // The two arrays are aligned by index: mask i is expected to apply only while
            // direction i is chosen.
            string[] masks = { "Ulmask", "Dlmask", "Slmask" };
            string[] directions = { "Uplink", "Downlink", "Sidelink" };

            for (int direction = 0; direction < directions.Length; direction++)
            {
                Assert.Empty(host.ApplySettings(new[] { "BaseMeasurementLinkDirection=" + directions[direction] }));
                // Builds the expected pattern from the index and compares it with each mask's
                // enabled state; for example, direction 1 (Downlink) gives false, true, false for
                // Ulmask, Dlmask and Slmask.
                Assert.Equal(masks.Select((mask, index) => index == direction), masks.Select(mask => host.IsEnabled(host.Setting(mask))));
            }
        }

        [Fact]
        public void SweepTimeAppliesOnlyWhileAutoSweepTimeIsOff()
        {
            MeasurementHost host = TestHost.Create();
            // The attribute is fetched once and asked again after the change, so its enabled state
            // follows the current settings rather than those in force when it was fetched.
            IDriverAttribute sweepTime = host.Setting("SpectrumSweepTime");

            // With no settings applied, automatic sweep time is on, so the manual sweep time does
            // not apply.
            Assert.False(host.IsEnabled(sweepTime));
            host.ApplySettings(new[] { "SpectrumAutoSweepTimeEnabled=False" });
            Assert.True(host.IsEnabled(sweepTime));
        }
    }

    public class RepeatedSettingsTests
    {
        [Fact]
        public void NumberOfSubblocksDecidesTheSubblockGroupsEachWithCarriersThenOffsets()
        {
            MeasurementHost host = TestHost.Create("NumberOfSubblocks=2", "SubblockNumberOfOffsets=2");

            // A single top-level collection holds the subblock groups, and its group count follows
            // NumberOfSubblocks.
            IReadOnlyList<IRepeatedAttributeGroup> subblocks = Assert.Single(host.AttributeCollections).Groups;
            Assert.Equal(2, subblocks.Count);
            // Each subblock group nests two collections in a fixed order, carriers first and
            // offsets second, named by the tags of their count attributes; the indices
            // Collections[0] and Collections[1] used below rely on that order.
            Assert.All(subblocks, subblock => Assert.Equal(new[] { "SubblockNumberOfCarriers", "SubblockNumberOfOffsets" }, subblock.Collections.Select(collection => collection.CountAttribute.Tag)));
            IRepeatedAttributeGroup offset = subblocks[1].Collections[1].Groups[1];
            // For offset 1 of subblock 1, the selector lists the signal, then the inner offset
            // index, then the subblock, so every attribute of the group carries
            // LTEoffset::1/LTEsubblock::1.
            Assert.All(offset.Attributes, attribute => Assert.Equal("LTESignal::0/LTEoffset::1/LTEsubblock::1", SelectorStringUtility.ToText(attribute.Selector)));
            // Carrier 0 of the same subblock follows the same pattern, with LTEcarrier in place of
            // LTEoffset.
            Assert.Equal("LTESignal::0/LTEcarrier::0/LTEsubblock::1", SelectorStringUtility.ToText(subblocks[1].Collections[0].Groups[0].Attributes[0].Selector));
        }

        [Fact]
        public void SubblocksAreCoercedToAtLeastOneWhileOffsetsMayBeNone()
        {
            // Create accepts zero for both counts without a message, but the subblock count is
            // coerced up to 1 while the offset count stays 0 and yields no offset groups.
            MeasurementHost host = TestHost.Create("NumberOfSubblocks=0", "SubblockNumberOfOffsets=0");

            IRepeatedAttributeGroup subblock = Assert.Single(host.AttributeCollections[0].Groups);
            Assert.Equal(1L, host.Setting("NumberOfSubblocks").Value);
            Assert.Empty(subblock.Collections[1].Groups);
        }

        [Fact]
        public void OffsetSettingsNeedTheCustomMaskAndSomeAlsoTheTransmitLinkDirection()
        {
            MeasurementHost host = TestHost.Create();
            // Offset group 0 of subblock 0 is fetched once; each later check asks the host again,
            // so the results follow the settings applied in between.
            IRepeatedAttributeGroup offset = host.AttributeCollections[0].Groups[0].Collections[1].Groups[0];
            bool Enabled(string tag) => host.IsEnabled(AttributeUtility.GetAttributeFromTag(offset.Attributes, tag));

            // The sideband does not apply until the uplink mask is made custom.
            Assert.False(Enabled("Sideband"));
            host.ApplySettings(new[] { "Ulmask=Custom" });
            Assert.True(Enabled("Sideband"));
            // The custom mask alone is not enough for the limit fail mask and the relative limit
            // settings; they also need LinkDirection set to Transmit.
            Assert.False(Enabled("OffsetLimitFailMask"));
            Assert.False(Enabled("OffsetRelativeLimitStart"));
            host.ApplySettings(new[] { "LinkDirection=Transmit" });
            Assert.True(Enabled("OffsetLimitFailMask"));
            Assert.True(Enabled("OffsetRelativeLimitStop"));
            // Moving the base direction to Downlink disables the limit fail mask again even with
            // Transmit still set, since only Ulmask was made custom.
            host.ApplySettings(new[] { "BaseMeasurementLinkDirection=Downlink" });
            Assert.False(Enabled("OffsetLimitFailMask"));
        }
    }

    public class SettingsPanelTests
    {
        [Fact]
        public void TierOneRowsAndTheTierTwoItemFollowTheLayout()
        {
            MeasurementHost host = TestHost.Create();
            SettingsPanelBuilder builder = new SettingsPanelBuilder();

            // Tier-one rows are compared as their tags joined by commas, so a row holding two
            // attributes, such as an automatic flag with its value, shows as "A,B"; all the tags
            // come from the mode's dictionaries.
            var tier1 = host.Measurement.SettingsPanel.CreateTier1ViewModelAttributes(builder, host.AttributeDictionary, host.CollectionDictionary);
            Assert.Equal(
                new[]
                {
                    "EmissionsMeasurementTimingType", "EmissionsAveragingEnabled", "EmissionsAveragingAutomatic", "EmissionsAveragingCount",
                    "EmissionsRmsDetectorTimeAutomatic,EmissionsRmsDetectorTime", "EmissionsResolutionBandwidthAutomatic,EmissionsResolutionBandwidth",
                    "EmissionsNumberOfResolutionBandwidthsAutomatic,EmissionsNumberOfResolutionBandwidths",
                    "EmissionsAutoSweepEnabled", "ModeDuplexScheme", "ModeDownlinkLocationRanges"
                },
                tier1.Select(row => string.Join(",", row.Attributes.Select(attribute => attribute.Tag))));

            // The cast to the multiple-measurement interface is what reaches the tier-two items;
            // it throws if the panel does not implement that interface.
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)host.Measurement.SettingsPanel;
            IInstrumentPanelsTierTwoListItem item = Assert.Single(panel.CreateTierTwoListItems(builder, host.AttributeDictionary, host.CollectionDictionary));
            Assert.Equal("SEM", item.Label);
            Assert.Equal("Spectral Emission Mask", item.MeasurementName);
            // Distinct keeps the first appearance of each group label, so this checks the order in
            // which groups first appear, not that each group's rows are contiguous.
            Assert.Equal(
                new[] { "Averaging", "Subblock", "Component Carrier", "Offset", "Sweep Time", "Downlink", "Advanced" },
                item.ViewModelAttributeListCreator().Select(row => row.GroupLabel).Distinct());
        }

        [Fact]
        public void TheBlocksHoldARowPerTagForEachGroupOfTheModesOffsetsWhenTheHostAsks()
        {
            MeasurementHost host = TestHost.Create();
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)host.Measurement.SettingsPanel;
            // The item is built before the offsets count changes; its rows are made only when
            // ViewModelAttributeListCreator is called, so they reflect the two offsets set
            // afterwards.
            IInstrumentPanelsTierTwoListItem item = panel.CreateTierTwoListItems(new SettingsPanelBuilder(), host.AttributeDictionary, host.CollectionDictionary).Single();

            host.ApplySettings(new[] { "EmissionsOffsetsCount=2" });
            var rows = item.ViewModelAttributeListCreator().ToLookup(row => row.GroupLabel);

            // These are the counts after EmissionsOffsetsCount=2; the four component carrier rows
            // are two rows for each of the two offset groups, as the two distinct selectors
            // checked below show.
            Assert.Equal(10, rows["Subblock"].Count());
            Assert.Equal(4, rows["Component Carrier"].Count());
            Assert.Equal(16, rows["Offset"].Count());
            Assert.Equal(new[] { "LTESignal::0/LTEoffset::0", "LTESignal::0/LTEoffset::1" },
                rows["Component Carrier"].Select(row => SelectorStringUtility.ToText(row.Attributes[0].Selector)).Distinct());
        }
    }

    public class DataCaptureTests
    {
        [Fact]
        public void TheDataCaptureTagsNameTheSettingsThatShapeTheCapture()
        {
            MeasurementHost host = TestHost.Create();

            // ToList keeps the order the measurement yields, and the next assertion compares that
            // order exactly.
            var tags = host.Measurement.GetDataCaptureConfigurationAttributesTag().ToList();

            Assert.Equal(new[] { "SpectrumAutoSweepTimeEnabled", "SpectrumSweepTime", "SpectrumAveragingEnabled", "SpectrumAveragingCount" }, tags);
            // The lookup has no assertion of its own, so the check passes as long as finding each
            // tag among the host's attributes does not throw.
            Assert.All(tags, tag => AttributeUtility.GetAttributeFromTag(host.Attributes, tag));
        }
    }
}
