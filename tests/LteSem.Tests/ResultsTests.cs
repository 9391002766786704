/*
 * Checks how the host reads SEM results after a measurement from an Analyzer built from text
 * entries. Each entry pairs an attribute id and a selector with a value, or a trace name and a
 * selector with its points. Each test builds a host, calls Measure with the shared Analyzer and
 * then inspects the host's results, result groups, grid tables or trace. The measured counts in
 * the entries decide how many subblock, carrier and offset groups are made. Each result is matched
 * by its own id and selector, and one with no matching entry is expected to read as NaN.
 */
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.Lte;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Xunit;

namespace LteSem.Tests
{
    public class ResultsTests
    {
        /// <summary>
        /// Counts: two subblocks, with two carriers and two offsets in subblock 0, zero offsets in
        /// subblock 1 and no carrier count for subblock 1. Result selectors differ by item: the
        /// subblock power uses LTEsubblockResult, the carrier peak power LTEcarrierResult, the
        /// lower offset start frequency LTEoffset and the upper offset margin LTEoffsetResult.
        /// </summary>
        private static readonly Analyzer Analyzer = new Analyzer(new[]
        {
            "3178536 LTEResult::0/LTESignal::0 -12.5",
            "3178537 LTEResult::0/LTESignal::0 1",
            $"{AttributeId.NumberOfSubblocks} LTESignal::0 2",
            $"{AttributeId.NumberOfComponentCarriers} LTESignal::0/LTEsubblock::0 2",
            $"{AttributeId.NumberOfOffsets} LTESignal::0/LTEsubblock::0 2",
            $"{AttributeId.NumberOfOffsets} LTESignal::0/LTEsubblock::1 0",
            $"{AttributeId.Frequency} LTESignal::0/LTEsubblock::1 1.9e9",
            $"{AttributeId.Power} LTEResult::0/LTESignal::0/LTEsubblockResult::1 3.5",
            $"{AttributeId.Frequency} LTESignal::0/LTEcarrier::1/LTEsubblock::0 1.8e9",
            $"{AttributeId.AbsolutePeakPower} LTEResult::0/LTESignal::0/LTEcarrierResult::1/LTEsubblock::0 -3",
            $"{AttributeId.LowerOffsetStartFrequency} LTEResult::0/LTESignal::0/LTEoffset::1/LTEsubblock::0 2.5e6",
            $"{AttributeId.UpperOffsetMargin} LTEResult::0/LTESignal::0/LTEoffsetResult::1/LTEsubblock::0 -7.25",
            $"{AttributeId.UpperOffsetMeasurementStatus} LTEResult::0/LTESignal::0/LTEoffsetResult::1/LTEsubblock::0 1",
            "spectrum LTEResult::0/LTESignal::0 1e9 1e6 -40 -20 -45",
            "mask LTEResult::0/LTESignal::0 1e9 1e6 -30 -10 -30"
        });

        [Fact]
        public void AfterAMeasurementTheHostReadsThePrimaryStatusAndTotalPower()
        {
            MeasurementHost host = TestHost.Create("MeasurementEnabled=True");

            host.Measure(Analyzer);

            // The value -12.5 is shown as text with its unit, dBm.
            Assert.Equal("-12.5 dBm", AttributeUtility.GetAttributeFromTag(host.Results, "LteSemTotalAggregatedPower").Text);
            // The measurement exposes one primary result, the summary status.
            IDriverAttribute status = Assert.Single(host.Measurement.PrimaryResultsAttributes);
            Assert.Equal("LteSemSummaryMeasurementStatus", status.Tag);
            Assert.Equal("Pass", status.Text);
        }

        [Fact]
        public void NothingIsReadWhileTheMeasurementIsDisabled()
        {
            MeasurementHost host = TestHost.Create();

            host.Measure(Analyzer);

            // With MeasurementEnabled left off, Measure reads nothing: the status stays Fail and
            // the collection keeps one subblock group instead of the two the Analyzer reports.
            Assert.Equal("Fail", host.Measurement.PrimaryResultsAttributes.Single().Text);
            Assert.Single(host.ResultCollections[0].Groups);
        }

