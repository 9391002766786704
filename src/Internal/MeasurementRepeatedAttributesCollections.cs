/*
 * Builds the tree of repeated attribute definitions for an LTE spectral emission mask
 * configuration, with subblocks at the top level and component carriers and offsets nested inside
 * each subblock. The public entry point returns one collection, pairing a subblock count attribute
 * and a subblock index attribute with CreateSubblockInstance as its instance factory. That factory
 * builds the per-subblock attributes and two nested collections, whose own factories are
 * CreateCarrierInstance and CreateOffsetInstance. The subblock attributes are keyed by a selector
 * dictionary built here from the subblock index. Carrier and offset attributes instead derive
 * their selector from the parent collection's index attribute.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
    /// <summary>
    /// Stateless static helper: every attribute, state checker and nested collection is created
    /// fresh on each call. The same index therefore yields independent but equal definitions.
    /// </summary>
    internal static class MeasurementRepeatedAttributesCollections
    {
        /// <summary>
        /// Display folder names grouping the subblock, offset and carrier attributes; the
        /// attributes pass them as displayFolder.
        /// </summary>
        const string SubblockFolder = "Subblock Configurations";
        const string OffsetFolder = "Offset Configurations";
        const string CarrierFolder = "Carrier Configurations";

        /// <summary>
        /// Returns a list holding only the subblock collection; the carrier and offset collections
        /// are reached through the groups that CreateSubblockInstance builds, not from this list.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateRepeatedAttributesCollections()
        {
            List<IRepeatedAttributesCollection> collections = new List<IRepeatedAttributesCollection>();
            // Count attribute for subblocks: writable, range 1 to int.MaxValue with range checking
            // on, default 1, so a configuration always has at least one subblock. The index
            // attribute is monitor-mode read-only, has no default flag, and lists only the single
            // value 0. CreateSubblockInstance is passed as a method group; its (parent, index)
            // signature is what the collection factory receives.
            collections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                AttributeFactory.CreateIntegerCoercibleAttribute(
                    readWrite: AttributeAccess.Writable,
                    UpdateBehavior.SignalConfiguration, attributeId: AttributeId.NumberOfSubblocks,
                    properties: new Dictionary<string, int> { { "LTESignal", 0 } },
                    hasDefaultValue: true, isTranspose: false,
                    displayName: "Number of Subblocks",
                    attributeTag: AttributeTag.NumberOfSubblocks.ToString(), displayFolder: SubblockFolder,
                    stateChecker: new DefaultStateChecker(), defaultValue: 1, unitsChecker: new DefaultMetricUnitsChecker(Units.Unitless),
                    valueRange: new Range(1L, int.MaxValue), checkAgainstValueRange: true),
                AttributeFactory.CreateEnumAttribute<long>(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.None, attributeId: AttributeId.SubblockIndex,
                    properties: new Dictionary<string, int> { { "LTESignal", 0 } },
                    hasDefaultValue: false, isTranspose: false,
                    displayName: "Subblock Index",
                    attributeTag: AttributeTag.SubblockIndex.ToString(), displayFolder: SubblockFolder,
                    stateChecker: new DefaultStateChecker(),
                    values: new Dictionary<long, string> { { 0, "0" } },
                    defaultValue: 0, beginGroup: true, dependsOnIndexBase: false),
                    CreateSubblockInstance));

            // The caller gets the list typed as IEnumerable, with exactly one collection in it.
            return collections;
        }

        /// <summary>
        /// Builds the group for one subblock: its own two attributes plus a nested carrier
        /// collection and a nested offset collection, both keyed to this subblock index. For index
        /// 1, every attribute and count attribute built here carries the properties LTESignal 0 and
        /// LTEsubblock 1.
        /// </summary>
        public static IRepeatedAttributeGroup CreateSubblockInstance(IRepeatedAttributesCollection parent, int index)
        {
            // Subblock attributes are keyed only by the index value. Unlike offsets and carriers,
            // they do not use the parent's index attribute.
            List<IDriverAttribute> repeatedAttributes = CreateSubblockAttributes(index);
            // Nested collections come back in carrier-then-offset order; that order is what the
            // created group receives.
            List<IRepeatedAttributesCollection> nestedCollections = CreateSubblockRepeatedAttributesCollections(parent, index);

            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(repeatedAttributes, nestedCollections);
        }

        /// <summary>
        /// Builds one offset group from the offset collection's index attribute and the offset
        /// index; offsets are leaf groups with no further nesting.
        /// </summary>
        public static IRepeatedAttributeGroup CreateOffsetInstance(IRepeatedAttributesCollection parent, int index)
        {
            // The parent's IndexAttribute is the Offset Index attribute created in
            // CreateOffsetRepeatedAttributesGroup, whose properties hold LTESignal 0 and the
            // owning subblock index; the offset selector is built from it.
            List<IDriverAttribute> repeatedAttributes = CreateOffsetAttributes(parent.IndexAttribute, index);
            // An empty list with capacity 0 is passed rather than null, so the group factory
            // always receives a collection.
            List<IRepeatedAttributesCollection> nestedCollections = new List<IRepeatedAttributesCollection>(0);

            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(repeatedAttributes, nestedCollections);
        }

        /// <summary>
        /// Builds one component carrier group the same way as offsets, from the carrier
        /// collection's index attribute and the carrier index, with an empty nested list.
        /// </summary>
        public static IRepeatedAttributeGroup CreateCarrierInstance(IRepeatedAttributesCollection parent, int index)
        {
            // The parent's IndexAttribute here is the Component Carrier Index attribute, which
            // carries the owning subblock index.
            List<IDriverAttribute> repeatedAttributes = CreateCarrierAttributes(parent.IndexAttribute, index);
            List<IRepeatedAttributesCollection> nestedCollections = new List<IRepeatedAttributesCollection>(0);

            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(repeatedAttributes, nestedCollections);
        }

        /// <summary>
        /// Returns two read-only double attributes in hertz for the given subblock. Both default to
        /// NaN, use ReadOnlyStateChecker, and have an unbounded range from negative to positive
        /// infinity, so any reported value passes range checking. They are shown with 6 significant
        /// digits.
        /// </summary>
        static List<IDriverAttribute> CreateSubblockAttributes(int index)
        {
            List<IDriverAttribute> subblockAttributes = new List<IDriverAttribute>();

            //Subblock integration bandwidth
            subblockAttributes.Add(
                AttributeFactory.CreateDoubleAttribute(readWrite: AttributeAccess.ReadOnly,
                    updateBehavior: UpdateBehavior.SignalConfiguration,
                    attributeId: 3178577,
                    properties: new Dictionary<string, int> { { "LTESignal", 0 }, { "LTEsubblock", index } },
                    hasDefaultValue: true, isTranspose: false, displayName: "Subblock Integration Bandwidth",
                    attributeTag: AttributeTag.SubblockBandwidthIntegral.ToString(), displayFolder : SubblockFolder,
                    stateChecker: new ReadOnlyStateChecker(), defaultValue: Double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Hertz),
                    rangeChecker: new DefaultDoubleRangeChecker(minimum: Double.NegativeInfinity, maximum: Double.PositiveInfinity),
                    significantDigits: 6, formattingMode: DoubleFormattingMode.SignificantDigits, checkAgainstValueRange: true
                    ));

            // Second read-only subblock value, the aggregated channel bandwidth. It uses the same
            // selector, checker, units and formatting as the integration bandwidth above.
            subblockAttributes.Add(
                AttributeFactory.CreateDoubleAttribute(readWrite: AttributeAccess.ReadOnly,
                    updateBehavior: UpdateBehavior.SignalConfiguration,
                    attributeId: 3178578,
                    properties: new Dictionary<string, int> { { "LTESignal", 0 }, { "LTEsubblock", index } },
                    hasDefaultValue: true, isTranspose: false, displayName: "Subblock Aggregated Channel Bandwidth",
                    attributeTag: AttributeTag.SubblockAggregatedChannelBandwidth.ToString(), displayFolder : SubblockFolder,
                    stateChecker: new ReadOnlyStateChecker(), defaultValue: Double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Hertz),
                    rangeChecker: new DefaultDoubleRangeChecker(minimum: Double.NegativeInfinity, maximum: Double.PositiveInfinity),
                    significantDigits: 6, formattingMode: DoubleFormattingMode.SignificantDigits, checkAgainstValueRange: true
                    ));

            return subblockAttributes;
        }

        /// <summary>
        /// Returns the ten writable or limit attributes for one offset, all in the offset folder
        /// and all keyed by AppendSelectorString with the key "LTEoffset" and this offset index.
        /// The state checkers created here are shared by every attribute of this one offset, not
        /// across offsets.
        /// </summary>
        static List<IDriverAttribute> CreateOffsetAttributes(IDriverAttribute parentIndexAttribute, int index)
        {
            List<IDriverAttribute> offsetAttributes = new List<IDriverAttribute>();
            // Expects Transmit as the link direction. This checker is used only through the
            // combined checker below, never on its own in this method.
            var linkDirectionStateChecker = new LinkDirectionStateChecker(tag: AttributeTag.LinkDirection.ToString(), expectedLinkDirection: RFmxLinkDirection.Transmit);
            var maskTypeStateChecker = new SEMCustomMaskTypeStateChecker();
            // Combines the link direction and custom mask type checkers. Only Limit Fail Mask and
            // the two relative limits use it; the other offset attributes use the mask type
            // checker alone.
            var bothStateChecker = new VisibilityStateChecker(new IStateChecker[] { linkDirectionStateChecker, maskTypeStateChecker });

            // Sideband choice among Negative (0), Positive (1) and Both (2). The positional
            // default 2L selects Both; beginGroup starts a new display group.
            offsetAttributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.Writable, UpdateBehavior.SignalConfiguration,
                3178515, AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index), hasDefaultValue: true, isTranspose: false,
                displayName: "Sideband", AttributeTag.Sideband.ToString(), displayFolder: OffsetFolder,
                stateChecker: maskTypeStateChecker, values: new Dictionary<long, string>
                {
                    { 0, "Negative" },
                    { 1, "Positive" },
                    { 2, "Both" }
                }, 2L, beginGroup: true, dependsOnIndexBase: false));

            // Offset start frequency in hertz, default 0. The range 0 to double.MaxValue rejects
            // negative frequencies, and FrequencyFormatter handles display.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Writable, UpdateBehavior.SignalConfiguration,
                3178516, AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true, isTranspose: false, displayName: "Start Frequency", attributeTag: AttributeTag.OffsetStartFrequency.ToString(),
                displayFolder: OffsetFolder, stateChecker: maskTypeStateChecker, defaultValue: .0, unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(0, double.MaxValue), new FrequencyFormatter(), checkAgainstValueRange: true));

            // Offset stop frequency, default 1e6 Hz, with the same non-negative range and
            // formatter as the start frequency. Nothing here checks that stop exceeds start.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Writable, UpdateBehavior.SignalConfiguration,
                3178517, AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true, isTranspose: false, displayName: "Stop Frequency", attributeTag: AttributeTag.OffsetStopFrequency.ToString(),
                displayFolder: OffsetFolder, stateChecker: maskTypeStateChecker, defaultValue: 1e6, unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(0, double.MaxValue), new FrequencyFormatter(), checkAgainstValueRange: true));

            // Resolution bandwidth in hertz, default 30e3, that is 30 kHz, also limited to
            // non-negative values.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Writable, UpdateBehavior.SignalConfiguration,
                3178519, AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true, isTranspose: false, displayName: "RBW", attributeTag: AttributeTag.OffsetRBWFilterBandwidth.ToString(),
                displayFolder: OffsetFolder, stateChecker: maskTypeStateChecker, defaultValue: 30e3, unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(0, double.MaxValue), new FrequencyFormatter(), checkAgainstValueRange: true));

            // RBW filter type choice among FFT Based (0), Gaussian (1) and Flat (2). The default
            // 1L selects Gaussian, and beginGroup opens another display group.
            offsetAttributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.Writable, UpdateBehavior.SignalConfiguration,
                3178520, AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true, isTranspose: false, displayName: "RBW Filter Type",
                attributeTag: AttributeTag.OffsetRBWFilterType.ToString(), displayFolder: OffsetFolder, stateChecker: maskTypeStateChecker,
                values: new Dictionary<long, string>
                    {
                        { 0, "FFT Based" },
                        { 1, "Gaussian" },
                        { 2, "Flat" }
                    },
                defaultValue: 1L, beginGroup: true, dependsOnIndexBase: false));

            // Integer attribute, unitless, default 1, range 1 to int.MaxValue. Zero or negative
            // values fall outside the checked range.
            offsetAttributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.Writable, UpdateBehavior.SignalConfiguration,
                3178508, AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true, isTranspose: false, displayName: "Bandwidth Integral",
                attributeTag: AttributeTag.OffsetIntegrationBandwidth.ToString(), displayFolder: OffsetFolder, stateChecker: maskTypeStateChecker,
                defaultValue: 1, unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Unitless),
                rangeChecker: new DefaultIntegerRangeChecker(minimum: 1L, maximum: int.MaxValue), checkAgainstValueRange: true));

            // Choice of how absolute and relative limits combine into a failure: Abs AND Rel (0),
            // Abs OR Rel (1), Absolute (2) or Relative (3). Default 2L is Absolute. It is gated by
            // the combined link direction and mask type checker.
            offsetAttributes.Add(AttributeFactory.CreateEnumAttribute<long>(
                readWrite: AttributeAccess.Writable,
                updateBehavior: UpdateBehavior.SignalConfiguration,
                attributeId: 3178509, 
                AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true, 
                isTranspose: false, 
                displayName: "Limit Fail Mask",
                attributeTag: AttributeTag.OffsetLimitFailMask.ToString(), 
                displayFolder: OffsetFolder, 
                stateChecker: bothStateChecker,
                values: new Dictionary<long, string>
                {
                    { 0, "Abs AND Rel" },
                    { 1, "Abs OR Rel" },
                    { 2, "Absolute" },
                    { 3, "Relative" }
                },
                defaultValue: 2L,
                beginGroup: true,
                dependsOnIndexBase: false
                ));

            // Absolute limit at the offset start in dBm, default -16.5. It has an unbounded range
            // and shows two decimal places, since formattingMode is DecimalPlaces.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(
                readWrite: AttributeAccess.Writable,
                updateBehavior: UpdateBehavior.SignalConfiguration,
                attributeId: 3178512,
                AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true,
                isTranspose: false,
                displayName: "Absolute Limit Start",
                attributeTag: AttributeTag.OffsetAbsoluteLimitStart.ToString(),
                displayFolder: OffsetFolder,
                stateChecker: maskTypeStateChecker,
                defaultValue: -16.5,
                unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.DecibelMilliWatts), 
                rangeChecker: new DefaultDoubleRangeChecker(minimum: double.NegativeInfinity, maximum: double.PositiveInfinity),
                significantDigits: 2, formattingMode: DoubleFormattingMode.DecimalPlaces, checkAgainstValueRange: true
                ));

            // Absolute limit at the offset stop in dBm, same default of -16.5. A flat line is the
            // starting absolute mask.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(
                readWrite: AttributeAccess.Writable,
                updateBehavior: UpdateBehavior.SignalConfiguration,
                attributeId: 3178513,
                AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true,
                isTranspose: false,
                displayName: "Absolute Limit Stop",
                attributeTag: AttributeTag.OffsetAbsoluteLimitStop.ToString(),
                displayFolder: OffsetFolder,
                stateChecker: maskTypeStateChecker,
                defaultValue: -16.5,
                unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.DecibelMilliWatts),
                rangeChecker: new DefaultDoubleRangeChecker(minimum: double.NegativeInfinity, maximum: double.PositiveInfinity),
                significantDigits: 2, formattingMode: DoubleFormattingMode.DecimalPlaces, checkAgainstValueRange: true
                ));

            // Relative limit at the offset start in dB, default -51.5. It uses the combined
            // checker, like Limit Fail Mask.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(
                readWrite: AttributeAccess.Writable,
                updateBehavior: UpdateBehavior.SignalConfiguration,
                attributeId: 3178522,
                AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true,
                isTranspose: false,
                displayName: "Relative Limit Start",
                attributeTag: AttributeTag.OffsetRelativeLimitStart.ToString(),
                displayFolder: OffsetFolder,
                stateChecker: bothStateChecker,
                defaultValue: -51.5,
                unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Decibel),
                rangeChecker: new DefaultDoubleRangeChecker(minimum: double.NegativeInfinity, maximum: double.PositiveInfinity),
                significantDigits: 2, formattingMode: DoubleFormattingMode.DecimalPlaces, checkAgainstValueRange: true
                ));

            // Relative limit at the offset stop, default -58.5 dB. With the start default of
            // -51.5, the default relative mask slopes down by 7 dB across the offset.
            offsetAttributes.Add(AttributeFactory.CreateDoubleAttribute(
                readWrite: AttributeAccess.Writable,
                updateBehavior: UpdateBehavior.SignalConfiguration,
                attributeId: 3178523,
                AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEoffset", index),
                hasDefaultValue: true,
                isTranspose: false,
                displayName: "Relative Limit Stop",
                attributeTag: AttributeTag.OffsetRelativeLimitStop.ToString(),
                displayFolder: OffsetFolder,
                stateChecker: bothStateChecker,
                defaultValue: -58.5,
                unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Decibel),
                rangeChecker: new DefaultDoubleRangeChecker(minimum: double.NegativeInfinity, maximum: double.PositiveInfinity),
                significantDigits: 2, formattingMode: DoubleFormattingMode.DecimalPlaces, checkAgainstValueRange: true
                ));

            // Ten attributes, in the order they were added; that order is the order the offset
            // group receives them in.
            return offsetAttributes;
        }

        /// <summary>
        /// Returns two attributes for one component carrier, keyed by AppendSelectorString with
        /// "LTEcarrier" and the carrier index, all in the carrier folder.
        /// </summary>
        static List<IDriverAttribute> CreateCarrierAttributes(IDriverAttribute parentIndexAttribute, int index)
        {
            List<IDriverAttribute> carrierAttributes = new List<IDriverAttribute>();
            // Created per carrier and used only by the Max Output Power attribute below.
            var linkDirectionStateChecker = new LinkDirectionStateChecker(tag: AttributeTag.LinkDirection.ToString(), expectedLinkDirection: RFmxLinkDirection.Transmit);

            // Read-only carrier integration bandwidth in hertz. Unlike the subblock read-only
            // values, it defaults to 9e6 rather than NaN, and it has an unbounded range.
            carrierAttributes.Add(
                AttributeFactory.CreateDoubleAttribute(readWrite: AttributeAccess.ReadOnly,
                    updateBehavior: UpdateBehavior.SignalConfiguration,
                    attributeId: 3178501,
                    properties: AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEcarrier", index),
                    hasDefaultValue: true, isTranspose: false, displayName: "CC Integration Bandwidth",
                    attributeTag: AttributeTag.CarrierBandwidthIntegral.ToString(), displayFolder: CarrierFolder,
                    stateChecker: new ReadOnlyStateChecker(), defaultValue: 9e6,
                    unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.Hertz),
                    rangeChecker: new DefaultDoubleRangeChecker(minimum: Double.NegativeInfinity, maximum: Double.PositiveInfinity),
                    significantDigits: 6, formattingMode: DoubleFormattingMode.SignificantDigits, checkAgainstValueRange: true
                    ));

            // Writable maximum output power in dBm, default 0. The range is bounded above only,
            // from negative infinity to 38.0, so a value such as 40 fails range checking while any
            // lower value passes.
            carrierAttributes.Add(
                AttributeFactory.CreateDoubleAttribute(readWrite: AttributeAccess.Writable,
                    updateBehavior: UpdateBehavior.SignalConfiguration,
                    attributeId: 3178582,
                    properties: AttributeUtility.AppendSelectorString(parentIndexAttribute, "LTEcarrier", index),
                    hasDefaultValue: true, isTranspose: false, displayName: "Max Output Power",
                    attributeTag: AttributeTag.CarrierMaximumOutputPower.ToString(), displayFolder: CarrierFolder,
                    stateChecker: linkDirectionStateChecker, defaultValue: .0,
                    unitsChecker: new DefaultMetricUnitsChecker(defaultUnit: Units.DecibelMilliWatts),
                    rangeChecker: new DefaultDoubleRangeChecker(minimum: Double.NegativeInfinity, maximum: 38.0),
                    significantDigits: 2, formattingMode: DoubleFormattingMode.DecimalPlaces, checkAgainstValueRange: true
                    ));

            // Two attributes: the read-only bandwidth first, then the writable power.
            return carrierAttributes;
        }

        /// <summary>
        /// Gathers the nested collections for one subblock by concatenating the carrier list and
        /// then the offset list; each helper currently returns one collection.
        /// </summary>
        static List<IRepeatedAttributesCollection> CreateSubblockRepeatedAttributesCollections(IRepeatedAttributesCollection parent, int index)
        {
            List<IRepeatedAttributesCollection> nested = new List<IRepeatedAttributesCollection>();
            // The subblock index is passed through so the nested count and index attributes are
            // keyed to this subblock.
            nested.AddRange(CreateCarrierRepeatedAttributesGroup(index));
            nested.AddRange(CreateOffsetRepeatedAttributesGroup(index));

            return nested;
        }

        /// <summary>
        /// Builds the offset collection for one subblock. Its count attribute is gated by a custom
        /// mask type checker, and its index attribute's parent role feeds CreateOffsetInstance.
        /// </summary>
        static List<IRepeatedAttributesCollection> CreateOffsetRepeatedAttributesGroup(int index)
        {
            // This checker instance is used only by the Number of Offsets attribute.
            // CreateOffsetAttributes makes its own instance for each offset.
            SEMCustomMaskTypeStateChecker maskTypeStateChecker = new SEMCustomMaskTypeStateChecker();
            List<IRepeatedAttributesCollection> offsetCollections = new List<IRepeatedAttributesCollection>();
            // The offset count allows 0 to int.MaxValue with default 1. A subblock can therefore
            // have no offsets, while subblocks and carriers need at least one. The Offset Index
            // attribute uses DefaultStateChecker, lists only value 0, and carries LTESignal 0 with
            // this subblock index.
            offsetCollections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                AttributeFactory.CreateIntegerCoercibleAttribute(
                    readWrite: AttributeAccess.Writable,
                    UpdateBehavior.SignalConfiguration, attributeId: AttributeId.NumberOfOffsets,
                    properties: new Dictionary<string, int> { { "LTESignal", 0 }, { "LTEsubblock", index } },
                    hasDefaultValue: true, isTranspose: false,
                    displayName: "Number of Offsets",
                    attributeTag: AttributeTag.SubblockNumberOfOffsets.ToString(), displayFolder: OffsetFolder,
                    stateChecker: maskTypeStateChecker, defaultValue: 1L, unitsChecker: new DefaultMetricUnitsChecker(Units.Unitless),
                    valueRange: new Range(0L, int.MaxValue), checkAgainstValueRange: true),
                AttributeFactory.CreateEnumAttribute<long>(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.None,
                    attributeId: AttributeId.OffsetIndex, properties: new Dictionary<string, int>
                    {
                        { "LTESignal", 0 },
                        { "LTEsubblock", index }
                    },
                    hasDefaultValue: false, isTranspose: false, displayName: "Offset Index",
                    attributeTag: AttributeTag.OffsetIndex.ToString(), displayFolder: OffsetFolder, stateChecker: new DefaultStateChecker(),
                    values: new Dictionary<long, string> { { 0, "0" } }, defaultValue: 0L, beginGroup: true, dependsOnIndexBase: false),
                CreateOffsetInstance));
            return offsetCollections;
        }

        /// <summary>
        /// Builds the component carrier collection for one subblock, with CreateCarrierInstance as
        /// the instance factory.
        /// </summary>
        static List<IRepeatedAttributesCollection> CreateCarrierRepeatedAttributesGroup(int index)
        {
            List<IRepeatedAttributesCollection> carrierCollections = new List<IRepeatedAttributesCollection>();
            // The carrier count allows 1 to int.MaxValue, default 1, under DefaultStateChecker.
            // The Component Carrier Index attribute is instead gated by a Transmit link direction
            // checker and, like the other index attributes, lists only the value 0 with no default
            // flag set.
            carrierCollections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                AttributeFactory.CreateIntegerCoercibleAttribute(
                    readWrite: AttributeAccess.Writable,
                    UpdateBehavior.SignalConfiguration, attributeId: AttributeId.NumberOfComponentCarriers,
                    properties: new Dictionary<string, int> { { "LTESignal", 0 }, { "LTEsubblock", index } },
                    hasDefaultValue: true, isTranspose: false,
                    displayName: "Number of Component Carriers",
                    attributeTag: AttributeTag.SubblockNumberOfCarriers.ToString(), displayFolder: CarrierFolder,
                    stateChecker: new DefaultStateChecker(), defaultValue: 1L, unitsChecker: new DefaultMetricUnitsChecker(Units.Unitless),
                    valueRange: new Range(1L, int.MaxValue), checkAgainstValueRange: true),
                AttributeFactory.CreateEnumAttribute<long>(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.None,
                    attributeId: AttributeId.ComponentCarrierIndex, properties: new Dictionary<string, int>
                    {
                        { "LTESignal", 0 },
                        { "LTEsubblock", index }
                    },
                    hasDefaultValue: false, isTranspose: false, displayName: "Component Carrier Index",
                    attributeTag: AttributeTag.CarrierIndex.ToString(), displayFolder: CarrierFolder, 
                    stateChecker: new LinkDirectionStateChecker(AttributeTag.LinkDirection.ToString(), RFmxLinkDirection.Transmit),
                    values: new Dictionary<long, string> { { 0, "0" } }, defaultValue: 0L, beginGroup: true, dependsOnIndexBase: false),
                    CreateCarrierInstance));

            return carrierCollections;
        }
    }
}
