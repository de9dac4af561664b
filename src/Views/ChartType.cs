/*
 * Lists chart kinds as a serializable enum whose only member is Pie.
 */
using System;

namespace BB2StatsLib.Views
{
    [Serializable]
    public enum ChartType
    {
        Pie
    }
}
