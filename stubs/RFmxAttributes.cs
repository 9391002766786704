// Stand-in for the host application's attribute layer (NationalInstruments.InstrumentFramework.RFmx.RFSigAn):
// the attribute factory, its one attribute class, unit and range checkers, formatters and selector
// utilities. Not the real host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    public interface IRFmxAttribute : IDriverAttribute
    {
        /// <summary>
        /// How a spectrum attribute's trace is fetched from the analyzer; null for the others.
        /// </summary>
        SpectrumFetchMethod Fetch { get; }
    }

    /// <summary>
    /// The one attribute class behind every AttributeFactory.Create method.
    /// </summary>
    public sealed class RFmxAttribute : IRFmxAttribute
    {
        internal RFmxAttribute(AttributeAccess access, int id, Dictionary<string, int> properties, string displayName, string tag, string folder, IStateChecker stateChecker, object value, DefaultMetricUnitsChecker unitsChecker)
        {
            Access = access;
            Id = id;
            Selector = properties;
            DisplayName = displayName;
            Tag = tag;
            Folder = folder;
            StateChecker = stateChecker;
            Value = value;
            Units = unitsChecker?.DefaultUnit ?? Units.Unitless;
        }

        public int Id { get; }
        public IReadOnlyDictionary<string, int> Selector { get; }
        public string DisplayName { get; }
        public string Tag { get; }
        public string Folder { get; }
        public AttributeAccess Access { get; }
        public IStateChecker StateChecker { get; }
        public Units Units { get; }
        public object Value { get; set; }
        public SpectrumFetchMethod Fetch { get; internal init; }
        internal Dictionary<long, string> Values { get; init; }
        internal DefaultDoubleRangeChecker DoubleRange { get; init; }
        internal DefaultIntegerRangeChecker IntegerRange { get; init; }
        internal Range CoercionRange { get; init; }

        public string Text
        {
            get
            {
                string unit = Units == Units.Unitless ? string.Empty : " " + Units;
                switch (Value)
                {
                    case long key when Values != null:
                        return Values.TryGetValue(key, out string name) ? name : key.ToString(CultureInfo.InvariantCulture);
                    case double number:
                        return number.ToString(CultureInfo.InvariantCulture) + unit;
                    case long number:
                        return number.ToString(CultureInfo.InvariantCulture) + unit;
                    default:
                        return Convert.ToString(Value, CultureInfo.InvariantCulture);
                }
            }
        }

        public void SetValue(string text, bool fromUser = true)
        {
            if (fromUser && Access is AttributeAccess.Read or AttributeAccess.ReadOnly or AttributeAccess.MonitorModeReadOnly)
            {
                throw new InvalidOperationException($"{DisplayName} is read-only.");
            }
            Value = Parse(text.Trim());
        }

        private object Parse(string text)
        {
            if (Values != null)
            {
                foreach (KeyValuePair<long, string> pair in Values.Where(pair => pair.Value == text))
                {
                    return pair.Key;
                }
                bool isNumber = long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long key);
                return isNumber && Values.ContainsKey(key) ? key : throw OutOfRange(text);
            }
            if (Value is bool)
            {
                return bool.Parse(text);
            }
            if (Value is double)
            {
                double number = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                return DoubleRange == null || (number >= DoubleRange.Minimum && number <= DoubleRange.Maximum) ? number : throw OutOfRange(text);
            }
            long integer = long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (CoercionRange != null)
            {
                return Math.Clamp(integer, CoercionRange.Minimum, CoercionRange.Maximum);
            }
            return IntegerRange == null || (integer >= IntegerRange.Minimum && integer <= IntegerRange.Maximum) ? integer : throw OutOfRange(text);
        }

        private ArgumentOutOfRangeException OutOfRange(string text)
        {
            return new ArgumentOutOfRangeException(DisplayName, $"{text} is not a valid value of {DisplayName}.");
        }
    }

    public static class AttributeFactory
    {
        public static IRFmxAttribute CreateMeasurementEnabledAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, int secondaryAttributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, bool defaultValue)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, defaultValue, null);
        }

        public static IRFmxAttribute CreateBooleanAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, bool defaultValue, bool beginGroup)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, defaultValue, null);
        }

        public static IRFmxAttribute CreateBooleanEnumAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, bool defaultValue, bool beginGroup)
        {
            return CreateBooleanAttribute(readWrite, updateBehavior, attributeId, properties, hasDefaultValue, isTranspose, displayName, attributeTag, displayFolder, stateChecker, defaultValue, beginGroup);
        }

        public static IRFmxAttribute CreateEnumAttribute<T>(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, Dictionary<T, string> values, T defaultValue, bool beginGroup, bool dependsOnIndexBase)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, Convert.ToInt64(defaultValue), null)
            {
                Values = values.ToDictionary(pair => Convert.ToInt64(pair.Key), pair => pair.Value)
            };
        }

        public static IRFmxAttribute CreateDoubleAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, double defaultValue, DefaultMetricUnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, int significantDigits, DoubleFormattingMode formattingMode, bool checkAgainstValueRange)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, defaultValue, unitsChecker)
            {
                DoubleRange = checkAgainstValueRange ? rangeChecker : null
            };
        }

        public static IRFmxAttribute CreateDoubleAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, double defaultValue, DefaultMetricUnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, ValueFormatter formatter, bool checkAgainstValueRange)
        {
            return CreateDoubleAttribute(readWrite, updateBehavior, attributeId, properties, hasDefaultValue, isTranspose, displayName, attributeTag, displayFolder, stateChecker, defaultValue, unitsChecker, rangeChecker, 6, DoubleFormattingMode.SignificantDigits, checkAgainstValueRange);
        }

        public static IRFmxAttribute CreateIntegerAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, long defaultValue, DefaultMetricUnitsChecker unitsChecker, DefaultIntegerRangeChecker rangeChecker, bool checkAgainstValueRange)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, defaultValue, unitsChecker)
            {
                IntegerRange = checkAgainstValueRange ? rangeChecker : null
            };
        }

        public static IRFmxAttribute CreateIntegerCoercibleAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, bool isTranspose, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, long defaultValue, DefaultMetricUnitsChecker unitsChecker, Range valueRange, bool checkAgainstValueRange)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, defaultValue, unitsChecker)
            {
                CoercionRange = valueRange
            };
        }

        public static IRFmxAttribute CreateFloatSpectrumAttribute(AttributeAccess readWrite, UpdateBehavior updateBehavior, int attributeId, Dictionary<string, int> properties, bool hasDefaultValue, string displayName, string attributeTag, string displayFolder, IStateChecker stateChecker, SpectrumFetchMethod fetchMethod, DefaultMetricUnitsChecker unitsChecker)
        {
            return new RFmxAttribute(readWrite, attributeId, properties, displayName, attributeTag, displayFolder, stateChecker, null, unitsChecker)
            {
                Fetch = fetchMethod
            };
        }
    }

    public sealed class DefaultMetricUnitsChecker
    {
        public DefaultMetricUnitsChecker(Units defaultUnit)
        {
            DefaultUnit = defaultUnit;
        }

        public Units DefaultUnit { get; }
    }

    public sealed class DefaultDoubleRangeChecker
    {
        public DefaultDoubleRangeChecker(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; }
        public double Maximum { get; }
    }

    /// <summary>
    /// An integer range that refuses values outside it, where a plain Range clamps them.
    /// </summary>
    public sealed class DefaultIntegerRangeChecker : Range
    {
        public DefaultIntegerRangeChecker(long minimum, long maximum)
            : base(minimum, maximum)
        {
        }
    }

    /// <summary>
    /// How the host would show a double; the stand-in shows every double the same way.
    /// </summary>
    public abstract class ValueFormatter
    {
    }

    public sealed class FrequencyFormatter : ValueFormatter
    {
    }

    public sealed class SecondsFormatter : ValueFormatter
    {
    }

    public static class AttributeUtility
    {
        /// <summary>
        /// The first attribute with that tag; none is an error naming the tag.
        /// </summary>
        public static IDriverAttribute GetAttributeFromTag(IEnumerable<IDriverAttribute> attributes, string tag)
        {
            return attributes.FirstOrDefault(attribute => attribute.Tag == tag) ?? throw new KeyNotFoundException($"The tag '{tag}' is not among the attributes.");
        }

        /// <summary>
        /// A copy of the parent's selector with key = index.
        /// </summary>
        public static Dictionary<string, int> AppendSelectorString(IDriverAttribute parentIndexAttribute, string key, int index)
        {
            return new Dictionary<string, int>(parentIndexAttribute.Selector) { [key] = index };
        }
    }

    public static class SelectorStringUtility
    {
        public static Dictionary<string, int> RemoveSpecifierFromSelectorStringDictionary(Dictionary<string, int> selector, string key)
        {
            Dictionary<string, int> copy = new Dictionary<string, int>(selector);
            copy.Remove(key);
            return copy;
        }

        /// <summary>
        /// The selector's keys in ordinal order, key::value joined by '/'.
        /// </summary>
        public static string ToText(IReadOnlyDictionary<string, int> selector)
        {
            return string.Join("/", selector.OrderBy(pair => pair.Key, StringComparer.Ordinal).Select(pair => $"{pair.Key}::{pair.Value}"));
        }
    }
}
