/*
 * Plain data holders with no logic: a Filter is one condition, FilteringParam gathers files,
 * filters, and location and time bounds, and FilterResult pairs a FileInfoWithIcon with a
 * selection flag.
 */
using System;

namespace Thermal
{
    class Filter
    {
        public FilterJoin filterJoin;

        public FilterType filterType;
        public FilterComparer filterComparer;
        /// <summary>
        /// The decimal type keeps the threshold exact in base ten.
        /// </summary>
        public decimal value;
        //温度比率过滤
        public FilterComparer PercentfilterComparer;
        public decimal Percentvalue;
    }
    class FilteringParam
    {
        public string[] files;
        public Filter[] Filters;
        //过滤条件(按位置过滤，按时间过滤)
        public string GeographicQueryType;
        /// <summary>
        /// Held as a string, so it is parsed wherever it is read.
        /// </summary>
        public string GeographicQueryNum;
        public DateTime StartTime;
        public DateTime EndTime;
    }
    public class FilterResult
    {
        public bool Choised;
        public FileInfoWithIcon ficon;

    }
}
