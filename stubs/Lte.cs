// Stand-in for the host application's LTE mode (NationalInstruments.InstrumentFramework.RFmx.Lte):
// its attribute tags, ids, result names, selector specifiers, the custom mask state checker, and
// the mode's own attributes and offsets collection. Not the real mode.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte
{
    public enum AttributeTag
    {
        AggregatedMaximumPower,
        BaseMeasurementLinkDirection,
        CarrierAbsoluteIntegratedPower,
        CarrierAbsolutePeakPower,
        CarrierBandwidthIntegral,
        CarrierFrequency,
        CarrierIndex,
        CarrierIntegrationBandwidth,
        CarrierMaximumOutputPower,
        CarrierPeakPowerFrequency,
        CarrierRelativeIntegratedPower,
        ComponentCarrierIndex,
        CustomDeltaFMax,
        Dlmask,
        EmissionsAdjacentChannelMeasurementEnabled,
        EmissionsAlternateChannelMeasurementEnabled,
        EmissionsAutoSweepEnabled,
        EmissionsAveragingAutomatic,
        EmissionsAveragingCount,
        EmissionsAveragingEnabled,
        EmissionsAveragingType,
        EmissionsDynamicRangeMode,
        EmissionsMaskMeasurementEnabled,
        EmissionsMaskOffsetStartFrequency,
        EmissionsMaskOffsetStopFrequency,
        EmissionsMaskTraceAbsoluteMask,
        EmissionsMaskTraceTrace,
        EmissionsMaximumRmsDetectorTime,
        EmissionsMaximumRmsDetectorTimeEnabled,
        EmissionsMeasurementEnabled,
        EmissionsMeasurementTimingType,
        EmissionsNoiseCorrectionEnabled,
        EmissionsNumberOfResolutionBandwidths,
        EmissionsNumberOfResolutionBandwidthsAutomatic,
        EmissionsNumberOfSweeps,
        EmissionsOffsetEnabled,
        EmissionsOffsetLimitFailMask,
        EmissionsOffsetLimitStart,
        EmissionsOffsetLimitStop,
        EmissionsOffsetRelativeAttenuation,
        EmissionsOffsetSegmentRangeCheckEnabled,
        EmissionsOffsetSegmentStartFrequency,
        EmissionsOffsetSegmentStopFrequency,
        EmissionsOffsetStartFrequency,
        EmissionsOffsetStopFrequency,
        EmissionsOffsets,
        EmissionsOffsetsCount,
        EmissionsResolutionBandwidth,
        EmissionsResolutionBandwidthAutomatic,
        EmissionsRmsDetectorTime,
        EmissionsRmsDetectorTimeAutomatic,
        EmissionsSweepTimeAuto,
        EmissionsSweepTimeInterval,
        EmissionsTriggerType,
        LinkDirection,
        LowerOffsetAbsoluteIntegratedPower,
        LowerOffsetAbsolutePeakPower,
        LowerOffsetMargin,
        LowerOffsetMarginAbsolutePower,
        LowerOffsetMarginFrequency,
        LowerOffsetMarginRelativePower,
        LowerOffsetMeasurementStatus,
        LowerOffsetPeakFrequency,
        LowerOffsetRelativeIntegratedPower,
        LowerOffsetRelativePeakPower,
        LowerOffsetStartFrequency,
        LowerOffsetStopFrequency,
        LteSemSummaryMeasurementStatus,
        LteSemTotalAggregatedPower,
        MeasurementEnabled,
        ModeActiveCarrierBandwidthClass,
        ModeBandwidthClassFddAutomatically,
        ModeChannelBandwidthAuto,
        ModeComponentCarriersCount,
        ModeDoesTddMaskSelectionAutomatically,
        ModeDownlinkLocationRanges,
        ModeDuplexScheme,
        ModeSpectrumBlockEnableDssResourcesAutomatically,
        ModeSubBlocksCount,
        ModeTriggerMinimumQuietTime,
        NumberOfAnalysisThreads,
        NumberOfComponentCarriers,
        NumberOfOffsets,
        NumberOfSubblocks,
        OffsetAbsoluteLimitStart,
        OffsetAbsoluteLimitStop,
        OffsetIndex,
        OffsetIntegrationBandwidth,
        OffsetLimitFailMask,
        OffsetRBWFilterBandwidth,
        OffsetRBWFilterType,
        OffsetRelativeLimitStart,
        OffsetRelativeLimitStop,
        OffsetStartFrequency,
        OffsetStopFrequency,
        Sideband,
        Slmask,
        SpectrumAllTracesEnabled,
        SpectrumAmplitudeCorrectionType,
        SpectrumAutoSweepTimeEnabled,
        SpectrumAveragingCount,
        SpectrumAveragingEnabled,
        SpectrumAveragingType,
        SpectrumSweepTime,
        SubblockAggregatedChannelBandwidth,
        SubblockBandwidthIntegral,
        SubblockFrequency,
        SubblockIndex,
        SubblockIntegrationBandwidth,
        SubblockNumberOfCarriers,
        SubblockNumberOfOffsets,
        SubblockPower,
        Ulmask,
        UpperOffsetAbsoluteIntegratedPower,
        UpperOffsetAbsolutePeakPower,
        UpperOffsetMargin,
        UpperOffsetMarginAbsolutePower,
        UpperOffsetMarginFrequency,
        UpperOffsetMarginRelativePower,
        UpperOffsetMeasurementStatus,
        UpperOffsetPeakFrequency,
        UpperOffsetRelativeIntegratedPower,
        UpperOffsetRelativePeakPower,
        UpperOffsetStartFrequency,
        UpperOffsetStopFrequency
    }

    public static class AttributeId
    {
        public const int NumberOfSubblocks = 3145763;
        public const int SubblockIndex = 0;
        public const int Frequency = 3178600;
        public const int IntegrationBandwidth = 3178601;
        public const int Power = 3178602;
        public const int AbsoluteIntegratedPower = 3178603;
        public const int RelativeIntegratedPower = 3178604;
        public const int AbsolutePeakPower = 3178605;
        public const int PeakFrequency = 3178606;
        public const int LowerOffsetMeasurementStatus = 3178607;
        public const int LowerOffsetMargin = 3178608;
        public const int LowerOffsetMarginAbsolutePower = 3178609;
        public const int LowerOffsetMarginRelativePower = 3178610;
        public const int LowerOffsetMarginFrequency = 3178611;
        public const int LowerOffsetStartFrequency = 3178612;
        public const int LowerOffsetStopFrequency = 3178613;
        public const int UpperOffsetMeasurementStatus = 3178614;
        public const int UpperOffsetMargin = 3178615;
        public const int UpperOffsetMarginAbsolutePower = 3178616;
        public const int UpperOffsetMarginRelativePower = 3178617;
        public const int UpperOffsetMarginFrequency = 3178618;
        public const int UpperOffsetStartFrequency = 3178619;
        public const int UpperOffsetStopFrequency = 3178620;
        public const int LowerOffsetAbsoluteIntegratedPower = 3178621;
        public const int LowerOffsetRelativeIntegratedPower = 3178622;
        public const int LowerOffsetAbsolutePeakPower = 3178623;
        public const int LowerOffsetRelativePeakPower = 3178624;
        public const int LowerOffsetPeakFrequency = 3178625;
        public const int UpperOffsetAbsoluteIntegratedPower = 3178626;
        public const int UpperOffsetRelativeIntegratedPower = 3178627;
        public const int UpperOffsetAbsolutePeakPower = 3178628;
        public const int UpperOffsetRelativePeakPower = 3178629;
        public const int UpperOffsetPeakFrequency = 3178630;
        public const int NumberOfOffsets = 3178507;
        public const int OffsetIndex = 0;
        public const int NumberOfComponentCarriers = 3145743;
        public const int ComponentCarrierIndex = 0;
    }

    public static class ResultNames
    {
        public const string NumberofSubblocks = "Number of Subblocks";
        public const string SubblockIndex = "Subblock Index";
        public const string SubblockFrequency = "Subblock Frequency";
        public const string SubblockIntegrationBandwitdh = "Subblock Integration Bandwidth";
        public const string SubblockPower = "Subblock Power";
        public const string CarrierFrequency = "Carrier Frequency";
        public const string CarrierIntegrationBandwitdh = "Carrier Integration Bandwidth";
        public const string CarrierAbsoluteIntegratedPower = "Carrier Absolute Integrated Power";
        public const string CarrierRelativeIntegratedPower = "Carrier Relative Integrated Power";
        public const string CarrierAbsolutePeakPower = "Carrier Absolute Peak Power";
        public const string CarrierPeakFrequency = "Carrier Peak Frequency";
        public const string LowerOffsetMeasurementStatus = "Lower Offset Measurement Status";
        public const string Fail = "Fail";
        public const string Pass = "Pass";
        public const string LowerOffsetMargin = "Lower Offset Margin";
        public const string LowerOffsetMarginAbsolutePower = "Lower Offset Margin Absolute Power";
        public const string LowerOffsetMarginRelativePower = "Lower Offset Margin Relative Power";
        public const string LowerOffsetMarginFrequency = "Lower Offset Margin Frequency";
        public const string LowerOffsetStartFrequency = "Lower Offset Start Frequency";
        public const string LowerOffsetStopFrequency = "Lower Offset Stop Frequency";
        public const string UpperOffsetMeasurementStatus = "Upper Offset Measurement Status";
        public const string UpperOffsetMargin = "Upper Offset Margin";
        public const string UpperOffsetMarginAbsolutePower = "Upper Offset Margin Absolute Power";
        public const string UpperOffsetMarginRelativePower = "Upper Offset Margin Relative Power";
        public const string UpperOffsetMarginFrequency = "Upper Offset Margin Frequency";
        public const string UpperOffsetStartFrequency = "Upper Offset Start Frequency";
        public const string UpperOffsetStopFrequency = "Upper Offset Stop Frequency";
        public const string LowerOffsetAbsoluteIntegratedPower = "Lower Offset Absolute Integrated Power";
        public const string LowerOffsetRelativeIntegratedPower = "Lower Offset Relative Integrated Power";
        public const string LowerOffsetAbsolutePeakPower = "Lower Offset Absolute Peak Power";
        public const string LowerOffsetRelativePeakPower = "Lower Offset Relative Peak Power";
        public const string LowerOffsetPeakFrequency = "Lower Offset Peak Frequency";
        public const string UpperOffsetAbsoluteIntegratedPower = "Upper Offset Absolute Integrated Power";
        public const string UpperOffsetRelativeIntegratedPower = "Upper Offset Relative Integrated Power";
        public const string UpperOffsetAbsolutePeakPower = "Upper Offset Absolute Peak Power";
        public const string UpperOffsetRelativePeakPower = "Upper Offset Relative Peak Power";
        public const string UpperOffsetPeakFrequency = "Upper Offset Peak Frequency";
        public const string NumberOfOffsets = "Number of Offsets";
        public const string OffsetIndex = "Offset Index";
        public const string NumberOfComponentCarriers = "Number of Component Carriers";
        public const string ComponentCarrierIndex = "Component Carrier Index";
    }

    public static class SelectorString
    {
        public const string Signal = "LTESignal";
        public const string Result = "LTEResult";
    }

    public static class AttributeIdLTESpecifier
    {
        public const string Subblock = "LTEsubblock";
        public const string Carrier = "LTEcarrier";
        public const string Offset = "LTEoffset";
        public const string SubblockResult = "LTEsubblockResult";
        public const string CarrierResult = "LTEcarrierResult";
        public const string OffsetResult = "LTEoffsetResult";
    }

    /// <summary>
    /// Enabled while the mask type of the current base link direction is Custom.
    /// </summary>
    public sealed class SEMCustomMaskTypeStateChecker : IStateChecker
    {
        private const long CustomMaskType = 5;

        public bool IsEnabled(IReadOnlyDictionary<string, IDriverAttribute> attributesByTag)
        {
            AttributeTag? maskTag = (RFmxLinkDirection)(long)attributesByTag.Get(AttributeTag.BaseMeasurementLinkDirection.ToString()).Value switch
            {
                RFmxLinkDirection.Uplink => AttributeTag.Ulmask,
                RFmxLinkDirection.Downlink => AttributeTag.Dlmask,
                RFmxLinkDirection.Sidelink => AttributeTag.Slmask,
                _ => null
            };
            return maskTag != null && attributesByTag.Get(maskTag.ToString()).Value is CustomMaskType;
        }
    }

    /// <summary>
    /// The mode's own attributes and its offsets collection, which the measurement reads.
    /// </summary>
    public static class LteMode
    {
        private static readonly AttributeTag[] PlainTags =
        {
            AttributeTag.EmissionsMeasurementEnabled, AttributeTag.EmissionsMaskMeasurementEnabled,
            AttributeTag.EmissionsMeasurementTimingType, AttributeTag.EmissionsAveragingEnabled, AttributeTag.EmissionsAveragingAutomatic,
            AttributeTag.EmissionsAveragingCount, AttributeTag.EmissionsAveragingType,
            AttributeTag.EmissionsResolutionBandwidthAutomatic, AttributeTag.EmissionsResolutionBandwidth, AttributeTag.EmissionsAutoSweepEnabled,
            AttributeTag.EmissionsRmsDetectorTimeAutomatic, AttributeTag.EmissionsRmsDetectorTime,
            AttributeTag.EmissionsNumberOfResolutionBandwidthsAutomatic, AttributeTag.EmissionsNumberOfResolutionBandwidths,
            AttributeTag.ModeDuplexScheme, AttributeTag.ModeDownlinkLocationRanges,
            AttributeTag.ModeDoesTddMaskSelectionAutomatically, AttributeTag.ModeBandwidthClassFddAutomatically,
            AttributeTag.ModeSpectrumBlockEnableDssResourcesAutomatically, AttributeTag.ModeActiveCarrierBandwidthClass,
            AttributeTag.EmissionsNumberOfSweeps, AttributeTag.EmissionsSweepTimeAuto, AttributeTag.EmissionsSweepTimeInterval,
            AttributeTag.EmissionsDynamicRangeMode, AttributeTag.EmissionsMaximumRmsDetectorTimeEnabled, AttributeTag.EmissionsMaximumRmsDetectorTime,
            AttributeTag.EmissionsNoiseCorrectionEnabled, AttributeTag.ModeTriggerMinimumQuietTime
        };

        /// <summary>
        /// The Subblock, Component Carrier and Offset block settings of each offsets group.
        /// </summary>
        private static readonly AttributeTag[] OffsetsGroupTags =
        {
            AttributeTag.ModeChannelBandwidthAuto, AttributeTag.EmissionsTriggerType, AttributeTag.EmissionsAdjacentChannelMeasurementEnabled,
            AttributeTag.EmissionsAlternateChannelMeasurementEnabled, AttributeTag.EmissionsNoiseCorrectionEnabled,
            AttributeTag.EmissionsOffsetStartFrequency, AttributeTag.EmissionsOffsetStopFrequency,
            AttributeTag.EmissionsOffsetSegmentRangeCheckEnabled, AttributeTag.EmissionsOffsetSegmentStartFrequency,
            AttributeTag.EmissionsOffsetSegmentStopFrequency, AttributeTag.EmissionsOffsetLimitFailMask, AttributeTag.EmissionsOffsetLimitStart,
            AttributeTag.EmissionsOffsetLimitStop, AttributeTag.EmissionsOffsetRelativeAttenuation, AttributeTag.EmissionsOffsetEnabled
        };

        private static readonly Dictionary<string, int> SignalSelector = new Dictionary<string, int> { { SelectorString.Signal, 0 } };

        public static List<IDriverAttribute> CreateAttributes()
        {
            Dictionary<long, string> directions = Enum.GetValues<RFmxLinkDirection>().ToDictionary(direction => (long)direction, direction => direction.ToString());
            List<IDriverAttribute> attributes = new List<IDriverAttribute>
            {
                AttributeFactory.CreateEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 0, SignalSelector, true, false, "Base Measurement Link Direction", AttributeTag.BaseMeasurementLinkDirection.ToString(), "Mode", new DefaultStateChecker(), directions, 0L, true, false),
                AttributeFactory.CreateEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 0, SignalSelector, true, false, "Link Direction", AttributeTag.LinkDirection.ToString(), "Mode", new DefaultStateChecker(), directions, 0L, true, false),
                CreatePlain(AttributeTag.EmissionsMaskOffsetStartFrequency, SignalSelector, Units.Hertz),
                CreatePlain(AttributeTag.EmissionsMaskOffsetStopFrequency, SignalSelector, Units.Hertz)
            };
            attributes.AddRange(PlainTags.Select(tag => CreatePlain(tag, SignalSelector)));
            return attributes;
        }

        /// <summary>
        /// The mode's collections by tag: its offsets collection, one group to start with.
        /// </summary>
        public static Dictionary<string, IRepeatedAttributesCollection> CreateCollections()
        {
            IRFmxAttribute count = AttributeFactory.CreateIntegerCoercibleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.SignalConfiguration, 0, SignalSelector, true, false, "Emissions Offsets Count", AttributeTag.EmissionsOffsetsCount.ToString(), "Mode", new DefaultStateChecker(), 1, new DefaultMetricUnitsChecker(Units.Unitless), new Range(0, int.MaxValue), true);
            IRFmxAttribute index = AttributeFactory.CreateEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.None, 0, SignalSelector, false, false, "Emissions Offsets", AttributeTag.EmissionsOffsets.ToString(), "Mode", new DefaultStateChecker(), new Dictionary<long, string> { { 0, "0" } }, 0L, true, false);
            IRepeatedAttributesCollection offsets = RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(count, index, (parent, i) =>
                RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(
                    OffsetsGroupTags.Select(tag => CreatePlain(tag, AttributeUtility.AppendSelectorString(parent.IndexAttribute, AttributeIdLTESpecifier.Offset, i))).ToList(),
                    new List<IRepeatedAttributesCollection>()));
            return new Dictionary<string, IRepeatedAttributesCollection> { { AttributeTag.EmissionsOffsets.ToString(), offsets } };
        }

        /// <summary>
        /// A boolean (false) for a name ending in Enabled, Auto, Automatic or Automatically, else a
        /// double (0) in the given unit.
        /// </summary>
        private static IDriverAttribute CreatePlain(AttributeTag tag, Dictionary<string, int> selector, Units units = null)
        {
            if (Regex.IsMatch(tag.ToString(), "(Enabled|Auto|Automatic|Automatically)$"))
            {
                return AttributeFactory.CreateBooleanAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 0, selector, true, false, Words(tag), tag.ToString(), "Mode", new DefaultStateChecker(), false, false);
            }
            return AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 0, selector, true, false, Words(tag), tag.ToString(), "Mode", new DefaultStateChecker(), 0.0, new DefaultMetricUnitsChecker(units ?? Units.Unitless), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 6, DoubleFormattingMode.SignificantDigits, true);
        }

        private static string Words(AttributeTag tag)
        {
            return Regex.Replace(tag.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Resources
{
    /// <summary>
    /// The LTE mode's display strings.
    /// </summary>
    public static class Strings
    {
        public const string SEMCompositeMask = "SEM Composite Mask";
    }
}
