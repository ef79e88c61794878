/*
 * Plain data classes for a two-level dictionary: named categories, each holding label and value
 * entries, plus a comma mode setting. Parameterless constructors and settable properties let
 * instances start empty and be filled property by property.
 */
using System.Collections.Generic;

namespace SDWorkFrame
{
    public class DictEntry
    {
        public string Label { get; set; }
        public string Value { get; set; }

        public DictEntry() { }
        public DictEntry(string label, string value) { Label = label; Value = value; }

        /// <summary>
        /// Label comes first, then two spaces and the value in brackets, so label "Red" with value
        /// "R" shows "Red  [R]".
        /// </summary>
        public override string ToString() => $"{Label}  [{Value}]";
    }

    public class DictCategory
    {
        public string Name { get; set; }
        public List<DictEntry> Entries { get; set; } = new List<DictEntry>();

        public DictCategory() { }
        public DictCategory(string name) { Name = name; }

        public override string ToString() => Name;
    }

    public class DictionaryData
    {
        public List<DictCategory> Categories { get; set; } = new List<DictCategory>();

        public string CommaMode { get; set; } = "after";
    }
}
