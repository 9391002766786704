// Stand-in for the host application's framework types (NationalInstruments.InstrumentFramework):
// attribute access, update behaviour, units, formatting modes and integer ranges. Not the real host.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Who may write an attribute; Read, ReadOnly and MonitorModeReadOnly refuse the user.
    /// </summary>
    public enum AttributeAccess
    {
        Read,
        ReadOnly,
        ReadWrite,
        Writable,
        MonitorModeReadOnly
    }

    /// <summary>
    /// Access behaviours that are not plain read or write.
    /// </summary>
    public static class AttributeAccessBehavior
    {
        public const AttributeAccess MonitorModeReadOnly = AttributeAccess.MonitorModeReadOnly;
    }

    public enum UpdateBehavior
    {
        None,
        Manual,
        Always,
        AfterMeasure,
        ConfigurationSetting,
        SignalConfiguration
    }

    public enum DoubleFormattingMode
    {
        SignificantDigits,
        AutoPrecision,
        FixedPrecision,
        FixedWidthPrecision,
        DecimalPlaces
    }

    /// <summary>
    /// A unit, shown by its symbol.
    /// </summary>
    public sealed class Units
    {
        public static readonly Units Unitless = new Units(string.Empty);
        public static readonly Units Hertz = new Units("Hz");
        public static readonly Units Seconds = new Units("s");
        public static readonly Units Decibel = new Units("dB");
        public static readonly Units DecibelMilliWatts = new Units("dBm");

        private readonly string symbol;

        private Units(string symbol)
        {
            this.symbol = symbol;
        }

        public override string ToString()
        {
            return symbol;
        }
    }

    /// <summary>
    /// The range a coercible integer is clamped into.
    /// </summary>
    public class Range
    {
        public Range(long minimum, long maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public long Minimum { get; }

        public long Maximum { get; }
    }

    internal static class Lookup
    {
        /// <summary>
        /// The entry with that tag; a missing tag is an error naming it.
        /// </summary>
        public static T Get<T>(this IReadOnlyDictionary<string, T> entries, string tag)
        {
            return entries.TryGetValue(tag, out T entry) ? entry : throw new KeyNotFoundException($"The tag '{tag}' is not among the attributes.");
        }
    }
}
