using System.Collections.Generic;
using ValvaVik;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// The map dialog of ValvaVik as the filter window opens it: the query it returns is in WGS-84,
    /// the frame of the GPS read from the files.
    /// </summary>
    public class MapForm : ValvaVik.MapForm
    {
        public MapForm(string atalsType, List<double[]> gpsList)
            : base(atalsType, gpsList, FunctionCode.SCREENING)
        {
        }
    }
}