        [Fact]
        public void MeasuredCountsDecideTheGroupsAndEachResultIsReadByItsOwnIdAndSelector()
        {
            MeasurementHost host = TestHost.Create("MeasurementEnabled=True");

            host.Measure(Analyzer);

            var subblocks = Assert.Single(host.ResultCollections).Groups;
            Assert.Equal(2, subblocks.Count);
            // Subblock 1 has no carrier count entry yet gets one carrier group, while its explicit
            // offset count of 0 gives no offset groups; subblock 0 gets two of each.
            Assert.Equal(new[] { 2, 1 }, subblocks.Select(subblock => subblock.Collections[0].Groups.Count));
            Assert.Equal(new[] { 2, 0 }, subblocks.Select(subblock => subblock.Collections[1].Groups.Count));
            Assert.Equal(1.9e9, AttributeUtility.GetAttributeFromTag(subblocks[1].Attributes, "SubblockFrequency").Value);
            Assert.Equal(3.5, AttributeUtility.GetAttributeFromTag(subblocks[1].Attributes, "SubblockPower").Value);
            var carrier = subblocks[0].Collections[0].Groups[1].Attributes;
            Assert.Equal(1.8e9, AttributeUtility.GetAttributeFromTag(carrier, "CarrierFrequency").Value);
            Assert.Equal(-3.0, AttributeUtility.GetAttributeFromTag(carrier, "CarrierAbsolutePeakPower").Value);
            var offset = subblocks[0].Collections[1].Groups[1].Attributes;
            Assert.Equal(2.5e6, AttributeUtility.GetAttributeFromTag(offset, "LowerOffsetStartFrequency").Value);
            Assert.Equal(-7.25, AttributeUtility.GetAttributeFromTag(offset, "UpperOffsetMargin").Value);
            // No entry exists for the lower offset margin, so it is expected to read as NaN rather
            // than 0.
            Assert.Equal(double.NaN, AttributeUtility.GetAttributeFromTag(offset, "LowerOffsetMargin").Value);
        }

        [Fact]
        public void TheGridShowsTheOffsetFolderAsLowerAndUpperTablesWithARowPerOffset()
        {
            MeasurementHost host = TestHost.Create("MeasurementEnabled=True");
            host.Measure(Analyzer);

            var tables = host.ResultsGrid();

            // The offset folder appears as two tables, lower first, each with a row per offset
            // (two here) and twelve columns.
            Assert.Equal(new[] { "Lower", "Upper" }, tables.Select(table => table.Subgroup));
            Assert.All(tables, table => Assert.Equal("Offset", table.Folder));
            Assert.All(tables, table => Assert.Equal(2, table.Rows.Count));
            Assert.All(tables, table => Assert.Equal(12, table.Headers.Count));
            Assert.Equal("Margin", tables[1].Headers[3]);
            // Take(4) keeps columns 0 to 3 and column % 3 == 0 picks 0 and 3, which are the status
            // and margin of offset 1 in the upper table, from the status 1 and margin -7.25
            // entries.
            Assert.Equal(new[] { "Pass", "-7.25 dB" }, tables[1].Rows[1].Take(4).Where((cell, column) => column % 3 == 0).Select(cell => cell.Text));
        }

        [Fact]
        public void TheSemTraceIsFetchedOnlyWhileTheModesEmissionsAndMaskMeasurementsAreEnabled()
        {
            // Only the mode's emissions measurement is enabled; SEM's own MeasurementEnabled stays
            // off here, yet the trace is fetched later.
            MeasurementHost host = TestHost.Create("EmissionsMeasurementEnabled=True");
            ITrace trace = Assert.Single(host.Traces);
            Assert.Equal(host.Traces, host.Measurement.DefaultVisibleTraces);
            // The trace holds the mode's own offset start and stop attributes, the same instances
            // as in the attribute dictionary.
            Assert.Same(host.AttributeDictionary["EmissionsMaskOffsetStartFrequency"], trace.OffsetStartFrequency);
            Assert.Same(host.AttributeDictionary["EmissionsMaskOffsetStopFrequency"], trace.OffsetStopFrequency);

            host.Measure(Analyzer);
            // Without the mask measurement enabled, Measure leaves the trace hidden and unfetched.
            Assert.False(MeasurementHost.IsShown(trace));
            Assert.Null(trace.Spectrum.Value);

            host.ApplySettings(new[] { "EmissionsMaskMeasurementEnabled=True" });
            host.Measure(Analyzer);
            Assert.True(MeasurementHost.IsShown(trace));
            // The three trailing numbers of the Analyzer's spectrum and mask entries become the
            // trace values.
            Assert.Equal(new[] { -40.0, -20.0, -45.0 }, ((Spectrum)trace.Spectrum.Value).Values);
            Assert.Equal(new[] { -30.0, -10.0, -30.0 }, ((Spectrum)trace.Mask.Value).Values);
        }
    }
}
