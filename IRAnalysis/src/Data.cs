using System.Collections.Generic;

namespace IRAnalysis
{
    /// <summary>
    /// One line of a DataGridControl: a name with its value (a spot, a file property), or a name
    /// with several values in subs (max, min, average of a rectangle, ellipse, line, polygon), or a
    /// delta line whose value is the difference of two measurements (or of a measurement and the
    /// reference value).
    /// </summary>
    public class Data
    {
        public int no;
        public string name;
        public string value;
        public List<SubData> subs;

        /// <summary>
        /// For a delta line: what it subtracts. Slot 0 minus slot 1; each slot is a line number
        /// (-1 = the reference value) and an index into that line's subs (-1 = the line's value).
        /// </summary>
        public bool isDelta;
        public int[] deltaLineNo = { -1, -1 };
        public int[] deltaSubIndex = { -1, -1 };
    }
}
