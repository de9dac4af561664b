/*
 * Builds a chart by counting how often each distinct string value is added, with one ChartItem per
 * value.
 */
using System;
using System.Collections.Generic;

namespace BB2StatsLib.Views
{
    [Serializable]
    public class Chart
    {
        public ChartType ChartType { get; set; }

        public string Description { get; set; }

        public List<ChartItem> Items { get; set; }

        public Chart()
        {
            Items = new List<ChartItem>();
        }
        public Chart(ChartType aType, string aDesc)
            : this()
        {
            ChartType = aType;
            Description = aDesc;
        }

        /// <summary>
        /// Null values are ignored. Keys are matched case-sensitively by a linear scan. Adding
        /// "Orc", "Orc" and then "Elf" leaves Orc at 2 and Elf at 1.
        /// </summary>
        public void AddItem(string value)
        {
            if (value == null) return;
            foreach (var item in Items)
            {
                if (item.Key.Equals(value))
                {
                    item.Count++;
                    return;
                }
            }
            // A new key starts at 0 and is bumped to 1 here.
            var newitem = new ChartItem(value);
            newitem.Count++;
            Items.Add(newitem);
        }
    }

    [Serializable]
    public class ChartItem
    {
        public string Key { get; set; }
        public int Count { get; set; }

        public ChartItem()
        {
            this.Count = 0; this.Key = "";
        }

        public ChartItem(string key)
            : this()
        {
            this.Key = key;
        }
    }
}
