/*
 * Plain data types that describe a filtering request: which files to scan, the list of filter
 * conditions, a geographic query and a start and end time. Each condition compares one property
 * against a value with a chosen comparer and join.
 */
using System;
using System.Windows.Forms;
using System.Management;

namespace Analysis
{
    enum FilterJoin
    {
        and,or,not 
    }
    enum FilterType
    {
        cloud,sun,hue,saturation,quality
    }
    enum FilterComparer
    {
        None,greaterthan,lessthan,equal,lessthanorequal,greaterthanorequal
    }
    class Filter
    {
        public FilterJoin filterJoin;
        public FilterType filterType;
        public FilterComparer filterComparer;
        public decimal value;
        /// <summary>
        /// A second comparer and value pair, carried separately from filterComparer and value, for
        /// a percentage threshold.
        /// </summary>
        public FilterComparer PercentfilterComparer;
        public decimal Percentvalue;
    }
    class FilteringParam
    {
        public string [] files;
        public Filter[] Filters; 
        public string GeographicQueryType;
        public string GeographicQueryNum;
        public DateTime StartTime, EndTime;
    }
}
